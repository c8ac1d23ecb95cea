/*
 * Defines a Blazor page at /NR40/Encode that builds its whole UI in C# rather than markup: a card
 * with a title, a settings form bound to an NR40_Encod model, a 32-row two-column datasheet, and
 * rows of action buttons. OnInitializedAsync prepares the sheet and the option lists that the
 * autocompletes read, so it runs before the first render uses them. BuildRenderTree passes control
 * to RenderCardText, which lays out rows and columns through small helpers. Each input helper gets
 * the current value, a setter and an expression, so edits write straight back into Model. Every
 * visible caption comes from T with a key string, and each button handler awaits a completed task
 * inside a try/catch that logs any exception.
 */
using BlazorComponent;
using BlazorDatasheet;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.AnalogServices.FiveTone
{
    /// <summary>
    /// The route attribute makes the component reachable at /NR40/Encode. T, which resolves every
    /// label and button key below, is inherited from ProComponentBase because this class does not
    /// define it.
    /// </summary>
    [Route("/NR40/Encode")]
    public class Encode:ProComponentBase
    {
        /// <summary>
        /// LabelStyle right-aligns label text and stops it from wrapping, so each label sits
        /// against its field. ValueStyle lets a field's content spill past its subheader instead of
        /// being clipped.
        /// </summary>
        private const string LabelStyle = "justify-content: flex-end;white-space:nowrap";
        private const string ValueStyle = "overflow:visible";

        /// <summary>
        /// Chooses the datasheet theme name on each render. No code in this class assigns
        /// IsDarkMode, so it keeps the default false and yields "default".
        /// </summary>
        private string Theme => IsDarkMode ? "dark" : "default";

        private bool IsDarkMode { get; set; }


        [Inject] private UtilService UtilSer { get; set; }



        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ZentaRo.Services.ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// Model is the one store of form state: every ValueChanged callback below assigns one of
        /// its properties, and the next render reads the value back from it.
        /// </summary>
        public NR40_Encod Model =new NR40_Encod();






        /// <summary>
        /// Sheet is created in OnInitializedAsync and handed to the Datasheet component in
        /// RenderTable. _datasheet is filled by reference capture only after the component renders,
        /// so it is null before then.
        /// </summary>
        BlazorDatasheet.Core.Data.Sheet Sheet;
        BlazorDatasheet.Datasheet _datasheet;

        /// <summary>
        /// These option lists are filled once during initialization and passed by reference to the
        /// autocompletes. Each entry uses the same string for Name and Value.
        /// </summary>
        List<CTCSS_DCSComBoboxType> AudioIntervals=new List<CTCSS_DCSComBoboxType>();
        List<CTCSS_DCSComBoboxType> FirstFrames=new List<CTCSS_DCSComBoboxType>();
        List<CTCSS_DCSComBoboxType> SecondFrames=new List<CTCSS_DCSComBoboxType>();
        List<CTCSS_DCSComBoboxType> ReplyDecodes=new List<CTCSS_DCSComBoboxType>();
        /// <summary>
        /// 17 choices: the sixteen hex digits 0 through F plus "OFF". Each becomes one
        /// AudioInterval option.
        /// </summary>
        List<String> IntervalItems = new List<String>() { "0","1" ,"2","3", "4", "5", "6", "7", "8", "9", "A","B","C","D","E","F","OFF" };
        protected override Task OnInitializedAsync()
        {
            // Builds a sheet with 32 rows and 2 columns.
            Sheet=new BlazorDatasheet.Core.Data.Sheet(32, 2);
            // The heading and width changes are made between matched BatchUpdates/EndBatchUpdates
            // and PauseHistory/ResumeHistory calls. If a new setup call is added, it belongs
            // inside both pairs, and each pair must stay closed.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            // The start and end column index are equal, so each call sets the heading of exactly
            // one column: column 0 gets key 13015 and column 1 gets key 13016.
            Sheet.Columns.SetHeadings(0, 0, T("13015"));
            Sheet.Columns.SetHeadings(1, 1, T("13016"));
            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 100);
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();

            // Copies each interval string into an option whose Name and Value are that same
            // string, for example "A" becomes Name "A" and Value "A".
            foreach (var item in IntervalItems)
            {
                AudioIntervals.Add(new CTCSS_DCSComBoboxType { Name = item, Value = item });
            }

            // The first-frame and second-frame lists hold only "1". The reply-decode list holds
            // "1" through "4".
            FirstFrames.Add(new CTCSS_DCSComBoboxType { Name = "1", Value = "1" });
            SecondFrames.Add(new CTCSS_DCSComBoboxType { Name = "1", Value = "1" });

            ReplyDecodes.Add(new CTCSS_DCSComBoboxType { Name = "1", Value = "1" });
            ReplyDecodes.Add(new CTCSS_DCSComBoboxType { Name = "2", Value = "2" });
            ReplyDecodes.Add(new CTCSS_DCSComBoboxType { Name = "3", Value = "3" });
            ReplyDecodes.Add(new CTCSS_DCSComBoboxType { Name = "4", Value = "4" });

            // Returns the base class's task, so any base initialization still runs after the local
            // setup.
            return base.OnInitializedAsync();
        }


        /// <summary>
        /// OnClose, OnPrint, OnHelp, OnUp and OnDown share one shape: they await a completed task,
        /// and any exception is logged through LogsUtil.Info instead of reaching the Blazor event
        /// pipeline.
        /// </summary>
        private async Task OnClose()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
        private async Task OnPrint()
        {
            try
            {
                

                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
        private async Task OnHelp()
        {
            try
            {
                

                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        private async Task OnUp()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        private async Task OnDown()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Each RenderFragment lambda gets its own builder, so sequence numbers restart at 0 inside
        /// it. The numbers only need to be distinct and constant among siblings within the same
        /// builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            // The card body holds two parts: an MxCardActions block that shows the title key
            // 13000, then an MxCardText block whose content RenderCardText produces.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, T("13000"))));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)RenderCardText);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Row 0 splits the 12-unit grid into the settings form (8) and the sheet (4). Row 1 spans
        /// the full width and holds the Close, Print and Help buttons.
        /// </summary>
        private void RenderCardText(RenderTreeBuilder builder)
        {
            RenderRow(builder, 0, row =>
            {
                RenderCol(row, 0, 8, RenderSettings);
                RenderCol(row, 1, 4, RenderTable);
            });

            RenderRow(builder, 1, row => RenderCol(row, 0, 12, col =>
            {
                RenderButton(col, 0, "11223", OnClose);
                RenderButton(col, 1, "11224", OnPrint);
                RenderButton(col, 2, "11225", OnHelp);
            }));
        }

        /// <summary>
        /// Lays out 13 rows with sequences 0 to 12. Most rows pair a 5-unit label with a 7-unit
        /// field, filling 12 units. Rows 8 and 9 pack four controls: 5 + 3 + 2 + 2 = 12 units.
        /// </summary>
        private void RenderSettings(RenderTreeBuilder builder)
        {
            RenderRow(builder, 0, row =>
            {
                RenderLabel(row, 0, 5, "13001");
                // The timing fields accept 0 to 2550 in steps of 10, so the number input's arrows
                // move a value of 20 to 30 or to 10. The same bounds apply to the next four
                // fields.
                RenderNumberField(row, 1, Model.FirstFrameTime, v => Model.FirstFrameTime = v, () => Model.FirstFrameTime, 0, 2550, 10);
            });

            RenderRow(builder, 1, row =>
            {
                RenderLabel(row, 0, 5, "13002");
                RenderNumberField(row, 1, Model.SecondFrameTime, v => Model.SecondFrameTime = v, () => Model.SecondFrameTime, 0, 2550, 10);
            });

            RenderRow(builder, 2, row =>
            {
                RenderLabel(row, 0, 5, "13003");
                RenderNumberField(row, 1, Model.SendDelayTime, v => Model.SendDelayTime = v, () => Model.SendDelayTime, 0, 2550, 10);
            });

            RenderRow(builder, 3, row =>
            {
                RenderLabel(row, 0, 5, "13004");
                RenderNumberField(row, 1, Model.ReplyDelayTime, v => Model.ReplyDelayTime = v, () => Model.ReplyDelayTime, 0, 2550, 10);
            });

            RenderRow(builder, 4, row =>
            {
                RenderLabel(row, 0, 5, "13005");
                RenderNumberField(row, 1, Model.ExtendLength, v => Model.ExtendLength = v, () => Model.ExtendLength, 0, 2550, 10);
            });

            RenderRow(builder, 5, row =>
            {
                RenderLabel(row, 0, 5, "13006");
                RenderAutocomplete(row, 1, 7, AudioIntervals, Model.AudioInterval, v => Model.AudioInterval = v, () => Model.AudioInterval);
            });

            RenderRow(builder, 6, row =>
            {
                RenderLabel(row, 0, 5, "13007");
                RenderCheckbox(row, 1, 7, Model.SideTone, v => Model.SideTone = v, () => Model.SideTone);
            });

            RenderRow(builder, 7, row =>
            {
                RenderLabel(row, 0, 5, "13008");
                // The message code field is limited to 1 through 32 with a step of 1.
                RenderNumberField(row, 1, Model.MessageCode, v => Model.MessageCode = v, () => Model.MessageCode, 1, 32, 1);
            });

            RenderRow(builder, 8, row =>
            {
                RenderLabel(row, 0, 5, "13009");
                RenderAutocomplete(row, 1, 3, FirstFrames, Model.FirstFrame, v => Model.FirstFrame = v, () => Model.FirstFrame);
                RenderLabel(row, 2, 2, "13011");
                RenderCheckbox(row, 3, 2, Model.FirstFrameSound, v => Model.FirstFrameSound = v, () => Model.FirstFrameSound);
            });

            RenderRow(builder, 9, row =>
            {
                RenderLabel(row, 0, 5, "13010");
                RenderAutocomplete(row, 1, 3, SecondFrames, Model.SecondFrame, v => Model.SecondFrame = v, () => Model.SecondFrame);
                RenderLabel(row, 2, 2, "13011");
                RenderCheckbox(row, 3, 2, Model.SecondFrameSound, v => Model.SecondFrameSound = v, () => Model.SecondFrameSound);
            });

            RenderRow(builder, 10, row =>
            {
                RenderLabel(row, 0, 5, "13012");
                RenderAutocomplete(row, 1, 7, ReplyDecodes, Model.ReplyDecode, v => Model.ReplyDecode = v, () => Model.ReplyDecode);
            });

            RenderRow(builder, 11, row =>
            {
                RenderLabel(row, 0, 5, "13013");
                // The alias text field is built inline rather than through a helper. Unlike
                // RenderNumberField, it is not wrapped in a subheader, and it binds a string to
                // MessageCodeAlias.
                RenderCol(row, 1, 7, col =>
                {
                    col.OpenComponent<MxTextField<string>>(0);
                    col.AddComponentParameter(1, "Label", "");
                    col.AddComponentParameter(2, "Type", "string");
                    col.AddComponentParameter(3, "Dense", true);
                    col.AddComponentParameter(4, "SingleLine", true);
                    col.AddComponentParameter(5, "Outlined", true);
                    col.AddComponentParameter(6, "Style", "max-width:300px;min-width:150px;");
                    col.AddComponentParameter(7, "Value", Model.MessageCodeAlias);
                    col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, v => Model.MessageCodeAlias = v));
                    col.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => Model.MessageCodeAlias));
                    col.CloseComponent();
                });
            });

            // The Up and Down buttons get their own full-width row beneath the settings.
            RenderRow(builder, 12, row => RenderCol(row, 0, 12, col =>
            {
                RenderButton(col, 0, "11239", OnUp);
                RenderButton(col, 1, "11240", OnDown);
            }));
        }

        /// <summary>
        /// Wraps the Datasheet in a bordered div that scrolls in both directions, which keeps the
        /// 4-unit column from stretching to fit the sheet. Theme is read again on every render.
        /// </summary>
        private void RenderTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "overflow-y: auto;  overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
            builder.OpenComponent<Datasheet>(2);
            builder.AddComponentParameter(3, "Theme", Theme);
            builder.AddComponentParameter(4, "Sheet", Sheet);
            builder.AddComponentParameter(5, "IndexHeaderText", T("Index"));
            builder.AddComponentParameter(6, "ShowColHeadings", true);
            builder.AddComponentParameter(7, "ShowRowHeadings", true);
            builder.AddComponentParameter(8, "StickyHeadings", true);
            // Reference capture runs once the Datasheet exists and stores the live instance in
            // _datasheet.
            builder.AddComponentReferenceCapture(9, value => _datasheet = (Datasheet)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// OpenRegion(sequence) gives each row its own sequence space. Callers only need distinct
        /// sequence values among sibling rows, while the inner 0 to 2 numbering is reused safely.
        /// Baseline alignment lines labels up with the text in the fields.
        /// </summary>
        private void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Md sets the width on medium and larger screens. Sm is fixed at 12, so on small screens
        /// every column takes a full row and the columns stack.
        /// </summary>
        private void RenderCol(RenderTreeBuilder builder, int sequence, int md, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)md);
            builder.AddComponentParameter(2, "Sm", (StringNumber)12);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Unlike RenderRow and RenderCol, this opens no region. It is called only as the single
        /// child of a fragment, where fixed sequences 0 to 2 cannot clash.
        /// </summary>
        private void RenderSubheader(RenderTreeBuilder builder, string style, RenderFragment content)
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddComponentParameter(1, "Style", style);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// The key is resolved through T on every render, so the label follows the current
        /// translation.
        /// </summary>
        private void RenderLabel(RenderTreeBuilder builder, int sequence, int md, string key)
        {
            RenderCol(builder, sequence, md, col =>
                RenderSubheader(col, LabelStyle, text => text.AddContent(0, T(key))));
        }

        /// <summary>
        /// The value is passed in and also captured in the closures, along with min, max and step,
        /// when the row renders. Every number field takes 7 grid units, whatever the caller passes
        /// for the label. The NumberProps delegate applies the bounds to the input.
        /// </summary>
        private void RenderNumberField(RenderTreeBuilder builder, int sequence, int value, Action<int> setValue,
            Expression<Func<int>> valueExpression, int min, int max, int step)
        {
            RenderCol(builder, sequence, 7, col => RenderSubheader(col, ValueStyle, field =>
            {
                field.OpenComponent<MxTextField<int>>(0);
                field.AddComponentParameter(1, "Label", "");
                field.AddComponentParameter(2, "Type", "number");
                field.AddComponentParameter(3, "Dense", true);
                field.AddComponentParameter(4, "SingleLine", true);
                field.AddComponentParameter(5, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                {
                    prop.Min = min;
                    prop.Max = max;
                    prop.Step = step;
                }));
                field.AddComponentParameter(6, "Outlined", true);
                field.AddComponentParameter(7, "Style", "max-width:120px;");
                field.AddComponentParameter(8, "Value", value);
                // The callback is created with this as its receiver, so after setValue assigns the
                // model property the page re-renders and the field shows the new value.
                field.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
                field.AddComponentParameter(10, "ValueExpression", valueExpression);
                field.CloseComponent();
            }));
        }

        /// <summary>
        /// Binds a selected string against a list of option objects. Value is the bound string, and
        /// setValue writes the chosen item's Value back to the model.
        /// </summary>
        private void RenderAutocomplete(RenderTreeBuilder builder, int sequence, int md, List<CTCSS_DCSComBoboxType> items,
            string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            RenderCol(builder, sequence, md, col =>
            {
                col.OpenComponent<MxAutocomplete<CTCSS_DCSComBoboxType, string, string>>(0);
                col.AddComponentParameter(1, "Items", (IList<CTCSS_DCSComBoboxType>)items);
                col.AddComponentParameter(2, "Outlined", true);
                col.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
                col.AddComponentParameter(4, "Label", "");
                // ItemText and ItemValue both read Value, so the text shown and the string stored
                // are always the same. Name is not used for display here.
                col.AddComponentParameter(5, "ItemText", new Func<CTCSS_DCSComBoboxType, string>(r => r.Value));
                col.AddComponentParameter(6, "ItemValue", new Func<CTCSS_DCSComBoboxType, string>(r => r.Value));
                col.AddComponentParameter(7, "Value", value);
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                col.AddComponentParameter(9, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }

        /// <summary>
        /// Wraps the checkbox in a subheader styled with ValueStyle, the same as the number fields,
        /// so checkboxes line up with them on the row's baseline.
        /// </summary>
        private void RenderCheckbox(RenderTreeBuilder builder, int sequence, int md, bool value, Action<bool> setValue,
            Expression<Func<bool>> valueExpression)
        {
            RenderCol(builder, sequence, md, col => RenderSubheader(col, ValueStyle, field =>
            {
                field.OpenComponent<MxCheckbox<bool>>(0);
                field.AddComponentParameter(1, "Value", value);
                field.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
                field.AddComponentParameter(3, "ValueExpression", valueExpression);
                field.CloseComponent();
            }));
        }

        /// <summary>
        /// Each button sits in its own region, like rows and columns. Wrapping onClick in an
        /// EventCallback with this as receiver means the handler's task is awaited and the page
        /// re-renders when it finishes. The caption key goes through T on each render.
        /// </summary>
        private void RenderButton(RenderTreeBuilder builder, int sequence, string key, Func<Task> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxButton>(0);
            builder.AddComponentParameter(1, "Color", "primary");
            builder.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, T(key))));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
