// Stand-in for the Galralin framework's modularity: modules, their dependencies and the loader a host calls.
using System.Reflection;
using Ixtetor.Galralin.AspNetCore.Components;
using Ixtetor.Galralin.AspNetCore.Components.Messages;
using Ixtetor.Galralin.AspNetCore.Components.Web.Configuration;
using Ixtetor.Galralin.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Ixtetor.Galralin.Modularity;

public abstract class GalralinModule
{
    internal ServiceConfigurationContext? Context { get; set; }

    public virtual void ConfigureServices(ServiceConfigurationContext context)
    {
    }

    protected void Configure<TOptions>(Action<TOptions> configureOptions) where TOptions : class
    {
        Context!.Services.Configure(configureOptions);
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class DependsOnAttribute(params Type[] dependedModuleTypes) : Attribute
{
    public Type[] DependedModuleTypes { get; } = dependedModuleTypes;
}

public class ServiceConfigurationContext(IServiceCollection services)
{
    public IServiceCollection Services { get; } = services;
}

public static class GalralinModuleLoader
{
    /// <summary>
    /// Registers the stand-in framework services, then configures the module and every module it
    /// depends on, each once, dependencies first.
    /// </summary>
    public static IServiceCollection LoadGalralinModule<TModule>(this IServiceCollection services) where TModule : GalralinModule
    {
        services.AddLogging();
        services.TryAddSingleton<IFeatureChecker, ConfigurationFeatureChecker>();
        services.TryAddTransient<IUiNotificationService, LoggingUiServices>();
        services.TryAddTransient<IUiMessageService, LoggingUiServices>();
        services.TryAddTransient<ICurrentApplicationConfigurationCacheResetService, LoggingUiServices>();
        Load(typeof(TModule), new ServiceConfigurationContext(services), []);
        return services;
    }

    private static void Load(Type moduleType, ServiceConfigurationContext context, HashSet<Type> loaded)
    {
        if (!loaded.Add(moduleType))
        {
            return;
        }

        foreach (var dependsOn in moduleType.GetCustomAttributes<DependsOnAttribute>())
        {
            foreach (var dependency in dependsOn.DependedModuleTypes)
            {
                Load(dependency, context, loaded);
            }
        }

        var module = (GalralinModule)Activator.CreateInstance(moduleType)!;
        module.Context = context;
        module.ConfigureServices(context);
    }
}
