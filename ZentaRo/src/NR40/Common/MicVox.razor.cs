/*
 * Renders a voice-control settings card for the NR40 page, binding switches, numeric inputs and
 * dropdowns to one NR40_SetRadio model. OnInitializedAsync runs first: it builds the option lists
 * and picks the model, which is the cached entry in the NR40 table if that entry is an
 * NR40_SetRadio, and otherwise a fresh instance. BuildRenderTree then lays out five rows through
 * four column helpers, and each helper wraps its markup in a region. Every bound control writes
 * back into Model through a setter lambda, so edits land on whichever instance OnInitializedAsync
 * chose.
 */
using Masa.Blazor;
using Avalonia.Controls;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Mxl.Web.Services;
using Mxl.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using BlazorComponent;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.NR40.Common
{
    [Route("/NR40/MicVox")]
    public class MicVox : Mxl.Web.Global.ProComponentBase
    {

        #region 声明属性区域
        [Inject] private Services.UtilService UtilSer { get; set; }
        [Inject] private Services.AvaloniaFileService FileService { get; set; }
        [Inject] IPopupService PopupService { get; set; }
        [Inject]
        private IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject] private Services.ISessionStorageService SessionStorageSer { get; set; }

        [Inject] private Services.ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// Public, and replaced wholesale in OnInitializedAsync. The binding lambdas read Model
        /// when they run, so they follow the replacement rather than this initial instance.
        /// </summary>
        public ZentaRo.Model.Spec.NR40_SetRadio Model = new ZentaRo.Model.Spec.NR40_SetRadio();

        /// <summary>
        /// Two fixed entries with Id 0 and Id 1, built once per component instance.
        /// </summary>
        private List<ZentaRo.Model.VM.ComBoboxType> CloseOpenList = new() { new ZentaRo.Model.VM.ComBoboxType { Name = "关闭", Id = 0 }, new ZentaRo.Model.VM.ComBoboxType { Name = "开启", Id = 1 }, };

        /// <summary>
        /// Filled in OnInitializedAsync with 16 entries, Ids 1 through 16, each named by its own
        /// number.
        /// </summary>
        private System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> Gain_List = new List<ZentaRo.Model.VM.ComBoboxType>();
        /// <summary>
        /// Built in OnInitializedAsync as 34 entries: Id 0, Ids 1 to 30, then 60, 120 and 999, with
        /// the last name passed through T.
        /// </summary>
        private List<ZentaRo.Model.VM.ComBoboxType> LinkHoldList = new List<ZentaRo.Model.VM.ComBoboxType>();
        /// <summary>
        /// Built in OnInitializedAsync as Id 0, Id 30, then Ids 1 to 9 named 1 to 5 in half steps.
        /// Id and shown text differ here, so Id 4 displays 2.5.
        /// </summary>
        private List<ZentaRo.Model.VM.ComBoboxType> LinkLatencyList = new List<ZentaRo.Model.VM.ComBoboxType>();

        /// <summary>
        /// Reassigned to a new four-entry list in OnInitializedAsync. The select reads this field
        /// at render time, so it sees that new list.
        /// </summary>
        private List<ZentaRo.Model.VM.ComBoboxType> MotorTimeList = new();
        private List<ZentaRo.Model.VM.ComBoboxType> VoiceSwitchList { get; set; } = new();

        #endregion

        #region 页面布局
        /// <summary>
        /// Sequence numbers 0 to 18 are fixed per call site so the diff can match frames between
        /// renders. Column widths use a 12-unit Md grid, and every column drops to full width at
        /// Sm.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(3);
                card.AddAttribute(4, "ChildContent", (RenderFragment)(actions => actions.AddContent(5, T("声控"))));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(6);
                card.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
                {
                    // 声控开关 / 增益级别
                    text.OpenComponent<MxRow>(8);
                    // Only this first row sets Align End. Its widths are 2+1+3+2+4, which fill all
                    // 12 units.
                    text.AddComponentParameter(9, "Align", (StringEnum<AlignTypes>)AlignTypes.End);
                    text.AddAttribute(10, "ChildContent", (RenderFragment)(row =>
                    {
                        // Region indexes 0 to 4 order the columns within this row. Each helper's
                        // internal sequence numbers restart inside its region, so several calls in
                        // the same row do not collide.
                        AddLabelCol(row, 0, "Tk_VOX");
                        AddSwitchCol(row, 1, Model.IsOpenVox, v => Model.IsOpenVox = v, () => Model.IsOpenVox);
                        AddEmptyCol(row, 2);
                        AddLabelCol(row, 3, "声控增益级别");
                        // VoxLevel is limited to 1 through 9 in whole steps.
                        AddInputCol(row, 4, Model.VoxLevel, v => Model.VoxLevel = v, () => Model.VoxLevel, 1m, 9m, 1m);
                    }));
                    text.CloseComponent();

                    // 声控保持时间 / 插耳机开VOX
                    text.OpenComponent<MxRow>(11);
                    text.AddAttribute(12, "ChildContent", (RenderFragment)(row =>
                    {
                        AddLabelCol(row, 0, "声控保持时间[秒]");
                        // VoxHoldTime runs from 1.0 to 5.0 in 0.1 steps, which gives 41 reachable
                        // values.
                        AddInputCol(row, 1, Model.VoxHoldTime, v => Model.VoxHoldTime = v, () => Model.VoxHoldTime, 1.0m, 5.0m, 0.1m);
                        AddLabelCol(row, 2, "插耳机开VOX");
                        AddSwitchCol(row, 3, Model.IsMicInOpenVox, v => Model.IsMicInOpenVox = v, () => Model.IsMicInOpenVox);
                    }));
                    text.CloseComponent();

                    // 马达开关 / 降噪
                    text.OpenComponent<MxRow>(13);
                    text.AddAttribute(14, "ChildContent", (RenderFragment)(row =>
                    {
                        AddLabelCol(row, 0, "马达开关");
                        AddSwitchCol(row, 1, Model.MotorSwitch, v => Model.MotorSwitch = v, () => Model.MotorSwitch);
                        AddEmptyCol(row, 2);
                        AddLabelCol(row, 3, "IsNR");
                        AddSwitchCol(row, 4, Model.NRSwitch, v => Model.NRSwitch = v, () => Model.NRSwitch);
                    }));
                    text.CloseComponent();

                    // 马达时间 / 智能音量
                    text.OpenComponent<MxRow>(15);
                    text.AddAttribute(16, "ChildContent", (RenderFragment)(row =>
                    {
                        AddLabelCol(row, 0, "马达时间");
                        // The stored MotorTime is the list Id (0 to 3), not the seconds shown in
                        // the item text.
                        AddSelectCol(row, 1, MotorTimeList, Model.MotorTime, v => Model.MotorTime = v, () => Model.MotorTime);
                        AddLabelCol(row, 2, "智能音量");
                        AddSwitchCol(row, 3, Model.SmartVolume, v => Model.SmartVolume = v, () => Model.SmartVolume);
                    }));
                    text.CloseComponent();

                    // 语音播报
                    text.OpenComponent<MxRow>(17);
                    text.AddAttribute(18, "ChildContent", (RenderFragment)(row =>
                    {
                        AddLabelCol(row, 0, "语音播报");
                        // The stored VoiceSwitch is the Id 0, 1 or 2 from VoiceSwitchList.
                        AddSelectCol(row, 1, VoiceSwitchList, Model.VoiceSwitch, v => Model.VoiceSwitch = v, () => Model.VoiceSwitch);
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits a 2-unit column holding a subheader. The style right-aligns the subheader and
        /// keeps it on one line, and the text is passed through T before display.
        /// </summary>
        private void AddLabelCol(RenderTreeBuilder builder, int region, string text)
        {
            builder.OpenRegion(region);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)2);
            builder.AddComponentParameter(2, "Sm", (StringNumber)12);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(4);
                col.AddComponentParameter(5, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddAttribute(6, "ChildContent", (RenderFragment)(header => header.AddContent(7, T(text))));
                col.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits an empty 3-unit column that only pads the row. It has no child content.
        /// </summary>
        private void AddEmptyCol(RenderTreeBuilder builder, int region)
        {
            builder.OpenRegion(region);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)3);
            builder.AddComponentParameter(2, "Sm", (StringNumber)12);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void AddSwitchCol(RenderTreeBuilder builder, int region, bool value, Action<bool> setter, Expression<Func<bool>> expression)
        {
            builder.OpenRegion(region);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)1);
            builder.AddComponentParameter(2, "Sm", (StringNumber)12);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSwitch<bool>>(4);
                col.AddComponentParameter(5, "Color", "blue darken-4");
                col.AddComponentParameter(6, "TrackColor", "#E5E6EB");
                col.AddComponentParameter(7, "Value", value);
                // The callback is created with this page as receiver, so the page re-renders after
                // the setter runs.
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create(this, setter));
                col.AddComponentParameter(9, "ValueExpression", expression);
                col.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// TValue is inferred from the model property passed in. The decimal min, max and step only
        /// shape the number field and are not checked against the value here.
        /// </summary>
        private void AddInputCol<TValue>(RenderTreeBuilder builder, int region, TValue value, Action<TValue> setter, Expression<Func<TValue>> expression, decimal min, decimal max, decimal step)
        {
            builder.OpenRegion(region);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)4);
            builder.AddComponentParameter(2, "Sm", (StringNumber)12);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxInput<TValue>>(4);
                col.AddComponentParameter(5, "Label", "");
                col.AddComponentParameter(6, "Type", "number");
                col.AddComponentParameter(7, "Dense", true);
                col.AddComponentParameter(8, "SingleLine", true);
                // NumberProps takes a configuration action that the input applies to its own
                // number settings, rather than a ready object.
                col.AddComponentParameter(9, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                {
                    prop.Min = min;
                    prop.Max = max;
                    prop.Step = step;
                }));
                col.AddComponentParameter(10, "Outlined", true);
                col.AddComponentParameter(11, "Style", "max-width:300px;min-width:150px;");
                col.AddComponentParameter(12, "Value", value);
                col.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create(this, setter));
                col.AddComponentParameter(14, "ValueExpression", expression);
                col.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits a 4-unit dropdown whose selected value is the nullable Id of a ComBoboxType entry.
        /// The list object passed in is handed on as is.
        /// </summary>
        private void AddSelectCol(RenderTreeBuilder builder, int region, List<ZentaRo.Model.VM.ComBoboxType> items, int? value, Action<int?> setter, Expression<Func<int?>> expression)
        {
            builder.OpenRegion(region);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)4);
            builder.AddComponentParameter(2, "Sm", (StringNumber)12);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSelect<ZentaRo.Model.VM.ComBoboxType, int?, int?>>(4);
                col.AddComponentParameter(5, "Items", (IList<ZentaRo.Model.VM.ComBoboxType>)items);
                col.AddComponentParameter(6, "Outlined", true);
                col.AddComponentParameter(7, "Style", "max-width:300px;min-width:150px;");
                col.AddComponentParameter(8, "Label", "");
                // Each item name is passed through T at display time.
                col.AddComponentParameter(9, "ItemText", new Func<ZentaRo.Model.VM.ComBoboxType, string>(r => T(r.Name)));
                // The Id is what the select reports back through ValueChanged into the model.
                col.AddComponentParameter(10, "ItemValue", new Func<ZentaRo.Model.VM.ComBoboxType, int?>(r => r.Id));
                col.AddComponentParameter(11, "Value", value);
                col.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create(this, setter));
                col.AddComponentParameter(13, "ValueExpression", expression);
                col.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }
        #endregion

        #region 组件生命周期管理
        /// <summary>
        /// Runs before the first render, so the lists and Model exist by the time BuildRenderTree
        /// binds to them.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // Clearing first keeps a repeated call from doubling the entries.
            Gain_List.Clear();
            for (int i = 1; i <= 16; i++)
            {
                Gain_List.Add(new ZentaRo.Model.VM.ComBoboxType { Name = i.ToString(), Id = i });
            }
            LinkHoldList.Clear();
            LinkHoldList.Add(new ZentaRo.Model.VM.ComBoboxType { Name = "关闭", Id = 0 });
            for (int i = 1; i <= 30; i++)
            {
                LinkHoldList.Add(new ZentaRo.Model.VM.ComBoboxType { Name = i.ToString(), Id = i });
            }
            LinkHoldList.Add(new ZentaRo.Model.VM.ComBoboxType { Name = "60", Id = 60 });
            LinkHoldList.Add(new ZentaRo.Model.VM.ComBoboxType { Name = "120", Id = 120 });
            LinkHoldList.Add(new ZentaRo.Model.VM.ComBoboxType { Name = T("无限"), Id = 999 });

            LinkLatencyList.Clear();
            LinkLatencyList.Add(new ZentaRo.Model.VM.ComBoboxType { Name = T("关闭"), Id = 0 });
            LinkLatencyList.Add(new ZentaRo.Model.VM.ComBoboxType { Name = "30 " + T("毫秒"), Id = 30 });
            // A separate counter gives sequential Ids, because the loop variable steps by halves.
            var num=1;
            // 0.5 is exact in binary, so the loop runs exactly nine times: i = 1 gives Id 1 and i
            // = 5 gives Id 9.
            for (double i = 1; i <= 5; i+=0.5)
            {
                LinkLatencyList.Add(new ZentaRo.Model.VM.ComBoboxType { Name = i.ToString(), Id = num });
                num++;
            }
          // Assigns a new list rather than clearing, so the field always points to exactly these
          // four entries after init.
          MotorTimeList = new()
{
    new() { Name = "10" + T("秒"), Id = 0 },
    new() { Name = "30" + T("秒"), Id = 1 },
    new() { Name = "60" + T("秒"), Id = 2 },
    new() { Name = "90" + T("秒"), Id = 3 }
};
            VoiceSwitchList = new()
{
    new() { Name = T("关闭"), Id = 0 },
    new() { Name = T("中文"), Id = 1 },
    new() { Name = T("英语"), Id = 2 }
};

       //去缓存查看 
       if(CpsHelper.Spec.NR40Cps.NR40_Table["NR40_SetRadio"] is ZentaRo.Model.Spec.NR40_SetRadio  vm )
{
   // The cached instance is used directly, so edits on this page change the same object held in
   // the table.
   Model = vm;
}else
{
// Reached when the table entry is null or of another type, and the page then starts from default
// values.
this.Model=new ZentaRo.Model.Spec.NR40_SetRadio();
}

            // All the work above is synchronous, so the base task is returned as is instead of
            // awaited.
            return base.OnInitializedAsync();

        }
        #endregion
    }
}
