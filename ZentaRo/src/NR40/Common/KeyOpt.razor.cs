/*
 * Renders a settings page for the NR40 key options: two long-press time fields, then a short-press
 * and a long-press function for each of the TOP, PF1 and PF2 keys. Before the first render,
 * OnInitializedAsync swaps in the NR40_KeyOpt object held in NR40Cps.NR40_Table, if one is there,
 * so every control reads from and writes into that model. BuildRenderTree builds the markup in
 * code. Its generic AddComponent helper is wrapped by AddLabel, AddTimeInput and AddFeatureSelect,
 * which each place one control in a grid column. DefaultNumericKeySelect turns the manual-dial and
 * speed-dial edit flags on or off from the default numeric key selection.
 */
using BlazorComponent;
using BlazorDatasheet.Core.Events;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using CpsHelper;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.Common
{


    [Route("/NR40/KeyOpt")]
    public class KeyOpt : ProComponentBase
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


        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }


        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }


        /// <summary>
        /// Model edited by every input on the page. This instance stays in use only when the table
        /// holds no matching entry.
        /// </summary>
        public Model.Spec.NR40_KeyOpt Model = new Model.Spec.NR40_KeyOpt();
        private string IsManualDialLabel = "手动拨号";
        private string IsSpeedDialLabel = "快捷拨号";
        /// <summary>
        /// Options for all six key selects. Each select stores the Id, not the list position, so
        /// the stored values run from 4 to 53 and skip many numbers. Reordering this list changes
        /// only the display order, but changing an Id changes what is written to the model.
        /// </summary>
        private List<ComBoboxType> FeaturesList = new List<ComBoboxType>() {
                new ComBoboxType(){ Name="无功能",Id=29},
                new ComBoboxType(){ Name="高低功率",Id=10},
                new ComBoboxType(){ Name="紧急报警关闭",Id=15},
                new ComBoboxType(){ Name="紧急报警开启",Id=16},
                new ComBoboxType(){ Name="区域上调",Id=22},
                new ComBoboxType(){ Name="区域下调",Id=23},
                new ComBoboxType(){ Name="中继&脱网",Id=28},
                new ComBoboxType(){ Name="单独工作",Id=4},
                new ComBoboxType(){ Name="模拟监听",Id=40},
                new ComBoboxType(){ Name="模拟永久监听",Id=17},
                new ComBoboxType(){ Name="电量查询",Id=6},
                new ComBoboxType(){ Name="降噪开关",Id=47},
                new ComBoboxType(){ Name="震动开启和关闭",Id=48},
                new ComBoboxType(){ Name="时隙切换",Id=49},
                new ComBoboxType(){ Name="锁信道",Id=50},
                new ComBoboxType(){ Name="智能音量",Id=51},
                new ComBoboxType(){ Name="对讲机检测",Id=52},
                new ComBoboxType(){ Name="语音回放",Id=53}
                };

        private List<ComBoboxType> FeaturesList1 = new List<ComBoboxType>() {
                new ComBoboxType(){ Name="DTMF键盘",Id=0},
                new ComBoboxType(){ Name="GPS上传",Id=1},
                new ComBoboxType(){ Name="常用联系列表",Id=2},
                new ComBoboxType(){ Name="待机界面",Id=3},
                new ComBoboxType(){ Name="单独工作",Id=4},
                new ComBoboxType(){ Name="倒放",Id=5},
                new ComBoboxType(){ Name="电池电量提示",Id=6},
                new ComBoboxType(){ Name="电话列表",Id=7},
                new ComBoboxType(){ Name="短信息",Id=8},
                new ComBoboxType(){ Name="对讲机静音",Id=9},
                new ComBoboxType(){ Name="功率级别调整",Id=10},
                new ComBoboxType(){ Name="呼叫记录",Id=11},
                new ComBoboxType(){ Name="呼叫提示",Id=12},
                new ComBoboxType(){ Name="监听",Id=13},
                new ComBoboxType(){ Name="键盘锁",Id=14},
                new ComBoboxType(){ Name="紧急报警关闭",Id=15},
                new ComBoboxType(){ Name="紧急报警开启",Id=16},
                new ComBoboxType(){ Name="静噪打开",Id=17},
                new ComBoboxType(){ Name="静噪级别调整",Id=18},
                new ComBoboxType(){ Name="立即切换工作模式",Id=19},
                new ComBoboxType(){ Name="联系列表",Id=20},
                new ComBoboxType(){ Name="模式自动切换",Id=21},
                new ComBoboxType(){ Name="区域上调",Id=22},
                new ComBoboxType(){ Name="区域下调",Id=23},
                new ComBoboxType(){ Name="扰频/加密",Id=24},
                new ComBoboxType(){ Name="日间/夜间模式",Id=25},
                new ComBoboxType(){ Name="扫描",Id=26},
                new ComBoboxType(){ Name="声控",Id=27},
                new ComBoboxType(){ Name="脱网",Id=28},
                new ComBoboxType(){ Name="无功能",Id=29},
                new ComBoboxType(){ Name="信道上调",Id=30},
                new ComBoboxType(){ Name="信道下调",Id=31},
                new ComBoboxType(){ Name="一键呼叫/菜单1",Id=32},
                new ComBoboxType(){ Name="一键呼叫/菜单2",Id=33},
                new ComBoboxType(){ Name="一键呼叫/菜单3",Id=34},
                new ComBoboxType(){ Name="一键呼叫/菜单4",Id=35},
                new ComBoboxType(){ Name="一键呼叫/菜单5",Id=36},
                new ComBoboxType(){ Name="倒频",Id=37},
                new ComBoboxType(){ Name="同频中转",Id=38},
                new ComBoboxType(){ Name="隐蔽模式",Id=39},
                new ComBoboxType(){ Name="优先打断",Id=40},
                new ComBoboxType(){ Name="预设信道1",Id=41},
                new ComBoboxType(){ Name="预设信道2",Id=42},
                new ComBoboxType(){ Name="预设信道3",Id=43},
                new ComBoboxType(){ Name="预设信道4",Id=44},
                new ComBoboxType(){ Name="暂态监听",Id=45},
                new ComBoboxType(){ Name="暂态静噪打开",Id=46},
                new ComBoboxType(){ Name="暂态两音发码",Id=47},
                new ComBoboxType(){ Name="噪声信道临时删除",Id=48},
                };


        private List<ComBoboxType> FeaturesList2 = new List<ComBoboxType>() {
                new ComBoboxType(){ Name="无功能",Id=0},
                new ComBoboxType(){ Name="信道下调",Id=1},
                new ComBoboxType(){ Name="信道上调",Id=2},
                new ComBoboxType(){ Name="区域下调",Id=3},
                new ComBoboxType(){ Name="区域上调",Id=4}
                };

        private List<ComBoboxType> ChannelSwitchTypeList = new List<ComBoboxType>() {
                new ComBoboxType(){ Name="跨区域切换",Id=0},
                new ComBoboxType(){ Name="区域内切换",Id=1}
                };

        private List<ComBoboxType> DefaultNumericKeySelectionList = new List<ComBoboxType>() {
                new ComBoboxType(){ Name="信道索引",Id=0},
                new ComBoboxType(){ Name="信道切换拨号",Id=1},
                new ComBoboxType(){ Name="一键呼叫/菜单",Id=2},
                new ComBoboxType(){ Name="允许",Id=3}
                };



        private List<ComBoboxType> ChannelSwitchDialTypeList = new List<ComBoboxType>() {
                new ComBoboxType(){ Name="信道索引",Id=0},
                new ComBoboxType(){ Name="区域和信道",Id=1}
                };


        /// <summary>
        /// Each nested lambda is its own RenderFragment, and AddComponent wraps every component in
        /// a region. That is why sequence numbers start again at 0 inside each fragment without
        /// clashing with the numbers outside. The layout is one outer card holding a title, the
        /// general-settings card, a divider and the key-settings card.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            AddComponent<MxCard>(builder, 0, card =>
            {
                // Title and label texts go through T before display, and so do the option names in
                // the selects.
                AddComponent<MxCardActions>(card, 0, title => title.AddContent(0, T("终端常规功能")));
                AddComponent<MxCardText>(card, 1, content =>
                {
                    AddComponent<MxCard>(content, 0, general =>
                    {
                        AddComponent<MxCardText>(general, 0, generalText =>
                        {
                            AddComponent<MxRow>(generalText, 0, cols =>
                            {
                                // A label takes Md 2 and a time input takes Md 4, so at md width
                                // the two label/input pairs fill 2+4+2+4 = 12 grid columns. At sm
                                // width each pair takes 6+6 and fills a row by itself.
                                AddLabel(cols, 0, "长按键时间[秒]", 6);
                                // Each input gets three things for two-way binding: the current
                                // value to show, a setter that ValueChanged calls, and a getter
                                // expression passed on as ValueExpression.
                                AddTimeInput(cols, 1, Model.NumericLongPressTime,
                                    v => Model.NumericLongPressTime = v,
                                    () => Model.NumericLongPressTime);
                                AddLabel(cols, 2, "紧急报警退出长按键时间[秒]", 6);
                                AddTimeInput(cols, 3, Model.NumericEmergencyOffLongPressTime,
                                    v => Model.NumericEmergencyOffLongPressTime = v,
                                    () => Model.NumericEmergencyOffLongPressTime);
                            }, ("Align", (StringEnum<AlignTypes>)AlignTypes.Center));
                        });
                    }, ("Elevation", (StringNumber)0));

                    // The divider has no child content, so AddComponent adds no ChildContent
                    // attribute for it.
                    AddComponent<MxDivider>(content, 1, null);

                    AddComponent<MxCard>(content, 2, keys =>
                    {
                        AddComponent<MxCardActions>(keys, 0, title => title.AddContent(0, T("键设定")));
                        AddComponent<MxCardText>(keys, 1, keysText =>
                        {
                            AddComponent<MxRow>(keysText, 0, cols =>
                            {
                                // In key rows the label is Sm 4 and the select is Sm 8, so each
                                // label/select pair fills all 12 columns at sm width.
                                AddLabel(cols, 0, "TOP短按键", 4);
                                AddFeatureSelect(cols, 1, Model.TOP_Short, v => Model.TOP_Short = v, () => Model.TOP_Short);
                                AddLabel(cols, 2, "TOP长按键", 4);
                                AddFeatureSelect(cols, 3, Model.TOP_Long, v => Model.TOP_Long = v, () => Model.TOP_Long);
                            }, ("Align", (StringEnum<AlignTypes>)AlignTypes.Center));

                            AddComponent<MxRow>(keysText, 1, cols =>
                            {
                                AddLabel(cols, 0, "PF1短按键", 4);
                                AddFeatureSelect(cols, 1, Model.PF1_Short, v => Model.PF1_Short = v, () => Model.PF1_Short);
                                AddLabel(cols, 2, "PF1长按键", 4);
                                AddFeatureSelect(cols, 3, Model.PF1_Long, v => Model.PF1_Long = v, () => Model.PF1_Long);
                            }, ("Align", (StringEnum<AlignTypes>)AlignTypes.Center));

                            AddComponent<MxRow>(keysText, 2, cols =>
                            {
                                AddLabel(cols, 0, "PF2短按键", 4);
                                AddFeatureSelect(cols, 1, Model.PF2_Short, v => Model.PF2_Short = v, () => Model.PF2_Short);
                                AddLabel(cols, 2, "PF2长按键", 4);
                                AddFeatureSelect(cols, 3, Model.PF2_Long, v => Model.PF2_Long = v, () => Model.PF2_Long);
                            }, ("Align", (StringEnum<AlignTypes>)AlignTypes.Center));
                        });
                    }, ("Style", "padding:20px,30px"), ("Elevation", (StringNumber)0));
                });
            }, ("Elevation", (StringNumber)0));
        }

        /// <summary>
        /// Opens the component inside its own region, so the caller's sequence number is the only
        /// one visible outside, and the numbers inside can start again from 0. Parameters are
        /// numbered from 1 in the order given. ChildContent takes the next number after the last
        /// parameter. With two parameters, for example, they get 1 and 2 and ChildContent gets 3.
        /// </summary>
        private static void AddComponent<TComponent>(RenderTreeBuilder builder, int sequence, RenderFragment childContent, params (string Name, object Value)[] parameters)
            where TComponent : IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TComponent>(0);
            var seq = 1;
            // Each tuple becomes one component parameter. The name must match a parameter on
            // TComponent, and the value must already have the parameter's exact type, which is why
            // callers cast to StringNumber, StringEnum or a delegate type.
            foreach (var (name, value) in parameters)
            {
                builder.AddComponentParameter(seq++, name, value);
            }
            if (childContent != null)
            {
                // seq has already moved past the last parameter, so this number never repeats one
                // used by a parameter.
                builder.AddAttribute(seq, "ChildContent", childContent);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Places a subheader in its own column. It is right-aligned with no wrapping, so the label
        /// text sits against the control to its right. md is fixed at 2 and sm comes from the
        /// caller.
        /// </summary>
        private void AddLabel(RenderTreeBuilder builder, int sequence, string text, int sm)
        {
            AddComponent<MxCol>(builder, sequence, col =>
                AddComponent<MxSubheader>(col, 0, label => label.AddContent(0, T(text)),
                    ("Style", "justify-content: flex-end;white-space:nowrap")),
                ("Md", (StringNumber)2), ("Sm", (StringNumber)sm));
        }

        /// <summary>
        /// Number field for a long-press time. Its min, max and step come from the NumberProps
        /// callback, and the column is Md 4, Sm 6.
        /// </summary>
        private void AddTimeInput(RenderTreeBuilder builder, int sequence, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            AddComponent<MxCol>(builder, sequence, col =>
                AddComponent<MxInput<int?>>(col, 0, null,
                    ("Label", ""),
                    ("Type", "number"),
                    ("Dense", true),
                    ("SingleLine", true),
                    ("NumberProps", (Action<TextFieldNumberProperty>)(prop =>
                    {
                        // The field accepts 0.5 to 5.0 in steps of 0.5, for example 0.5, 1.0, 1.5
                        // and so on up to 5.0.
                        prop.Min = 0.5m;
                        prop.Step = 0.5m;
                        prop.Max = 5.0m;
                    })),
                    ("Outlined", true),
                    ("Style", "max-width:300px;min-width:150px;"),
                    ("Value", value),
                    ("ValueChanged", EventCallback.Factory.Create<int?>(this, setValue)),
                    ("ValueExpression", valueExpression)),
                ("Md", (StringNumber)4), ("Sm", (StringNumber)6));
        }

        /// <summary>
        /// Autocomplete over FeaturesList. It shows the T-translated name of each item and binds
        /// the item's Id. Picking the item with Id 22, for example, writes 22 into the bound model
        /// property through setValue.
        /// </summary>
        private void AddFeatureSelect(RenderTreeBuilder builder, int sequence, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            AddComponent<MxCol>(builder, sequence, col =>
                AddComponent<MxAutocomplete<ComBoboxType, int?, int?>>(col, 0, null,
                    ("Items", (IList<ComBoboxType>)FeaturesList),
                    ("Outlined", true),
                    ("Style", "max-width:300px;min-width:150px;"),
                    ("Label", ""),
                    ("ItemText", (Func<ComBoboxType, string>)(r => T(r.Name))),
                    ("ItemValue", (Func<ComBoboxType, int?>)(r => r.Id)),
                    ("Value", value),
                    ("ValueChanged", EventCallback.Factory.Create<int?>(this, setValue)),
                    ("ValueExpression", valueExpression)),
                ("Md", (StringNumber)4), ("Sm", (StringNumber)8));
        }


        /// <summary>
        /// Runs before the first render, so the controls bind to the table's model from the start.
        /// If the entry under "NR40_KeyOpt" is null or is not an NR40_KeyOpt, the
        /// default-constructed model from the field initializer stays in use.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_KeyOpt"] is Model.Spec.NR40_KeyOpt m)
            {
                Model = m;
            }



            return base.OnInitializedAsync();
        }







        /// <summary>
        /// Sets IsEditManualDial and IsEditSpeedDial to true together only when
        /// DefaultNumericKeySelection is 3. That Id matches the last entry in
        /// DefaultNumericKeySelectionList. A value of 0, 1, 2, any other number, or null sets both
        /// flags to false.
        /// </summary>
        public void DefaultNumericKeySelect()
        {
            if (Model != null)
            {
                if (Model.DefaultNumericKeySelection != null)
                {
                    if (Model.DefaultNumericKeySelection == 3)
                    {
                        Model.IsEditManualDial = true;
                        Model.IsEditSpeedDial = true;
                        // This return keeps the two true values from being reset to false by the
                        // lines below.
                        return;
                    }
                }
            }
            // Reached for every selection other than 3, so both flags always end in the same
            // state.
            Model.IsEditManualDial = false;
            Model.IsEditSpeedDial = false;
        }
    }
}
