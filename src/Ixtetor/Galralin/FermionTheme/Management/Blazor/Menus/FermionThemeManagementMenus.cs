/*
 * Declares an empty public class that has no members at all.
 */
namespace Ixtetor.Galralin.FermionTheme.Management.Blazor.Menus
{
    public class FermionThemeManagementMenus
    {
    }
}
