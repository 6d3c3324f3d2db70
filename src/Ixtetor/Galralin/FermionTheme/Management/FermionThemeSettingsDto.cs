/*
 * Theme settings as read; each read gives a fresh copy, so changing it stores nothing.
 */
namespace Ixtetor.Galralin.FermionTheme.Management;

public class FermionThemeSettingsDto
{
    public bool BoxedLayout { get; set; }

    public MenuPlacement MenuPlacement { get; set; }

    public MenuStatus MenuStatus { get; set; }

    public FermionStyle Style { get; set; }

    public FermionStyle PublicLayoutStyle { get; set; }
}
