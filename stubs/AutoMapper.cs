// Stand-in for the Galralin framework's AutoMapper integration; the mapping itself is AutoMapper's.
using AutoMapper;
using AutoMapper.Internal;
using Ixtetor.Galralin.Modularity;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;

namespace Ixtetor.Galralin.AutoMapper;

public class GalralinAutoMapperModule : GalralinModule;

public class GalralinAutoMapperOptions
{
    internal List<(Type Type, bool Validate)> Profiles { get; } = [];

    public void AddProfile<TProfile>(bool validate = false) where TProfile : Profile, new()
    {
        Profiles.Add((typeof(TProfile), validate));
    }
}

public static class GalralinAutoMapperServiceCollectionExtensions
{
    /// <summary>
    /// Registers the mapper built from the added profiles; building it checks each profile added
    /// with validation, so resolving it fails while one of them leaves a member unmapped.
    /// </summary>
    public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
    {
        services.TryAddSingleton<IMapper>(provider =>
        {
            var profiles = provider.GetRequiredService<IOptions<GalralinAutoMapperOptions>>().Value.Profiles;
            var configuration = new MapperConfiguration(
                expression => profiles.ForEach(profile => expression.AddProfile(profile.Type)));
            foreach (var profile in profiles.Where(profile => profile.Validate))
            {
                configuration.Internal().AssertConfigurationIsValid(profile.Type.FullName!);
            }

            return configuration.CreateMapper();
        });
        return services;
    }
}
