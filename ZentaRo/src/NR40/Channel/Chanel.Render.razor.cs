/*
 * Builds the channel list page by hand on a RenderTreeBuilder instead of from markup. The root
 * tree holds a card, an edit dialog, an error modal and a progress dialog, and keeps references to
 * the edit and progress components in fields. The card's toolbar has Add, export and import
 * buttons, and its table lists NR40_Channel rows through a virtualized body. Each row shows plain
 * text, or input, select and autocomplete editors when the channel's IsEdit flag is set. Editors
 * write straight back into the row's channel object, and the component's On... handlers run after
 * each change.
 */
using Avalonia.Platform.Storage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ZentaRo.Pages.NR40.Channel;

[Route("/NR40/Chanel")]
public partial class Chanel : ProComponentBase
{
    /// <summary>
    /// Raw HTML for the single placeholder row in the table body while IsLoading is true. It is
    /// added as markup, so Blazor does not diff its contents; it is replaced as a whole once
    /// loading ends.
    /// </summary>
    private const string LoadingRowMarkup =
        "<tr><td colspan=\"13\" style=\"text-align:center\"><div style=\"height:400px;position:relative;padding-top:50%;left: 50%;transform: translate(-50%, -50%);\"><img src=\"img/loading.gif\" style=\"width:30px;height:30px\"></div></td></tr>";

    /// <summary>
    /// Sequence numbers here are fixed constants, one per call site, so Blazor can match frames
    /// between renders. Reusing or reordering them would make the diff treat components as new and
    /// lose their state.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)RenderCardContent);
        builder.CloseComponent();

        builder.OpenComponent<ChannelEdit>(2);
        // The edit dialog reports saved data back through OnEditCallBack. It gets the same RXList
        // and TXList instances the page holds.
        builder.AddComponentParameter(3, "OnDataChanged", EventCallback.Factory.Create<NR40_Channel>(this, OnEditCallBack));
        builder.AddComponentParameter(4, "RXList", RXList);
        builder.AddComponentParameter(5, "TXList", TXList);
        // Captures the rendered ChannelEdit instance so page code can call into it. The field is
        // only set after the first render has run.
        builder.AddComponentReferenceCapture(6, value => this.ChannelEdit = (ChannelEdit)value);
        builder.CloseComponent();

        builder.OpenComponent<MxModal>(7);
        builder.AddComponentParameter(8, "Title", T("Error"));
        builder.AddComponentParameter(9, "Persistent", true);
        // Saving the modal calls OnExportImportErrors and cancelling calls OnCancel. Persistent
        // above keeps the modal open on outside clicks, so one of these two buttons has to close
        // it.
        builder.AddComponentParameter(10, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, () => OnExportImportErrors()));
        builder.AddComponentParameter(11, "CancelText", T("Cancel"));
        builder.AddComponentParameter(12, "SaveText", T("Download"));
        builder.AddComponentParameter(13, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, () => OnCancel()));
        builder.AddComponentParameter(14, "MaxWidth", (BlazorComponent.StringNumber)400);
        // Value and ValueChanged bind the modal's visibility to the dialog field in both
        // directions. Setting dialog and re-rendering opens it, and a close inside the modal
        // writes false back.
        builder.AddComponentParameter(15, "Value", dialog);
        builder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(content => content.AddContent(0, T("ImportErrorMsg"))));
        builder.CloseComponent();

        builder.OpenComponent<ProgressDlg>(18);
        // The progress dialog is reached only through this captured reference. It takes no
        // parameters here.
        builder.AddComponentReferenceCapture(19, value => progressDlg = (ProgressDlg)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Fills the card with a title area, which holds the toolbar, and a text area, which holds the
    /// table. Both are passed as RenderFragments, so they render inside the card's own render
    /// cycle.
    /// </summary>
    private void RenderCardContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCardTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)RenderToolbar);
        builder.CloseComponent();

        builder.OpenComponent<MxCardText>(2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderTable);
        builder.CloseComponent();
    }

    private void RenderToolbar(RenderTreeBuilder builder)
    {
        // Each button gets its own outer sequence number (0, 1, 2). AddToolButton wraps it in a
        // region, so the inner numbers can repeat without clashing.
        AddToolButton(builder, 0, "margin-top:10px", T("Add"), () => OnAdd());
        AddToolButton(builder, 1, "margin-top:10px;margin-left:20px", T("导出"), () => OnExport());
        AddToolButton(builder, 2, "margin-top:10px;margin-left:20px", T("导入"), () => OnImport());
    }

    /// <summary>
    /// The region opened here gives this helper its own sequence space. Inside it the numbers 0 to
    /// 4 are local, so the same helper can be called many times from one builder.
    /// </summary>
    private void AddToolButton(RenderTreeBuilder builder, int sequence, string style, string text, Action onClick)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxButton>(0);
        builder.AddComponentParameter(1, "Style", style);
        builder.AddComponentParameter(2, "Color", "primary");
        // Created with this component as the receiver, so after onClick runs the page re-renders
        // without an explicit StateHasChanged.
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderTable(RenderTreeBuilder builder)
    {
        // The wrapping div exists so an ElementReference to the table area can be captured into
        // TableRef. A component such as MsTable cannot be captured as an element.
        builder.OpenElement(0, "div");
        builder.AddElementReferenceCapture(1, value => TableRef = value);
        builder.OpenComponent<MsTable>(2);
        builder.AddComponentParameter(3, "FixedHeader", true);
        builder.AddComponentParameter(4, "Class", "cpstable1");
        builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderTableContent);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderTableContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "thead");
        builder.OpenElement(1, "tr");
        // Header cells go through AddHeader with sequences 2 to 13. The first and last carry the
        // fixed-left and fixed-right classes with left/right offsets, so the channel number and
        // operation columns stay pinned while the table scrolls sideways.
        AddHeader(builder, 2, " text-start m-data-table__column--fixed-left first-fixed-column ", "width: 80px;min-width: 60px;left: 0px;padding: 0 3px;", T("信道"));
        AddHeader(builder, 3, "text-left", "padding: 0 3px;max-width:200px;min-width:100px;", T("信道名称"));
        AddHeader(builder, 4, "text-left", "padding: 0 3px;max-width:200px;min-width:150px;", T("接收频率[MHz]"));
        AddHeader(builder, 5, "text-left", "padding: 0 3px;max-width:200px;min-width:150px;", T("发射频率[MHz]"));
        AddHeader(builder, 6, "text-left", "padding: 0 3px;max-width:200px;min-width:100px;", T("信道类型"));
        AddHeader(builder, 7, "text-left", "padding: 0 3px;max-width:200px;min-width:100px;", T("功率"));
        AddHeader(builder, 8, "text-left", "padding: 0 3px;max-width:200px;min-width:100px;", T("带宽"));
        AddHeader(builder, 9, "text-left", "padding: 0 3px;max-width:200px;min-width:100px;", T("CTCSS/DCS 解码"));
        AddHeader(builder, 10, "text-left", "padding: 0 3px;max-width:200px;min-width:100px;", T("CTCSS/DCS 编码"));
        AddHeader(builder, 11, "text-left", "padding: 0 3px;max-width:200px;min-width:100px;", T("联系人"));
        AddHeader(builder, 12, "text-left", "padding: 0 3px;max-width:200px;min-width:100px;", T("对讲机 ID"));
        AddHeader(builder, 13, "text-center m-data-table__column--fixed-right first-fixed-column", "width: 100px;min-width: 100px;right: 0px;padding: 0 3px;", T("Operation"));
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(14, "tbody");
        // While loading, the Virtualize component is not created at all. Switching IsLoading back
        // to false builds a fresh Virtualize over List_Model.
        if (IsLoading)
        {
            builder.AddMarkupContent(15, LoadingRowMarkup);
        }
        else
        {
            // Virtualize renders only the rows near the visible area, plus 15 overscan rows on
            // each side. ItemSize is its starting height guess in pixels, which it adjusts from
            // the rows it measures.
            builder.OpenComponent<Virtualize<NR40_Channel>>(16);
            builder.AddComponentParameter(17, "Items", List_Model);
            builder.AddComponentParameter(18, "ItemSize", 10f);
            builder.AddComponentParameter(19, "OverscanCount", 15);
            // The spacer elements Virtualize inserts above and below the visible rows are tr
            // elements, so they stay valid children of the tbody.
            builder.AddComponentParameter(20, "SpacerElement", "tr");
            builder.AddComponentParameter(21, "ChildContent", (RenderFragment<NR40_Channel>)RenderRow);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    private static void AddHeader(RenderTreeBuilder builder, int sequence, string cssClass, string style, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "th");
        builder.AddAttribute(1, "class", cssClass);
        builder.AddAttribute(2, "style", style);
        builder.AddContent(3, text);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Returns a fragment for a single channel. Every lambda inside captures that channel, so edits
    /// and clicks act on the right list item. Element sequences go up in steps of ten per cell, so
    /// each cell has its own block of constants.
    /// </summary>
    private RenderFragment RenderRow(NR40_Channel channel) => builder =>
    {
        builder.OpenElement(0, "tr");
        // A click anywhere on the row calls DoubleClickRow with this row's channel.
        builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(channel)));

        builder.OpenElement(2, "td");
        builder.AddAttribute(3, "class", "text-start m-data-table__column--fixed-left first-fixed-column ");
        builder.AddAttribute(4, "style", "left: 0px;max-width:50px;padding: 0 3px;");
        builder.AddContent(5, channel.Index);
        builder.CloseElement();

        builder.OpenElement(10, "td");
        builder.AddAttribute(11, "class", "NR40texttd");
        // In view mode the cell shows the stored text. In edit mode it holds an input bound to the
        // same property. The other cells follow the same IsEdit switch.
        if (!channel.IsEdit)
        {
            builder.AddContent(12, channel.ChName);
        }
        else
        {
            // The name input passes an empty label, so a Label parameter is set. It is disabled
            // until RxFrequency has a value. Typing calls ValidateAlias and leaving the field
            // calls AliasOnBlur.
            AddTextInput(builder, 13, "max-width:200px;min-width:100px;", "", !channel.RxFrequency.HasValue,
                () => ValidateAlias(channel), () => AliasOnBlur(channel),
                channel.ChName, value => channel.ChName = value, () => channel.ChName);
        }
        builder.CloseElement();

        builder.OpenElement(20, "td");
        builder.AddAttribute(21, "class", "NR40texttd");
        if (!channel.IsEdit)
        {
            builder.AddContent(22, channel.RxFrequencyStr);
        }
        else
        {
            // The receive frequency input passes null for both label and disabled, so neither
            // parameter is sent and it stays editable even with no RxFrequency. Typing calls
            // RxNumOnIput and blur calls ValidateRxNum.
            AddTextInput(builder, 23, "max-width:200px;min-width:150px;", null, null,
                () => RxNumOnIput(channel), () => ValidateRxNum(channel),
                channel.RxFrequencyStr, value => channel.RxFrequencyStr = value, () => channel.RxFrequencyStr);
        }
        builder.CloseElement();

        builder.OpenElement(30, "td");
        builder.AddAttribute(31, "class", "NR40texttd");
        if (!channel.IsEdit)
        {
            builder.AddContent(32, channel.TxFrequencyStr);
        }
        else
        {
            // The transmit frequency input is disabled until RxFrequency has a value, so the
            // receive frequency must be entered first.
            AddTextInput(builder, 33, "max-width:200px;min-width:150px;", null, !channel.RxFrequency.HasValue,
                () => TxNumOnIput(channel), () => ValidateTxNum(channel),
                channel.TxFrequencyStr, value => channel.TxFrequencyStr = value, () => channel.TxFrequencyStr);
        }
        builder.CloseElement();

        builder.OpenElement(40, "td");
        builder.AddAttribute(41, "class", "NR40selecttd");
        if (!channel.IsEdit)
        {
            // In view mode the display name is looked up from ChTypeList by id and written back
            // into ChTypeName during rendering. If no entry matches, the name already stored on
            // the channel is shown unchanged. The power, bandwidth, contact and radio ID cells
            // work the same way.
            if (ChTypeList.Any(l => l.Id.Equals(channel.ChType)))
            {
                channel.ChTypeName = ChTypeList.First(l => l.Id.Equals(channel.ChType)).Name;
            }
            builder.AddContent(42, channel.ChTypeName);
        }
        else
        {
            // Written out inline rather than through AddSelect because its items are
            // LinkageComBoboxType, not ComBoboxType. The other parameters mirror AddSelect.
            builder.OpenComponent<MxSelect<LinkageComBoboxType, int?, int?>>(43);
            builder.AddComponentParameter(44, "Items", ChTypeList);
            builder.AddComponentParameter(45, "OnChange", EventCallback.Factory.Create<int?>(this, () => ChTypeOnChange(channel)));
            builder.AddComponentParameter(46, "Outlined", true);
            builder.AddComponentParameter(47, "Style", "max-width:200px;min-width:100px;");
            builder.AddComponentParameter(48, "Label", "");
            builder.AddComponentParameter(49, "ItemText", new Func<LinkageComBoboxType, string>(r => r.Name));
            builder.AddComponentParameter(50, "ItemValue", new Func<LinkageComBoboxType, int?>(r => r.Id));
            builder.AddComponentParameter(51, "Disabled", !channel.RxFrequency.HasValue);
            builder.AddComponentParameter(52, "Value", channel.ChType);
            builder.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => channel.ChType = value));
            // The expression tells the select which model property it is bound to, alongside the
            // Value/ValueChanged pair that does the actual two-way binding.
            builder.AddComponentParameter(54, "ValueExpression", (Expression<Func<int?>>)(() => channel.ChType));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(60, "td");
        builder.AddAttribute(61, "class", "NR40selecttd");
        if (!channel.IsEdit)
        {
            if (PowerList.Any(l => l.Id.Equals(channel.Power)))
            {
                channel.PowerName = PowerList.First(l => l.Id.Equals(channel.Power)).Name;
            }
            builder.AddContent(62, channel.PowerName);
        }
        else
        {
            AddSelect(builder, 63, PowerList, !channel.RxFrequency.HasValue, () => PowerOnChange(channel),
                channel.Power, value => channel.Power = value, () => channel.Power);
        }
        builder.CloseElement();

        builder.OpenElement(70, "td");
        builder.AddAttribute(71, "class", "NR40selecttd");
        if (!channel.IsEdit)
        {
            if (BandWidthList.Any(l => l.Id.Equals(channel.BandWidth)))
            {
                channel.BandWidthName = BandWidthList.First(l => l.Id.Equals(channel.BandWidth)).Name;
            }
            builder.AddContent(72, channel.BandWidthName);
        }
        else
        {
            // Bandwidth can only be edited when a receive frequency exists and ChType is below 1.
            // For example, ChType 0 enables it and ChType 1 or 2 disables it. A null ChType makes
            // the comparison false, so then only the frequency decides.
            AddSelect(builder, 73, BandWidthList, !channel.RxFrequency.HasValue || channel.ChType >= 1, () => BandWidthOnChange(channel),
                channel.BandWidth, value => channel.BandWidth = value, () => channel.BandWidth);
        }
        builder.CloseElement();

        builder.OpenElement(80, "td");
        builder.AddAttribute(81, "class", "NR40selecttd");
        if (!channel.IsEdit)
        {
            builder.AddContent(82, channel.DecSubToneStr);
        }
        else
        {
            // The decode tone is disabled only for ChType 1, together with the missing-frequency
            // case. The encode tone below uses the same rule, so ChType 0 or 2 leaves both tones
            // editable.
            AddAutocomplete(builder, 83, DecSubToneList, !channel.RxFrequency.HasValue || channel.ChType == 1, () => DecSubToneOnChange(channel),
                channel.DecSubTone, value => channel.DecSubTone = value, () => channel.DecSubTone);
        }
        builder.CloseElement();

        builder.OpenElement(90, "td");
        builder.AddAttribute(91, "class", "NR40selecttd");
        if (!channel.IsEdit)
        {
            builder.AddContent(92, channel.EncSubToneStr);
        }
        else
        {
            AddAutocomplete(builder, 93, EncSubToneList, !channel.RxFrequency.HasValue || channel.ChType == 1, () => EncSubToneOnChange(channel),
                channel.EncSubTone, value => channel.EncSubTone = value, () => channel.EncSubTone);
        }
        builder.CloseElement();

        builder.OpenElement(100, "td");
        builder.AddAttribute(101, "class", "NR40selecttd");
        if (!channel.IsEdit)
        {
            if (TXContactNameList.Any(l => l.Id.Equals(channel.TXContactName)))
            {
                channel.TXContactNameName = TXContactNameList.First(l => l.Id.Equals(channel.TXContactName)).Name;
            }
            builder.AddContent(102, channel.TXContactNameName);
        }
        else
        {
            // The contact is disabled for ChType 0, the reverse of the tone rule. For example,
            // ChType 0 allows tones but not contact or radio ID, ChType 1 allows contact and radio
            // ID but not tones, and ChType 2 allows both. Only this autocomplete passes the extra
            // onScroll string.
            AddAutocomplete(builder, 103, TXContactNameList, !channel.RxFrequency.HasValue || channel.ChType == 0, () => TXContactNameOnChange(channel),
                channel.TXContactName, value => channel.TXContactName = value, () => channel.TXContactName, "OnScroll");
        }
        builder.CloseElement();

        builder.OpenElement(110, "td");
        builder.AddAttribute(111, "class", "NR40selecttd");
        if (!channel.IsEdit)
        {
            if (RadioIDList.Any(l => l.Id.Equals(channel.RadioID)))
            {
                channel.RadioIDName = RadioIDList.First(l => l.Id.Equals(channel.RadioID)).Name;
            }
            builder.AddContent(112, channel.RadioIDName);
        }
        else
        {
            AddAutocomplete(builder, 113, RadioIDList, !channel.RxFrequency.HasValue || channel.ChType == 0, () => RadioIDOnChange(channel),
                channel.RadioID, value => channel.RadioID = value, () => channel.RadioID);
        }
        builder.CloseElement();

        builder.OpenElement(120, "td");
        builder.AddAttribute(121, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
        builder.AddAttribute(122, "style", "right: 0px;padding: 0 3px;");
        // The edit icon is shown on every row and calls EditItem.
        AddIcon(builder, 123, "mr-2", null, EventCallback.Factory.Create<MouseEventArgs>(this, () => EditItem(channel)), "iconfont mx-edit");
        // The delete icon is added only when ChNum is above zero, so a row with ChNum 0 or less
        // cannot be deleted from the table.
        if (channel.ChNum > 0)
        {
            AddIcon(builder, 124, null, "red lighten-4", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(channel)), "iconfont mx-delete");
        }
        builder.CloseElement();

        builder.CloseElement();
    };

    /// <summary>
    /// Builds one bound MxInput inside its own region. A null label or a null disabled value leaves
    /// that parameter out entirely, so the component keeps its own default rather than getting an
    /// explicit value.
    /// </summary>
    private void AddTextInput(RenderTreeBuilder builder, int sequence, string style, string? label, bool? disabled,
        Action onInput, Action onBlur, string? value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxInput<string>>(0);
        // OnInput and OnBlur take parameterless actions. The factory wraps them, so the typed text
        // and the focus event arguments are not passed to the handlers.
        builder.AddComponentParameter(1, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
        builder.AddComponentParameter(2, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
        if (label != null)
        {
            builder.AddComponentParameter(3, "Label", label);
        }
        builder.AddComponentParameter(4, "Type", "string");
        builder.AddComponentParameter(5, "Dense", true);
        builder.AddComponentParameter(6, "SingleLine", true);
        builder.AddComponentParameter(7, "Outlined", true);
        builder.AddComponentParameter(8, "Style", style);
        if (disabled.HasValue)
        {
            builder.AddComponentParameter(9, "Disabled", disabled.Value);
        }
        builder.AddComponentParameter(10, "Value", value);
        // ValueChanged writes the new text into the model before the page re-renders, so the next
        // render reads the updated value back through value.
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        builder.AddComponentParameter(12, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds one MxSelect over ComBoboxType items inside its own region. Items show Name and store
    /// Id, so the bound value is the item's Id or null.
    /// </summary>
    private void AddSelect(RenderTreeBuilder builder, int sequence, IList<ComBoboxType> items, bool disabled, Action onChange,
        int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
        builder.AddComponentParameter(1, "Items", items);
        // OnChange is created from a parameterless action, so the handler reads the new value from
        // the channel, which ValueChanged has already updated, rather than from the event
        // argument.
        builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<int?>(this, onChange));
        builder.AddComponentParameter(3, "Outlined", true);
        builder.AddComponentParameter(4, "Style", "max-width:200px;min-width:100px;");
        builder.AddComponentParameter(5, "Label", "");
        builder.AddComponentParameter(6, "ItemText", new Func<ComBoboxType, string>(r => r.Name));
        builder.AddComponentParameter(7, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
        builder.AddComponentParameter(8, "Disabled", disabled);
        builder.AddComponentParameter(9, "Value", value);
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
        builder.AddComponentParameter(11, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Same as AddSelect but with an MxAutocomplete, so the list can be filtered by typing. The
    /// optional onScroll string is sent as an "onscroll" parameter only when a caller gives one.
    /// </summary>
    private void AddAutocomplete(RenderTreeBuilder builder, int sequence, IList<ComBoboxType> items, bool disabled, Action onChange,
        int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression, string? onScroll = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
        builder.AddComponentParameter(1, "Items", items);
        builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<int?>(this, onChange));
        builder.AddComponentParameter(3, "Outlined", true);
        builder.AddComponentParameter(4, "Style", "max-width:200px;min-width:100px;");
        builder.AddComponentParameter(5, "Label", "");
        builder.AddComponentParameter(6, "ItemText", new Func<ComBoboxType, string>(r => r.Name));
        if (onScroll != null)
        {
            builder.AddComponentParameter(7, "onscroll", onScroll);
        }
        builder.AddComponentParameter(8, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
        builder.AddComponentParameter(9, "Disabled", disabled);
        builder.AddComponentParameter(10, "Value", value);
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
        builder.AddComponentParameter(12, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders a small MxIcon in its own region. Class and Color are sent only when not null, and
    /// the icon text from the last argument becomes the icon's child content.
    /// </summary>
    private static void AddIcon(RenderTreeBuilder builder, int sequence, string? cssClass, string? color,
        EventCallback<MouseEventArgs> onClick, string icon)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxIcon>(0);
        builder.AddComponentParameter(1, "Small", true);
        if (cssClass != null)
        {
            builder.AddComponentParameter(2, "Class", cssClass);
        }
        if (color != null)
        {
            builder.AddComponentParameter(3, "Color", color);
        }
        // The callback is created by the caller with this component as receiver, so clicking the
        // icon re-renders the page after the edit or delete handler runs.
        builder.AddComponentParameter(4, "OnClick", onClick);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, icon)));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
