/*
 * Builds a radio settings page whose controls edit two settings objects held in the shared
 * RDTP_RRCP_ReadAndWrite.hashTable. On initialisation it reads those objects, plus the zone and
 * roam lists, from the table, creates and stores defaults where an object is missing, and then
 * fills the dropdown option lists. BuildRenderTree lays out the cards by hand through AddCard,
 * AddRow and the field factories. Each field binds to a property on Model or DMRModel through a
 * setter lambda. The text handlers reformat ID and name strings on each keystroke and convert them
 * to stored fields when the box loses focus.
 */
using System.Linq.Expressions;
using BlazorComponent;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Mxl.Web.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Utils;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.RT81S;

/// <summary>
/// The three routes render the same component, so every path shows and edits the same
/// "HD2_SettingData" and "HD2_DMRSettingData" entries.
/// </summary>
[Route("/RT81S/Setting")]
[Route("/HD2/Settings")]
[Route("/RB48D/Settings")]
public class Setting : ProComponentBase
{
    [Inject]
    private UtilService UtilSer { get; set; }
    [Inject]
    private AvaloniaFileService FileService { get; set; }
    [Inject]
    private Masa.Blazor.IPopupService PopupService { get; set; }
    [Inject]
    private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject]
    private NavigationManager NavMan { get; set; }
    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; }
    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; }

    /// <summary>
    /// Holds the table's "RadioType" string. It stays empty when that entry is missing or is not a
    /// string.
    /// </summary>
    private string SpecStr = string.Empty;
    /// <summary>
    /// The `as` cast keeps the reference, so Model is the very object stored under
    /// "HD2_SettingData". Edits made through the bound controls are therefore seen at once by
    /// anything else reading that entry.
    /// </summary>
    public HD2_Setting Model { get; set; }
    /// <summary>
    /// Shares the "HD2_DMRSettingData" entry in the same way as Model. This page binds only the
    /// radio ID and the group call hang time from it.
    /// </summary>
    public HD2_DMRSetting DMRModel { get; set; }

    /// <summary>
    /// Filled from "HD2_ZoneData" in OnInitializedAsync. It stays empty when that entry is absent,
    /// so the power-on zone select then offers no options.
    /// </summary>
    private List<ComBoboxType> ZoneList { get; set; } = new();

    /// <summary>
    /// Declared empty so it is never null before InitOptions rebuilds it.
    /// </summary>
    private List<ComBoboxType> SquelchLevelList = new();
    private List<ComBoboxType> GroupCallHangTimeList = new();
    private List<ComBoboxType> LoneWorkTimeList = new();


    /// <summary>
    /// Ids are the stored values, not list positions: the last entry stores 4, so this select
    /// writes 0, 1, 2 or 4 into Model.BatteryMode. Names pass through T because the list is bound
    /// with translateItems true.
    /// </summary>
    List<ComBoboxType> BatteryModeList = new()
    {
        new ComBoboxType { Name = "ValueType_OFF", Id=0 },
        new ComBoboxType { Name = "1:1", Id=1 },
        new ComBoboxType { Name = "1:2", Id=2 },
        new ComBoboxType { Name =  "1:4", Id=4},
    };
    /// <summary>
    /// Ids 0 to 3 are stored in Model.TailElimination. The names are translation keys.
    /// </summary>
    List<ComBoboxType> TailEliminationList = new()
    {
        new ComBoboxType { Name = "TailElimination_55", Id=0 },
        new ComBoboxType { Name = "TailElimination_120", Id=1 },
        new ComBoboxType { Name = "TailElimination_180", Id=2 },
        new ComBoboxType { Name =  "TailElimination_240", Id=3},
    };
    List<ComBoboxType> BatteryDelayTimeList = new();

    /// <summary>
    /// Alias and number pairs built from "RT81S_RoamData" by InitOptions.
    /// </summary>
    private List<ComBoboxType> RoamItemList { get; set; } = new();
    private List<ComBoboxType> Vox_ThresholdList { get; set; } = new();

    private List<ComBoboxType> DelayTime_VoxList = new();
    private List<ComBoboxType> MICList { get; set; } = new();

    private bool show1 { get; set; } = false;
    private bool show2 { get; set; } = false;
    private bool show3 { get; set; } = false;

    protected override Task OnInitializedAsync()
    {


        // SpecStr keeps its empty default when the table is null or has no "RadioType" entry.
        if (RDTP_RRCP_ReadAndWrite.hashTable != null && (RDTP_RRCP_ReadAndWrite.hashTable).ContainsKey("RadioType"))
        {
            SpecStr = RDTP_RRCP_ReadAndWrite.hashTable["RadioType"] as string ?? string.Empty;
        }

        if (RDTP_RRCP_ReadAndWrite.hashTable != null && (RDTP_RRCP_ReadAndWrite.hashTable).ContainsKey("HD2_SettingData"))
        {
            Model = RDTP_RRCP_ReadAndWrite.hashTable["HD2_SettingData"] as HD2_Setting;
        }

        // A missing or wrongly typed entry leaves Model null here. The fresh HD2_Setting is stored
        // through SaveConfig, which also shows its success or failure snackbar while the page is
        // loading.
        if (Model == null)
        {
            Model = new HD2_Setting();
            SaveConfig();
        }

        // This read does not go through the null and ContainsKey checks used for the other
        // entries. A missing or mistyped entry falls back to a fresh HD2_DMRSetting, which is then
        // written back to the table.
        DMRModel = RDTP_RRCP_ReadAndWrite.hashTable["HD2_DMRSettingData"] as HD2_DMRSetting;
        if (DMRModel == null)
        {
            DMRModel = new HD2_DMRSetting();
            RDTP_RRCP_ReadAndWrite.hashTable["HD2_DMRSettingData"] = DMRModel;
        }

        // Zone names are shown untranslated. Each option's Id is the zone's AreaSheetIndex, which
        // is written to Model.BandA_SpecifyZone when that option is picked.
        if (RDTP_RRCP_ReadAndWrite.hashTable != null && RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey("HD2_ZoneData"))
        {
            var list = RDTP_RRCP_ReadAndWrite.hashTable["HD2_ZoneData"] as List<HD2_Zone>;
            if (list != null)
            {
                ZoneList = list.Select(l => new ComBoboxType()
                {
                    Name = l.AreaSheetName,
                    Id = l.AreaSheetIndex
                }).ToList();
            }
        }

        // InitOptions clears or replaces every list it fills, so each run yields the same options.
        InitOptions();



        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Adds nothing beyond the base behaviour.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

        await base.OnAfterRenderAsync(firstRender);
    }


    /// <summary>
    /// A single loop over i from 0 to 255 fills every numeric dropdown, with each list taking the
    /// range of i it needs.
    /// </summary>
    private void InitOptions()
    {

        RoamItemList = [];
        // The roam list stays empty when the entry is absent or is not a List<RT81S_Roam>.
        if (RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey("RT81S_RoamData"))
        {
            var list = RDTP_RRCP_ReadAndWrite.hashTable["RT81S_RoamData"] as List<RT81S_Roam>;
            if (list != null)
            {
                RoamItemList = list.Select(l => new ComBoboxType()
                {
                    Name = l.Alias,
                    Id = l.RoamNum
                }).ToList();
            }

        }
        BatteryDelayTimeList.Clear();
        SquelchLevelList.Clear();
        DelayTime_VoxList.Clear();
        // Hang time begins with a translated OFF option at Id 0. The loop then adds Ids 1 to 30,
        // labelled "1s" to "30s".
        GroupCallHangTimeList = [
            new ComBoboxType { Id = 0, Name =T("OFF") }
        ];
        MICList = [];
        LoneWorkTimeList = [];
        Vox_ThresholdList = [];

        for (int i = 0; i <= 255; i++)
        {

            if (i <= 9)
            {
                // Vox threshold and squelch level both offer 0 to 9. Vox delay labels step by half
                // a second: i = 0 shows "0.5s" and i = 9 shows "5s", while the stored Id stays i.
                Vox_ThresholdList.Add(new ComBoboxType { Name = $"{i}", Id = i });
                SquelchLevelList.Add(new ComBoboxType() { Name = $"{i}", Id = i });
                DelayTime_VoxList.Add(new ComBoboxType() { Name = $"{(i + 1) * 0.5}s", Id = i });
            }
            if (i > 0 && i <= 30)
                GroupCallHangTimeList.Add(new ComBoboxType { Name = $"{i}s", Id = i });

            if (i <= 15)
            {
                // i = 0 shows "5s" and i = 15 shows "80s". Again the Id is the index, not the
                // seconds.
                BatteryDelayTimeList.Add(new ComBoboxType() { Name = $"{(i + 1) * 5}s", Id = i });
            }

            // Six MIC options, labelled "0db" to "5db".
            if (i <= 5)
                MICList.Add(new ComBoboxType { Id = i, Name = $"{i}db" });
            // Ids run from 1 to 255 with plain number labels.
            if (i > 0)
                LoneWorkTimeList.Add(new ComBoboxType { Name = $"{i}", Id = i });
        }


    }

    /// <summary>
    /// Replaces the "HD2_SettingData" entry with Model. Removing first matters because Add throws
    /// on an existing key, while Remove on a missing key does not. Any exception, including one
    /// from a null table, is logged and reported with the failure snackbar, and the method returns
    /// false. Otherwise it shows the success snackbar and returns true.
    /// </summary>
    private bool SaveConfig()
    {
        try
        {
            RDTP_RRCP_ReadAndWrite.hashTable.Remove("HD2_SettingData");
            RDTP_RRCP_ReadAndWrite.hashTable.Add("HD2_SettingData", Model);

            ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
            ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Queues a snackbar with the given text and alert type. Callers pass text that has already
    /// been run through T.
    /// </summary>
    private Task ShowMsgInfo(string content, AlertTypes type)
    {

        return PopupService.EnqueueSnackbarAsync(content, type, true);
    }

    /// <summary>
    /// Runs on each keystroke. A non-empty ID is passed through CommUtil.GetIntNumStr with limit
    /// 10, and an emptied box is reset to "0" rather than left empty.
    /// </summary>
    private async void MachineIDStrOnInput()
    {
        if (!string.IsNullOrEmpty(Model.MachineIDStr))
        {
            Model.MachineIDStr = CommUtil.GetIntNumStr(Model.MachineIDStr, 10);

        }
        else
        {
            Model.MachineIDStr = "0";
        }

    }

    /// <summary>
    /// Converts the text into the Model.MachineID bytes via GetAsciiBytesByStr with length 10.
    /// Empty text leaves MachineID unchanged.
    /// </summary>
    private async void MachineIDStrOnBlur()
    {
        if (!string.IsNullOrEmpty(Model.MachineIDStr))
        {
            Model.MachineID = CommUtil.GetAsciiBytesByStr(Model.MachineIDStr, 10);
        }
    }
    /// <summary>
    /// Reformats the name through GetAsciiStr with limit 16. Unlike the ID handler, an empty name
    /// stays empty.
    /// </summary>
    private async void MachineNameStrOnInput()
    {
        if (!string.IsNullOrEmpty(Model.MachineNameStr))
        {

            Model.MachineNameStr = CommUtil.GetAsciiStr(Model.MachineNameStr, 16);

        }
    }
    /// <summary>
    /// Copies the name into Model.MachineName with the same 16 limit. Empty input keeps the
    /// previous bytes.
    /// </summary>
    private async void MachineNameStrOnBlur()
    {
        if (!string.IsNullOrEmpty(Model.MachineNameStr))
        {
            Model.MachineName = CommUtil.GetAsciiBytesByStr(Model.MachineNameStr, 16);
        }
    }

    /// <summary>
    /// Applies the same per-keystroke filter as the machine ID, but with limit 8. An emptied box
    /// stays empty so that RadioIDStrOnBlur can supply the default.
    /// </summary>
    private async void RadioIDStrOnInput()
    {
        if (!string.IsNullOrEmpty(DMRModel.RadioIDStr))
        {

            DMRModel.RadioIDStr = CommUtil.GetIntNumStr(DMRModel.RadioIDStr, 8);

        }
        else
        {
            DMRModel.RadioIDStr = "";
        }
    }

    /// <summary>
    /// Clamps the parsed ID into the range 1 to 16776415 and rewrites the text to match. For
    /// example, "0" becomes 1, "20000000" becomes 16776415 and "123" stays 123. Empty or unparsable
    /// text, including digits beyond int range, falls back to 1.
    /// </summary>
    private async void RadioIDStrOnBlur()
    {
        if (!string.IsNullOrEmpty(DMRModel.RadioIDStr) && int.TryParse(DMRModel.RadioIDStr, out int id))
        {
            DMRModel.RadioID = id <= 0 ? 1 : id > 16776415 ? 16776415 : id;
            DMRModel.RadioIDStr = $"{DMRModel.RadioID}";
        }
        else
        {
            DMRModel.RadioID = 1;
            DMRModel.RadioIDStr = "1";
        }
    }

    /// <summary>
    /// One MxContainer holds five cards separated by dividers. The cards start at sequence 0, 5,
    /// 10, 15 and 20 and each uses four slots (sequence to sequence+3). The dividers take 4, 9, 14
    /// and 19, so no two calls inside the container's content share a sequence number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxContainer>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
        {
            AddCard(content, 0, "CommonSettings", rows =>
            {
                // Row sequences step by 3 because AddRow uses sequence, sequence+1 and sequence+2.
                // Each row holds up to two label and control pairs.
                AddRow(rows, 0,
                    LabelField("RadioName"),
                    InputField(MachineNameStrOnInput, MachineNameStrOnBlur, Model.MachineNameStr, v => Model.MachineNameStr = v, () => Model.MachineNameStr),
                    LabelField("PowerOnZone"),
                    SelectField(ZoneList, "PowerOnZone", false, Model.BandA_SpecifyZone, v => Model.BandA_SpecifyZone = v, () => Model.BandA_SpecifyZone));
                // The radio ID belongs to DMRModel, so this row binds to both settings objects.
                AddRow(rows, 3,
                    LabelField("RadioID"),
                    InputField(RadioIDStrOnInput, RadioIDStrOnBlur, DMRModel.RadioIDStr, v => DMRModel.RadioIDStr = v, () => DMRModel.RadioIDStr),
                    LabelField("IsAutoLock"),
                    CheckboxField(Model.IsAutoLock, v => Model.IsAutoLock = v, () => Model.IsAutoLock));
            });
            AddDivider(content, 4);

            AddCard(content, 5, "AudioAndSignaling", rows =>
            {
                AddRow(rows, 0,
                    LabelField("DelayTime_Vox"),
                    SelectField(DelayTime_VoxList, "DelayTime_Vox", false, Model.Vox_DelayTime, v => Model.Vox_DelayTime = v, () => Model.Vox_DelayTime),
                    LabelField("TxToneSwitch"),
                    CheckboxField(Model.FMTxToneSwitch, v => Model.FMTxToneSwitch = v, () => Model.FMTxToneSwitch));
                AddRow(rows, 3,
                    LabelField("MIC"),
                    SelectField(MICList, "MIC", true, Model.MIC, v => Model.MIC = v, () => Model.MIC),
                    LabelField("RogerBeep"),
                    CheckboxField(Model.IsRogerBeep, v => Model.IsRogerBeep = v, () => Model.IsRogerBeep));
                AddRow(rows, 6,
                    LabelField("PriOrGroupOrAllCallResponse"),
                    SelectField(GroupCallHangTimeList, "PriOrGroupOrAllCallResponse", false, DMRModel.GroupCallHangTime, v => DMRModel.GroupCallHangTime = v, () => DMRModel.GroupCallHangTime),
                    LabelField("IsTouchTone"),
                    CheckboxField(Model.IsTouchTone, v => Model.IsTouchTone = v, () => Model.IsTouchTone));
                // The tail elimination names are translation keys and are translated. Squelch
                // levels are plain digits and are shown as they are.
                AddRow(rows, 9,
                    LabelField("CTCTailElimination"),
                    SelectField(TailEliminationList, "CTCTailElimination", true, Model.TailElimination, v => Model.TailElimination = v, () => Model.TailElimination),
                    LabelField("IsNR"),
                    CheckboxField(Model.NRSwitch, v => Model.NRSwitch = v, () => Model.NRSwitch));
                AddRow(rows, 12,
                    LabelField("SquelchLevel"),
                    SelectField(SquelchLevelList, "SquelchLevel", false, Model.SquelchLevel, v => Model.SquelchLevel = v, () => Model.SquelchLevel),
                    LabelField("TailEliminationSwitch"),
                    CheckboxField(Model.TailEliminationSwitch, v => Model.TailEliminationSwitch = v, () => Model.TailEliminationSwitch));
            });
            AddDivider(content, 9);

            AddCard(content, 10, "PowerAndBattery", rows =>
            {
                AddRow(rows, 0,
                    LabelField("BatteryMode"),
                    SelectField(BatteryModeList, "BatteryMode", true, Model.BatteryMode, v => Model.BatteryMode = v, () => Model.BatteryMode),
                    LabelField("BatteryDelayTime"),
                    SelectField(BatteryDelayTimeList, "BatteryDelayTime", true, Model.BatteryDelayTime, v => Model.BatteryDelayTime = v, () => Model.BatteryDelayTime));
                // A row given one pair renders only two columns, because AddRow emits exactly one
                // column per fragment.
                AddRow(rows, 3,
                    LabelField("IsLowBatteryAlert"),
                    CheckboxField(Model.IsLowBatteryReminder, v => Model.IsLowBatteryReminder = v, () => Model.IsLowBatteryReminder));
            });
            AddDivider(content, 14);

            AddCard(content, 15, "蓝牙", rows =>
            {
                AddRow(rows, 0,
                    LabelField("BTSwitch"),
                    CheckboxField(Model.BlueToothEn, v => Model.BlueToothEn = v, () => Model.BlueToothEn),
                    LabelField("BTINMIC"),
                    CheckboxField(Model.BTINMIC, v => Model.BTINMIC = v, () => Model.BTINMIC));
                AddRow(rows, 3,
                    LabelField("BTINSPK"),
                    CheckboxField(Model.BTINSPK, v => Model.BTINSPK = v, () => Model.BTINSPK),
                    LabelField("BTSPPPassthrough"),
                    CheckboxField(Model.BTSPPPassthrough, v => Model.BTSPPPassthrough = v, () => Model.BTSPPPassthrough));
                AddRow(rows, 6,
                    LabelField("BTBLEPassthrough"),
                    CheckboxField(Model.BTBLEPassthrough, v => Model.BTBLEPassthrough = v, () => Model.BTBLEPassthrough));
            });
            AddDivider(content, 19);

            AddCard(content, 20, "SecurityAndSafety", rows =>
            {
                // Both lone-worker selects share LoneWorkTimeList, so they offer the same options
                // even though their labels differ.
                AddRow(rows, 0,
                    LabelField("单独工作提醒计时[秒]"),
                    SelectField(LoneWorkTimeList, "单独工作提醒计时[秒]", false, Model.LoneWorkerReminderTime, v => Model.LoneWorkerReminderTime = v, () => Model.LoneWorkerReminderTime),
                    LabelField("单独工作响应计时[分]"),
                    SelectField(LoneWorkTimeList, "单独工作响应计时[分]", false, Model.LoneWorkerResponseTime, v => Model.LoneWorkerResponseTime = v, () => Model.LoneWorkerResponseTime));
                AddRow(rows, 3,
                    LabelField("RadioKill"),
                    CheckboxField(Model.StunTX, v => Model.StunTX = v, () => Model.StunTX),
                    LabelField("ReviveDecode"),
                    CheckboxField(Model.StunWakeUp, v => Model.StunWakeUp = v, () => Model.StunWakeUp));
            });
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders a card with the translated title in its header and the rows fragment in its body. It
    /// uses sequence to sequence+3 in the caller's builder. The nested fragment numbers from 0
    /// because it has its own builder.
    /// </summary>
    private void AddCard(RenderTreeBuilder builder, int sequence, string title, RenderFragment rows)
    {
        builder.OpenComponent<MxCard>(sequence);
        builder.AddComponentParameter(sequence + 1, "Style", "width:100%;padding:20px;30px");
        builder.AddComponentParameter(sequence + 2, "Elevation", (StringNumber)0);
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(0);
            card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T(title))));
            card.CloseComponent();
            card.OpenComponent<MxCardText>(2);
            card.AddAttribute(3, "ChildContent", rows);
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses a single sequence number in the caller's builder.
    /// </summary>
    private static void AddDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<MxDivider>(sequence);
        builder.CloseComponent();
    }

    /// <summary>
    /// Each column takes four sequence numbers (i*4 to i*4+3) in the row's own builder: column 0
    /// uses 0 to 3 and column 1 uses 4 to 7. Md 3 and Sm 6 make each column a quarter of the
    /// 12-column grid on medium screens and half of it on small ones.
    /// </summary>
    private static void AddRow(RenderTreeBuilder builder, int sequence, params RenderFragment[] columns)
    {
        builder.OpenComponent<MxRow>(sequence);
        builder.AddComponentParameter(sequence + 1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(row =>
        {
            for (int i = 0; i < columns.Length; i++)
            {
                row.OpenComponent<MxCol>(i * 4);
                row.AddComponentParameter(i * 4 + 1, "Md", (StringNumber)3);
                row.AddComponentParameter(i * 4 + 2, "Sm", (StringNumber)6);
                row.AddAttribute(i * 4 + 3, "ChildContent", columns[i]);
                row.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Returns a fragment instead of rendering directly, so AddRow can place it inside a column.
    /// The key is translated when the fragment renders, and the label is right-aligned.
    /// </summary>
    private RenderFragment LabelField(string key) => builder =>
    {
        builder.OpenComponent<MxSubheader>(0);
        builder.AddComponentParameter(1, "Style", "justify-content: flex-end;");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, T(key))));
        builder.CloseComponent();
    };

    /// <summary>
    /// onInput is wrapped as a string callback, so the typed text is not passed to it, and the
    /// handlers read the bound model property instead. ValueChanged writes through the setter
    /// lambda. The value parameter is captured when the fragment is created, so a reformatted
    /// string shows up on the next render.
    /// </summary>
    private RenderFragment InputField(Action onInput, Action onBlur, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression) => builder =>
    {
        builder.OpenComponent<MxInput<string>>(0);
        builder.AddComponentParameter(1, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
        builder.AddComponentParameter(2, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
        builder.AddComponentParameter(3, "Label", "");
        builder.AddComponentParameter(4, "Dense", true);
        builder.AddComponentParameter(5, "SingleLine", true);
        builder.AddComponentParameter(6, "Outlined", true);
        builder.AddComponentParameter(7, "Style", "max-width:250px;min-width:150px;");
        builder.AddComponentParameter(8, "Value", value);
        builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(10, "ValueExpression", valueExpression);
        builder.CloseComponent();
    };

    /// <summary>
    /// Option text comes from Name and is translated only when translateItems is true. The selected
    /// value is the option's Id, typed int? to match the nullable model properties it is written
    /// back to.
    /// </summary>
    private RenderFragment SelectField(List<ComBoboxType> items, string label, bool translateItems, int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression) => builder =>
    {
        builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
        builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
        builder.AddComponentParameter(2, "Label", T(label));
        builder.AddComponentParameter(3, "ItemText", new Func<ComBoboxType, string>(r => translateItems ? T(r.Name) : r.Name));
        builder.AddComponentParameter(4, "Outlined", true);
        builder.AddComponentParameter(5, "Style", "max-width:250px;min-width:150px;");
        builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
        builder.AddComponentParameter(7, "Value", value);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(9, "ValueExpression", valueExpression);
        builder.CloseComponent();
    };

    /// <summary>
    /// Binds a bool property through the same value, setter and expression trio as the other field
    /// helpers, with a fixed 24px width.
    /// </summary>
    private RenderFragment CheckboxField(bool value, Action<bool> valueChanged, Expression<Func<bool>> valueExpression) => builder =>
    {
        builder.OpenComponent<MxCheckbox<bool>>(0);
        builder.AddComponentParameter(1, "Style", "min-width:24px;width:24px");
        builder.AddComponentParameter(2, "Value", value);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(4, "ValueExpression", valueExpression);
        builder.CloseComponent();
    };

}
