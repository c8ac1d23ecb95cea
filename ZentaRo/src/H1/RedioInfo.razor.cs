/*
 * Renders a read-only card of radio device details for the /H1/RedioInfo route. On initialization
 * it takes the H1_RedioInfo entry from the shared H1Cps.H1_Table, strips a character from two
 * version strings, and splits the frequency ranges into receive and transmit lists. If there is no
 * entry, it shows an empty model instead. BuildRenderTree builds the rows of label and value
 * column pairs by hand, using small helpers that nest MxRow, MxCol and MxSubheader components. It
 * relies on initialization having set Model before the first render.
 */
using BlazorComponent;
using CpsHelper;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Pages;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;


namespace ZentaRo.Pages.H1
{
    [Route("/H1/RedioInfo")]
    public class RedioInfo : ProComponentBase
    {
        private const string LabelStyle = "justify-content: flex-end;white-space:nowrap";
        private const string FieldStyle = "overflow:visible";
        private const string InputStyle = "max-width:300px;min-width:150px;";
        private const string FreqStyle = "text-align:center;height:35px";

        /// <summary>
        /// Both branches of OnInitializedAsync overwrite this, so a value passed in by a parent is
        /// replaced.
        /// </summary>
        [Parameter] public H1_RedioInfo Model { get; set; }

        /// <summary>
        /// These stay null when the table has no entry; BuildFreqList then renders an empty column.
        /// </summary>
        public List<FreqRang> RXList { get; set; }
        public List<FreqRang> TXList { get; set; }

        private IEnumerable<Func<string, StringBoolean>> Rules { get; set; }

        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        private static StringEnum<AlignTypes> RowAlign => AlignTypes.Baseline;

        protected override Task OnInitializedAsync()
        {
            H1_RedioInfo modelV = null;
            // The entry is used only if the table exists, has the key, and the value casts to
            // H1_RedioInfo. Otherwise the `as` gives null and the else branch runs.
            if (H1Cps.H1_Table != null &&
                H1Cps.H1_Table.ContainsKey("H1_RedioInfo"))
            {
                modelV = H1Cps.H1_Table["H1_RedioInfo"] as H1_RedioInfo;
            }
            if (modelV != null)
            {
                // Removes every occurrence of that character from both version strings before they
                // are shown.
                modelV.RadioDataVersion = modelV.RadioDataVersion.Replace("\uF8F5", "");
                modelV.MainVersion = modelV.MainVersion.Replace("\uF8F5", "");

                Model = modelV;
                // GetValueOrDefault treats a null flag as false. A range with both flags set lands
                // in both lists. For example, {IsRX=true, IsTX=null} and {IsRX=true, IsTX=true}
                // give two receive rows and one transmit row.
                RXList = modelV.FreqRangList.FindAll(l => l.IsRX.GetValueOrDefault());
                TXList = modelV.FreqRangList.FindAll(l => l.IsTX.GetValueOrDefault());
            }
            else
            {
                Model = new H1_RedioInfo();
            }

            // No work of its own is awaited, so the base task is returned directly.
            return base.OnInitializedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers restart at 0 inside each nested RenderFragment, because each
            // fragment writes its own child content.
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "Elevation", Num(0));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
                {
                    // Each row holds two label and field pairs, except the last, which holds one.
                    BuildRow(text, row =>
                    {
                        BuildLabel(row, "SerialNumber");
                        BuildField(row, Model.SN, v => Model.SN = v, () => Model.SN);
                        BuildLabel(row, "Menu_Info");
                        BuildField(row, Model.Type, v => Model.Type = v, () => Model.Type);
                    });
                    BuildRow(text, row =>
                    {
                        BuildLabel(row, "接收频率[MHz]");
                        // The receive column centers its cells. The transmit column passes null,
                        // so no Style attribute is added.
                        BuildFreqList(row, RXList, "text-align:center", f => f.RXLoFreqRang, f => f.RXHiFreqRang);
                        BuildLabel(row, "发射频率[MHz]");
                        BuildFreqList(row, TXList, null, f => f.TXLoFreqRang, f => f.TXHiFreqRang);
                    });
                    BuildRow(text, row =>
                    {
                        BuildLabel(row, "信令类型");
                        BuildField(row, Model.SingleType, v => Model.SingleType = v, () => Model.SingleType);
                        BuildLabel(row, "对讲机数据版本");
                        BuildField(row, Model.RadioDataVersion, v => Model.RadioDataVersion = v, () => Model.RadioDataVersion);
                    });
                    BuildRow(text, row =>
                    {
                        BuildLabel(row, "主机版本");
                        BuildField(row, Model.MainVersion, v => Model.MainVersion = v, () => Model.MainVersion);
                        BuildLabel(row, "基带固件版本");
                        BuildField(row, Model.FirmWareVersion, v => Model.FirmWareVersion = v, () => Model.FirmWareVersion);
                    });
                    BuildRow(text, row =>
                    {
                        // Passes 48 as the Sm value for this label in place of the default 4.
                        BuildLabel(row, "上次写频时间", 48);
                        BuildField(row, Model.LastProTime, v => Model.LastProTime = v, () => Model.LastProTime);
                    });
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Relies on the implicit conversion from int to StringNumber.
        /// </summary>
        private static StringNumber Num(int value) => value;

        private static void BuildRow(RenderTreeBuilder builder, RenderFragment content)
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "Align", RowAlign);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// md and sm set the column span at the medium and small grid breakpoints.
        /// </summary>
        private static void BuildCol(RenderTreeBuilder builder, int md, int sm, RenderFragment content)
        {
            builder.OpenComponent<MxCol>(0);
            builder.AddAttribute(1, "Md", Num(md));
            builder.AddAttribute(2, "Sm", Num(sm));
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
        }

        private static void BuildSubheader(RenderTreeBuilder builder, string style, RenderFragment content)
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddAttribute(1, "Style", style);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// A label spans md 2 and a field spans md 4, so one pair covers 6 of 12 grid columns and
        /// two pairs fill a row. At sm, 4 plus 8 gives 12, so each pair fills a row.
        /// </summary>
        private void BuildLabel(RenderTreeBuilder builder, string key, int sm = 4)
        {
            BuildCol(builder, 2, sm, col =>
                BuildSubheader(col, LabelStyle, header => header.AddContent(0, T(key))));
        }

        /// <summary>
        /// value, setValue and valueExpression must all refer to the same Model property. value is
        /// captured when the fragment is built.
        /// </summary>
        private void BuildField<TValue>(RenderTreeBuilder builder, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        {
            BuildCol(builder, 4, 8, col =>
                BuildSubheader(col, FieldStyle, header =>
                {
                    header.OpenComponent<MxInput<TValue>>(0);
                    header.AddAttribute(1, "Label", "");
                    header.AddAttribute(2, "Type", "string");
                    header.AddAttribute(3, "Dense", true);
                    header.AddAttribute(4, "SingleLine", true);
                    header.AddAttribute(5, "Outlined", true);
                    header.AddAttribute(6, "Style", InputStyle);
                    // Every box is disabled, so these inputs only display the model values.
                    header.AddAttribute(7, "Disabled", true);
                    header.AddAttribute(8, "Value", value);
                    // Creating the callback with this as its receiver makes a change re-render
                    // this component.
                    header.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create(this, setValue));
                    header.AddAttribute(10, "ValueExpression", valueExpression);
                    header.CloseComponent();
                }));
        }

        private static void BuildFreqList(RenderTreeBuilder builder, List<FreqRang> list, string colStyle, Func<FreqRang, object> low, Func<FreqRang, object> high)
        {
            BuildCol(builder, 4, 8, col =>
            {
                // A null or empty list leaves the column empty, with no rows.
                if (list == null || !list.Any())
                {
                    return;
                }
                foreach (var item in list)
                {
                    // Each range gets its own row, so ranges stack vertically inside the column.
                    BuildRow(col, row =>
                    {
                        row.OpenComponent<MxCol>(0);
                        // When no style is given, sequence 1 is skipped so that ChildContent keeps
                        // sequence 2.
                        if (colStyle != null)
                        {
                            row.AddAttribute(1, "Style", colStyle);
                        }
                        row.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
                            BuildSubheader(cell, FreqStyle, header =>
                            {
                                // The selectors return object, which is rendered as text. A range
                                // of 400 to 470 shows as "400-470".
                                header.AddContent(0, low(item));
                                header.AddContent(1, "-");
                                header.AddContent(2, high(item));
                            })));
                        row.CloseComponent();
                    });
                }
            });
        }
    }
}
