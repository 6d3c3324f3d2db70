// Stand-in for the Galralin framework's setting management, permission management and features,
// and for its permission check on ASP.NET Core authorization.
using System.Security.Claims;
using Ixtetor.Galralin.Modularity;
using Microsoft.Extensions.Configuration;

namespace Ixtetor.Galralin.SettingManagement.Blazor
{
    public class GalralinSettingManagementBlazorModule : GalralinModule;

    public class SettingManagementComponentOptions
    {
        public List<ISettingComponentContributor> Contributors { get; } = [];
    }

    public interface ISettingComponentContributor
    {
        Task ConfigureAsync(SettingComponentCreationContext context);

        Task<bool> CheckPermissionsAsync(SettingComponentCreationContext context);
    }

    public class SettingComponentCreationContext(IServiceProvider serviceProvider)
    {
        public IServiceProvider ServiceProvider { get; } = serviceProvider;

        public List<SettingComponentGroup> Groups { get; } = [];
    }

    public record SettingComponentGroup(string Id, string DisplayName, Type ComponentType, object? Parameter = null, int? Order = null);
}

namespace Ixtetor.Galralin.PermissionManagement.Blazor
{
    public class GalralinPermissionManagementBlazorModule : GalralinModule;
}

namespace Ixtetor.Galralin.Features
{
    public interface IFeatureChecker
    {
        Task<bool> IsEnabledAsync(string name);
    }

    /// <summary>
    /// A feature is on when the host's configuration says so under the section Features.
    /// </summary>
    public class ConfigurationFeatureChecker(IConfiguration configuration) : IFeatureChecker
    {
        public Task<bool> IsEnabledAsync(string name)
        {
            return Task.FromResult(configuration.GetValue<bool>($"Features:{name}"));
        }
    }
}

namespace Microsoft.AspNetCore.Authorization
{
    public static class GalralinAuthorizationServiceExtensions
    {
        /// <summary>
        /// The host's policy of that name decides; the stand-in host has no sign-in, so it is asked
        /// for an anonymous user.
        /// </summary>
        public static async Task<bool> IsGrantedAsync(this IAuthorizationService authorizationService, string policyName)
        {
            var result = await authorizationService.AuthorizeAsync(new ClaimsPrincipal(new ClaimsIdentity()), policyName);
            return result.Succeeded;
        }
    }
}
