/*
 * Renders a read-only page at the NR40/RedioInfo route that shows the radio's serial number, type,
 * receive and transmit frequency ranges, signalling type and version details. On initialization it
 * reads the NR40_RedioInfo entry from the shared spec table and cleans two version strings. It
 * then splits the entry's frequency ranges into receive and transmit lists, or falls back to an
 * empty model when no such entry is found. BuildRenderTree builds the markup by hand: a card holds
 * five rows from BuildInfoRows, and the row, label, input and frequency helpers fill them. Each
 * helper opens its own region, so its local sequence numbers can restart at zero.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40
{
    [Microsoft.AspNetCore.Components.Route("/NR40/RedioInfo")]
    public class RedioInfo : ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }
         [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.NavigationManager NavMan { get; set; }

        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// Whatever is passed in through this parameter is replaced in OnInitializedAsync, because
        /// both of its branches assign Model.
        /// </summary>
        [Parameter]
        public NR40_RedioInfo Model { get; set; }
        /// <summary>
        /// Filled only when the spec entry is found; otherwise this stays null and BuildFreqRanges
        /// renders an empty column for it.
        /// </summary>
        public List<NR40_FreqRang> RXList { get; set; }
        public List<NR40_FreqRang> TXList { get; set; }
        IEnumerable<Func<string, StringBoolean>> Rules { get; set; }

        protected override Task OnInitializedAsync()
        {

            // The else branch runs when the table value is null or is not an NR40_RedioInfo.
            if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_RedioInfo"] is NR40_RedioInfo model)
            {
                // Replace removes every occurrence of the U+F8F5 character, so both version
                // strings are shown without it.
                model.RadioDataVersion = model.RadioDataVersion.Replace("\uF8F5", "");
                model.MainVersion = model.MainVersion.Replace("\uF8F5", "");
                Model = model;
                // FindAll builds new lists, so a range marked both IsRX and IsTX shows up in both
                // columns.
                RXList = model.FreqRangList.FindAll(l => l.IsRX == true);
                TXList = model.FreqRangList.FindAll(l => l.IsTX == true);


            }
            else
            {
                Model = new NR40_RedioInfo();
            }
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// The card is drawn with zero elevation, and its only child is a card text whose content
        /// comes from BuildInfoRows.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)BuildInfoRows);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Each of the five rows pairs labels with values. The label strings are localization keys
        /// passed through T, and the sequence numbers 1 to 5 stay unique among the rows.
        /// </summary>
        private void BuildInfoRows(RenderTreeBuilder builder)
        {
            BuildRow(builder, 1, row =>
            {
                BuildLabel(row, 1, "SerialNumber", 4);
                BuildReadOnlyInput(row, 2, Model.SN, v => Model.SN = v, () => Model.SN);
                BuildLabel(row, 3, "Menu_Info", 4);
                BuildReadOnlyInput(row, 4, Model.Type, v => Model.Type = v, () => Model.Type);
            });
            BuildRow(builder, 2, row =>
            {
                BuildLabel(row, 1, "接收频率[MHz]", 4);
                // Only the receive column passes a centering style for its inner columns; the
                // transmit column passes null, so no Style parameter is set there.
                BuildFreqRanges(row, 2, RXList, "text-align:center", l => l.RXLoFreqRang, l => l.RXHiFreqRang);
                BuildLabel(row, 3, "发射频率[MHz]", 4);
                BuildFreqRanges(row, 4, TXList, null, l => l.TXLoFreqRang, l => l.TXHiFreqRang);
            });
            BuildRow(builder, 3, row =>
            {
                BuildLabel(row, 1, "信令类型", 4);
                BuildReadOnlyInput(row, 2, Model.SingleType, v => Model.SingleType = v, () => Model.SingleType);
                BuildLabel(row, 3, "对讲机数据版本", 4);
                BuildReadOnlyInput(row, 4, Model.RadioDataVersion, v => Model.RadioDataVersion = v, () => Model.RadioDataVersion);
            });
            BuildRow(builder, 4, row =>
            {
                BuildLabel(row, 1, "主机版本", 4);
                BuildReadOnlyInput(row, 2, Model.MainVersion, v => Model.MainVersion = v, () => Model.MainVersion);
                BuildLabel(row, 3, "基带固件版本", 4);
                BuildReadOnlyInput(row, 4, Model.FirmWareVersion, v => Model.FirmWareVersion = v, () => Model.FirmWareVersion);
            });
            BuildRow(builder, 5, row =>
            {
                // This label gets an Sm width of 48, unlike the width of 4 used by every other
                // label.
                BuildLabel(row, 1, "上次写频时间", 48);
                BuildReadOnlyInput(row, 2, Model.LastProTime, v => Model.LastProTime = v, () => Model.LastProTime);
            });
        }

        /// <summary>
        /// Wraps the given content in a centered MxRow. The region keeps the caller's sequence
        /// number apart from the numbering inside the region.
        /// </summary>
        private static void BuildRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a column with Md 2 and the caller's Sm width. Its subheader is right-aligned and
        /// does not wrap, and it shows the text T returns for key.
        /// </summary>
        private void BuildLabel(RenderTreeBuilder builder, int sequence, string key, int sm)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)2);
            builder.AddComponentParameter(2, "Sm", (StringNumber)sm);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, T(key))));
                col.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void BuildReadOnlyInput<TValue>(RenderTreeBuilder builder, int sequence, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)4);
            builder.AddComponentParameter(2, "Sm", (StringNumber)8);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "overflow:visible");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(field =>
                {
                    field.OpenComponent<MxInput<TValue>>(0);
                    // An empty label, single-line, dense and outlined input keeps the field as
                    // compact as the plain subheader labels beside it.
                    field.AddComponentParameter(1, "Label", "");
                    field.AddComponentParameter(2, "Type", "string");
                    field.AddComponentParameter(3, "Dense", true);
                    field.AddComponentParameter(4, "SingleLine", true);
                    field.AddComponentParameter(5, "Outlined", true);
                    field.AddComponentParameter(6, "Style", "max-width:300px;min-width:150px;");
                    field.AddComponentParameter(7, "Disabled", true);
                    field.AddComponentParameter(8, "Value", value);
                    // Creating the callback with this as receiver makes this component re-render
                    // after setValue writes the new value into Model.
                    field.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
                    field.AddComponentParameter(10, "ValueExpression", valueExpression);
                    field.CloseComponent();
                }));
                col.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds one column with one centered MxRow per range. Each row shows the low value, a
        /// dash and the high value, so a range whose selectors return 400 and 470 reads 400-470.
        /// The selectors return object, which AddContent renders as text.
        /// </summary>
        private static void BuildFreqRanges(RenderTreeBuilder builder, int sequence, List<NR40_FreqRang> ranges, string colStyle, Func<NR40_FreqRang, object> low, Func<NR40_FreqRang, object> high)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)4);
            builder.AddComponentParameter(2, "Sm", (StringNumber)8);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                // A null or empty list leaves the column empty instead of failing.
                if (ranges != null && ranges.Any())
                {
                    // Every row in the loop reuses sequence 0; the renderer still emits one row
                    // per item, in list order.
                    foreach (var item in ranges)
                    {
                        col.OpenComponent<MxRow>(0);
                        col.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                        col.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
                        {
                            row.OpenComponent<MxCol>(0);
                            // The Style parameter is set only when a style was supplied, so a null
                            // colStyle leaves the column's default styling unchanged.
                            if (colStyle != null)
                            {
                                row.AddComponentParameter(1, "Style", colStyle);
                            }
                            row.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
                            {
                                cell.OpenComponent<MxSubheader>(0);
                                // The fixed 35px height keeps each range line about as tall as the
                                // dense inputs in the neighbouring rows.
                                cell.AddComponentParameter(1, "Style", "text-align:center;height:35px");
                                cell.AddAttribute(2, "ChildContent", (RenderFragment)(text =>
                                {
                                    text.AddContent(0, low(item));
                                    text.AddContent(1, "-");
                                    text.AddContent(2, high(item));
                                }));
                                cell.CloseComponent();
                            }));
                            row.CloseComponent();
                        }));
                        col.CloseComponent();
                    }
                }
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
