// Stand-in for Blazorise (not served: paid licence): plain HTML form elements with two-way binding.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise;

public abstract class HtmlElement(string tag, string? cssClass = null) : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public Dictionary<string, object>? Attributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, tag);
        builder.AddAttribute(1, "class", cssClass);
        builder.AddMultipleAttributes(2, Attributes);
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }
}

public class Form() : HtmlElement("form");

public class Row() : HtmlElement("div", "row");

public class Column() : HtmlElement("div", "col");

public class Field() : HtmlElement("div", "mb-3");

public class FieldLabel() : HtmlElement("label", "form-label");

/// <summary>
/// A form input whose change hands the typed value on.
/// </summary>
public abstract class BoundInput<TValue> : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    protected EventCallback<ChangeEventArgs> OnChange(EventCallback<TValue> changed)
    {
        return EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
            BindConverter.TryConvertTo<TValue>(e.Value, null, out var value) ? changed.InvokeAsync(value!) : Task.CompletedTask);
    }
}

public class Select<TValue> : BoundInput<TValue>
{
    [Parameter]
    public TValue? SelectedValue { get; set; }

    [Parameter]
    public EventCallback<TValue> SelectedValueChanged { get; set; }

    /// <summary>
    /// This parameter, like CheckedExpression below, is accepted but unused in this stub, whereas
    /// Blazorise uses it to tie the input to form validation.
    /// </summary>
    [Parameter]
    public Expression<Func<TValue>>? SelectedValueExpression { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "select");
        builder.AddAttribute(1, "class", "form-select");
        builder.AddAttribute(2, "value", SelectedValue?.ToString());
        builder.AddAttribute(3, "onchange", OnChange(SelectedValueChanged));
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }
}

public class SelectItem<TValue> : ComponentBase
{
    [Parameter]
    public TValue? Value { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "option");
        builder.AddAttribute(1, "value", Value?.ToString());
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}

public class Check<TValue> : BoundInput<TValue>
{
    [Parameter]
    public TValue? Checked { get; set; }

    [Parameter]
    public EventCallback<TValue> CheckedChanged { get; set; }

    [Parameter]
    public Expression<Func<TValue>>? CheckedExpression { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "label");
        builder.OpenElement(1, "input");
        builder.AddAttribute(2, "type", "checkbox");
        builder.AddAttribute(3, "checked", Checked);
        builder.AddAttribute(4, "onchange", OnChange(CheckedChanged));
        builder.CloseElement();
        builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }
}
