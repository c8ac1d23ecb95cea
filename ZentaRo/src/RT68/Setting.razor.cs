/*
 * Renders the RT68 radio's general settings page and keeps its values in the shared
 * RT68Cps.hashTable under the key "SettingsData". OnInitializedAsync fills the six option lists
 * and loads Model from that table, falling back to a new RT68_Settings. BuildRenderTree then lays
 * out four rows of label/select or label/checkbox pairs, each bound two-way to one Model property.
 * The lists must be filled before the first render, or the selects would open empty. SaveConfig
 * writes Model back under the same key and reports the outcome in a snackbar.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorComponent;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using CpsHelper.Spec;

namespace ZentaRo.Pages.RT68
{
    /// <summary>
    /// 参数-对讲机设置
    /// </summary>
    [Route("/RT68/Setting")]
    public class Setting : ProComponentBase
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
        /// 对讲设置
        /// </summary>
        public RT68_Settings Model { get; set; } = new RT68_Settings();
        /// <summary>
        /// 静噪等级
        /// </summary>
        public List<ComBoboxType> SquelchLevelList { get; set; } = new List<ComBoboxType>();
        /// <summary>
        /// 扫描方式
        /// </summary>
        public List<ComBoboxType> ScanModeList { get; set; } = new List<ComBoboxType>();
        /// <summary>
        /// 发射超时时间(s)
        /// </summary>
        public List<ComBoboxType> TOTList { get; set; } = new List<ComBoboxType>();
        /// <summary>
        /// 语音提示
        /// </summary>
        public List<ComBoboxType> VoicePromptsList { get; set; } = new List<ComBoboxType>();
        /// <summary>
        /// 声控级别
        /// </summary>
        public List<ComBoboxType> VoxLevelList { get; set; } = new List<ComBoboxType>();
        /// <summary>
        /// 声控延时(s)
        /// </summary>
        public List<ComBoboxType> VoxDelayTimeList { get; set; } = new List<ComBoboxType>();

        /// <summary>
        /// Each RenderLabelCol or RenderSelectCol call uses its seq argument and up to 7 or 13
        /// numbers after it, so call sites are spaced so the ranges never overlap. For example, the
        /// select at 18 uses 18 through 31, so the next label starts at 33. The row at 6 uses 6
        /// through 8 before its first column at 9.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "Style", "width:100%;padding:20px;30px");
            builder.AddAttribute(2, "Elevation", (StringNumber)0);
            // The card body is a nested RenderFragment, so the numbers inside it count within that
            // fragment's own builder.
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardText>(4);
                cardBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    //静噪等级、扫描方式
                    RenderRow(textBuilder, 6, rowBuilder =>
                    {
                        // The same translated key is used twice: as the left-hand subheader and as
                        // the select's floating label.
                        RenderLabelCol(rowBuilder, 9, T("SquelchLevel"));
                        RenderSelectCol(rowBuilder, 18, T("SquelchLevel"), SquelchLevelList,
                            Model.SquelchLevel, v => Model.SquelchLevel = v, () => Model.SquelchLevel);
                        RenderLabelCol(rowBuilder, 33, T("ScanMode"));
                        RenderSelectCol(rowBuilder, 42, T("ScanMode"), ScanModeList,
                            Model.ScanMode, v => Model.ScanMode = v, () => Model.ScanMode);
                    });

                    //发射超时时间、语音提示
                    RenderRow(textBuilder, 57, rowBuilder =>
                    {
                        RenderLabelCol(rowBuilder, 60, T("TxTimeOutS"));
                        RenderSelectCol(rowBuilder, 69, T("TxTimeOutS"), TOTList,
                            Model.TOT, v => Model.TOT = v, () => Model.TOT);
                        RenderLabelCol(rowBuilder, 84, T("VoiceAnnunciation"));
                        RenderSelectCol(rowBuilder, 93, T("VoiceAnnunciation"), VoicePromptsList,
                            Model.VoicePrompts, v => Model.VoicePrompts = v, () => Model.VoicePrompts);
                    });

                    //声控级别、省电
                    RenderRow(textBuilder, 108, rowBuilder =>
                    {
                        // This row pairs a select with a checkbox. RenderCheckboxCol uses only seq
                        // through seq+8, so the checkbox at 144 ends at 152 and the next row
                        // starts at 154.
                        RenderLabelCol(rowBuilder, 111, T("VoxLevel"));
                        RenderSelectCol(rowBuilder, 120, T("VoxLevel"), VoxLevelList,
                            Model.VoxLevel, v => Model.VoxLevel = v, () => Model.VoxLevel);
                        RenderLabelCol(rowBuilder, 135, T("BatterySave"));
                        RenderCheckboxCol(rowBuilder, 144,
                            Model.BatterySave, v => Model.BatterySave = v, () => Model.BatterySave);
                    });

                    //声控延时、按键音
                    RenderRow(textBuilder, 154, rowBuilder =>
                    {
                        RenderLabelCol(rowBuilder, 157, T("VoxDelayTimeS"));
                        RenderSelectCol(rowBuilder, 166, T("VoxDelayTimeS"), VoxDelayTimeList,
                            Model.VoxDelayTime, v => Model.VoxDelayTime = v, () => Model.VoxDelayTime);
                        RenderLabelCol(rowBuilder, 181, T("BeepTone"));
                        RenderCheckboxCol(rowBuilder, 190,
                            Model.IsBeep, v => Model.IsBeep = v, () => Model.IsBeep);
                    });

                    // With null content RenderRow sets only Align, so this emits a row with no
                    // columns.
                    RenderRow(textBuilder, 200, null);
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Opens an MxRow aligned to the end and uses seq through seq+2. ChildContent is set only
        /// when content is not null.
        /// </summary>
        private static void RenderRow(RenderTreeBuilder builder, int seq, RenderFragment content)
        {
            builder.OpenComponent<MxRow>(seq);
            builder.AddAttribute(seq + 1, "Align", (StringEnum<AlignTypes>)AlignTypes.End);
            if (content != null)
            {
                builder.AddAttribute(seq + 2, "ChildContent", content);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds a column sized Md 3 and Sm 6 that holds a right-aligned subheader with the given
        /// text. It uses seq through seq+7.
        /// </summary>
        private static void RenderLabelCol(RenderTreeBuilder builder, int seq, string text)
        {
            builder.OpenComponent<MxCol>(seq);
            builder.AddAttribute(seq + 1, "Md", (StringNumber)3);
            builder.AddAttribute(seq + 2, "Sm", (StringNumber)6);
            builder.AddAttribute(seq + 3, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenComponent<MxSubheader>(seq + 4);
                colBuilder.AddAttribute(seq + 5, "Style", "justify-content: flex-end;");
                colBuilder.AddAttribute(seq + 6, "ChildContent", (RenderFragment)(headerBuilder =>
                {
                    // Inside the nested fragment the closure still sees the outer seq and text, so
                    // the numbers stay tied to the call site's range.
                    headerBuilder.AddContent(seq + 7, text);
                }));
                colBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderSelectCol(RenderTreeBuilder builder, int seq, string label, List<ComBoboxType> items,
            int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression)
        {
            builder.OpenComponent<MxCol>(seq);
            builder.AddAttribute(seq + 1, "Md", (StringNumber)3);
            builder.AddAttribute(seq + 2, "Sm", (StringNumber)6);
            builder.AddAttribute(seq + 3, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(seq + 4);
                colBuilder.AddAttribute(seq + 5, "Items", (IList<ComBoboxType>)items);
                colBuilder.AddAttribute(seq + 6, "Label", label);
                // Name is shown in the dropdown and Id is stored. With TOTList, choosing "60"
                // stores 2.
                colBuilder.AddAttribute(seq + 7, "ItemText", new Func<ComBoboxType, string>(r => r.Name));
                colBuilder.AddAttribute(seq + 8, "Outlined", true);
                colBuilder.AddAttribute(seq + 9, "Style", "max-width:250px;min-width:150px;");
                colBuilder.AddAttribute(seq + 10, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                colBuilder.AddAttribute(seq + 11, "Value", value);
                colBuilder.AddAttribute(seq + 12, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
                colBuilder.AddAttribute(seq + 13, "ValueExpression", valueExpression);
                colBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Checkbox version of RenderSelectCol. It binds a bool Model property the same way and
        /// uses seq through seq+8.
        /// </summary>
        private void RenderCheckboxCol(RenderTreeBuilder builder, int seq,
            bool value, Action<bool> valueChanged, Expression<Func<bool>> valueExpression)
        {
            builder.OpenComponent<MxCol>(seq);
            builder.AddAttribute(seq + 1, "Md", (StringNumber)3);
            builder.AddAttribute(seq + 2, "Sm", (StringNumber)6);
            builder.AddAttribute(seq + 3, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenComponent<MxCheckbox<bool>>(seq + 4);
                colBuilder.AddAttribute(seq + 5, "Style", "min-width:24px;width:24px");
                colBuilder.AddAttribute(seq + 6, "Value", value);
                colBuilder.AddAttribute(seq + 7, "ValueChanged", EventCallback.Factory.Create<bool>(this, valueChanged));
                colBuilder.AddAttribute(seq + 8, "ValueExpression", valueExpression);
                colBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

       /// <summary>
       /// 保存到内存
       /// </summary>
       /// <returns></returns>
        public bool SaveConfig()
        {
            try
            {
                // Removing the existing key first keeps the following Add from failing on a
                // duplicate key, so saving twice simply replaces the entry.
                if (RT68Cps.hashTable.ContainsKey("SettingsData"))
                {
                    RT68Cps.hashTable.Remove("SettingsData");
                }
                // Model is a reference type (it is the target of an as cast), so the table holds
                // this same object rather than a separate snapshot.
                RT68Cps.hashTable.Add("SettingsData", Model);

                // The snackbar task returned by ShowMsgInfo is not awaited, so true is returned
                // without waiting for the message.
                ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                return false;
            }
        }

        /// <summary>
        /// The lists are appended to, not cleared, and this runs once per component instance. Model
        /// is then loaded after the lists exist, so the first render has both options and values.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            //静噪等级
            SquelchLevelList.Add(new ComBoboxType() { Name = "0", Id = 0 });
            // For squelch the Id equals the shown level, 0 through 9.
            SquelchLevelList.Add(new ComBoboxType() { Name = "1", Id = 1 });
            SquelchLevelList.Add(new ComBoboxType() { Name = "2", Id = 2 });
            SquelchLevelList.Add(new ComBoboxType() { Name = "3", Id = 3 });
            SquelchLevelList.Add(new ComBoboxType() { Name = "4", Id = 4 });
            SquelchLevelList.Add(new ComBoboxType() { Name = "5", Id = 5 });
            SquelchLevelList.Add(new ComBoboxType() { Name = "6", Id = 6 });
            SquelchLevelList.Add(new ComBoboxType() { Name = "7", Id = 7 });
            SquelchLevelList.Add(new ComBoboxType() { Name = "8", Id = 8 });
            SquelchLevelList.Add(new ComBoboxType() { Name = "9", Id = 9 });

            //扫描方式
            ScanModeList.Add(new ComBoboxType() { Name = T("载波"), Id = 0 });
            // Scan mode offers two entries with Id 0 and 1. Their Names pass through T, so the
            // shown text depends on the current language.
            ScanModeList.Add(new ComBoboxType() { Name = T("时间"), Id = 1 });

            //发射超时时间(s)
            TOTList.Add(new ComBoboxType() { Name = T("关闭"), Id = 0 });
            // Id 0 means off. Each later Id n stands for 30×n seconds; for example, Id 4 shows
            // "120" and Id 10 shows "300".
            TOTList.Add(new ComBoboxType() { Name = "30", Id = 1 });
            TOTList.Add(new ComBoboxType() { Name = "60", Id = 2 });
            TOTList.Add(new ComBoboxType() { Name = "90", Id = 3 });
            TOTList.Add(new ComBoboxType() { Name = "120", Id = 4 });
            TOTList.Add(new ComBoboxType() { Name = "150", Id = 5 });
            TOTList.Add(new ComBoboxType() { Name = "180", Id = 6 });
            TOTList.Add(new ComBoboxType() { Name = "210", Id = 7 });
            TOTList.Add(new ComBoboxType() { Name = "240", Id = 8 });
            TOTList.Add(new ComBoboxType() { Name = "270", Id = 9 });
            TOTList.Add(new ComBoboxType() { Name = "300", Id = 10 });

            //语音提示
            VoicePromptsList.Add(new ComBoboxType() { Name = T("无"), Id = 0 });
            // Voice prompts use Id 0 for none and 1 and 2 for the two languages, all translated
            // through T.
            VoicePromptsList.Add(new ComBoboxType() { Name = T("中文"), Id = 1 });
            VoicePromptsList.Add(new ComBoboxType() { Name = T("英语"), Id = 2 });

            //声控级别
            VoxLevelList.Add(new ComBoboxType() { Name = T("关闭"), Id = 0 });
            // Unlike squelch, Id 0 here is the translated off entry, and Ids 1 to 9 show their own
            // number.
            VoxLevelList.Add(new ComBoboxType() { Name = "1", Id = 1 });
            VoxLevelList.Add(new ComBoboxType() { Name = "2", Id = 2 });
            VoxLevelList.Add(new ComBoboxType() { Name = "3", Id = 3 });
            VoxLevelList.Add(new ComBoboxType() { Name = "4", Id = 4 });
            VoxLevelList.Add(new ComBoboxType() { Name = "5", Id = 5 });
            VoxLevelList.Add(new ComBoboxType() { Name = "6", Id = 6 });
            VoxLevelList.Add(new ComBoboxType() { Name = "7", Id = 7 });
            VoxLevelList.Add(new ComBoboxType() { Name = "8", Id = 8 });
            VoxLevelList.Add(new ComBoboxType() { Name = "9", Id = 9 });

            //声控延时
            VoxDelayTimeList.Add(new ComBoboxType() { Name = "0.5", Id = 0 });
            // The delay is 0.5×(Id+1) seconds. Id 0 shows "0.5" and Id 3 shows "2.0".
            VoxDelayTimeList.Add(new ComBoboxType() { Name = "1.0", Id = 1 });
            VoxDelayTimeList.Add(new ComBoboxType() { Name = "1.5", Id = 2 });
            VoxDelayTimeList.Add(new ComBoboxType() { Name = "2.0", Id = 3 });
            VoxDelayTimeList.Add(new ComBoboxType() { Name = "2.5", Id = 4 });
            VoxDelayTimeList.Add(new ComBoboxType() { Name = "3.0", Id = 5 });


            // Loads only when the table exists and has the key. Otherwise the Model created by the
            // field initializer stays.
            if (RT68Cps.hashTable != null && RT68Cps.hashTable.ContainsKey("SettingsData"))
            {
                // The as cast yields null if the stored value is not an RT68_Settings, and the
                // check below then replaces it with a fresh object.
                Model = RT68Cps.hashTable["SettingsData"] as RT68_Settings;
            }
            if (Model == null)
            {
                Model = new RT68_Settings();
            }
            return base.OnInitializedAsync();
        }
        /// <summary>
        /// Queues a snackbar through PopupService with the given text and alert type, passing the
        /// fixed arguments true and 5000.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, true, 5000);
        }

    }
}
