/*
 * Renders a settings page at /H1/Encode. The left column edits the timing, frame, reply and alias
 * fields of an H1_Encod model, and the right column shows a 32-row, two-column Datasheet.
 * BuildRenderTree assembles the page by hand from small helpers that each return a RenderFragment,
 * and each input is wired to one Model property through a value, a change callback and an
 * expression. OnInitializedAsync builds the Sheet and fills the option lists that the
 * autocompletes read. The five button handlers share one shape: a try block whose catch logs the
 * exception through LogsUtil.Info.
 */
using System.Net.Http.Json;
using BlazorDatasheet.DataStructures.References;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.AnalogServices.FiveTone;

using Services;
using BlazorDatasheet;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Avalonia.Controls;
using Avalonia.Threading;
using BlazorComponent;
using BlazorDatasheet.Core.Commands.DSCell;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Formula.Core.Interpreter.References;

[Route("/H1/Encode")]
public class Encode : ProComponentBase
{
    /// <summary>
    /// Maps the dark-mode flag to the theme name handed to the Datasheet: true gives "dark" and
    /// false gives "default". It is read on every render, so a change shows on the next render.
    /// </summary>
    private string Theme=>IsDarkMode?"dark":"default";
    private bool IsDarkMode { get; set; }

    /// <summary>
    /// Created in OnInitializedAsync before its first await, so the sheet already exists when the
    /// first render passes it to the Datasheet.
    /// </summary>
    private Sheet Sheet;
    /// <summary>
    /// Set by the component reference capture in BuildRenderTree once the Datasheet has rendered,
    /// and null before that.
    /// </summary>
    private Datasheet _datasheet;
    /// <summary>
    /// Holds every value the form edits; each input writes back into it through its ValueChanged
    /// callback.
    /// </summary>
    public H1_Encod Model = new H1_Encod();
    /// <summary>
    /// Option lists for the four autocompletes. They start empty and are filled in
    /// OnInitializedAsync.
    /// </summary>
    private List<CTCSS_DCSComBoboxType> AudioIntervals = new();
    private List<CTCSS_DCSComBoboxType> FirstFrames = new();
    private List<CTCSS_DCSComBoboxType> SecondFrames = new();
    private List<CTCSS_DCSComBoboxType> ReplyDecodes = new();

    /// <summary>
    /// Sixteen hex digits plus OFF make seventeen choices, which OnInitializedAsync turns into
    /// AudioIntervals in this order.
    /// </summary>
    private List<string> IntervalItems = new()
        { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F", "OFF" };

    /// <summary>
    /// Builds a card with a title, then a row split into an 8-wide column of fields and a 4-wide
    /// column holding the datasheet, then a row of Close, Print and Help buttons. Sequence numbers
    /// restart at 0 inside each lambda because every nested RenderFragment is rendered in its own
    /// region or by its own component.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(0);
            card.AddAttribute(1, "ChildContent", Localized("13000"));
            card.CloseComponent();
            card.OpenComponent<MxCardText>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(0, FormRow(main =>
                {
                    main.AddContent(0, FormCol(8, fields =>
                    {
                        // The five timing fields share a range of 0 to 2550 in steps of 10, passed
                        // to the input as Min, Max and Step through NumberProps.
                        fields.AddContent(0, FieldRow("13001", Visible(NumberField(Model.FirstFrameTime, v => Model.FirstFrameTime = v, () => Model.FirstFrameTime, 0, 2550, 10))));
                        fields.AddContent(1, FieldRow("13002", Visible(NumberField(Model.SecondFrameTime, v => Model.SecondFrameTime = v, () => Model.SecondFrameTime, 0, 2550, 10))));
                        fields.AddContent(2, FieldRow("13003", Visible(NumberField(Model.SendDelayTime, v => Model.SendDelayTime = v, () => Model.SendDelayTime, 0, 2550, 10))));
                        fields.AddContent(3, FieldRow("13004", Visible(NumberField(Model.ReplyDelayTime, v => Model.ReplyDelayTime = v, () => Model.ReplyDelayTime, 0, 2550, 10))));
                        fields.AddContent(4, FieldRow("13005", Visible(NumberField(Model.ExtendLength, v => Model.ExtendLength = v, () => Model.ExtendLength, 0, 2550, 10))));
                        fields.AddContent(5, FieldRow("13006", Autocomplete(AudioIntervals, Model.AudioInterval, v => Model.AudioInterval = v, () => Model.AudioInterval)));
                        fields.AddContent(6, FieldRow("13007", Visible(Checkbox(Model.SideTone, v => Model.SideTone = v, () => Model.SideTone))));
                        // MessageCode takes 1 to 32 in steps of 1, unlike the timing fields above.
                        fields.AddContent(7, FieldRow("13008", Visible(NumberField(Model.MessageCode, v => Model.MessageCode = v, () => Model.MessageCode, 1, 32, 1))));
                        // The widths 5 for the label, 3 for the autocomplete, 2 for the label and
                        // 2 for the checkbox add up to the 12-unit grid, so a frame picker and its
                        // sound checkbox share one line. Key 13011 labels the checkbox in both
                        // frame rows.
                        fields.AddContent(8, FormRow(row =>
                        {
                            row.AddContent(0, LabelCol("13009", 5));
                            row.AddContent(1, FormCol(3, Autocomplete(FirstFrames, Model.FirstFrame, v => Model.FirstFrame = v, () => Model.FirstFrame)));
                            row.AddContent(2, LabelCol("13011", 2));
                            row.AddContent(3, FormCol(2, Visible(Checkbox(Model.FirstFrameSound, v => Model.FirstFrameSound = v, () => Model.FirstFrameSound))));
                        }));
                        fields.AddContent(9, FormRow(row =>
                        {
                            row.AddContent(0, LabelCol("13010", 5));
                            row.AddContent(1, FormCol(3, Autocomplete(SecondFrames, Model.SecondFrame, v => Model.SecondFrame = v, () => Model.SecondFrame)));
                            row.AddContent(2, LabelCol("13011", 2));
                            row.AddContent(3, FormCol(2, Visible(Checkbox(Model.SecondFrameSound, v => Model.SecondFrameSound = v, () => Model.SecondFrameSound))));
                        }));
                        fields.AddContent(10, FieldRow("13012", Autocomplete(ReplyDecodes, Model.ReplyDecode, v => Model.ReplyDecode = v, () => Model.ReplyDecode)));
                        // The alias is a string text box built inline because NumberField only
                        // handles int. It binds MessageCodeAlias with the same Value, ValueChanged
                        // and ValueExpression trio.
                        fields.AddContent(11, FieldRow("13013", alias =>
                        {
                            alias.OpenComponent<MxTextField<string>>(0);
                            alias.AddComponentParameter(1, "Label", "");
                            alias.AddComponentParameter(2, "Type", "string");
                            alias.AddComponentParameter(3, "Dense", true);
                            alias.AddComponentParameter(4, "SingleLine", true);
                            alias.AddComponentParameter(5, "Outlined", true);
                            alias.AddComponentParameter(6, "Style", "max-width:300px;min-width:150px;");
                            alias.AddComponentParameter(7, "Value", Model.MessageCodeAlias);
                            alias.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, v => Model.MessageCodeAlias = v));
                            alias.AddComponentParameter(9, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Model.MessageCodeAlias));
                            alias.CloseComponent();
                        }));
                        // The Up and Down buttons sit under the fields and span the full width of
                        // the left column.
                        fields.AddContent(12, FormRow(FormCol(12, buttons =>
                        {
                            buttons.AddContent(0, PrimaryButton("11239", OnUp));
                            buttons.AddContent(1, PrimaryButton("11240", OnDown));
                        })));
                    }));
                    main.AddContent(1, FormCol(4, table =>
                    {
                        table.OpenElement(0, "div");
                        // The wrapper scrolls vertically only when needed and always shows a
                        // horizontal scrollbar, which keeps the sheet inside its 4-wide column.
                        table.AddAttribute(1, "style", "overflow-y: auto;  overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                        table.OpenComponent<Datasheet>(2);
                        table.AddComponentParameter(3, "Theme", Theme);
                        table.AddComponentParameter(4, "Sheet", Sheet);
                        table.AddComponentParameter(5, "IndexHeaderText", T("Index"));
                        table.AddComponentParameter(6, "ShowColHeadings", true);
                        table.AddComponentParameter(7, "ShowRowHeadings", true);
                        table.AddComponentParameter(8, "StickyHeadings", true);
                        // Stores the rendered Datasheet instance in _datasheet so code can reach
                        // the component directly.
                        table.AddComponentReferenceCapture(9, value => _datasheet = (Datasheet)value);
                        table.CloseComponent();
                        table.CloseElement();
                    }));
                }));
                text.AddContent(1, FormRow(FormCol(12, buttons =>
                {
                    buttons.AddContent(0, PrimaryButton("11223", OnClose));
                    buttons.AddContent(1, PrimaryButton("11224", OnPrint));
                    buttons.AddContent(2, PrimaryButton("11225", OnHelp));
                })));
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps the text T returns for a key in a fragment, so that labels and button captions can be
    /// passed as content.
    /// </summary>
    private RenderFragment Localized(string key) => b => b.AddContent(0, T(key));

    /// <summary>
    /// Aligns each row's columns on the text baseline, so labels line up with the inputs beside
    /// them.
    /// </summary>
    private static RenderFragment FormRow(RenderFragment content) => b =>
    {
        b.OpenComponent<MxRow>(0);
        b.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        b.AddAttribute(2, "ChildContent", content);
        b.CloseComponent();
    };

    /// <summary>
    /// Gives the column md of 12 units on medium screens and all 12 on small ones, so a label and
    /// its field stack on narrow screens.
    /// </summary>
    private static RenderFragment FormCol(int md, RenderFragment content) => b =>
    {
        b.OpenComponent<MxCol>(0);
        b.AddComponentParameter(1, "Md", (StringNumber)md);
        b.AddComponentParameter(2, "Sm", (StringNumber)12);
        b.AddAttribute(3, "ChildContent", content);
        b.CloseComponent();
    };

    private static RenderFragment Subheader(string style, RenderFragment content) => b =>
    {
        b.OpenComponent<MxSubheader>(0);
        b.AddComponentParameter(1, "Style", style);
        b.AddAttribute(2, "ChildContent", content);
        b.CloseComponent();
    };

    /// <summary>
    /// Wraps content in a subheader with overflow visible, so anything larger than the subheader
    /// shows instead of being clipped.
    /// </summary>
    private static RenderFragment Visible(RenderFragment content) => Subheader("overflow:visible", content);

    /// <summary>
    /// Right-aligns the label and keeps it on one line, next to the field column that follows it.
    /// </summary>
    private RenderFragment LabelCol(string key, int md) =>
        FormCol(md, Subheader("justify-content: flex-end;white-space:nowrap", Localized(key)));

    /// <summary>
    /// Gives the label 5 of the 12 grid units and its field the other 7.
    /// </summary>
    private RenderFragment FieldRow(string labelKey, RenderFragment field) => FormRow(b =>
    {
        b.AddContent(0, LabelCol(labelKey, 5));
        b.AddContent(1, FormCol(7, field));
    });

    /// <summary>
    /// Builds an int text field of type number. The change callback is created with this component
    /// as its receiver, so each change re-renders the page, and the re-render is needed for value,
    /// which is captured when the fragment is built, to show the new Model value.
    /// </summary>
    private RenderFragment NumberField(int value, Action<int> onChanged, System.Linq.Expressions.Expression<Func<int>> expression, decimal min, decimal max, decimal step) => b =>
    {
        b.OpenComponent<MxTextField<int>>(0);
        b.AddComponentParameter(1, "Label", "");
        b.AddComponentParameter(2, "Type", "number");
        b.AddComponentParameter(3, "Dense", true);
        b.AddComponentParameter(4, "SingleLine", true);
        b.AddComponentParameter(5, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
        {
            prop.Min = min;
            prop.Max = max;
            prop.Step = step;
        }));
        b.AddComponentParameter(6, "Outlined", true);
        b.AddComponentParameter(7, "Style", "max-width:120px;");
        b.AddComponentParameter(8, "Value", value);
        b.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int>(this, onChanged));
        b.AddComponentParameter(10, "ValueExpression", expression);
        b.CloseComponent();
    };

    /// <summary>
    /// ItemText and ItemValue both read Value, so the bound string is the chosen item's Value. For
    /// example, choosing A from AudioIntervals stores "A" and Name is never shown.
    /// </summary>
    private RenderFragment Autocomplete(IList<CTCSS_DCSComBoboxType> items, string value, Action<string> onChanged, System.Linq.Expressions.Expression<Func<string>> expression) => b =>
    {
        b.OpenComponent<MxAutocomplete<CTCSS_DCSComBoboxType, string, string>>(0);
        b.AddComponentParameter(1, "Items", items);
        b.AddComponentParameter(2, "Outlined", true);
        b.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
        b.AddComponentParameter(4, "Label", "");
        b.AddComponentParameter(5, "ItemText", (Func<CTCSS_DCSComBoboxType, string>)(r => r.Value));
        b.AddComponentParameter(6, "ItemValue", (Func<CTCSS_DCSComBoboxType, string>)(r => r.Value));
        b.AddComponentParameter(7, "Value", value);
        b.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, onChanged));
        b.AddComponentParameter(9, "ValueExpression", expression);
        b.CloseComponent();
    };

    /// <summary>
    /// A bool checkbox bound the same way as the other inputs.
    /// </summary>
    private RenderFragment Checkbox(bool value, Action<bool> onChanged, System.Linq.Expressions.Expression<Func<bool>> expression) => b =>
    {
        b.OpenComponent<MxCheckbox<bool>>(0);
        b.AddComponentParameter(1, "Value", value);
        b.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, onChanged));
        b.AddComponentParameter(3, "ValueExpression", expression);
        b.CloseComponent();
    };

    /// <summary>
    /// A primary-colored button whose click runs onClick as an EventCallback, so the component
    /// re-renders when the returned task finishes.
    /// </summary>
    private RenderFragment PrimaryButton(string key, Func<Task> onClick) => b =>
    {
        b.OpenComponent<MxButton>(0);
        b.AddComponentParameter(1, "Color", "primary");
        b.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        b.AddAttribute(3, "ChildContent", Localized(key));
        b.CloseComponent();
    };
    
    /// <summary>
    /// Sheet setup runs inside a batch with history paused, so the headings and widths go in as one
    /// update and stay out of the undo history. History resumes after the batch ends.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The sheet has 32 rows and 2 columns, and the heading and width calls below treat columns
        // 0 and 1 as single-column ranges of width 100.
        this.Sheet = new Sheet(32, 2);
        this.Sheet.BatchUpdates();
        this.Sheet.Commands.PauseHistory();
        this.Sheet.Columns.SetHeadings(0, 0, T("13015"));
        this.Sheet.Columns.SetHeadings(1, 1, T("13016"));
        this.Sheet.Columns.SetWidth(0, 0, 100);
        this.Sheet.Columns.SetWidth(1, 1,100);
        this.Sheet.EndBatchUpdates();
        this.Sheet.Commands.ResumeHistory();
        // Each interval string becomes an option whose Name and Value are both that string.
        foreach (var r in IntervalItems)
        {
            var cb = new CTCSS_DCSComBoboxType()
            {
                Name = r,
                Value = r,
            };
            AudioIntervals.Add(cb);
        }
        // The first and second frame pickers each offer only "1", while the reply picker below
        // offers "1" to "4".
        this.FirstFrames.Add(new CTCSS_DCSComBoboxType()
        {
            Name = "1",
            Value = "1",
        });
        this.SecondFrames.Add(new CTCSS_DCSComBoboxType()
        {
            Name = "1",
            Value = "1",
        });
        
        this.ReplyDecodes.Add(new CTCSS_DCSComBoboxType()
        {
            Name = "1",
            Value = "1",
        });
        this.ReplyDecodes.Add(new CTCSS_DCSComBoboxType()
        {
            Name = "2",
            Value = "2",
        });
        this.ReplyDecodes.Add(new CTCSS_DCSComBoboxType()
        {
            Name = "3",
            Value = "3",
        });
        this.ReplyDecodes.Add(new CTCSS_DCSComBoboxType()
        {
            Name = "4",
            Value = "4",
        });


        // The base initialization runs last, after the sheet and option lists are ready.
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// The Blazor container sets the injected services before OnInitializedAsync runs.
    /// </summary>
    [Inject] private UtilService UtilSer { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }
    [Inject] private Masa.Blazor.IPopupService PopupService { get; set; }
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] private NavigationManager NavMan { get; set; }
    [Inject] private ISessionStorageService SessionStorageSer { get; set; }
    [Inject] private ILocalStorageService LocalStorageSer { get; set; }

    /// <summary>
    /// Close handler. Any exception in the try block is logged at Info level and swallowed, so the
    /// click's callback still completes normally.
    /// </summary>
    private async Task OnClose()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
        }
    }
    /// <summary>
    /// Print handler, with the same catch-and-log shape as OnClose.
    /// </summary>
    private async Task OnPrint()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
        }
    }
    /// <summary>
    /// Help handler, with the same catch-and-log shape as OnClose.
    /// </summary>
    private async Task OnHelp()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
        }
    }

    /// <summary>
    /// Handler for the Up button under the fields. Exceptions are logged and not rethrown.
    /// </summary>
    private async Task OnUp()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
        }
    }
    /// <summary>
    /// Handler for the Down button, with the same shape as OnUp.
    /// </summary>
    private async Task OnDown()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
        }
    }
 
    
}
