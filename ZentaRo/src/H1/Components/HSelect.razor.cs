/*
 * Implements a searchable dropdown select: a text input with an arrow toggle and a virtualized
 * list of options. Typing filters the full Options list by case-insensitive substring on ItemName
 * into OptionItems, which GetItems pages out to the Virtualize list. Picking a row sets
 * SelectedText and SelectedValue and raises SelectedValueChanged and ValueChanged. Opening the
 * list measures the input through JS calls to build DropdownStyle. After the first render, a JS
 * outside-click hook receives a reference to this instance so it can call OnCloseVirtualScroll.
 * SelectedText, SelectedValue, OptionItems and IsDropdownOpen are shared by all of these paths.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using System.Linq;
using ZentaRo.Model.Common;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.H1.Components;

/// <summary>
/// TItem is the option type, TItemValue is what ItemValue returns for an option, and TValue is the
/// bound value type; SelectItem converts from the second to the third with a cast through object.
/// </summary>
public class HSelect<TItem, TValue, TItemValue> : ComponentBase
{
    /// <summary>
    /// Sequence numbers are fixed per position so the renderer can diff each render against the
    /// last. The list subtree is emitted only while IsDropdownOpen is true.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Only an explicit true disables the control; null and false both render as enabled.
        // Disabled only changes CSS classes here, and the click handler stays attached.
        bool isDisabled = Disabled == true;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "selectdiv " + (isDisabled ? "disabled" : ""));
        builder.AddAttribute(2, "style", style + " " + (IsNeedSelectDivRelative ? "position: relative" : ""));
        // The outer div is captured so SetupOnOutsideClick can hand it to the JS outside-click
        // hook.
        builder.AddElementReferenceCapture(3, value => AutoCompleteDivRef = value);

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ToggleDropdown)));
        builder.AddAttribute(6, "class", "select-container " + (isDisabled ? "disabledBorderColor" : ""));
        builder.AddAttribute(7, "style", "border-radius:5px");
        // This container is what UpdateDropdownPosition measures with getBoundingClientRect.
        builder.AddElementReferenceCapture(8, value => AutoCompleteRef = value);

        builder.OpenElement(9, "input");
        builder.AddAttribute(10, "type", "text");
        builder.AddAttribute(11, "class", isDisabled ? "disabledColor" : "");
        builder.AddAttribute(12, "style", "min-height:33px;border:0px;min-width:80%;border: none;  outline: none; ");
        // Each keystroke goes to TextOnSearch, which filters OptionItems and opens the list; the
        // onchange binder below only writes SelectedText back when the edit is committed.
        builder.AddAttribute(13, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, new Action<ChangeEventArgs>(TextOnSearch)));
        builder.AddAttribute(14, "value", BindConverter.FormatValue(SelectedText));
        builder.AddAttribute(15, "onchange", EventCallback.Factory.CreateBinder(this, new Action<string?>(value => SelectedText = value), SelectedText));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();

        builder.AddMarkupContent(16, "\r\n        ");
        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "arrow");
        if (IsDropdownOpen)
        {
            builder.AddMarkupContent(19, "<i class=\"fa fa-angle-up\"></i>");
        }
        else
        {
            builder.AddMarkupContent(20, "<i class=\"fa fa-angle-down\"></i>");
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(21, "\r\n    ");
        builder.OpenElement(22, "div");
        // This wrapper is rendered even while the list is closed. DropdownStyle comes last so its
        // properties override the earlier ones; it starts as "display: none;" from
        // OnInitializedAsync until UpdateDropdownPosition replaces it.
        builder.AddAttribute(23, "style", "position: absolute; width:100%; " + style + " " + DropdownStyle);
        if (IsDropdownOpen)
        {
            // Rows are matched by string form, so an item value of 5 highlights when SelectedValue
            // prints as "5", even if the two types differ.
            string? valueStr = SelectedValue?.ToString();
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "dropdown v-list-group");
            builder.AddAttribute(26, "style", "height:200px; " + style);

            builder.OpenComponent<Virtualize<TItem>>(27);
            builder.AddAttribute(28, "ItemsProvider", new ItemsProviderDelegate<TItem>(GetItems));
            // ItemSize 40 must match the row's inline height:40px, or Virtualize will compute
            // wrong scroll offsets; OverscanCount renders 15 extra rows beyond the visible window.
            builder.AddAttribute(29, "ItemSize", 40f);
            builder.AddAttribute(30, "OverscanCount", 15);
            builder.AddAttribute(31, "ChildContent", (RenderFragment<TItem>)(context => itemBuilder =>
            {
                string itemClass;
                // If ItemValue throws for an item, the row still renders, just without the
                // selected highlight.
                try
                {
                    var itemValue = ItemValue(context);
                    itemClass = itemValue != null && itemValue.ToString()!.Equals(valueStr)
                        ? "currentOption OptionSelected"
                        : "currentOption";
                }
                catch (Exception)
                {
                    itemClass = "currentOption";
                }
                itemBuilder.OpenElement(32, "div");
                itemBuilder.AddAttribute(33, "class", itemClass);
                itemBuilder.AddAttribute(34, "style", "height:40px;padding:0 16px;line-height:40px;overflow: hidden; white-space: nowrap;text-overflow: ellipsis;");
                itemBuilder.AddAttribute(35, "x-on:click", "hide()");
                itemBuilder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => SelectItem(context))));
                itemBuilder.AddContent(37, ItemName(context));
                itemBuilder.CloseElement();
            }));
            // The captured Virtualize instance lets TextOnSearch ask it to re-request items after
            // the filter changes.
            builder.AddComponentReferenceCapture(38, component => virtualizeComponent = (Virtualize<TItem>)component);
            builder.CloseComponent();

            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(39, "\r\n");
        // Every instance of the component emits this style block setting relative positioning on
        // body.
        builder.AddMarkupContent(40, "<style>\r\n    body {\r\n        position: relative; /* 为整个页面设置相对定位 */\r\n    }\r\n</style>");
    }

    [Parameter]
    public string style { get; set; }
    public List<TItem> OptionItemList { get; set; }

    /// <summary>
    /// The setter only reacts when a different list reference is assigned; mutating the same list
    /// in place leaves OptionItems and SelectedText untouched. On a new list it resets the visible
    /// list to the full list, drops any active filter, and looks up SelectedText by comparing
    /// ToString forms of item values with SelectedValue. If SelectedValue is null or nothing
    /// matches, the text is cleared.
    /// </summary>
    [Parameter]
    public List<TItem> Options
    {
        set
        {
            if (OptionItemList != value)
            {
                OptionItemList = value;
                OptionItems = value;
                try
                {
                    if (SelectedValue != null && OptionItems!.Any(l => l != null && ItemValue(l) != null && ItemValue(l)!.ToString()!.Equals(SelectedValue!.ToString())))
                    {
                        SelectedText = ItemName(OptionItems!.Find(l => l != null && ItemValue(l) != null && ItemValue(l)!.ToString()!.Equals(SelectedValue!.ToString()))!);
                    }
                    else
                    {
                        SelectedText = "";
                    }
                }
                catch (Exception e)
                {
                }
            }
        }
        get => OptionItemList;
    }

    /// <summary>
    /// Holds the currently visible, possibly filtered, list that GetItems reads from. The Options
    /// setter, TextOnSearch and OnInitializedAsync overwrite it.
    /// </summary>
    [Parameter]
    public List<TItem> OptionItems { get; set; }

    [Parameter]
    public EventCallback<TValue?> SelectedValueChanged { get; set; }

    [Parameter]
    public EventCallback<string?> SearchOnBlur { get; set; }

    [Parameter]
    public EventCallback<string?> SearchOnInput { get; set; }

    [Parameter]
    public Func<TItem, string> ItemName { set; get; }

    [Parameter]
    public Func<TItem, TItemValue> ItemValue { get; set; }
    private bool IsDropdownOpen { get; set; }
    private TItemValue? SelectedItem { get; set; }

    [Parameter]
    public string? SelectedText { get; set; }

    /// <summary>
    /// This is not a parameter itself; the Value parameter reads and writes through it.
    /// </summary>
    public TValue? SelectedValue { get; set; }

    [Parameter]
    public double? FHeight { get; set; }


    /// <summary>
    /// Only the opening transition recomputes the position. Closing just flips the flag, and the
    /// Blazor event re-renders, which removes the list.
    /// </summary>
    private async void ToggleDropdown()
    {
        try
        {
            IsDropdownOpen = !IsDropdownOpen;
            if (IsDropdownOpen)
            {
                await UpdateDropdownPosition();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A null item is ignored. Otherwise, the text is set before the value, then both callbacks are
    /// raised without awaiting, and the list is closed and re-rendered.
    /// </summary>
    private async void SelectItem(TItem item)
    {
        try
        {
            if (item == null)
            {
                return;
            }

            SelectedText = ItemName(item);
            object? value = ItemValue(item);
            // The boxed item value must be cast-compatible with TValue. If it is not, the cast
            // throws, the catch ends the method, and SelectedText has already been updated.
            SelectedValue = value != null ? (TValue)value : default;
            // Raises SelectedValueChanged and ValueChanged so a two-way bound Value stays in step.
            SelectedValueChanged.InvokeAsync(SelectedValue);
            ValueChanged.InvokeAsync(SelectedValue);
            IsDropdownOpen = false;
            await InvokeAsync(StateHasChanged);
        }
        catch (Exception)
        {
        }
    }

    private bool IsLoading { set; get; } = false;

    [Parameter]
    public bool? Disabled { set; get; } = null;
    [Parameter]
    public bool IsNeedSelectDivRelative { set; get; } = false;
    public List<string> strList { get; set; }

    /// <summary>
    /// Unlike the Options setter, this matches items with Equals on the values rather than their
    /// string forms. ValueChanged is raised from here only when a matching item is found. With no
    /// match, SelectedValue still takes the new value but the text is cleared.
    /// </summary>
    [Parameter]
    public TValue? Value
    {
        get => SelectedValue;
        set
        {
            try
            {
                if (SelectedValue == null && value != null || !SelectedValue!.Equals(value))
                {
                    SelectedValue = value;
                    if (SelectedValue != null && Options != null && Options!.Any(l => ItemValue(l) != null && ItemValue(l)!.Equals(SelectedValue)))
                    {
                        SelectedText = ItemName(Options.Find(l => ItemValue(l)!.Equals(SelectedValue))!);
                        ValueChanged.InvokeAsync(value);
                    }
                    else
                    {
                        SelectedText = "";
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    [Parameter]
    public EventCallback<TValue> ValueChanged { get; set; }

    /// <summary>
    /// Virtualize calls this with a start index and a count; the total returned is the full
    /// OptionItems count, so the scrollbar is sized for the whole list. For example, with 100
    /// items, StartIndex 90 and Count 25, numberOfItems is min(25, 10) = 10, items 90 to 99 are
    /// returned, and the total is 100.
    /// </summary>
    private async ValueTask<ItemsProviderResult<TItem>> GetItems(ItemsProviderRequest request)
    {
        // While IsLoading is set, a request is answered with an empty page and a total of 0.
        if (IsLoading)
        {
            return new ItemsProviderResult<TItem>(new List<TItem>(), 0);
        }
        try
        {
            IsLoading = true;
            if (OptionItems == null)
            {
                return new ItemsProviderResult<TItem>(new List<TItem>(), 0);
            }
            var numberOfItems = Math.Min(request.Count, OptionItems!.Count - request.StartIndex);
            var items = OptionItems!.Skip(request.StartIndex).Take(numberOfItems);
            return new ItemsProviderResult<TItem>(items, OptionItems!.Count);
        }
        catch (Exception)
        {
            return new ItemsProviderResult<TItem>(new List<TItem>(), 0);
        }
        finally
        {
            Task.Delay(100);
            IsLoading = false;
        }

    }

    public ElementReference AutoCompleteRef { get; set; }
    public ElementReference AutoCompleteDivRef { get; set; }
    private Virtualize<TItem>? virtualizeComponent;

    /// <summary>
    /// A null input value restores the full list. Otherwise, names containing the typed text in any
    /// case are kept; for example, "ab" keeps "Cable" and "ABC". The list is then opened, and an
    /// existing Virtualize is refreshed so it re-requests pages from the new OptionItems.
    /// </summary>
    private async void TextOnSearch(ChangeEventArgs e)
    {
        try
        {
            if (e.Value == null)
            {
                SelectedText = "";
                OptionItems = Options!;
            }
            else
            {
                SelectedText = e.Value!.ToString();
                OptionItems = Options!.FindAll(l => ItemName(l).IndexOf(SelectedText!,
                      StringComparison.OrdinalIgnoreCase) >= 0);
            }
            IsDropdownOpen = true;
            if (virtualizeComponent != null)
            {
                await virtualizeComponent?.RefreshDataAsync()!;
            }
            StateHasChanged();
        }
        catch (Exception)
        {
        }

    }

    /// <summary>
    /// Forwards the current text to the SearchOnBlur callback without awaiting it.
    /// </summary>
    private async void SerchOnBlur()
    {
        SearchOnBlur.InvokeAsync(SelectedText);
    }

    /// <summary>
    /// Forwards the current text to the SearchOnInput callback without awaiting it.
    /// </summary>
    private async void GetItemByStr()
    {
        SearchOnInput.InvokeAsync(SelectedText);
    }

    /// <summary>
    /// Called from JS through the reference registered in SetupOnOutsideClick, and does nothing
    /// while the list is closed. The text is kept only if it exactly equals some option's name,
    /// case-sensitively unlike the search filter; otherwise it is cleared. SelectedValue is left
    /// unchanged.
    /// </summary>
    [JSInvokable]
    public void OnCloseVirtualScroll()
    {
        try
        {
            if (!IsDropdownOpen)
            {

                return;
            }
            if (!Options.Any(l => ItemName(l).Equals(SelectedText)))
            {
                SelectedText = "";
            }
            IsDropdownOpen = false;
            StateHasChanged();
        }
        catch (Exception)
        {
        }

    }

    private string DropdownStyle { get; set; }
    /// <summary>
    /// With a 200px list, if FHeight is 800 and the input's bottom is at 650, dy is 800 - 850 =
    /// -50, so the list is placed above the input; otherwise it goes below. In relative mode, plain
    /// CSS offsets with a 5px gap are used. Otherwise, absolute coordinates are derived from the
    /// measured rectangle and viewport width.
    /// </summary>
    private async Task UpdateDropdownPosition()
    {
        try
        {

            if (IsDropdownOpen)
            {
                var rect = await JS.InvokeAsync<DOMRect>("getBoundingClientRect", AutoCompleteRef);
                int dropdownHeight = 200;
                if (FHeight == null)
                {
                    // FHeight is read from JS only when no value was supplied, and the result is
                    // kept for later openings.
                    FHeight = await JS.InvokeAsync<double>("getViewportHeight");
                }
                var viewportWidth = await JS.InvokeAsync<double>("getViewportWidth");
                double rx = viewportWidth - rect.right;
                double? dy = (FHeight - (rect.bottom + dropdownHeight));
                if (dy < 0)
                {
                    if (!IsNeedSelectDivRelative)
                    {
                        DropdownStyle = $"width:{rect.width}px;right:{rx - 15}px;top:{rect.top - dropdownHeight - 60}px;";
                    }
                    else
                    {
                        DropdownStyle = "bottom: calc(100% + 5px);";
                    }
                }
                else
                {
                    if (!IsNeedSelectDivRelative)
                    {
                        DropdownStyle = $"width:{rect.width}px;top: {rect.bottom - 60}px;right:{rx - 15}px;";
                    }
                    else
                    {
                        DropdownStyle = "top: calc(100% + 5px);";
                    }
                }
                await InvokeAsync(StateHasChanged);
            }
        }
        catch (Exception)
        {
        }

    }

    /// <summary>
    /// Passes the outer div and a DotNetObjectReference to this instance to the JS function
    /// setupOnOutsideClick, through which the JSInvokable OnCloseVirtualScroll can be called.
    /// </summary>
    private async void SetupOnOutsideClick()
    {
        try
        {
            await JS.InvokeVoidAsync("setupOnOutsideClick", AutoCompleteDivRef, DotNetObjectReference.Create(this));

        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Copies Options into OptionItems and resolves the initial text from Value with Equals. The
    /// list starts hidden through DropdownStyle.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        try
        {
            OptionItems = Options;
            if (Value != null && Options!.Any(l => ItemValue(l) != null && ItemValue(l)!.Equals(Value)))
            {
                SelectedText = ItemName(Options.Find(l => ItemValue(l)!.Equals(Value))!);
            }
            DropdownStyle = IsDropdownOpen ? "" : "display: none;";
        }
        catch (Exception e)
        {
        }
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Element references are only valid after the first render, so the JS measurement and hook
    /// registration wait for it. At that point the list is closed, so UpdateDropdownPosition leaves
    /// DropdownStyle as it is.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await UpdateDropdownPosition();
            SetupOnOutsideClick();
        }
    }

    [Inject]
    private IJSRuntime JS { get; set; }
    [Inject]
    private UtilService UtilSer { get; set; }
    [Inject]
    private AvaloniaFileService FileService { get; set; }
    [Inject]
    private Masa.Blazor.IPopupService PopupService { get; set; }
    [Inject]
    private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject]
    private NavigationManager NavMan { get; set; }
    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; }
    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; }

}
