using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ZentaRo.Pages.H1.Components;

namespace ZentaRo.Components
{
    /// <summary>
    /// The searchable list of the RA89 tone pages: the H1 pages' HSelect. An item picked reaches
    /// the page through ValueChanged.
    /// </summary>
    public class VirtualizeSelect<TItem, TValue, TItemValue> : HSelect<TItem, TValue, TItemValue>
    {
        protected override void OnParametersSet()
        {
            SelectedValueChanged = EventCallback.Factory.Create<TValue>(this, Picked);
            base.OnParametersSet();
        }

        protected virtual async Task Picked(TValue value)
        {
            await ValueChanged.InvokeAsync(value);
        }
    }

    /// <summary>
    /// The list where a tone can also be typed: with EnableCustomInput, the text in the field goes
    /// to SearchOnBlur when the field loses focus; OnChange follows a pick.
    /// </summary>
    public class EditableVirtualizeSelect<TItem, TValue, TItemValue> : VirtualizeSelect<TItem, TValue, TItemValue>
    {
        [Parameter]
        public bool EnableCustomInput { get; set; }

        [Parameter]
        public EventCallback OnChange { get; set; }

        protected override async Task Picked(TValue value)
        {
            await base.Picked(value);
            await OnChange.InvokeAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            if (EnableCustomInput)
            {
                // focusout, unlike blur, reaches this element from the field inside it.
                builder.AddAttribute(1, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, () => SearchOnBlur.InvokeAsync(SelectedText)));
            }
            builder.OpenRegion(2);
            base.BuildRenderTree(builder);
            builder.CloseRegion();
            builder.CloseElement();
        }
    }
}
