// Stand-in for MASA Blazor's preset modal (Masa.Blazor.Presets.PModal), not served, with its
// event args and button props. While Value is true it shows a dialog with the title, the content
// and Cancel/Save buttons: Save fires OnSave, Cancel fires OnCancel (the page closes the modal by
// setting Value); without an OnCancel handler, Cancel closes it. The close mark, and a click
// beside the dialog unless Persistent, close it through ValueChanged(false).
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Stubs;

namespace Masa.Blazor.Presets
{
    public class ModalActionEventArgs : EventArgs
    {
    }

    /// <summary>Looks of a modal/drawer button.</summary>
    public class ModalButtonProps
    {
        public string Color { get; set; }
        public bool Depressed { get; set; }
    }

    public class PModal : StubComponentBase
    {
        [Inject] private BlazorComponent.I18n.I18n I18n { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool Value { get; set; }
        [Parameter] public EventCallback<bool> ValueChanged { get; set; }
        [Parameter] public Expression<Func<bool>> ValueExpression { get; set; }
        [Parameter] public string Title { get; set; }
        [Parameter] public StringNumber Width { get; set; }
        [Parameter] public StringNumber MaxWidth { get; set; }
        [Parameter] public bool Persistent { get; set; }
        [Parameter] public string SaveText { get; set; }
        [Parameter] public string CancelText { get; set; }
        [Parameter] public bool HideCancelAction { get; set; }
        [Parameter] public EventCallback<ModalActionEventArgs> OnSave { get; set; }
        [Parameter] public EventCallback<ModalActionEventArgs> OnCancel { get; set; }

        private Task Close() => ValueChanged.InvokeAsync(false);

        private Task Outside() => Persistent ? Task.CompletedTask : Close();

        private Task Cancel() => OnCancel.HasDelegate ? OnCancel.InvokeAsync(new ModalActionEventArgs()) : Close();

        private Task Save() => OnSave.InvokeAsync(new ModalActionEventArgs());

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Value)
            {
                return;
            }
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "m-overlay");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create(this, Outside));
            builder.CloseElement();
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "m-dialog__container");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", Join("m-dialog", Class));
            builder.AddAttribute(7, "role", "dialog");
            builder.AddAttribute(8, "style", $"width:{Width?.ToUnit() ?? "auto"};max-width:{MaxWidth?.ToUnit() ?? "90vw"};" + Style);
            AddHtmlAttributes(builder, 9);
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "m-card");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "m-card__title");
            builder.OpenElement(14, "span");
            builder.AddContent(15, Title);
            builder.CloseElement();
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "spacer");
            builder.CloseElement();
            builder.OpenElement(18, "button");
            builder.AddAttribute(19, "type", "button");
            builder.AddAttribute(20, "class", "m-btn m-btn--text m-dialog__close");
            builder.AddAttribute(21, "onclick", EventCallback.Factory.Create(this, Close));
            builder.AddContent(22, "✕");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "m-card__text");
            builder.AddContent(25, ChildContent);
            builder.CloseElement();
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "m-card__actions");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "spacer");
            builder.CloseElement();
            if (!HideCancelAction)
            {
                builder.OpenElement(30, "button");
                builder.AddAttribute(31, "type", "button");
                builder.AddAttribute(32, "class", "m-btn m-btn--text");
                builder.AddAttribute(33, "onclick", EventCallback.Factory.Create(this, Cancel));
                builder.AddContent(34, CancelText ?? I18n.T("Cancel"));
                builder.CloseElement();
            }
            builder.OpenElement(35, "button");
            builder.AddAttribute(36, "type", "button");
            builder.AddAttribute(37, "class", "m-btn primary");
            builder.AddAttribute(38, "onclick", EventCallback.Factory.Create(this, Save));
            builder.AddContent(39, SaveText ?? I18n.T("Save"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
