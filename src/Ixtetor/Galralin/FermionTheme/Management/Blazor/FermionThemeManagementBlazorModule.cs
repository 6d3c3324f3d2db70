/*
 * Plugs the theme-management Blazor UI into the host application. The attribute lists the modules
 * it builds on. ConfigureServices then registers an AutoMapper object mapper and this module's
 * profile, and adds a navigation menu contributor. It also adds this assembly to the router so its
 * routable components are found, and adds a contributor that puts a theme tab on the setting
 * management page.
 */
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Galralin.AspNetCore.Components.Web.Theming.Routing;
using Ixtetor.Galralin.AutoMapper;
using Ixtetor.Galralin.FermionTheme.Management.Blazor.Menus;
using Ixtetor.Galralin.FermionTheme.Management.Blazor.Settings;
using Ixtetor.Galralin.Modularity;
using Ixtetor.Galralin.PermissionManagement.Blazor;
using Ixtetor.Galralin.SettingManagement.Blazor;
using Ixtetor.Galralin.UI.Navigation;

namespace Ixtetor.Galralin.FermionTheme.Management.Blazor;

/// <summary>
/// These modules load before this one; the setting management Blazor module provides the
/// SettingManagementComponentOptions configured below.
/// </summary>
[DependsOn(
    typeof(FermionThemeManagementApplicationContractsModule),
    typeof(GalralinAutoMapperModule),
    typeof(GalralinPermissionManagementBlazorModule),
    typeof(GalralinSettingManagementBlazorModule)
    )]
public class FermionThemeManagementBlazorModule : GalralinModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<FermionThemeManagementBlazorModule>();
        Configure<GalralinAutoMapperOptions>(options =>
        {
            // validate: true turns on validation of the profile's mappings, so a mismatched member
            // between the two DTOs is reported instead of being silently skipped.
            options.AddProfile<FermionThemeManagementBlazorAutoMapperProfile>(validate: true);
        });

        Configure<GalralinNavigationOptions>(options =>
        {
            options.MenuContributors.Add(new FermionThemeManagementMenuContributor());
        });

        Configure<GalralinRouterOptions>(options =>
        {
            // Without this, pages in this assembly would not be reachable through the app's
            // router.
            options.AdditionalAssemblies.Add(typeof(FermionThemeManagementBlazorModule).Assembly);
        });

        Configure<SettingManagementComponentOptions>(options =>
        {
            options.Contributors.Add(new FermionSettingManagementComponentContributor());
        });
    }

}
