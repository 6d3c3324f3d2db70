/*
 * Theme styles, used for both the main style and the public layout style.
 */
namespace Ixtetor.Galralin.FermionTheme.Management;

public enum FermionStyle
{
    Style1,
    Style2,
    Style3,
    Style4,
    Style5,
    Style6
}
