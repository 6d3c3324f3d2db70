/*
 * Tests the theme management module inside the services the example host builds, with the feature
 * flag and the permission set per test in an in-memory configuration. Plain service providers
 * check what module start registers and how the settings contributor gates on feature and
 * permission, while bUnit renders the settings page, edits it and saves. Each test gets its own
 * services, so the settings singleton carries values only within one test. Replacement services go
 * in after AddHost and before the first render, since the last registration of a type is the one
 * resolved.
 */
using AutoMapper;
using Bunit;
using Ixtetor.Galralin.AspNetCore.Components;
using Ixtetor.Galralin.AspNetCore.Components.Messages;
using Ixtetor.Galralin.AspNetCore.Components.Web.Configuration;
using Ixtetor.Galralin.AspNetCore.Components.Web.Theming.Routing;
using Ixtetor.Galralin.FermionTheme.Management.Blazor.Menus;
using Ixtetor.Galralin.FermionTheme.Management.Blazor.Pages.FermionThemeManagement.FermionThemeSettingGroup;
using Ixtetor.Galralin.FermionTheme.Management.Blazor.Settings;
using Ixtetor.Galralin.SettingManagement.Blazor;
using Ixtetor.Galralin.UI.Navigation;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace Ixtetor.Galralin.FermionTheme.Management.Blazor.Tests;

public class FermionThemeManagementTests : BunitContext
{
    // The host's services as the example builds them.
    private static T AddHost<T>(T services, string feature = "true", string permission = "true") where T : IServiceCollection
    {
        // Values stay strings until read: GetValue<bool> parses "true" or "false" only when the
        // feature checker or the policy asks.
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["Features:FermionManagement.Enable"] = feature,
            ["Permissions:FermionThemeManagement.Settings"] = permission
        }).Build();
        // The feature checker takes IConfiguration from the provider and reads Features:{name}, so
        // this entry sets the feature FermionManagement.Enable.
        services.AddSingleton<IConfiguration>(configuration);
        // The policy keeps this configuration and reads the permission on each authorization, not
        // at registration.
        Program.AddHostServices(services, configuration);
        return services;
    }

    private static ISettingComponentContributor Contributor(IServiceProvider provider)
    {
        // Assert.Single fails unless exactly one contributor was registered, and returns that one.
        return Assert.Single(provider.GetRequiredService<IOptions<SettingManagementComponentOptions>>().Value.Contributors);
    }

    [Fact]
    public void Module_start_registers_the_contributors_the_router_assembly_and_a_valid_mapper()
    {
        // A plain ServiceCollection, apart from bUnit's Services, is enough for checks that render
        // nothing.
        var provider = AddHost(new ServiceCollection()).BuildServiceProvider();

        Assert.IsType<FermionSettingManagementComponentContributor>(Contributor(provider));
        Assert.IsType<FermionThemeManagementMenuContributor>(
            Assert.Single(provider.GetRequiredService<IOptions<GalralinNavigationOptions>>().Value.MenuContributors));
        Assert.Contains(typeof(FermionThemeManagementBlazorModule).Assembly,
            provider.GetRequiredService<IOptions<GalralinRouterOptions>>().Value.AdditionalAssemblies);
        // Resolving the mapper builds it and validates each profile added with validation, so a
        // member left unmapped throws here.
        Assert.NotNull(provider.GetRequiredService<IMapper>());
    }

    // A permission that is no boolean fails when asked, so the last case also shows that it is not asked.
    [Theory]
    [InlineData("true", "true", true)]
    [InlineData("true", "false", false)]
    [InlineData("false", "not asked", false)]
    public async Task Settings_group_is_added_only_with_the_feature_on_and_the_permission_granted(string feature, string permission, bool added)
    {
        // Each case builds its own provider, so neither settings nor configuration carry over
        // between cases.
        var context = new SettingComponentCreationContext(AddHost(new ServiceCollection(), feature, permission).BuildServiceProvider());

        await Contributor(context.ServiceProvider).ConfigureAsync(context);

        // Records compare by value, so the group must match in id, display name, component type, a
        // null parameter and order 1000.
        var expected = new SettingComponentGroup("Ixtetor.Galralin.FermionThemeManagement", "Fermion theme settings",
            typeof(FermionThemeSettingManagementComponent), null, 1000);
        Assert.Equal(added ? [expected] : [], context.Groups);
    }

    /// <summary>
    /// The last case turns the feature off with the permission granted, so both are needed for
    /// true.
    /// </summary>
    [Theory]
    [InlineData("true", "true", true)]
    [InlineData("true", "false", false)]
    [InlineData("false", "true", false)]
    public async Task CheckPermissionsAsync_answers_by_the_feature_and_the_permission(string feature, string permission, bool granted)
    {
        var context = new SettingComponentCreationContext(AddHost(new ServiceCollection(), feature, permission).BuildServiceProvider());

        Assert.Equal(granted, await Contributor(context.ServiceProvider).CheckPermissionsAsync(context));
    }

    [Fact]
    public async Task Settings_page_shows_the_stored_settings_and_hides_menu_status_while_the_menu_is_on_top()
    {
        AddHost(Services);
        // MenuPlacement is left unset, so it stays Left, its first value, and the Menu status
        // field is shown.
        await Services.GetRequiredService<IFermionThemeSettingsAppService>().UpdateAsync(new UpdateFermionThemeSettingsDto
        {
            Style = FermionStyle.Style2, PublicLayoutStyle = FermionStyle.Style4, MenuStatus = MenuStatus.OpenOnHover, BoxedLayout = true
        });

        var page = Render<FermionThemeSettingManagementComponent>();

        Assert.Equal(["Style", "Public layout style", "Menu placement", "Menu status"], page.FindAll("label.form-label").Select(label => label.TextContent));
        // Each select's value attribute is its enum value's ToString, as the stub Select renders
        // it.
        Assert.Equal(["Style2", "Style4", "Left", "OpenOnHover"], page.FindAll("select").Select(select => select.GetAttribute("value")));
        Assert.Equal("Boxed layout", page.Find("label:has(input[type=checkbox][checked])").TextContent);

        // Index 2 is the Menu placement select; "Top" converts to MenuPlacement.Top and the page
        // re-renders without the Menu status field.
        page.FindAll("select")[2].Change("Top");
        Assert.DoesNotContain("Menu status", page.Markup);

        // The hidden value is kept: placing the menu left again shows it unchanged.
        page.FindAll("select")[2].Change("Left");
        Assert.Equal("OpenOnHover", page.FindAll("select")[3].GetAttribute("value"));
    }

    [Fact]
    public async Task Save_stores_the_edited_settings_then_resets_the_cache_and_notifies_success()
    {
        AddHost(Services);
        // Registered after AddHost and before Render, the recorder replaces the logging services,
        // as the last registration wins.
        var calls = Record();
        var page = Render<FermionThemeSettingManagementComponent>();

        page.FindAll("select")[0].Change("Style3");
        page.FindAll("select")[1].Change("Style5");
        // Menu status changes before the menu goes on top, since after that its select, index 3,
        // is no longer rendered.
        page.FindAll("select")[3].Change("OpenOnHover");
        page.FindAll("select")[2].Change("Top");
        // The stub checkbox converts true to bool and sets BoxedLayout.
        page.Find("input[type=checkbox]").Change(true);
        // The only button is Save, which runs the save handler without posting a form.
        page.Find("button").Click();

        // The cache reset comes before the success notification.
        Assert.Equal(["reset", "success: Saved successfully"], calls);
        var saved = await Services.GetRequiredService<IFermionThemeSettingsAppService>().GetAsync();
        // The hidden Menu status value is saved too.
        Assert.Equal((FermionStyle.Style3, FermionStyle.Style5, MenuPlacement.Top, MenuStatus.OpenOnHover, true),
            (saved.Style, saved.PublicLayoutStyle, saved.MenuPlacement, saved.MenuStatus, saved.BoxedLayout));
    }

    [Fact]
    public void A_failing_save_is_handled_without_cache_reset_or_success()
    {
        AddHost(Services);
        var calls = Record();
        // Added after AddHost, this singleton replaces the module's settings service for the page.
        Services.AddSingleton<IFermionThemeSettingsAppService, FailingSettingsService>();

        // Saving with no edits is enough, as UpdateAsync throws before anything is stored.
        Render<FermionThemeSettingManagementComponent>().Find("button").Click();

        // Only the exception's message is recorded, so neither a cache reset nor a success
        // notification follows a failed update.
        Assert.Equal(["error: The settings could not be saved."], calls);
    }

    // Records the cache resets, notifications and messages.
    private List<string> Record()
    {
        var recorder = new Recorder();
        Services.AddSingleton<ICurrentApplicationConfigurationCacheResetService>(recorder);
        Services.AddSingleton<IUiNotificationService>(recorder);
        Services.AddSingleton<IUiMessageService>(recorder);
        return recorder.Calls;
    }

    /// <summary>
    /// One instance serves all three interfaces, so every call lands in one list in the order made.
    /// </summary>
    private sealed class Recorder : ICurrentApplicationConfigurationCacheResetService, IUiNotificationService, IUiMessageService
    {
        public List<string> Calls { get; } = [];

        public Task ResetAsync() => Record("reset");

        public Task Success(string message) => Record("success: " + message);

        public Task Error(string message) => Record("error: " + message);

        private Task Record(string call)
        {
            Calls.Add(call);
            return Task.CompletedTask;
        }
    }

    private sealed class FailingSettingsService : IFermionThemeSettingsAppService
    {
        /// <summary>
        /// Default settings let the page render before the failing save.
        /// </summary>
        public Task<FermionThemeSettingsDto> GetAsync() => Task.FromResult(new FermionThemeSettingsDto());

        public Task UpdateAsync(UpdateFermionThemeSettingsDto input) => throw new InvalidOperationException("The settings could not be saved.");
    }
}
