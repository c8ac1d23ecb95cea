/*
 * Shows a read-only device information page: a product image card beside a card of labelled values
 * taken from the NR40 spec table. OnInitializedAsync loads that table entry into Model, tidies two
 * version strings, and splits its frequency ranges into receive and transmit lists before the
 * first render. BuildRenderTree then lays out the two cards. RenderInfoCard builds its grid from
 * small helpers that each claim a fixed block of sequence numbers. Callers space their sequence
 * arguments so that these blocks never overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection.Metadata;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using Mxl.Web.Global;
using Mxl.Web.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web;
using File = System.IO.File;
using System.Text.Json;
namespace ZentaRo.Pages.NR40.Common
{
    /// <summary>
    /// 终端信息
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/NR40/Info")]
    public class Info : ProComponentBase
    {
#nullable enable
        /// <summary>
        /// 产品图片
        /// </summary>
        string ProductImage { get; set; } = null!;

        /// <summary>
        /// 设备信息
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public NR40_RedioInfo Model { get; set; }
        /// <summary>
        /// Filled by OnInitializedAsync only when the table entry exists; otherwise both stay null,
        /// which RenderFreqRangeColumn handles by leaving its column empty.
        /// </summary>
        public List<NR40_FreqRang> RXList { get; set; }
        public List<NR40_FreqRang> TXList { get; set; }

        IEnumerable<Func<string, StringBoolean>> Rules { get; set; } = null!;

        /// <summary>
        /// Runs once before the first render, so Model and the two lists are set before
        /// BuildRenderTree reads them. Both branches assign Model, so any value passed in as a
        /// parameter is replaced here.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            ProductImage = "img/spec/NR40.png";
            // The pattern match fails when the key maps to another type or to null, which routes
            // to the empty-model branch below.
            if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_RedioInfo"] is NR40_RedioInfo table)
            {
                // Null or empty RadioDataVersion becomes "", while a null MainVersion stays null
                // through the ?. operator. Both results are written back onto the table object
                // itself, not onto a copy.
                table.RadioDataVersion = !string.IsNullOrEmpty(table.RadioDataVersion) ? table.RadioDataVersion.Replace("\uf8f5", "") : "";
                table.MainVersion = table.MainVersion?.Replace("\uf8f5", "");
                // Model and the table entry are the same object, so any value a field's
                // ValueChanged writes goes straight into the shared table.
                Model = table;
                // Only entries whose flag compares equal to true are kept. An entry flagged for
                // both directions appears in both lists.
                RXList = table.FreqRangList.FindAll(l => l.IsRX == true);
                TXList = table.FreqRangList.FindAll(l => l.IsTX == true);
            }
            else
            {
                // Fallback with empty values; RXList and TXList are left null.
                Model = new NR40_RedioInfo();
            }
            return base.OnInitializedAsync();
        }

#nullable disable
        [Microsoft.AspNetCore.Components.Inject]
        private UtilService UtilSer { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private AvaloniaFileService FileService { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Masa.Blazor.IPopupService PopupService { get; set; } = default!;

        [Microsoft.AspNetCore.Components.Inject]
        private Mxl.Web.Services.IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; } = default!;

        [Microsoft.AspNetCore.Components.Inject]
        private Microsoft.AspNetCore.Components.NavigationManager NavMan { get; set; } = default!;

        [Microsoft.AspNetCore.Components.Inject]
        private ISessionStorageService SessionStorageSer { get; set; } = default!;

        [Microsoft.AspNetCore.Components.Inject]
        private ILocalStorageService LocalStorageSer { get; set; } = default!;

        /// <summary>
        /// Nests container, row, row, then two columns. Sequence numbers restart at 0 inside each
        /// nested RenderFragment because every fragment gets its own builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            builder.AddComponentParameter(1, "Fluid", true);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenComponent<MxRow>(0);
                container.AddAttribute(1, "ChildContent", (RenderFragment)(outerRow =>
                {
                    outerRow.OpenComponent<MxRow>(0);
                    outerRow.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(0);
                        // The image column takes 3 and the info column takes 9, together filling
                        // the 12-column grid.
                        row.AddComponentParameter(1, "Cols", (StringNumber)3);
                        row.AddAttribute(2, "ChildContent", (RenderFragment)RenderImageCard);
                        row.CloseComponent();
                        row.OpenComponent<MxCol>(3);
                        row.AddComponentParameter(4, "Cols", (StringNumber)9);
                        row.AddAttribute(5, "ChildContent", (RenderFragment)RenderInfoCard);
                        row.CloseComponent();
                    }));
                    outerRow.CloseComponent();
                }));
                container.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// 产品图片卡片
        /// </summary>
        private void RenderImageCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)2);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<Masa.Blazor.MImage>(0);
                card.AddComponentParameter(1, "Src", ProductImage);
                card.AddComponentParameter(2, "AspectRatio", (StringNumber)1);
                card.AddComponentParameter(3, "Class", "grey lighten-2");
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// 设备信息卡片
        /// </summary>
        private void RenderInfoCard(RenderTreeBuilder builder)
        {
            // Elevation 0 draws the info card flat, unlike the image card's elevation of 2.
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
                {
                    // Rows start at sequences 0, 3, 6, 9 and 12 because RenderInfoRow uses three
                    // consecutive numbers from its start.
                    RenderInfoRow(text, 0, row =>
                    {
                        // Columns inside a row start at 0, 4, 8 and 12 because each label or value
                        // helper uses four consecutive numbers (sequence to sequence+3).
                        RenderLabelColumn(row, 0, T("SerialNumber"), 4);
                        RenderFieldColumn(row, 4, Model.SN, value => Model.SN = value, () => Model.SN);
                        RenderLabelColumn(row, 8, T("Menu_Info"), 4);
                        RenderFieldColumn(row, 12, Model.Type, value => Model.Type = value, () => Model.Type);
                    });
                    RenderInfoRow(text, 3, row =>
                    {
                        RenderLabelColumn(row, 0, T("接收频率[MHz]"), 4);
                        // Each range list renders as a stack of "low-high" lines rather than a
                        // single text field.
                        RenderFreqRangeColumn(row, 4, RXList, "text-align:center", item => item.RXLoFreqRang, item => item.RXHiFreqRang);
                        RenderLabelColumn(row, 8, T("发射频率[MHz]"), 4);
                        RenderFreqRangeColumn(row, 12, TXList, null, item => item.TXLoFreqRang, item => item.TXHiFreqRang);
                    });
                    RenderInfoRow(text, 6, row =>
                    {
                        RenderLabelColumn(row, 0, T("信令类型"), 4);
                        RenderFieldColumn(row, 4, Model.SingleType, value => Model.SingleType = value, () => Model.SingleType);
                        RenderLabelColumn(row, 8, T("对讲机数据版本"), 4);
                        RenderFieldColumn(row, 12, Model.RadioDataVersion, value => Model.RadioDataVersion = value, () => Model.RadioDataVersion);
                    });
                    RenderInfoRow(text, 9, row =>
                    {
                        RenderLabelColumn(row, 0, T("主机版本"), 4);
                        RenderFieldColumn(row, 4, Model.MainVersion, value => Model.MainVersion = value, () => Model.MainVersion);
                        RenderLabelColumn(row, 8, T("基带固件版本"), 4);
                        RenderFieldColumn(row, 12, Model.FirmWareVersion, value => Model.FirmWareVersion = value, () => Model.FirmWareVersion);
                    });
                    RenderInfoRow(text, 12, row =>
                    {
                        // The last row holds a single label/value pair, so positions 8 and 12 stay
                        // unused.
                        RenderLabelColumn(row, 0, T("上次写频时间"), 48);
                        RenderFieldColumn(row, 4, Model.LastProTime, value => Model.LastProTime = value, () => Model.LastProTime);
                    });
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps content in a row aligned to the text baseline so labels and fields line up. It
        /// uses sequence, sequence+1 and sequence+2.
        /// </summary>
        private static void RenderInfoRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenComponent<MxRow>(sequence);
            builder.AddComponentParameter(sequence + 1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(sequence + 2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Label column at Md 2 with a caller-chosen Sm. The flex-end style pushes the text toward
        /// the value column, and break-spaces lets long labels wrap instead of overflowing.
        /// </summary>
        private static void RenderLabelColumn(RenderTreeBuilder builder, int sequence, string text, int sm)
        {
            builder.OpenComponent<MxCol>(sequence);
            builder.AddComponentParameter(sequence + 1, "Md", (StringNumber)2);
            builder.AddComponentParameter(sequence + 2, "Sm", (StringNumber)sm);
            builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:break-spaces;word-break:break-word");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(subheader => subheader.AddContent(0, text)));
                col.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Value column at Md 4 and Sm 8. At Md, label 2 + value 4 + label 2 + value 4 = 12, so two
        /// pairs share one line. At Sm with a label Sm of 4, each pair fills 4 + 8 = 12 alone.
        /// </summary>
        private static void RenderValueColumn(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenComponent<MxCol>(sequence);
            builder.AddComponentParameter(sequence + 1, "Md", (StringNumber)4);
            builder.AddComponentParameter(sequence + 2, "Sm", (StringNumber)8);
            builder.AddAttribute(sequence + 3, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one value as a disabled, outlined single-line text field. Value, ValueChanged
        /// and ValueExpression form the same trio that two-way binding produces. The value is
        /// captured when the tree is built, so a later change to Model appears only after the next
        /// render.
        /// </summary>
        private void RenderFieldColumn<TValue>(RenderTreeBuilder builder, int sequence, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        {
            RenderValueColumn(builder, sequence, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "overflow:visible");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(subheader =>
                {
                    subheader.OpenComponent<MxTextField<TValue>>(0);
                    subheader.AddComponentParameter(1, "Label", "");
                    subheader.AddComponentParameter(2, "Type", "string");
                    subheader.AddComponentParameter(3, "Dense", true);
                    subheader.AddComponentParameter(4, "SingleLine", true);
                    subheader.AddComponentParameter(5, "Outlined", true);
                    subheader.AddComponentParameter(6, "Style", "max-width:300px;min-width:150px;");
                    subheader.AddComponentParameter(7, "Disabled", true);
                    subheader.AddComponentParameter(8, "Value", value);
                    // The callback is created against this component, so invoking it runs setValue
                    // and then re-renders the page.
                    subheader.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
                    subheader.AddComponentParameter(10, "ValueExpression", valueExpression);
                    subheader.CloseComponent();
                }));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// Renders one value column that holds a sub-row per range entry. A null or empty list
        /// leaves the column with no content. The low and high selectors let the same code serve
        /// both the receive and the transmit fields.
        /// </summary>
        private static void RenderFreqRangeColumn(RenderTreeBuilder builder, int sequence, List<NR40_FreqRang> list, string columnStyle, Func<NR40_FreqRang, object> low, Func<NR40_FreqRang, object> high)
        {
            RenderValueColumn(builder, sequence, col =>
            {
                if (list != null && list.Any())
                {
                    foreach (var item in list)
                    {
                        // Sequence 0 is reused on every loop pass because all passes come from the
                        // same code location. The renderer matches the repeated rows in list
                        // order.
                        RenderInfoRow(col, 0, row =>
                        {
                            row.OpenComponent<MxCol>(0);
                            // With a null style the Style parameter is skipped entirely, so the
                            // column keeps its default styling.
                            if (columnStyle != null)
                            {
                                row.AddComponentParameter(1, "Style", columnStyle);
                            }
                            row.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
                            {
                                cell.OpenComponent<MxSubheader>(0);
                                cell.AddComponentParameter(1, "Style", "text-align:center;height:35px");
                                cell.AddAttribute(2, "ChildContent", (RenderFragment)(subheader =>
                                {
                                    // Low, a hyphen and high are written as three separate pieces
                                    // of content. For an entry with low 400 and high 470 the line
                                    // reads "400-470".
                                    subheader.AddContent(0, low(item));
                                    subheader.AddContent(1, "-");
                                    subheader.AddContent(2, high(item));
                                }));
                                cell.CloseComponent();
                            }));
                            row.CloseComponent();
                        });
                    }
                }
            });
        }
    }
}
