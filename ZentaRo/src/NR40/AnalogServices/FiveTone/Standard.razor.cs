/*
 * Builds a routed Blazor page in code: a card with a 16-row, 4-column datasheet beside a panel of
 * fourteen read-only decimal fields bound to the five-tone properties of Model, and a row of three
 * buttons below. OnInitializedAsync creates and configures Sheet before the first render.
 * BuildRenderTree then hands that same Sheet instance to the Datasheet component and captures the
 * component into _datasheet. Layout comes from the helpers RenderRow, RenderCol, RenderToneField
 * and RenderButton. Each helper wraps its output in a region, so a caller's sequence numbers only
 * need to be unique among siblings.
 */
using System.Linq.Expressions;
using BlazorComponent;
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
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

namespace ZentaRo.Pages.NR40.AnalogServices.FiveTone
{
    /// <summary>
    /// The page is served at /NR40/Standard. It inherits from ProComponentBase, which supplies the
    /// T lookups used for headings and button text.
    /// </summary>
    [Route("/NR40/Standard")]
    public class Standard : ProComponentBase
    {
        #region 页面数据

        /// <summary>
        /// Recomputed on each render: IsDarkMode true gives "dark" and false gives "default", which
        /// RenderSheetColumn passes to the Datasheet.
        /// </summary>
        private string Theme => IsDarkMode ? "dark" : "default";
        private bool IsDarkMode { get; set; }
        // 数据绑定和验证
        public NR40_FiveTone Model = new NR40_FiveTone(); 
        /// <summary>
        /// Null until OnInitializedAsync runs. The same instance is passed to the Datasheet on
        /// every render, so edits made in the grid live in this object.
        /// </summary>
        private Sheet Sheet;
        /// <summary>
        /// Set by the reference capture in RenderSheetColumn, so it stays null until the Datasheet
        /// has rendered once.
        /// </summary>
        private Datasheet _datasheet;

        protected override Task OnInitializedAsync()
        {
            // The sheet is 16 rows by 4 columns, so the column indexes 0 to 3 used below are the
            // full valid range.
            Sheet = new Sheet(16, 4);
            // Batching groups the heading and width changes into one update that is applied at
            // EndBatchUpdates. Pausing history keeps this setup out of the sheet's undo history.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            // SetHeadings takes a start and end column, so the range 0 to 0 sets a single column;
            // the same pattern repeats for columns 1 to 3.
            Sheet.Columns.SetHeadings(0, 0, T("12904"));                // Group
            Sheet.Columns.SetHeadings(1, 1, T("12901"));                // Individual Call
            Sheet.Columns.SetHeadings(2, 2, T("12902"));                // Status
            Sheet.Columns.SetHeadings(3, 3, T("12903"));                // Send Position

            Sheet.Columns.SetWidth(0, 0, 100);                           // Group column width
            Sheet.Columns.SetWidth(1, 1, 100);                           // Individual Call column width
            Sheet.Columns.SetWidth(2, 2, 100);                           // Status column width
            Sheet.Columns.SetWidth(3, 3, 100);                           // Send Position column width

            // Closes the batch opened above before history is resumed; these calls must stay
            // paired in this order.
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();
            return base.OnInitializedAsync();
        }


        #endregion

        #region 页面布局

        /// <summary>
        /// One static delegate shared by every tone field. It limits the numeric input to 0 through
        /// 2550 in steps of 0.1.
        /// </summary>
        private static readonly Action<TextFieldNumberProperty> ToneNumberProps = prop =>
        {
            prop.Min = 0m;
            prop.Max = 2550m;
            prop.Step = 0.1m;
        };

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer can match frames between renders;
        /// reusing one among siblings would confuse diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(actions => actions.AddContent(4, T("12900"))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(5);
                card.AddAttribute(6, "ChildContent", (RenderFragment)(text =>
                {
                    // On medium screens the 12-column grid is split 7 to 5 between the sheet and
                    // the tone panel. RenderCol also sets Sm to 12, so on small screens the two
                    // columns stack at full width.
                    RenderRow(text, 0, row =>
                    {
                        RenderCol(row, 0, 7, RenderSheetColumn);
                        RenderCol(row, 1, 5, RenderToneColumn);
                    });
                    RenderRow(text, 1, row =>
                    {
                        RenderCol(row, 0, 12, col =>
                        {
                            // Sequences 0, 1 and 2 are local to this column's fragment, because
                            // RenderButton opens its own region for each button.
                            RenderButton(col, 0, T("11223"), OnClose);
                            RenderButton(col, 1, T("11224"), OnPrint);
                            RenderButton(col, 2, T("11225"), OnHelp);
                        });
                    });
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderSheetColumn(RenderTreeBuilder builder)
        {
            RenderRow(builder, 0, row =>
            {
                RenderCol(row, 0, 12, cell =>
                {
                    cell.OpenElement(0, "div");
                    // The datasheet sits inside this bordered div, which scrolls vertically when
                    // needed and always shows a horizontal scrollbar.
                    cell.AddAttribute(1, "style", "overflow-y: auto;  overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                    cell.OpenComponent<Datasheet>(2);
                    cell.AddAttribute(3, "Theme", Theme);
                    cell.AddAttribute(4, "Sheet", Sheet);
                    cell.AddAttribute(5, "IndexHeaderText", T("Index"));
                    cell.AddAttribute(6, "ShowColHeadings", true);
                    cell.AddAttribute(7, "ShowRowHeadings", true);
                    cell.AddAttribute(8, "StickyHeadings", true);
                    // The callback runs after the component is created, replacing _datasheet with
                    // the current instance on each render.
                    cell.AddComponentReferenceCapture(9, value => _datasheet = (Datasheet)value);
                    cell.CloseComponent();
                    cell.CloseElement();
                });
            });
        }

        private void RenderToneColumn(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(actions => actions.AddContent(4, "MODATA")));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(5);
                // The method group is converted to a RenderFragment, so the tone rows rebuild
                // whenever this card renders.
                card.AddAttribute(6, "ChildContent", (RenderFragment)RenderToneRows);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderToneRows(RenderTreeBuilder builder)
        {
            RenderRow(builder, 0, row =>
            {
                // Each call passes the property's current value, a setter and an expression naming
                // the same property. Column 0 holds tones 0 to 6 and column 1 holds 8, 9, A, C, D,
                // E and F. Only tone 0 gets a non-empty label.
                RenderToneField(row, 0, "0", "0", Model.FiveToneZero, value => Model.FiveToneZero = value, () => Model.FiveToneZero);
                RenderToneField(row, 1, "8", "", Model.FiveToneEight, value => Model.FiveToneEight = value, () => Model.FiveToneEight);
            });
            RenderRow(builder, 1, row =>
            {
                RenderToneField(row, 0, "1", "", Model.FiveToneOne, value => Model.FiveToneOne = value, () => Model.FiveToneOne);
                RenderToneField(row, 1, "9", "", Model.FiveToneNine, value => Model.FiveToneNine = value, () => Model.FiveToneNine);
            });
            RenderRow(builder, 2, row =>
            {
                RenderToneField(row, 0, "2", "", Model.FiveToneTwo, value => Model.FiveToneTwo = value, () => Model.FiveToneTwo);
                RenderToneField(row, 1, "A", "", Model.FiveToneA, value => Model.FiveToneA = value, () => Model.FiveToneA);
            });
            RenderRow(builder, 3, row =>
            {
                RenderToneField(row, 0, "3", "", Model.FiveToneThree, value => Model.FiveToneThree = value, () => Model.FiveToneThree);
                RenderToneField(row, 1, "C", "", Model.FiveToneC, value => Model.FiveToneC = value, () => Model.FiveToneC);
            });
            RenderRow(builder, 4, row =>
            {
                RenderToneField(row, 0, "4", "", Model.FiveToneFour, value => Model.FiveToneFour = value, () => Model.FiveToneFour);
                RenderToneField(row, 1, "D", "", Model.FiveToneD, value => Model.FiveToneD = value, () => Model.FiveToneD);
            });
            RenderRow(builder, 5, row =>
            {
                RenderToneField(row, 0, "5", "", Model.FiveToneFive, value => Model.FiveToneFive = value, () => Model.FiveToneFive);
                RenderToneField(row, 1, "E", "", Model.FiveToneE, value => Model.FiveToneE = value, () => Model.FiveToneE);
            });
            RenderRow(builder, 6, row =>
            {
                RenderToneField(row, 0, "6", "", Model.FiveToneSix, value => Model.FiveToneSix = value, () => Model.FiveToneSix);
                RenderToneField(row, 1, "F", "", Model.FiveToneF, value => Model.FiveToneF = value, () => Model.FiveToneF);
            });
        }

        /// <summary>
        /// Renders one half-width (Md 6) column: the caption in a span, followed by an outlined
        /// number field showing value.
        /// </summary>
        private void RenderToneField(RenderTreeBuilder builder, int sequence, string caption, string label,
            decimal value, Action<decimal> setValue, Expression<Func<decimal>> valueExpression)
        {
            RenderCol(builder, sequence, 6, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddAttribute(1, "Style", "overflow:visible");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
                {
                    // The caption is inserted as markup inside a span with a right margin, which
                    // separates it from the field.
                    header.AddMarkupContent(3, $"<span style=\"margin-right:10px\">{caption}</span>");
                    header.OpenComponent<MxTextField<decimal>>(4);
                    header.AddAttribute(5, "Label", label);
                    header.AddAttribute(6, "Type", "number");
                    // Disabled, so the field is display-only here and shows whatever Model holds
                    // at render time.
                    header.AddAttribute(7, "Disabled", true);
                    header.AddAttribute(8, "Dense", true);
                    header.AddAttribute(9, "SingleLine", true);
                    header.AddAttribute(10, "NumberProps", ToneNumberProps);
                    header.AddAttribute(11, "Outlined", true);
                    header.AddAttribute(12, "Style", "max-width:120px;");
                    header.AddAttribute(13, "Value", value);
                    // Created against this component, so if the callback fires, setValue writes
                    // the property and this page re-renders with the new value.
                    header.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<decimal>(this, setValue));
                    // The expression identifies which Model property the field represents, which
                    // Blazor input components use to find their field.
                    header.AddAttribute(15, "ValueExpression", valueExpression);
                    header.CloseComponent();
                }));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// The region lets several buttons share one parent fragment, each with its own outer
        /// sequence, while inner sequences restart at 0.
        /// </summary>
        private void RenderButton(RenderTreeBuilder builder, int sequence, string text, Func<Task> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxButton>(0);
            builder.AddAttribute(1, "Color", "primary");
            // onClick is wrapped as a MouseEventArgs callback bound to this component, so the page
            // re-renders after the returned task completes.
            builder.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(4, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every row aligns its children on the text baseline, which keeps each tone caption level
        /// with its field.
        /// </summary>
        private static void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private static void RenderCol(RenderTreeBuilder builder, int sequence, int md, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            // Md and Sm take StringNumber, so the int is cast. For example, md 7 gives Md 7 and Sm
            // 12.
            builder.AddAttribute(1, "Md", (StringNumber)md);
            builder.AddAttribute(2, "Sm", (StringNumber)12);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        #endregion

        #region Popup 按钮事件

        /// <summary>
        /// Any exception is caught and its text logged through LogsUtil.Info, so a failure does not
        /// escape the click callback; OnPrint and OnHelp follow the same pattern.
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
        #endregion

        #region 注入数据

        /// <summary>
        /// These are filled by the framework's dependency injection when the component is created,
        /// before OnInitializedAsync runs.
        /// </summary>
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        #endregion

    }
}
