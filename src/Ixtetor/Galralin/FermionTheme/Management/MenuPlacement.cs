/*
 * Where the menu sits; Left is the value before any save.
 */
namespace Ixtetor.Galralin.FermionTheme.Management;

public enum MenuPlacement
{
    Left,
    Top
}
