/*
 * Adds the theme settings group to the setting management page when the FermionManagement.Enable
 * feature is on and the FermionThemeManagement.Settings permission is granted. ConfigureAsync and
 * CheckPermissionsAsync apply these two checks in the same order, feature first, and share the
 * private permission helper. Services are resolved from the context's provider on each call.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Ixtetor.Galralin.Features;
using Ixtetor.Galralin.FermionTheme.Management.Blazor.Pages.FermionThemeManagement.FermionThemeSettingGroup;
using Ixtetor.Galralin.FermionTheme.Management.Localization;
using Ixtetor.Galralin.SettingManagement.Blazor;

namespace Ixtetor.Galralin.FermionTheme.Management.Blazor.Settings;

public class FermionSettingManagementComponentContributor : ISettingComponentContributor
{
    public async Task ConfigureAsync(SettingComponentCreationContext context)
    {
        var featureChecker = context.ServiceProvider.GetRequiredService<IFeatureChecker>();
        // Returning early leaves context.Groups unchanged, so the tab is simply absent.
        if (!await featureChecker.IsEnabledAsync("FermionManagement.Enable").ConfigureAwait(false))
        {
            return;
        }

        if (!await CheckPermissionsInternalAsync(context).ConfigureAwait(false))
        {
            return;
        }

        var l = context.ServiceProvider.GetRequiredService<IStringLocalizer<FermionThemeManagementResource>>();
        // The group has a fixed name, a localized title, and renders
        // FermionThemeSettingManagementComponent.
        context.Groups.Add(new SettingComponentGroup(
            "Ixtetor.Galralin.FermionThemeManagement",
            l["Menu:FermionThemeSettings"],
            typeof(FermionThemeSettingManagementComponent),
            null,
            1000
        ));
    }

    /// <summary>
    /// The &amp;&amp; short-circuits, so the permission lookup runs only when the feature is
    /// enabled; the result tells whether ConfigureAsync would add the group.
    /// </summary>
    public async Task<bool> CheckPermissionsAsync(SettingComponentCreationContext context)
    {
        return await context.ServiceProvider.GetRequiredService<IFeatureChecker>()
                   .IsEnabledAsync("FermionManagement.Enable").ConfigureAwait(false)
               && await CheckPermissionsInternalAsync(context).ConfigureAwait(false);
    }

    /// <summary>
    /// Asks IAuthorizationService whether the single settings permission is granted.
    /// </summary>
    private async Task<bool> CheckPermissionsInternalAsync(SettingComponentCreationContext context)
    {
        var authorizationService = context.ServiceProvider.GetRequiredService<IAuthorizationService>();
        return await authorizationService
            .IsGrantedAsync("FermionThemeManagement.Settings")
            .ConfigureAwait(false);
    }
}
