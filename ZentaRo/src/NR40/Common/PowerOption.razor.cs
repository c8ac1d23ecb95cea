/*
 * Renders a routed Blazor page that edits the NR40 power-on options in an NR40_PowerOption model,
 * building its Masa card, rows and inputs by hand in the render tree. BuildRenderTree lays out the
 * card, BuildOptionRows describes each row, and the Add helpers each open one component, with
 * AddValue wiring two-way binding to a Model member. On initialization the page adopts the model
 * stored in CpsHelper.Spec.NR40Cps.NR40_Table when present, builds zone choices from the stored
 * zone and channel lists, and fills each side's channel list. Picking a zone reruns ZoneASelect or
 * ZoneBSelect to swap that side's channels.
 */
#nullable disable
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.Extensions.DependencyInjection;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.IO;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.Common
{
    [Route("/NR40/PowerOption")]
    public class PowerOption : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        [Inject]
        private IPopupService PopupService { get; set; }
        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { get; set; }

        // Inject Session Storage Service.
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }

        // Inject Local Storage Service.
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }


        /// <summary>
        /// OnInitializedAsync replaces this with the table's own object when one exists, so edits
        /// made through the bindings land directly on that shared instance. The fresh object here
        /// is used only when the table holds none.
        /// </summary>
        public NR40_PowerOption Model = new();
        List<ComBoboxType> CloseOpenList = new()
        {
           new ComBoboxType{ Name="关闭" ,Id=0},
           new ComBoboxType{ Name="开启" ,Id=1}
        };
        List<ComBoboxType> BootInterfaceList = new()
        {
           new ComBoboxType{ Name="默认图片" ,Id=0},
           new ComBoboxType{ Name="自定义字符" ,Id=1},
           new ComBoboxType{ Name="自定义图片" ,Id=2}
        };
        /// <summary>
        /// GetZoneSelectData adds the same SpecifyZoneType instances to both lists, so A and B
        /// offer identical zones whose Id is the zone's index in NR40_ZoneList.
        /// </summary>
        List<SpecifyZoneType> ZoneAList = new(); 
        List<SpecifyZoneType> ZoneBList = new();
        /// <summary>
        /// This single placeholder entry remains only when there are no zones, because ZoneInit,
        /// which replaces these lists, runs only after at least one zone was found.
        /// </summary>
        List<ComBoboxType> ChannelAList = new() { new ComBoboxType { Name = "模拟信道1", Id = 0 } };
        List<ComBoboxType> ChannelBList = new() { new ComBoboxType { Name = "模拟信道1", Id = 0 } };

        /// <summary>
        /// The card's action area shows the translated heading and its text area holds every option
        /// row. Sequence numbers here are fixed literals so the renderer can match frames between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Style", "padding:20px;30px");
            builder.AddComponentParameter(2, "Elevation", (StringNumber)0);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(4);
                card.AddAttribute(5, "ChildContent", (RenderFragment)(actions => actions.AddContent(6, T("终端常规功能"))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(7);
                card.AddAttribute(8, "ChildContent", (RenderFragment)BuildOptionRows);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Each row sits in its own region numbered 0 to 6, and each column or label inside a row
        /// gets its own region, so numbering restarts at 0 in every lambda without clashing. Column
        /// widths add up to 12 on a medium screen: the first row is label 2 + select 4 + label 2 +
        /// input 2 + input 2.
        /// </summary>
        private void BuildOptionRows(RenderTreeBuilder builder)
        {
            AddRow(builder, 0, row =>
            {
                AddLabel(row, 0, "开机界面");
                AddCol(row, 1, 4, col => AddSelect(col, 0, BootInterfaceList, Model.BootInterface, v => Model.BootInterface = v, () => Model.BootInterface));
                AddLabel(row, 2, "开机字符");
                // Passing null for style and disabled leaves the input's Style and Disabled
                // parameters unset, so the component's defaults apply.
                AddCol(row, 3, 2, col => AddInput(col, 0, null, null, Model.BootCharacter, v => Model.BootCharacter = v, () => Model.BootCharacter));
                AddCol(row, 4, 2, col => AddInput(col, 0, null, null, Model.BootCharacter2, v => Model.BootCharacter2 = v, () => Model.BootCharacter2));
            });
            AddRow(builder, 1, row =>
            {
                AddLabel(row, 0, "开机密码使能");
                AddCol(row, 1, 2, col => AddCheckbox(col, 0, Model.IsUseBootPwd, v => Model.IsUseBootPwd = v, () => Model.IsUseBootPwd));
            });
            AddRow(builder, 2, row =>
            {
                AddLabel(row, 0, "开机密码");
                // The password box is disabled whenever the enable checkbox in row 1 is unchecked.
                // The change shows on the render that follows the checkbox's ValueChanged.
                AddCol(row, 1, 4, col => AddInput(col, 0, "max-width:300px;min-width:150px;", !Model.IsUseBootPwd, Model.BootPwd, v => Model.BootPwd = v, () => Model.BootPwd));
                // Columns with no content act as spacers.
                AddCol(row, 2, 2);
                AddCol(row, 3, 4);
            });
            AddRow(builder, 3, row =>
            {
                AddLabel(row, 0, "默认开机信道");
                // This checkbox drives the Disabled parameter of all four zone and channel
                // autocompletes below, which AddAutocomplete reads.
                AddCol(row, 1, 4, col => AddCheckbox(col, 0, Model.DefaultBootChannel, v => Model.DefaultBootChannel = v, () => Model.DefaultBootChannel));
                AddCol(row, 2, 2);
                AddCol(row, 3, 4);
            });
            AddRow(builder, 4, row =>
            {
                AddLabel(row, 0, "开机区域_A");
                // The zone autocomplete passes ZoneASelect as its select handler, so choosing a
                // zone refreshes ChannelAList. The channel autocomplete passes null and so gets no
                // OnSelect parameter.
                AddCol(row, 1, 4, col => AddAutocomplete(col, 0, ZoneAList, r => T(r.Name), r => r.Id, ZoneASelect, Model.BootArea_A, v => Model.BootArea_A = v, () => Model.BootArea_A));
                AddLabel(row, 2, "开机信道_A");
                AddCol(row, 3, 4, col => AddAutocomplete(col, 0, ChannelAList, r => T(r.Name), r => r.Id, null, Model.BootChannel_A, v => Model.BootChannel_A = v, () => Model.BootChannel_A));
            });
            AddRow(builder, 5, row =>
            {
                AddLabel(row, 0, "开机区域_B");
                AddCol(row, 1, 4, col => AddAutocomplete(col, 0, ZoneBList, r => T(r.Name), r => r.Id, ZoneBSelect, Model.BootArea_B, v => Model.BootArea_B = v, () => Model.BootArea_B));
                AddLabel(row, 2, "开机信道_B");
                AddCol(row, 3, 4, col => AddAutocomplete(col, 0, ChannelBList, r => T(r.Name), r => r.Id, null, Model.BootChannel_B, v => Model.BootChannel_B = v, () => Model.BootChannel_B));
            });
            AddRow(builder, 6, row =>
            {
                AddLabel(row, 0, "GPS开机测试");
                AddCol(row, 1, 1, col =>
                {
                    // The switch is opened inline rather than through a helper. AddValue at
                    // sequence 2 takes slots 2, 3 and 4, after the Color parameter at 1.
                    col.OpenComponent<MxSwitch<bool>>(0);
                    col.AddComponentParameter(1, "Color", "blue darken-4");
                    AddValue(col, 2, Model.GPS_BootTest, v => Model.GPS_BootTest = v, () => Model.GPS_BootTest);
                    col.CloseComponent();
                });
            });
        }

        private void AddRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            // Opening a region gives the row a private sequence number space, which lets every
            // helper number its own frames from 0.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)(AlignTypes)3);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// md sets the width on medium screens, while Sm is always 6. When content is null no
        /// ChildContent is added and the column is an empty spacer.
        /// </summary>
        private void AddCol(RenderTreeBuilder builder, int sequence, int md, RenderFragment content = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)md);
            builder.AddComponentParameter(2, "Sm", (StringNumber)6);
            if (content != null)
            {
                builder.AddAttribute(3, "ChildContent", content);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every label is a width-2 column whose subheader is right aligned and kept on one line,
        /// with the text passed through T.
        /// </summary>
        private void AddLabel(RenderTreeBuilder builder, int sequence, string text)
        {
            AddCol(builder, sequence, 2, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(3, T(text))));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// Items show their translated Name and bind by Id. AddValue at 7 occupies sequences 7 to
        /// 9, so nothing else in this region may use those numbers.
        /// </summary>
        private void AddSelect(RenderTreeBuilder builder, int sequence, IList<ComBoboxType> items, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
            builder.AddComponentParameter(4, "Label", "");
            builder.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            AddValue(builder, 7, value, setValue, valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Disabled mirrors Model.DefaultBootChannel at render time. OnSelect is registered only
        /// when a handler is given. The handler takes no arguments, so the (item, bool) payload is
        /// dropped, and ZoneASelect and ZoneBSelect read the chosen zone from Model instead.
        /// </summary>
        private void AddAutocomplete<TItem>(RenderTreeBuilder builder, int sequence, IList<TItem> items, Func<TItem, string> itemText, Func<TItem, int?> itemValue, Action onSelect, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxAutocomplete<TItem, int?, int?>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
            builder.AddComponentParameter(4, "Label", "");
            builder.AddComponentParameter(5, "ItemText", itemText);
            builder.AddComponentParameter(6, "ItemValue", itemValue);
            builder.AddComponentParameter(7, "Disabled", !Model.DefaultBootChannel);
            if (onSelect != null)
            {
                builder.AddComponentParameter(8, "OnSelect", EventCallback.Factory.Create<(TItem, bool)>(this, onSelect));
            }
            AddValue(builder, 9, value, setValue, valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// A null style, or a disabled without a value, skips that parameter entirely, leaving
        /// sequence 6 or 7 unused for that render.
        /// </summary>
        private void AddInput(RenderTreeBuilder builder, int sequence, string style, bool? disabled, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxInput<string>>(0);
            builder.AddComponentParameter(1, "Label", "");
            builder.AddComponentParameter(2, "Type", "string");
            builder.AddComponentParameter(3, "Dense", true);
            builder.AddComponentParameter(4, "SingleLine", true);
            builder.AddComponentParameter(5, "Outlined", true);
            if (style != null)
            {
                builder.AddComponentParameter(6, "Style", style);
            }
            if (disabled.HasValue)
            {
                builder.AddComponentParameter(7, "Disabled", disabled.Value);
            }
            AddValue(builder, 8, value, setValue, valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void AddCheckbox(RenderTreeBuilder builder, int sequence, bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCheckbox<bool>>(0);
            builder.AddComponentParameter(1, "Label", "");
            AddValue(builder, 2, value, setValue, valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Supplies the Value, ValueChanged and ValueExpression triple that Blazor two-way binding
        /// expects, so callers must leave sequence, sequence+1 and sequence+2 free. ValueChanged is
        /// created with this page as receiver and invokes setValue, which writes the new value into
        /// Model. valueExpression names the bound member, for example () =&gt; Model.BootPwd.
        /// </summary>
        private void AddValue<TValue>(RenderTreeBuilder builder, int sequence, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        {
            builder.AddComponentParameter(sequence, "Value", value);
            builder.AddComponentParameter(sequence + 1, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddComponentParameter(sequence + 2, "ValueExpression", valueExpression);
        }

        protected override Task OnInitializedAsync()
        {
            // The pattern match fails without error when the entry is not an NR40_PowerOption,
            // leaving the default Model in place.
            if(CpsHelper.Spec.NR40Cps.NR40_Table[nameof(NR40_PowerOption)] is NR40_PowerOption model)
            {
                Model= model;
            }
            // Zone lists are built after Model is settled because ZoneInit looks up channels by
            // Model.BootArea_A and BootArea_B.
            GetZoneSelectData();
            return base.OnInitializedAsync();
        }
        /// <summary>
        /// Each zone becomes a SpecifyZoneType whose Id is its position i in the list, not a number
        /// stored on the zone, so BootArea_A and BootArea_B act as indexes; zones [X, Y] get Ids 0
        /// and 1. A zone's channels are those whose ChNum appears in zone.ZoneChannel, keyed by
        /// ChNum. A zone with no listed or no matching channels gets an empty list.
        /// </summary>
        public void GetZoneSelectData()
        {
            var ZoneList = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_ZoneList"] as List<NR40_Zone>;
            var ChannelList = GetChannelData();
            if (ZoneList != null && ZoneList.Any())
            {
                for (int i = 0; i < ZoneList.Count; i++)
                {
                    NR40_Zone zone = ZoneList[i];
                    SpecifyZoneType ZoneModel = new SpecifyZoneType { Name = zone.ZoneAlias, Id = i, SpecifyChannelList = new() };
                    if (ChannelList!=null&&ChannelList.Any()&&zone.ZoneChannel!=null&&zone.ZoneChannel.Any())
                    {
                        // FindAll walks ChannelList, so the result follows channel-list order
                        // rather than the order of zone.ZoneChannel, and a ChNum listed twice in
                        // the zone still yields one entry per matching channel.
                        var zoneChannels = ChannelList.FindAll(x => zone.ZoneChannel.Any(l=>l.Equals(x.ChNum)));
                        if (zoneChannels.Any())
                        {
                            for (int j = 0; j < zoneChannels.Count; j++)
                            {
                                ZoneModel.SpecifyChannelList.Add(new() { Name = zoneChannels[j].ChName, Id = zoneChannels[j].ChNum });
                            }

                        }
                        
                    }
                    // Both lists share this object, including its SpecifyChannelList, so choosing
                    // the same zone for A and B makes ChannelAList and ChannelBList the same list
                    // instance.
                    ZoneAList.Add(ZoneModel);
                    ZoneBList.Add(ZoneModel);
                }
                ZoneInit();
            }
        }
        /// <summary>
        /// Runs once after the zone lists are built so the channel autocompletes start with the
        /// channels of the zones already stored in Model.
        /// </summary>
        public void ZoneInit()
        {
            ZoneASelect();
            ZoneBSelect();
        }
        public void ZoneASelect()
        {
            // Matches BootArea_A against zone Ids. A null value, or an index with no zone (5 when
            // only 3 zones exist), yields a fresh empty list, leaving the channel autocomplete
            // with no choices.
            ChannelAList = this.ZoneAList.Find(x => x.Id == Model.BootArea_A)?.SpecifyChannelList ?? new();
           
        }
        public void ZoneBSelect()
        {
            ChannelBList = this.ZoneBList.Find(x => x.Id == Model.BootArea_B)?.SpecifyChannelList ?? new();
        }
        /// <summary>
        /// Never returns null. It returns the stored list itself, or a new empty list when the
        /// table entry is not a List&lt;NR40_Channel&gt;.
        /// </summary>
        List<NR40_Channel> GetChannelData()
        {
            var data = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_ChannelList"] as List<NR40_Channel>;
            List<NR40_Channel> _data = new();
            if (data != null)
            {
                return data;
            }
            return _data;
        }
    }
}
