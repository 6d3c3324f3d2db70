/*
 * Reads the current theme settings, and replaces all of them at once.
 */
using System.Threading.Tasks;

namespace Ixtetor.Galralin.FermionTheme.Management;

public interface IFermionThemeSettingsAppService
{
    Task<FermionThemeSettingsDto> GetAsync();

    Task UpdateAsync(UpdateFermionThemeSettingsDto input);
}
