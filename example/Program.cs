using AutoMapper;
using Ixtetor.Galralin.FermionTheme.Management.Blazor;
using Ixtetor.Galralin.FermionTheme.Management.Example;
using Ixtetor.Galralin.Modularity;

var builder = WebApplication.CreateBuilder(args);
// Serves the Blazor script from the build output in every environment, as `dotnet run` starts in Production.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
Program.AddHostServices(builder.Services, builder.Configuration);

var app = builder.Build();
// Building the mapper validates the module's profile, so a member that nothing maps stops the start here.
app.Services.GetRequiredService<IMapper>();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();

public partial class Program
{
    /// <summary>
    /// The host's part, which the tests share: the module with all it depends on, and the
    /// configured permission as the authorization policy of that name.
    /// </summary>
    public static void AddHostServices(IServiceCollection services, IConfiguration configuration)
    {
        services.LoadGalralinModule<FermionThemeManagementBlazorModule>();
        services.AddAuthorizationCore(options => options.AddPolicy("FermionThemeManagement.Settings", policy =>
            policy.RequireAssertion(_ => configuration.GetValue<bool>("Permissions:FermionThemeManagement.Settings"))));
    }
}
