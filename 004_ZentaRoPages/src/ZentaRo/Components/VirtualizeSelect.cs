using Microsoft.AspNetCore.Components;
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
    /// The list where a tone can also be typed (SearchOnBlur hands the text to the page); OnChange
    /// follows a pick.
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
    }
}
