/*
 * A Blazor page at "/RA88/Emer" edits the emergency-alarm settings held under the "RA88_EmerData"
 * key of CpsHelper.Spec.RA88Cps.RA88_Table. OnInitializedAsync loads that entry into Model, or a
 * new RA88_Emer when the entry is not one, and fills the four numeric option lists.
 * BuildRenderTree then draws a single card of rows in which every select and the checkbox write
 * their changes straight into Model through ValueChanged callbacks. The Save button calls
 * SaveConfig, which puts Model back under the same key and reports the result in a snackbar
 * through ShowMsgInfo.
 */
using Mxl.Web.Global;
using Mxl.Web.Components;
using Mxl.Web.Services;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ZentaRo.Model.VM;
using BlazorComponent;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using ZentaRo.Utils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;

namespace ZentaRo.Pages.RA88
{
    [Route("/RA88/Emer")]
    public class Emer: ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }

        [Inject]
        private AvaloniaFileService FileService { get; set; }

        /// <summary>
        /// Used only by ShowMsgInfo, which queues the success or error snackbar after a save.
        /// </summary>
        [Inject]
        private Masa.Blazor.IPopupService PopupService { get; set; }

        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }

        //报警类型
        private List<ComBoboxType> AlarmTypeList = new List<ComBoboxType>
        { new ComBoboxType{Name="AlarmType_Siren",Id = 0}, new ComBoboxType{Name="AlarmType_Regular",Id = 1},
            new ComBoboxType{Name="AlarmType_Silent",Id=2},new ComBoboxType{Name="AlarmType_Silent&w/Voice",Id=3}
        };
        //报警模式
        private List<ComBoboxType> AlarmModeList = new List<ComBoboxType>
        {
            new ComBoboxType{Name="AlarmMode_Alarm", Id=0 },new ComBoboxType{Name="AlarmMode_Call",Id=1},
            new ComBoboxType{Name="AlarmMode_Alarm&Call",Id=2}
        };
        //静噪模式
        private List<ComBoboxType> AlarmToneModeList = new List<ComBoboxType>()
        {
            new ComBoboxType{Name = "AlarmToneMode_CarrierWave",Id=0},
            new ComBoboxType{Name = "AlarmToneMode_CTCSS_DCS",Id=1}
        };
        //报警后回传信道
        private List<ComBoboxType> AlarmRevertChList = new List<ComBoboxType>()
        {
            new ComBoboxType{Name="AlarmRevertCh_None",Id=255 }, new ComBoboxType{Name="1",Id=0 }, new ComBoboxType{Name="2",Id=1 }, new ComBoboxType{Name="3",Id=2 }, new ComBoboxType{Name="4",Id=3 }, new ComBoboxType{Name="5",Id=4 }, new ComBoboxType{Name="6",Id=5 }, new ComBoboxType{Name="7",Id=6},
            new ComBoboxType{Name="8", Id=7 }, new ComBoboxType{Name="9", Id=8 }, new ComBoboxType{Name="10",Id=9 }, new ComBoboxType{Name="11",Id=10 }, new ComBoboxType{Name="12",Id=11 }, new ComBoboxType{Name="13",Id=12 }, new ComBoboxType{Name="14",Id=13 },
            new ComBoboxType{Name="15", Id = 14}, new ComBoboxType{Name="16", Id =15 }, new ComBoboxType{Name="17",Id = 16 }, new ComBoboxType{Name="18",Id=17 }, new ComBoboxType{Name="19",Id=18 }, new ComBoboxType{Name="20",Id=19 }, new ComBoboxType{Name="21",Id=20 },
            new ComBoboxType{Name="22",Id = 21}, new ComBoboxType{Name="23", Id = 22 }, new ComBoboxType{Name="24", Id = 23 }, new ComBoboxType{Name="25", Id = 24 }, new ComBoboxType{Name="26",Id = 25 }, new ComBoboxType{Name="27",Id = 26 }, new ComBoboxType{Name="28",Id = 27},
            new ComBoboxType{Name="29", Id = 28}, new ComBoboxType{Name="30",Id = 29}
        };
        //报警持续时间
        private List<ComBoboxType> AlarmDurationList = new List<ComBoboxType>();
        //编码监听时间
        private List <ComBoboxType> EmerMICTimeList = new List<ComBoboxType>();
        //报警间隔
        private List<ComBoboxType> EmerIntervalList = new List<ComBoboxType>();
        //报警循环时间 
        private List<ComBoboxType> EmerCycleTimeList = new List<ComBoboxType>();

        /// <summary>
        /// 报警配置的数据模型
        /// </summary>
        private RA88_Emer Model = new RA88_Emer();

        /// <summary>
        /// Rows get the distinct sequences 0 to 9, and each helper wraps its output in a region, so
        /// the helpers can number their own frames from 0 without clashing. Rows 0 to 3 pass
        /// translateText as true because their item names are resource keys. Rows 4 to 7 pass
        /// false, so generated names such as "30s" are shown as they are.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardText>(0);
                cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    // Each row gets the current value, a setter that writes into Model and a
                    // getter expression, the same three parts Blazor's @bind-Value produces.
                    BuildSelectRow(textBuilder, 0, "AlarmType", AlarmTypeList, true, Model.AlarmType, value => Model.AlarmType = value, () => Model.AlarmType);
                    BuildSelectRow(textBuilder, 1, "AlarmMode", AlarmModeList, true, Model.AlarmMode, value => Model.AlarmMode = value, () => Model.AlarmMode);
                    BuildSelectRow(textBuilder, 2, "报警静噪模式", AlarmToneModeList, true, Model.AlarmSqlMode, value => Model.AlarmSqlMode = value, () => Model.AlarmSqlMode);
                    // The stored value is the item Id, not the shown name: channels "1" to "30"
                    // map to Ids 0 to 29, so picking "5" stores 4. The first item, Id 255, is the
                    // "none" choice.
                    BuildSelectRow(textBuilder, 3, "AlarmRevertCh", AlarmRevertChList, true, Model.AlarmRevertCh, value => Model.AlarmRevertCh = value, () => Model.AlarmRevertCh);
                    // AlarmDurationList, like the lists on the next three rows, starts empty and
                    // only gets entries in OnInitializedAsync.
                    BuildSelectRow(textBuilder, 4, "AlarmDuration", AlarmDurationList, false, Model.AlarmDuration, value => Model.AlarmDuration = value, () => Model.AlarmDuration);
                    BuildSelectRow(textBuilder, 5, "AlarmCycle", EmerCycleTimeList, false, Model.AlarmCycle, value => Model.AlarmCycle = value, () => Model.AlarmCycle);
                    BuildSelectRow(textBuilder, 6, "ReceiveSecond", EmerIntervalList, false, Model.AlarmFiringInterval, value => Model.AlarmFiringInterval = value, () => Model.AlarmFiringInterval);
                    BuildSelectRow(textBuilder, 7, "AlarmMICTime", EmerMICTimeList, false, Model.AlarmMICTime, value => Model.AlarmMICTime = value, () => Model.AlarmMICTime);
                    // Rows 8 and 9 hold the checkbox and the Save button and use their own
                    // helpers, since neither is a select.
                    BuildLocalAlarmToneRow(textBuilder, 8);
                    BuildSaveRow(textBuilder, 9);
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// 标签列
        /// </summary>
        private void BuildLabelCol(RenderTreeBuilder builder, int sequence, string label)
        {
            // Label columns are 4 wide. In a select row the field column beside it is 6 wide, and
            // flex-end pushes the label text against the field.
            StringNumber labelMd = 4;
            // The region gives this helper its own sequence space, so it can use 0 to 2 inside
            // whatever sequence the caller passes.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", labelMd);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenComponent<MxSubheader>(0);
                colBuilder.AddComponentParameter(1, "Style", "justify-content: flex-end;");
                colBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(subBuilder =>
                {
                    subBuilder.AddContent(0, T(label));
                }));
                colBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// 下拉选择行
        /// </summary>
        private void BuildSelectRow(RenderTreeBuilder builder, int sequence, string label, List<ComBoboxType> items, bool translateText,
            int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression)
        {
            // Together with the 4-wide label this fills 10 of the row's columns.
            StringNumber fieldMd = 6;
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Dense", true);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                BuildLabelCol(rowBuilder, 0, label);
                rowBuilder.OpenComponent<MxCol>(1);
                rowBuilder.AddComponentParameter(2, "Md", fieldMd);
                rowBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    colBuilder.OpenComponent<MxSubheader>(0);
                    // overflow:visible lets the select draw beyond the subheader's box instead of
                    // being clipped by it.
                    colBuilder.AddComponentParameter(1, "Style", "overflow:visible");
                    colBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(subBuilder =>
                    {
                        subBuilder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
                        subBuilder.AddComponentParameter(1, "Items", items);
                        subBuilder.AddComponentParameter(2, "Outlined", true);
                        subBuilder.AddComponentParameter(3, "Style", "max-width:300px;min-width:300px;");
                        subBuilder.AddComponentParameter(4, "Label", T(label));
                        // translateText is captured by the lambda. When it is true each Name goes
                        // through T; when false it is shown raw, for example "Infinite" or "25" in
                        // the cycle list.
                        subBuilder.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => translateText ? T(r.Name) : r.Name));
                        // Mapping each item to its Id means the selection stored in Model is the
                        // Id, so the Id order of each list decides what is saved.
                        subBuilder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                        subBuilder.AddComponentParameter(7, "Value", value);
                        // Creating the callback with this as receiver makes Blazor re-render this
                        // component after the setter runs, so Value shows the new Model field.
                        subBuilder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
                        // ValueExpression tells the select which property is bound; Blazor form
                        // components use it to identify the field.
                        subBuilder.AddComponentParameter(9, "ValueExpression", valueExpression);
                        subBuilder.CloseComponent();
                    }));
                    colBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// 本机报警音
        /// </summary>
        private void BuildLocalAlarmToneRow(RenderTreeBuilder builder, int sequence)
        {
            // Baseline alignment lines up the label text with the checkbox, whose column is only 1
            // wide.
            StringEnum<AlignTypes> align = AlignTypes.Baseline;
            StringNumber checkMd = 1;
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", align);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                BuildLabelCol(rowBuilder, 0, "LocalAlarmTone");
                rowBuilder.OpenComponent<MxCol>(1);
                rowBuilder.AddComponentParameter(2, "Md", checkMd);
                rowBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    colBuilder.OpenComponent<MxCheckbox<bool>>(0);
                    // The checkbox is bound straight to the bool Model.LocalAlarmTone instead of
                    // going through BuildSelectRow, whose value type is int?.
                    colBuilder.AddComponentParameter(1, "Value", Model.LocalAlarmTone);
                    colBuilder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.LocalAlarmTone = value));
                    colBuilder.AddComponentParameter(3, "ValueExpression", (Expression<Func<bool>>)(() => Model.LocalAlarmTone));
                    colBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        private void BuildSaveRow(RenderTreeBuilder builder, int sequence)
        {
            StringEnum<AlignTypes> align = AlignTypes.Baseline;
            StringNumber halfMd = 6;
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", align);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                // This empty 6-wide column has no content and only shifts the button into the
                // right half of the row.
                rowBuilder.OpenComponent<MxCol>(0);
                rowBuilder.AddComponentParameter(1, "Md", halfMd);
                rowBuilder.CloseComponent();
                rowBuilder.OpenComponent<MxCol>(2);
                rowBuilder.AddComponentParameter(3, "Md", halfMd);
                rowBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    colBuilder.OpenComponent<MxSubheader>(0);
                    colBuilder.AddComponentParameter(1, "Style", "overflow:visible");
                    colBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(subBuilder =>
                    {
                        subBuilder.OpenComponent<MxButton>(0);
                        subBuilder.AddComponentParameter(1, "Color", "primary");
                        // The bool that SaveConfig returns is dropped here; its outcome reaches
                        // the user only through the snackbar.
                        subBuilder.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { SaveConfig(); }));
                        subBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            buttonBuilder.AddContent(0, T("Save"));
                        }));
                        subBuilder.CloseComponent();
                    }));
                    colBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The model is picked before the lists are built, but the page shows nothing from either
        /// until the first render after this returns.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            //  从配置数据中读取 ,如果数据为空则初始化
            if (CpsHelper.Spec.RA88Cps.RA88_Table["RA88_EmerData"] is RA88_Emer data)
                Model = data;
            else
                Model = new RA88_Emer();
            // 紧急报警持续时间
            AlarmDurationList.Clear();
            // Id i is shown as (i + 1) * 10 seconds, so Id 0 is "10s" and Id 15 is "160s", giving
            // 16 entries.
            for (int i = 0; i < 16; i++)
            {
                AlarmDurationList.Add(new ComBoboxType { Name = $"{(i + 1) * 10}s", Id = i });
            }
            // 紧急报警周期时间
            EmerCycleTimeList.Clear();
            // Id 0 stands for the "Infinite" cycle, and the loop below adds Ids 1 to 15, for 16
            // entries in all.
            EmerCycleTimeList.Add(new ComBoboxType { Name = "Infinite", Id = 0 });
            // The cycle names carry no unit: Id i shows i * 5, so Id 1 is "5" and Id 15 is "75".
            for (int i = 1; i <= 15; i++)
            {
                EmerCycleTimeList.Add(new ComBoboxType { Name = (i * 5).ToString(), Id = i });
            }
            // 编码监听时间
            EmerMICTimeList.Clear();
            // Uses the same mapping as the duration list: Id 3 shows "40s".
            for (int i = 0; i < 16; i++)
            {
                EmerMICTimeList.Add(new ComBoboxType { Name = $"{(i + 1) * 10}s", Id = i });
            }

            // 间隔时间
            EmerIntervalList.Clear();
            // Also 10s steps: Id 0 is "10s" and Id 15 is "160s". Because of the Clear above, each
            // list holds 16 entries after this method even if it runs again.
            for (int i = 0; i < 16; i++)
            {
                EmerIntervalList.Add(new ComBoboxType { Name = $"{(i + 1) * 10}s", Id = i });
            }
           // All the work above is synchronous, so the base task is returned without awaiting
           // anything here.
           return base.OnInitializedAsync();
        }
        /// <summary>
        /// Success is the default alert type; only the failure path of SaveConfig passes
        /// AlertTypes.Error.
        /// </summary>
        private async Task ShowMsgInfo(string content, AlertTypes type = AlertTypes.Success)
        {
            await PopupService.EnqueueSnackbarAsync(content, type);
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        private bool SaveConfig()
        {
            // Replaces the stored entry with Model and returns true, or returns false when the
            // table operation throws.
            try
            {
                // Removing the key before adding it means the entry ends up holding only Model,
                // whether or not an entry was there before.
                CpsHelper.Spec.RA88Cps.RA88_Table.Remove("RA88_EmerData");
                CpsHelper.Spec.RA88Cps.RA88_Table.Add("RA88_EmerData", Model);             
                // The task from ShowMsgInfo is not awaited, so SaveConfig returns true without
                // waiting for the snackbar to be queued.
                ShowMsgInfo(T("SaveSuccessfully"));
                return true;
            }
            catch (Exception e)
            {
                // The full exception text, stack trace included, is logged through LogsUtil.Info
                // before the user sees the error snackbar and false is returned.
                LogsUtil.Info(e.ToString());
                ShowMsgInfo(T("SaveFail"),AlertTypes.Error);
                return false;
            }

        }
    }
}
