/*
 * Blazor component that loads the Fermion theme settings, lets the user edit them in a Blazorise
 * form, and saves them back. OnInitializedAsync fetches the current settings and copies them into
 * an editable update DTO held in FermionSettings. BuildRenderTree draws nothing until that DTO
 * exists. Each select and the checkbox write straight into that DTO through change callbacks, so
 * edits stay in memory until the submit button runs UpdateSettingsAsync. Saving sends the DTO to
 * the app service, resets the cached application configuration and shows a success notice; any
 * exception goes to the base class error handler.
 */
using Blazorise;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Ixtetor.Galralin.AspNetCore.Components;
using Ixtetor.Galralin.AspNetCore.Components.Messages;
using Ixtetor.Galralin.AspNetCore.Components.Web.Configuration;
using Ixtetor.Galralin.BlazoriseUI.Components;
using Ixtetor.Galralin.FermionTheme.Management.Localization;

namespace Ixtetor.Galralin.FermionTheme.Management.Blazor.Pages.FermionThemeManagement.FermionThemeSettingGroup;

public class FermionThemeSettingManagementComponent : GalralinComponentBase
{
    /// <summary>
    /// Used both as the form's id and as the submit button's Form attribute, which ties the button
    /// to this form, so the two must match.
    /// </summary>
    private const string EditFormId = "FermionThemeSettingEditForm";

    [Inject]
    protected IFermionThemeSettingsAppService FermionThemeSettingsAppService { get; set; } = default!;

    [Inject]
    private ICurrentApplicationConfigurationCacheResetService CurrentApplicationConfigurationCacheResetService { get; set; } = default!;

    [Inject]
    protected IUiMessageService UiMessageService { get; set; } = default!;
    [Inject]
    protected IStringLocalizer<FermionThemeManagementResource> L { get; set; } = default!;

    /// <summary>
    /// Null until OnInitializedAsync finishes; the render callbacks capture this object and change
    /// its properties in place.
    /// </summary>
    protected UpdateFermionThemeSettingsDto? FermionSettings;

    protected override async Task OnInitializedAsync()
    {
        // The fetched values are copied one by one into a new update DTO, so the page edits its
        // own object.
        var settings = await FermionThemeSettingsAppService.GetAsync();
        FermionSettings = new UpdateFermionThemeSettingsDto
        {
            BoxedLayout = settings.BoxedLayout,
            MenuPlacement = settings.MenuPlacement,
            MenuStatus=settings.MenuStatus,
            Style=settings.Style,
            PublicLayoutStyle=settings.PublicLayoutStyle
        };
    }
    protected virtual async Task UpdateSettingsAsync()
    {
        try
        {
            // FermionSettings is set by the time this runs, because the submit button only renders
            // once BuildRenderTree has a non-null DTO.
            await FermionThemeSettingsAppService.UpdateAsync(FermionSettings);

            // Runs only after UpdateAsync succeeds; if the update throws, neither the cache reset
            // nor the success notice happens.
            await CurrentApplicationConfigurationCacheResetService.ResetAsync();
            await Notify.Success(L["SavedSuccessfully"]);
        }
        catch (Exception ex)
        {
            // Failures from the update, the reset or the notice all end up here instead of
            // escaping the click callback.
            await HandleErrorAsync(ex);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Copied into a local so every nested lambda captures the same object that was
        // null-checked below.
        var settings = FermionSettings;
        if (settings == null)
        {
            // Before the settings load, not even the form shell is rendered.
            return;
        }

        // Sequence numbers restart at 0 inside each RenderFragment, since each fragment has its
        // own builder; Blazor diffs by them, so they must stay fixed per call site.
        builder.OpenComponent<Form>(0);
        builder.AddAttribute(1, "id", EditFormId);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(formBuilder =>
        {
            formBuilder.OpenComponent<Row>(0);
            formBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<Column>(0);
                rowBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(columnBuilder =>
                {
                    // Sequences step by two (0, 2, 4, 6) because BuildSelectField uses sequence
                    // for the Field and sequence + 1 for its content, e.g. 4 takes 4 and 5.
                    BuildSelectField<FermionStyle>(columnBuilder, 0, L["DisplayName:Style"],
                        settings.Style,
                        value => settings.Style = value,
                        () => settings.Style,
                        (FermionStyle.Style1, "Style 1"),
                        (FermionStyle.Style2, "Style 2"),
                        (FermionStyle.Style3, "Style 3"),
                        (FermionStyle.Style4, "Style 4"),
                        (FermionStyle.Style5, "Style 5"),
                        (FermionStyle.Style6, "Style 6"));

                    BuildSelectField<FermionStyle>(columnBuilder, 2, L["DisplayName:PublicLayoutStyle"],
                        settings.PublicLayoutStyle,
                        value => settings.PublicLayoutStyle = value,
                        () => settings.PublicLayoutStyle,
                        (FermionStyle.Style1, "Style 1"),
                        (FermionStyle.Style2, "Style 2"),
                        (FermionStyle.Style3, "Style 3"),
                        (FermionStyle.Style4, "Style 4"),
                        (FermionStyle.Style5, "Style 5"),
                        (FermionStyle.Style6, "Style 6"));

                    // Localized labels convert implicitly from LocalizedString to the tuple's
                    // string Text.
                    BuildSelectField<MenuPlacement>(columnBuilder, 4, L["DisplayName:MenuPlacement"],
                        settings.MenuPlacement,
                        value => settings.MenuPlacement = value,
                        () => settings.MenuPlacement,
                        (MenuPlacement.Left, L["Left"]),
                        (MenuPlacement.Top, L["Top"]));

                    // With Top placement this field is skipped on re-render, but MenuStatus keeps
                    // its stored value and is still saved.
                    if (settings.MenuPlacement != MenuPlacement.Top)
                    {
                        BuildSelectField<MenuStatus>(columnBuilder, 6, L["DisplayName:MenuStatus"],
                            settings.MenuStatus,
                            value => settings.MenuStatus = value,
                            () => settings.MenuStatus,
                            (MenuStatus.AlwaysOpened, L["AlwaysOpened"]),
                            (MenuStatus.OpenOnHover, L["OpenOnHover"]));
                    }

                    // Sequences 8 and 9 follow the last select's 6 and 7, so nothing collides
                    // whether or not the MenuStatus field is rendered.
                    columnBuilder.OpenComponent<Field>(8);
                    columnBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(fieldBuilder =>
                    {
                        fieldBuilder.OpenComponent<Check<bool>>(0);
                        fieldBuilder.AddAttribute(1, "Checked", settings.BoxedLayout);
                        // Writes the toggle straight into the DTO; nothing is persisted until the
                        // submit button is clicked.
                        fieldBuilder.AddAttribute(2, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => settings.BoxedLayout = value));
                        fieldBuilder.AddAttribute(3, "CheckedExpression", (Expression<Func<bool>>)(() => settings.BoxedLayout));
                        fieldBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(checkBuilder =>
                        {
                            checkBuilder.AddContent(0, L["DisplayName:BoxedLayout"].Value);
                        }));
                        fieldBuilder.CloseComponent();
                    }));
                    columnBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
            }));
            formBuilder.CloseComponent();

            // Takes sequence 2 after the first Row's 0 and 1; the second Row then uses 3 and 4.
            formBuilder.AddMarkupContent(2, "<hr class=\"my-4\">");

            formBuilder.OpenComponent<Row>(3);
            formBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<Column>(0);
                rowBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(columnBuilder =>
                {
                    columnBuilder.OpenComponent<SubmitButton>(0);
                    columnBuilder.AddAttribute(1, "Form", EditFormId);
                    // Because this component is the callback target, it re-renders after the save
                    // attempt.
                    columnBuilder.AddAttribute(2, "Clicked", EventCallback.Factory.Create(this, UpdateSettingsAsync));
                    columnBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
            }));
            formBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders a labeled Blazorise select bound to one DTO property and uses two sequence numbers,
    /// sequence and sequence + 1, in the caller's builder. The selected value sets the shown
    /// choice, the setter writes picks back, and the expression identifies the bound property.
    /// Options follow the items order, and an empty items array yields a select with no options.
    /// </summary>
    private void BuildSelectField<TValue>(
        RenderTreeBuilder builder,
        int sequence,
        string label,
        TValue selectedValue,
        Action<TValue> selectedValueChanged,
        Expression<Func<TValue>> selectedValueExpression,
        params (TValue Value, string Text)[] items)
    {
        builder.OpenComponent<Field>(sequence);
        builder.AddAttribute(sequence + 1, "ChildContent", (RenderFragment)(fieldBuilder =>
        {
            fieldBuilder.OpenComponent<FieldLabel>(0);
            fieldBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(labelBuilder =>
            {
                labelBuilder.AddContent(0, label);
            }));
            fieldBuilder.CloseComponent();

            fieldBuilder.OpenComponent<Select<TValue>>(2);
            fieldBuilder.AddAttribute(3, "SelectedValue", selectedValue);
            // Creating the callback with this component as receiver re-renders it after each pick,
            // which is what shows or hides the MenuStatus field.
            fieldBuilder.AddAttribute(4, "SelectedValueChanged", EventCallback.Factory.Create<TValue>(this, selectedValueChanged));
            fieldBuilder.AddAttribute(5, "SelectedValueExpression", selectedValueExpression);
            fieldBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(selectBuilder =>
            {
                // Each option reuses sequences 0 to 2, which Blazor accepts for frames emitted in
                // a loop.
                foreach (var item in items)
                {
                    selectBuilder.OpenComponent<SelectItem<TValue>>(0);
                    selectBuilder.AddAttribute(1, "Value", item.Value);
                    selectBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        itemBuilder.AddContent(0, item.Text);
                    }));
                    selectBuilder.CloseComponent();
                }
            }));
            fieldBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
