/*
 * Maps the loaded theme settings DTO onto the update DTO, so existing values can seed an edit
 * form.
 */
using AutoMapper;
using Ixtetor.Galralin.FermionTheme.Management.Settings;

namespace Ixtetor.Galralin.FermionTheme.Management.Blazor;

public class FermionThemeManagementBlazorAutoMapperProfile : Profile
{
    public FermionThemeManagementBlazorAutoMapperProfile()
    {
        CreateMap<FermionThemeSettingsDto, UpdateFermionThemeSettingsDto>();
    }
}
