/*
 * How the menu opens; AlwaysOpened is the value before any save.
 */
namespace Ixtetor.Galralin.FermionTheme.Management;

public enum MenuStatus
{
    AlwaysOpened,
    OpenOnHover
}
