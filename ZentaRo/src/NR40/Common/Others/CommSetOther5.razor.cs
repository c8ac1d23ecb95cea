/*
 * A settings page that lets the user edit two fields of the shared NR40_CommSetOther entry: a GPS
 * switch and a time-zone selection. On initialization the page takes that entry's object from
 * CpsHelper's NR40 table, so the inputs write straight into the shared object rather than into a
 * copy. The markup is built by hand in BuildRenderTree as one card holding a title and two
 * label-and-control rows. AddCol and Label are small helpers that keep each row's grid columns and
 * right-aligned captions uniform.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.Common.Others
{
    /// <summary>
    /// Serves this component as a routable page at the given path.
    /// </summary>
    [Route("/NR40/CommSetOther5")]
    public class CommSetOther5 : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        [Inject]
        private IPopupService PopupService { get; set; }

        [Inject]
        private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// Starts as a fresh default object so rendering has something to bind to if the table
        /// lookup yields nothing usable.
        /// </summary>
        public NR40_CommSetOther Model = new NR40_CommSetOther();
        private List<ComBoboxType> IsOpenList = new List<ComBoboxType>() {
                    new ComBoboxType(){ Name="关闭",Id=0 },
                    new ComBoboxType(){ Name="开启",Id=1 }, };
        /// <summary>
        /// Ids run 0 to 25, equal to the hour offset plus 12; for example, GMT+8:00 is Id 20. Names
        /// are padded to nine characters and are passed through T unchanged when displayed.
        /// </summary>
        private List<ComBoboxType> TimeZoneList = new List<ComBoboxType>() {
                    new ComBoboxType(){ Name="GMT-12:00",Id=0 },
                    new ComBoboxType(){ Name="GMT-11:00",Id=1 },
                    new ComBoboxType(){ Name="GMT-10:00",Id=2 },

                    new ComBoboxType(){ Name="GMT-9:00 ",Id=3 },
                    new ComBoboxType(){ Name="GMT-8:00 ",Id=4 },
                    new ComBoboxType(){ Name="GMT-7:00 ",Id=5 },
                    new ComBoboxType(){ Name="GMT-6:00 ",Id=6 },
                    new ComBoboxType(){ Name="GMT-5:00 ",Id=7 },
                    new ComBoboxType(){ Name="GMT-4:00 ",Id=8 },

                    new ComBoboxType(){ Name="GMT-3:00 ",Id=9 },
                    new ComBoboxType(){ Name="GMT-2:00 ",Id=10 },
                    new ComBoboxType(){ Name="GMT-1:00 ",Id=11 },
                    new ComBoboxType(){ Name="GMT      ",Id=12 },
                    new ComBoboxType(){ Name="GMT+1:00 ",Id=13 },
                    new ComBoboxType(){ Name="GMT+2:00 ",Id=14 },
                    new ComBoboxType(){ Name="GMT+3:00 ",Id=15 },
                    new ComBoboxType(){ Name="GMT+4:00 ",Id=16 },
                    new ComBoboxType(){ Name="GMT+5:00 ",Id=17 },

                    new ComBoboxType(){ Name="GMT+6:00 ",Id=18 },
                    new ComBoboxType(){ Name="GMT+7:00 ",Id=19 },
                    new ComBoboxType(){ Name="GMT+8:00 ",Id=20 },
                    new ComBoboxType(){ Name="GMT+9:00 ",Id=21 },
                    new ComBoboxType(){ Name="GMT+10:00",Id=22 },
                    new ComBoboxType(){ Name="GMT+11:00",Id=23 },
                    new ComBoboxType(){ Name="GMT+12:00",Id=24 },
                    new ComBoboxType(){ Name="GMT+13:00",Id=25 },
                };

        protected override Task OnInitializedAsync()
        {
            // Looks the entry up by the class's simple name, and the `as` cast yields null if the
            // stored value is of another type.
            NR40_CommSetOther temp = CpsHelper.Spec.NR40Cps.NR40_Table[typeof(NR40_CommSetOther).Name] as NR40_CommSetOther;
            // On null the default Model is kept, so the page still renders but edits do not reach
            // the table.
            if (temp != null)
                Model = temp;

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Sequence numbers restart at 0 inside each RenderFragment lambda, because each fragment
        /// numbers its own frames independently of the enclosing builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(2);
                // Card title; the text goes through T before rendering.
                card.AddAttribute(3, "ChildContent", (RenderFragment)(actions => actions.AddContent(4, T("GPS/测距"))));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(5);
                card.AddAttribute(6, "ChildContent", (RenderFragment)(text =>
                {
                    // GPS position fix on/off
                    text.OpenComponent<MxRow>(7);
                    // Baseline alignment lines the caption text up with the control in the same
                    // row.
                    text.AddAttribute(8, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(9, "ChildContent", (RenderFragment)(row =>
                    {
                        // A null column is an empty spacer; this row's widths are 2+3+1+6
                        // medium-grid units.
                        AddCol(row, 10, 2, null);
                        AddCol(row, 20, 3, Label("GPS 定位获取功能"));
                        AddCol(row, 30, 1, sw =>
                        {
                            sw.OpenComponent<MxSwitch<bool>>(0);
                            sw.AddAttribute(1, "Color", "blue darken-4");
                            sw.AddAttribute(2, "BackgroundColor", "#E5E6EB");
                            // Value, ValueChanged and ValueExpression together form the same
                            // two-way binding as @bind-Value, so toggling writes IsOpen_GPS on the
                            // shared Model.
                            sw.AddAttribute(3, "Value", Model.IsOpen_GPS);
                            sw.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => Model.IsOpen_GPS = value));
                            sw.AddAttribute(5, "ValueExpression", (Expression<Func<bool>>)(() => Model.IsOpen_GPS));
                            sw.CloseComponent();
                        });
                        AddCol(row, 40, 6, null);
                    }));
                    text.CloseComponent();

                    // time zone
                    text.OpenComponent<MxRow>(50);
                    text.AddAttribute(51, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(52, "ChildContent", (RenderFragment)(row =>
                    {
                        AddCol(row, 60, 2, null);
                        AddCol(row, 70, 3, Label("时区"));
                        AddCol(row, 80, 4, select =>
                        {
                            // Type arguments are the item type, the item value type and the bound
                            // value type, which all match Model.TimeZone's int?.
                            select.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
                            select.AddAttribute(1, "Items", (IList<ComBoboxType>)TimeZoneList);
                            select.AddAttribute(2, "Outlined", true);
                            select.AddAttribute(3, "Style", "max-width:300px;min-width:150px;");
                            select.AddAttribute(4, "Label", "");
                            select.AddAttribute(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                            // The selected item's Id is stored directly, so Model.TimeZone holds 0
                            // to 25 rather than an hour offset.
                            select.AddAttribute(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                            // A null TimeZone, or one outside 0 to 25, matches no item, so no
                            // entry is shown as selected.
                            select.AddAttribute(7, "Value", Model.TimeZone);
                            select.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => Model.TimeZone = value));
                            select.AddAttribute(9, "ValueExpression", (Expression<Func<int?>>)(() => Model.TimeZone));
                            select.CloseComponent();
                        });
                        AddCol(row, 90, 2, null);
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses four consecutive sequence numbers from `sequence` (for example 10 to 13), which is
        /// why callers space their columns ten apart.
        /// </summary>
        private static void AddCol(RenderTreeBuilder builder, int sequence, int md, RenderFragment content)
        {
            builder.OpenComponent<MxCol>(sequence);
            builder.AddAttribute(sequence + 1, "Md", (StringNumber)md);
            // Sm 12 makes every column full width on small screens, so the label and control stack
            // vertically there.
            builder.AddAttribute(sequence + 2, "Sm", (StringNumber)12);
            // A null fragment adds no child content, leaving an empty column that only takes up
            // width.
            if (content != null)
                builder.AddAttribute(sequence + 3, "ChildContent", content);
            builder.CloseComponent();
        }

        private RenderFragment Label(string text) => builder =>
        {
            builder.OpenComponent<MxSubheader>(0);
            // flex-end pushes the caption to the right edge of its column toward the control, and
            // nowrap keeps it on one line.
            builder.AddAttribute(1, "Style", "justify-content: flex-end;white-space:nowrap");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(3, T(text))));
            builder.CloseComponent();
        };
    }
}
