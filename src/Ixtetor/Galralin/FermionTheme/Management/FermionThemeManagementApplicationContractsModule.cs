/*
 * Registers localization and one shared settings service, so every caller reads and updates the
 * same theme settings for the life of the service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Galralin.FermionTheme.Management.Settings;
using Ixtetor.Galralin.Modularity;

namespace Ixtetor.Galralin.FermionTheme.Management;

public class FermionThemeManagementApplicationContractsModule : GalralinModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddLocalization();
        // One instance keeps the application's current theme settings.
        context.Services.AddSingleton<IFermionThemeSettingsAppService, FermionThemeSettingsAppService>();
    }
}
