using System.Threading.Tasks;

namespace Ixtetor.Galralin.FermionTheme.Management.Settings;

/// <summary>
/// Keeps the application's current theme settings; before any save each enum has its first value
/// and BoxedLayout is false.
/// </summary>
public class FermionThemeSettingsAppService : IFermionThemeSettingsAppService
{
    private readonly FermionThemeSettingsDto _settings = new();

    public Task<FermionThemeSettingsDto> GetAsync()
    {
        return Task.FromResult(new FermionThemeSettingsDto
        {
            BoxedLayout = _settings.BoxedLayout,
            MenuPlacement = _settings.MenuPlacement,
            MenuStatus = _settings.MenuStatus,
            Style = _settings.Style,
            PublicLayoutStyle = _settings.PublicLayoutStyle
        });
    }

    public Task UpdateAsync(UpdateFermionThemeSettingsDto input)
    {
        _settings.BoxedLayout = input.BoxedLayout;
        _settings.MenuPlacement = input.MenuPlacement;
        _settings.MenuStatus = input.MenuStatus;
        _settings.Style = input.Style;
        _settings.PublicLayoutStyle = input.PublicLayoutStyle;
        return Task.CompletedTask;
    }
}
