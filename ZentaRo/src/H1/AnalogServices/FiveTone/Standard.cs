// H1E 标准五音
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.AnalogServices.FiveTone
{
    /// <summary>
    /// Page component served at /H1/Standard that builds its whole layout in code: a card holding a
    /// 16-row, 4-column datasheet beside a panel of fourteen decimal tone fields bound to Model,
    /// with a row of three buttons underneath. The sheet is built in OnInitializedAsync, and the
    /// render helpers below read Sheet, Theme and Model on every render.
    /// </summary>
    [Route("/H1/Standard")]
    public class Standard : ProComponentBase
    {
        /// <summary>
        /// Injected properties are filled by the Blazor dependency injection container after
        /// construction, so they are null in the constructor and can be used from
        /// OnInitializedAsync onward.
        /// </summary>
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

        /// <summary>
        /// Created in OnInitializedAsync, which runs before the first render, so DatasheetView
        /// always passes a built sheet to the Datasheet component.
        /// </summary>
        private BlazorDatasheet.Core.Data.Sheet Sheet;
        /// <summary>
        /// Set by the reference capture in DatasheetView, so it stays null until the first render
        /// has completed.
        /// </summary>
        private BlazorDatasheet.Datasheet _datasheet;
        /// <summary>
        /// Holds the tone values shown by ToneCard; each field reads one property and writes it
        /// back through a setter lambda.
        /// </summary>
        public H1_FiveTone Model = new();

        /// <summary>
        /// Maps IsDarkMode to the datasheet theme name: false gives "default" and true gives
        /// "dark".
        /// </summary>
        private string Theme
        {
            get
            {
                if (!IsDarkMode)
                {
                    return "default";
                }

                return "dark";
            }
        }


        private bool IsDarkMode
        {
            get;
            set;
        }

        /// <summary>
        /// Each RenderFragment lambda has its own sequence numbering, which is why the helpers
        /// restart at 0. In the first row the sheet spans 7 of 12 grid columns and the tone card
        /// spans 5 on medium screens, and on small screens each spans 12, so they stack.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(2);
                card.AddAttribute(3, "ChildContent", Text(T("12900")));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(4);
                card.AddAttribute(5, "ChildContent", (RenderFragment)(body =>
                {
                    body.AddContent(6, Row(
                        Col(7, 12, Row(Col(12, 12, DatasheetView))),
                        Col(5, 12, ToneCard)));
                    // The buttons get their own full-width row below the sheet and tone card.
                    body.AddContent(7, Row(Col(12, 12, Buttons)));
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private static RenderFragment Text(string text) => builder => builder.AddContent(0, text);

        /// <summary>
        /// Every column is added with the same sequence number 3 inside the loop, so Blazor's diff
        /// matches the columns by their position in cols.
        /// </summary>
        private static RenderFragment Row(params RenderFragment[] cols) => builder =>
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                foreach (var col in cols)
                {
                    row.AddContent(3, col);
                }
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// md and sm are spans out of the 12-column grid at each breakpoint. For example, Col(7,
        /// 12, ...) takes 7/12 of the row on medium screens and the full row on small ones.
        /// </summary>
        private static RenderFragment Col(int md, int sm, RenderFragment content) => builder =>
        {
            builder.OpenComponent<MxCol>(0);
            builder.AddAttribute(1, "Md", (StringNumber)md);
            builder.AddAttribute(2, "Sm", (StringNumber)sm);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
        };

        /// <summary>
        /// The wrapping div adds the scrollbars and border around the sheet. Theme is read on every
        /// render, so a change to IsDarkMode reaches the sheet on the next render.
        /// </summary>
        private void DatasheetView(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "overflow-y: auto;  overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
            builder.OpenComponent<BlazorDatasheet.Datasheet>(2);
            builder.AddAttribute(3, "Theme", Theme);
            builder.AddAttribute(4, "Sheet", Sheet);
            builder.AddAttribute(5, "IndexHeaderText", T("Index"));
            builder.AddAttribute(6, "ShowColHeadings", true);
            builder.AddAttribute(7, "ShowRowHeadings", true);
            builder.AddAttribute(8, "StickyHeadings", true);
            // Stores the rendered Datasheet instance in _datasheet once the component exists.
            builder.AddComponentReferenceCapture(9, value => _datasheet = (BlazorDatasheet.Datasheet)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds seven rows of two fields: tones 0 to 6 on the left and 8, 9, A, C, D, E, F on the
        /// right. Only the first field gets a label ("0"). Each ToneCol call receives the current
        /// value, a setter and an expression, all for the same Model property.
        /// </summary>
        private void ToneCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(2);
                card.AddAttribute(3, "ChildContent", Text("MODATA"));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(4);
                card.AddAttribute(5, "ChildContent", (RenderFragment)(rows =>
                {
                    rows.AddContent(6, Row(
                        ToneCol("0", "0", Model.FiveToneZero, v => Model.FiveToneZero = v, () => Model.FiveToneZero),
                        ToneCol("8", "", Model.FiveToneEight, v => Model.FiveToneEight = v, () => Model.FiveToneEight)));
                    rows.AddContent(7, Row(
                        ToneCol("1", "", Model.FiveToneOne, v => Model.FiveToneOne = v, () => Model.FiveToneOne),
                        ToneCol("9", "", Model.FiveToneNine, v => Model.FiveToneNine = v, () => Model.FiveToneNine)));
                    rows.AddContent(8, Row(
                        ToneCol("2", "", Model.FiveToneTwo, v => Model.FiveToneTwo = v, () => Model.FiveToneTwo),
                        ToneCol("A", "", Model.FiveToneA, v => Model.FiveToneA = v, () => Model.FiveToneA)));
                    rows.AddContent(9, Row(
                        ToneCol("3", "", Model.FiveToneThree, v => Model.FiveToneThree = v, () => Model.FiveToneThree),
                        ToneCol("C", "", Model.FiveToneC, v => Model.FiveToneC = v, () => Model.FiveToneC)));
                    rows.AddContent(10, Row(
                        ToneCol("4", "", Model.FiveToneFour, v => Model.FiveToneFour = v, () => Model.FiveToneFour),
                        ToneCol("D", "", Model.FiveToneD, v => Model.FiveToneD = v, () => Model.FiveToneD)));
                    rows.AddContent(11, Row(
                        ToneCol("5", "", Model.FiveToneFive, v => Model.FiveToneFive = v, () => Model.FiveToneFive),
                        ToneCol("E", "", Model.FiveToneE, v => Model.FiveToneE = v, () => Model.FiveToneE)));
                    rows.AddContent(12, Row(
                        ToneCol("6", "", Model.FiveToneSix, v => Model.FiveToneSix = v, () => Model.FiveToneSix),
                        ToneCol("F", "", Model.FiveToneF, v => Model.FiveToneF = v, () => Model.FiveToneF)));
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// value is copied when the fragment is built, so the field shows what Model held at that
        /// render. Later changes come back through setValue and take effect on the next render. The
        /// field is disabled, so it displays Model values rather than accepting typing.
        /// </summary>
        private RenderFragment ToneCol(string tone, string label, decimal value, Action<decimal> setValue, Expression<Func<decimal>> valueExpression)
        {
            return Col(6, 12, builder =>
            {
                builder.OpenComponent<MxSubheader>(0);
                builder.AddAttribute(1, "Style", "overflow:visible");
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(sub =>
                {
                    // tone is concatenated into raw markup and is not HTML-encoded on the way in.
                    sub.AddMarkupContent(3, "<span style=\"margin-right:10px\">" + tone + "</span>");
                    sub.OpenComponent<MxTextField<decimal>>(4);
                    sub.AddAttribute(5, "Label", label);
                    sub.AddAttribute(6, "Type", "number");
                    sub.AddAttribute(7, "Disabled", true);
                    sub.AddAttribute(8, "Dense", true);
                    sub.AddAttribute(9, "SingleLine", true);
                    sub.AddAttribute(10, "NumberProps", (Action<TextFieldNumberProperty>)LimitNumber);
                    sub.AddAttribute(11, "Outlined", true);
                    sub.AddAttribute(12, "Style", "max-width:120px;");
                    sub.AddAttribute(13, "Value", value);
                    // Creating the callback with this as receiver makes the component re-render
                    // after setValue has run.
                    sub.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<decimal>(this, setValue));
                    // ValueExpression identifies the bound Model property for the text field,
                    // alongside Value and ValueChanged.
                    sub.AddAttribute(15, "ValueExpression", valueExpression);
                    sub.CloseComponent();
                }));
                builder.CloseComponent();
            });
        }

        /// <summary>
        /// Limits number input to 0 through 2550 in steps of 0.1. For example, 12.3 is a valid
        /// step, and values outside the range fall outside Min and Max.
        /// </summary>
        private static void LimitNumber(TextFieldNumberProperty prop)
        {
            int max = 2550;
            prop.Min = 0;
            prop.Max = max;
            prop.Step = 0.1m;
        }

        /// <summary>
        /// Adds three buttons in order; each key is passed through T inside Button to give its
        /// caption.
        /// </summary>
        private void Buttons(RenderTreeBuilder builder)
        {
            builder.AddContent(0, Button("11223", OnClose));
            builder.AddContent(1, Button("11224", OnPrint));
            builder.AddContent(2, Button("11225", OnHelp));
        }

        /// <summary>
        /// The event callback awaits onClick and then re-renders this component. The caption is
        /// built from textKey on every render.
        /// </summary>
        private RenderFragment Button(string textKey, Func<Task> onClick) => builder =>
        {
            builder.OpenComponent<MxButton>(0);
            builder.AddAttribute(1, "Color", "primary");
            builder.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(3, "ChildContent", Text(T(textKey)));
            builder.CloseComponent();
        };

        /// <summary>
        /// Builds a 16-row by 4-column sheet. Batching and paused history make the heading and
        /// width setup apply as one update, without being recorded as undoable commands.
        /// EndBatchUpdates and ResumeHistory must follow their matching start calls, or later edits
        /// stay batched or unrecorded.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            this.Sheet = new BlazorDatasheet.Core.Data.Sheet(16, 4);
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            // Each SetHeadings call covers the range from one column to the same column, so each
            // of the four columns gets its own heading.
            Sheet.Columns.SetHeadings(0, 0,this.T("12904"));
            Sheet.Columns.SetHeadings(1, 1,this.T("12901"));
            Sheet.Columns.SetHeadings(2, 2,this.T("12902"));
            Sheet.Columns.SetHeadings(3, 3,this.T("12903"));
        
            // Each of the four columns is set to a width of 100.
            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 100);
            Sheet.Columns.SetWidth(2, 2, 100);
            Sheet.Columns.SetWidth(3, 3, 100);
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// The handler catches any exception and writes it to the log through LogsUtil.Info, so the
        /// exception does not reach the button's event callback.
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
        /// Exceptions are logged through LogsUtil.Info instead of being rethrown to the print
        /// button's callback.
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
        /// Exceptions are logged through LogsUtil.Info instead of being rethrown to the help
        /// button's callback.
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
        /// Uses the same pattern as the button handlers: it awaits inside a try block, and any
        /// exception is logged through LogsUtil.Info.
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
        /// Uses the same pattern as OnUp: exceptions are caught and logged through LogsUtil.Info
        /// rather than thrown to the caller.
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
}
