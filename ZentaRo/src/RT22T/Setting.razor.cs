/*
 * Loads the RT22T settings object from the static MivaVik_ReadAndWrite_New.hashTable and builds
 * the option lists that this page's dropdowns bind to. OnInitializedAsync also reads the channel
 * data and the ParaInfo record from that table, so the number of channels and the region decide
 * which values are allowed. Stored choices that have no matching option are reset on load.
 * TOTList, SKList and BacklightList start from field initialisers, while the other lists are
 * rebuilt on every initialisation.
 */
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.RT22T
{
    [Route("/RT22T/Setting")]
    public partial class Setting
    {
        /// <summary>
        /// The settings object the page edits; when it comes from the table, changes go into that
        /// shared entry.
        /// </summary>
        private RT22T_Setting Model { get; set; }

        protected override Task OnInitializedAsync()
        {
            // If the entry is not an RT22T_Setting, a default object is used instead, and that
            // object is not stored back into the table here.
            if (MivaVik_ReadAndWrite_New.hashTable["RT22T_Setting"] is RT22T_Setting model)
            {
                Model = model;
            }
            else
            {
                Model = new RT22T_Setting();
            }
            // Starts empty, so with no channel data both channel numbers fall back to 1 below.
            ChNumList = [];
            if (MivaVik_ReadAndWrite_New.hashTable != null && MivaVik_ReadAndWrite_New.hashTable.ContainsKey("RT22T_ChannelData"))
            {
                var channelDatas = MivaVik_ReadAndWrite_New.hashTable["RT22T_ChannelData"] as List<RT22T_Channel>;
                for (int i = 0; i < channelDatas.Count; i++)
                {
                    var item = channelDatas[i];
                    // A channel without a sheet index takes its list position, and that value is
                    // written back onto the shared channel item.
                    item.ChannelSheetIndex = channelDatas[i].ChannelSheetIndex ?? i;
                    // Options are 1-based: sheet index 0 becomes option "1" with Id 1.
                    ChNumList.Add(new ComBoboxType() { Name = $"{channelDatas[i].ChannelSheetIndex + 1}", Id = channelDatas[i].ChannelSheetIndex + 1 });
                }
            }
            // Example: MainChNum 5 with only three channels (Ids 1 to 3) becomes 1.
            Model.MainChNum = Model.MainChNum == null || !ChNumList.Any(l => l.Id == Model.MainChNum) ? 1 : Model.MainChNum;
            Model.HomeChNum = Model.HomeChNum == null || !ChNumList.Any(l => l.Id == Model.HomeChNum) ? 1 : Model.HomeChNum;

            if (MivaVik_ReadAndWrite_New.hashTable.ContainsKey("ParaInfo"))
            {
                var paraInfo = MivaVik_ReadAndWrite_New.hashTable["ParaInfo"] as RT22T_Para;
                if (paraInfo != null)
                {
                    // Region 1 drops option Id 7 from the SK functions, then moves any long-press
                    // setting that held 7 to a value still in the list: SK1 to 0 and SK2 to 8.
                    if (paraInfo.Region == 1)
                    {
                        SKList = SKList.FindAll(l => l.Id != 7);
                        Model.SK1_Long = Model.SK1_Long == 7 ? 0 : Model.SK1_Long;
                        Model.SK2_Long = Model.SK2_Long == 7 ? 8 : Model.SK2_Long;
                    }
                }
            }

            SquelchLevelList = [];
            // Squelch options built with bounds 0 and 9.
            CommUtil.AddComboBoxItems(SquelchLevelList, 0, 9);

            VoxLevelList = [];
            CommUtil.AddComboBoxItems(VoxLevelList, 1, 9);
            // OFF goes in front, as the first option with Id 0.
            VoxLevelList.Insert(0, new ComBoboxType() { Name = T("OFF"), Id = 0 });

            VoxDelayTimeList =
            [
                new() { Name = T("OFF"), Id = 0 },
            ];
            // The Id counts tenths of a second: i = 1 gives "1s" with Id 10, and i = 19 gives
            // "10s" with Id 100.
            for (int i = 1; i < 20; i++)
            {
                VoxDelayTimeList.Add(new ComBoboxType() { Name = $"{(i + 1) * 0.5}s", Id = (i + 1) * 5 });
            }

            // OFF is Id 0; the ratios take Ids 1 to 3.
            BatteryModeList =
            [
                new() { Name = T("OFF"), Id = 0 },
                new() { Name = "1:1", Id = 1 },
                new() { Name = "1:2", Id = 2 },
                new() { Name = "1:4", Id = 3 },
            ];

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Only forwards to the base; no work is done after render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// The container sets these injected services when it creates the component, before
        /// OnInitializedAsync runs.
        /// </summary>
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        [Inject]
        Masa.Blazor.IPopupService PopupService { get; set; }
        [Inject]
        Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        NavigationManager NavMan { get; set; }
        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// 主信道数据集合
        /// </summary>
        private List<ComBoboxType> ChNumList { get; set; } = [];
        /// <summary>
        /// 静噪灵敏度集合
        /// </summary>
        private List<ComBoboxType> SquelchLevelList { get; set; } = [];
        /// <summary>
        /// 语音激活灵敏度集合
        /// </summary>
        private List<ComBoboxType> VoxLevelList { get; set; } = [];
        /// <summary>
        /// VOX延时设置
        /// </summary>
        private List<ComBoboxType> VoxDelayTimeList { get; set; } = [];
        /// <summary>
        /// 省电模式设置
        /// </summary>
        private List<ComBoboxType> BatteryModeList { get; set; } = [];
        /// <summary>
        /// 发射时间集合
        /// </summary>
        private List<ComBoboxType> TOTList =
        [
            new () { Name = "30s", Id = 0 },
            new () { Name = "60s", Id = 1 },
            new () { Name = "120s", Id = 2 },
            new () { Name = "180s", Id = 3 },
            new () { Name = "240s", Id = 4 },
        ];
        /// <summary>
        /// SK键功能集合
        /// </summary>
        private List<ComBoboxType> SKList =
        [
            new () { Name = "Tk_VOX", Id = 0 },
            new () { Name = "监听", Id = 1 },
            new () { Name = "Tk_Scan", Id = 2 },
            new () { Name = "RogerBeep", Id = 3 },
            new () { Name = "AllCTCDCSwitch", Id = 4 },
            new () { Name = "双频监听", Id = 5 },
            new () { Name = "VoicePrompts", Id = 6 },
            new () { Name = "Tk_Power", Id = 7 },
            new () { Name = "SOS", Id = 8 },
        ];
        /// <summary>
        /// 背光时间集合
        /// </summary>
        private List<ComBoboxType> BacklightList =
        [
            new () { Name = "5s", Id = 0 },
            new () { Name = "10s", Id = 1 },
            new () { Name = "15s", Id = 2 },
        ];
    }
}
