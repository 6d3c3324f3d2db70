namespace Ixtetor.Galralin.FermionTheme.Management.Localization;

/// <summary>
/// Names the module's texts for IStringLocalizer; they stand in FermionThemeManagementResource.resx.
/// </summary>
public class FermionThemeManagementResource
{
}
