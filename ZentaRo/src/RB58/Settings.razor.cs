/*
 * Backs a settings page for an RB58 device. On initialization it builds input validation rules,
 * loads any stored RB58_Settings from the shared Table (or starts a new one), and fills the option
 * lists that the page's dropdowns bind to. Zone choices come from the enabled zones in the stored
 * zone data plus an all-zones entry, and each zone carries the channels that can be picked within
 * it. OnLoadSpecifyZoneList then checks the saved band A and B zone and channel choices against
 * those lists, and the zone change handlers swap in the chosen zone's channel list. Blur handlers
 * turn the DPL and CTC text fields back into numeric model values, and SaveConfig writes the model
 * back into Table under SettingsKey.
 */
using System.Text.RegularExpressions;
using BlazorComponent;
using BlazorComponent.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using BlazorDatasheet.Core.Commands;
using BlazorDatasheet.Core.Events;
using BlazorDatasheet.DataStructures.Geometry;
using BlazorDatasheet.Formula.Core;
using Avalonia.Layout;
using Avalonia.Controls;
using Mxl.Web;

namespace ZentaRo.Pages.RB58;

public partial class Settings : ProComponentBase
{
    [Inject]
    private UtilService UtilSer { get; set; } = null!;

    [Inject]
    private AvaloniaFileService FileService { get; set; } = null!;

    [Inject]
    private IPopupService PopupService { get; set; } = null!;

    [Inject]
    private IDispatchService<VMMsgData> DispatchService { get; set; } = null!;

    [Inject]
    private NavigationManager NavMan { get; set; } = null!;

    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; } = null!;

    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; } = null!;

    private bool show1 { get; set; } = false;
    private bool show2 { get; set; } = false;

    /// <summary>
    /// The settings being edited. It is either the instance found in Table or a new RB58_Settings,
    /// and SaveConfig stores this same object back.
    /// </summary>
    public RB58_Settings Model { get; set; } = null!;
    /// <summary>
    /// Text validation rules, each returning true on success or a localized message otherwise. Null
    /// fails both, and a value passes only if it holds nothing but digits or whitespace and has at
    /// most 8 characters.
    /// </summary>
    private IEnumerable<Func<string, StringBoolean>> Rules { get; set; } = null!;
    /// <summary>
    /// Rules for a byte-sized number. Null fails the first rule and, because comparisons with null
    /// are false, the range rules too. Values 0 through 255 pass.
    /// </summary>
    private IEnumerable<Func<int?, StringBoolean>> ByteRules { get; set; } = null!;

    protected override Task OnInitializedAsync()
    {

        Rules = new List<Func<string, StringBoolean>>() {
            value => value != null && Regex.IsMatch(value, "^(?:[0-9\\s]*)$")?true:T("InputIsNumber"),
            value => value != null && value.Length<= 8 ? true : T("Pwd_IsLessThan8"),
        };
        ByteRules = new List<Func<int?, StringBoolean>>() {
            value => value !=null ? true : T("Required"),
            value => (value >=0) ? true : T("InputIsMoreThan")+"-1",
            value => (value <=255) ? true : T("InputIsLessThan")+"256",
        };

        // The "as" cast yields null when no entry exists or the entry is another type, and either
        // case falls through to a fresh model.
        RB58_Settings? storedSettings = Table[SettingsKey] as RB58_Settings;
        if (storedSettings != null)
        {
            Model = storedSettings;
            // DPL values are shown as three-digit zero-padded text, e.g. 23 becomes "023", which
            // DPLOnBlur later parses back.
            Model.DPL1Str = Model.DPL1!.ToString().PadLeft(3, '0');
            Model.DPL2Str = Model.DPL2!.ToString().PadLeft(3, '0');
            Model.DPL3Str = Model.DPL3!.ToString().PadLeft(3, '0');
            Model.DPL4Str = Model.DPL4!.ToString().PadLeft(3, '0');
            Model.DPL5Str = Model.DPL5!.ToString().PadLeft(3, '0');
            Model.DPL6Str = Model.DPL6!.ToString().PadLeft(3, '0');
            


            // CTC text uses one decimal place and falls back to 67.0 when the stored value is
            // null. That is the lower bound GetCTCNum enforces.
            Model.CTC1Str = Model.CTC1!=null? Model.CTC1.Value.ToString("N1") : 67m.ToString("N1");
            Model.CTC2Str = Model.CTC2!=null? Model.CTC2.Value.ToString("N1") : 67m.ToString("N1");
            Model.CTC3Str = Model.CTC3!=null? Model.CTC3.Value.ToString("N1") : 67m.ToString("N1");
            Model.CTC4Str = Model.CTC4!=null? Model.CTC4.Value.ToString("N1") : 67m.ToString("N1");
            Model.CTC5Str = Model.CTC5!=null? Model.CTC5.Value.ToString("N1") : 67m.ToString("N1");
            Model.CTC6Str = Model.CTC6!=null? Model.CTC6.Value.ToString("N1") : 67m.ToString("N1");

        }
        else
        {
            Model = new RB58_Settings();
        }

        // Each list is cleared before filling so that running this again does not append duplicate
        // entries.
        MenuExitDelayTimeList.Clear();
        MenuExitDelayTimeList.Add(new ComBoboxType()
        {
            Name = T("OFF"),
            Id=0
        });
        // Entries after OFF run from 5 to 255 in steps of 5, with Id equal to the shown value.
        for (int i = 1; i <= 51; i++)
        {
            MenuExitDelayTimeList.Add(new ComBoboxType()
            {
                Name = (i*5).ToString(),
                Id=i*5
            });
        }

        SquelchLevelList.Clear();
        // Squelch levels 0 to 9 use the level as both label and Id.
        for (int i = 0; i <= 9; i++)
        {
            SquelchLevelList.Add(new ComBoboxType()
            {
                Name = i.ToString(),
                Id=i
            });
        }
        BacklightBrightnessList.Clear();
        for (int i = 1; i <= 15; i++)
        {
            BacklightBrightnessList.Add(new ComBoboxType()
            {
                Name = i.ToString(),
                Id=i
            });
        }
        // Here the Id is the step number 1 to 4 while the label is i*500, e.g. Id 2 is shown as
        // "1000".
        DelayTime_VoxList.Clear();
        for (int i = 1; i <= 4; i++)
        {
            DelayTime_VoxList.Add(new ComBoboxType()
            {
                Name = (i*500).ToString(),
                Id=i
            });
        }
        Threshold_VoxList.Clear();
        for (int i = 1; i <= 9; i++)
        {
            Threshold_VoxList.Add(new ComBoboxType()
            {
                Name = i.ToString(),
                Id=i
            });
        }

        // "Close" has Id 0 and is followed by 1 to 255, each labelled with its own value.
        RelayTailDelayTimeList.Clear();
        RelayTailDelayTimeList.Add(new ComBoboxType()
        {
            Name = "Close",
            Id = 0
        });
        for (int i = 1; i <= 255; i++)
        {
            RelayTailDelayTimeList.Add(new ComBoboxType()
            {
                Name = i.ToString(),
                Id = i
            });
        }

        // Ids are zero-based while labels start at 1, so Id 0 is shown as "1".
        MICList.Clear();
        for (int i = 0; i <= 4; i++)
        {
            MICList.Add(new ComBoboxType()
            {
                Name = (i + 1).ToString(),
                Id = i
            });
        }

        SpecifyChannelAList.Clear();
        SpecifyChannelBList.Clear();
        // Both band channel lists start with every usable channel, keyed by ChannelSheetIndex.
        List<RB58_Channel> channels = UsableChannels;
        foreach (RB58_Channel channel in channels)
        {
            SpecifyChannelAList.Add(new ComBoboxType()
            {
                Name = channel.ChannelSheetName,
                Id = channel.ChannelSheetIndex
            });
            SpecifyChannelBList.Add(new ComBoboxType()
            {
                Name = channel.ChannelSheetName ,
                Id = channel.ChannelSheetIndex
            });
        }

        SpecifyZoneList.Clear();
        // The all-zones entry uses Id 4095 and shares the band A list object built above as its
        // channel list.
        SpecifyZoneList.Add(new SpecifyZoneType()
        {
            Name = "SpecifyZone_AllZone",
            Id = 4095,
            SpecifyChannelList = SpecifyChannelAList
        });

        // Only zones whose ZoneSheeStatus is set are offered. Each zone's Id is its position in
        // ZoneSheetList, so disabled zones leave gaps, e.g. enabled zones at positions 0 and 2 get
        // Ids 0 and 2.
        RB58_ZoneList? zoneList = Table["RB58_ZoneData"] as RB58_ZoneList;
        if(zoneList!=null)
        {
            for (int i = 0; i < zoneList.ZoneSheetList.Count; i++)
            {
                RB58_Zone model = zoneList.ZoneSheetList[i];
                if (zoneList.ZoneSheetList.Count >= i && model.ZoneSheeStatus)
                {
                    SpecifyZoneType zoneType = new SpecifyZoneType()
                    {
                        Name = model.ZoneSheetName,
                        Id = i,
                        SpecifyChannelList = new List<ComBoboxType>()
                    };

                    // Picks the usable channels whose ChannelSheetIndex appears in the zone's
                    // ZoneChannelList, keeping the order of the usable channel list. Channels
                    // listed in the zone but not usable are left out.
                    List<RB58_Channel>? channelSetList = channels.FindAll(x => model.ZoneChannelList.Any(k => k.Equals(x.ChannelSheetIndex)))?.TryDeepClone();
                    if (channelSetList == null)
                        channelSetList = new List<RB58_Channel>();

                    if (channelSetList.Any())
                    {
                        for (int j = 0; j < channelSetList.Count(); j++)
                        {
                            zoneType.SpecifyChannelList.Add(new ComBoboxType()
                            {
                                Name = channelSetList[j].ChannelSheetName,
                                Id = channelSetList[j].ChannelSheetIndex
                            });
                        }
                    }

                    SpecifyZoneList.Add(zoneType);

                }
            }
        }

        // Runs after SpecifyZoneList is complete so that stored zone and channel choices are
        // checked against the final lists.
        OnLoadSpecifyZoneList();


        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Returns true after replacing the Table entry and showing a success snackbar. Any exception
    /// is logged, shown as a failure snackbar, and yields false.
    /// </summary>
    private bool SaveConfig()
    {
        try
        {

            // Removing first lets the following Add store Model even when a settings entry already
            // exists under the key.
            Table.Remove(SettingsKey);
            Table.Add(SettingsKey, Model);

            ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
            return true;
        }
        catch (Exception ex)
        {
            LogsUtil.Info(ex.ToString());
            ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            return false;
        }
    }

    /// <summary>
    /// Queues a snackbar with the given text and alert type through the popup service.
    /// </summary>
    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        return PopupService.EnqueueSnackbarAsync(content, type);
    }

    /// <summary>
    /// Each band's zone is kept if it matches a list entry; otherwise it becomes the first entry,
    /// which after initialization is the all-zones item with Id 4095. The channel lists are then
    /// rebuilt for those zones before channels are checked, because channel validity depends on the
    /// zone. A saved channel not in its zone's list becomes that list's first channel, while an
    /// empty list leaves the saved value untouched.
    /// </summary>
    public void OnLoadSpecifyZoneList()
    {
        Model.BandA_SpecifyZone = SpecifyZoneList == null || Model.BandA_SpecifyZone.HasValue && SpecifyZoneList.Any(l => l.Id.Equals(Model.BandA_SpecifyZone)) ? Model.BandA_SpecifyZone : SpecifyZoneList.First().Id;
        Model.BandB_SpecifyZone = SpecifyZoneList == null || Model.BandB_SpecifyZone.HasValue && SpecifyZoneList.Any(l => l.Id.Equals(Model.BandB_SpecifyZone)) ? Model.BandB_SpecifyZone : SpecifyZoneList.First().Id;
        SpecifyZoneAOnChange();
        SpecifyZoneBOnChange();

        Model.BandA_SpecifyChannel = SpecifyChannelAList == null || SpecifyChannelAList.Count <= 0 || Model.BandA_SpecifyChannel.HasValue && SpecifyChannelAList.Any(l => l.Id.Equals(Model.BandA_SpecifyChannel)) ? Model.BandA_SpecifyChannel : SpecifyChannelAList.First().Id;
        Model.BandB_SpecifyChannel = SpecifyChannelBList == null || SpecifyChannelBList.Count <= 0 || Model.BandB_SpecifyChannel.HasValue && SpecifyChannelBList.Any(l => l.Id.Equals(Model.BandB_SpecifyChannel)) ? Model.BandB_SpecifyChannel : SpecifyChannelBList.First().Id;
    }

    public void SpecifyZoneAOnChange()
    {
        // Replaces the band A channel list with the selected zone's list, or with an empty list
        // when no zone matches. The model's channel choice is not changed here.
        SpecifyChannelAList = GetList(Model.BandA_SpecifyZone);
    }

    public void SpecifyZoneBOnChange()
    {
        SpecifyChannelBList = GetList(Model.BandB_SpecifyZone);
    }

    /// <summary>
    /// Returns the zone's own channel list object, not a copy, so changes made through the result
    /// also affect the zone entry.
    /// </summary>
    private List<ComBoboxType> GetList(int? value)
    {
        return SpecifyZoneList.Find(x => x.Id.HasValue && x.Id.Equals(value))?.SpecifyChannelList ?? new List<ComBoboxType>();
    }

    /// <summary>
    /// Normalizes the DPL text field numbered 1 to 6 when it loses focus. Any other number does
    /// nothing.
    /// </summary>
    private async void DPLOnBlur(int num)
    {
        switch (num)
        {
            case 1:
                int Dnum = GetDPLNum(Model.DPL1Str!);
                // GetDPLNum returns 0 only for text that is not an integer. In that case the
                // previous DPL value is kept and the text below is reset to it, e.g. "abc" reverts
                // to the old padded value.
                if (Dnum != 0)
                {
                    Model.DPL1 = Dnum;
                }
                Model.DPL1Str = Model.DPL1!.ToString().PadLeft(3, '0');
                break;
            case 2:
                Dnum = GetDPLNum(Model.DPL2Str!);
                if (Dnum != 0)
                {
                    Model.DPL2 = Dnum;
                }
                Model.DPL2Str = Model.DPL2!.ToString().PadLeft(3, '0');
                break;
            case 3:
                Dnum = GetDPLNum(Model.DPL3Str!);
                if (Dnum != 0)
                {
                    Model.DPL3 = Dnum;
                }
                Model.DPL3Str = Model.DPL3!.ToString().PadLeft(3, '0');
                break;
            case 4:
                Dnum = GetDPLNum(Model.DPL4Str!);
                if (Dnum != 0)
                {
                    Model.DPL4 = Dnum;
                }
                Model.DPL4Str = Model.DPL4!.ToString().PadLeft(3, '0');
                break;
            case 5:
                Dnum = GetDPLNum(Model.DPL5Str!);
                if (Dnum != 0)
                {
                    Model.DPL5 = Dnum;
                }
                Model.DPL5Str = Model.DPL5!.ToString().PadLeft(3, '0');
                break;
            case 6:
                Dnum = GetDPLNum(Model.DPL6Str!);
                if (Dnum != 0)
                {
                    Model.DPL6 = Dnum;
                }
                Model.DPL6Str = Model.DPL6!.ToString().PadLeft(3, '0');
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Clamps the CTC text field numbered 1 to 6 and stores the parsed result, e.g. "300" becomes
    /// "255.0" and CTC becomes 255.
    /// </summary>
    private async void CTCOnBlur(int num)
    {
        switch (num)
        {
            case 1:
                Model.CTC1Str=GetCTCNum(Model.CTC1Str!);
                Model.CTC1 = decimal.Parse(Model.CTC1Str);
                break;
            case 2:
                Model.CTC2Str=GetCTCNum(Model.CTC2Str!);
                Model.CTC2 = decimal.Parse(Model.CTC2Str);
                break;
            case 3:
                Model.CTC3Str=GetCTCNum(Model.CTC3Str!);
                Model.CTC3 = decimal.Parse(Model.CTC3Str);
                break;
            case 4:
                Model.CTC4Str=GetCTCNum(Model.CTC4Str!);
                Model.CTC4 = decimal.Parse(Model.CTC4Str);
                break;
            case 5:
                Model.CTC5Str=GetCTCNum(Model.CTC5Str!);
                Model.CTC5 = decimal.Parse(Model.CTC5Str);
                break;
            case 6:
                Model.CTC6Str=GetCTCNum(Model.CTC6Str!);
                Model.CTC6 = decimal.Parse(Model.CTC6Str);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Clamps to 1..777, then, while the text contains an 8 or 9, adds 1 and checks again, so the
    /// result has digits 0 to 7 only. Trace: "078" parses to 78, which has an 8 and becomes 79;
    /// that has a 9 and becomes 80; that has an 8 and becomes 81, which is returned. Out-of-range
    /// values return the bound without the digit check, e.g. "0" gives 1 and "900" gives 777.
    /// </summary>
    private int GetDPLNum(string str)
    {
        // 3位数字，数值001-777
        // 数字不能为8，9。进位加1
        if (int.TryParse(str, out int num))
        {
            if (num < 1)
                return 1;
            if (num > 777)
                return 777;

            string strNum = "8|9";
            while (Regex.IsMatch(str, strNum))
            {
                num++;
                str = num.ToString();
            }
            return num;
        }
        return 0;
    }

    /// <summary>
    /// Values below 67 and unparseable text give "67.0", values above 255 give "255.0", and others
    /// are formatted to one decimal, e.g. "100.26" gives "100.3".
    /// </summary>
    private string GetCTCNum(string str)
    {
        if (decimal.TryParse(str, out decimal num))
        {
            if (num < 67)
                return 67m.ToString("N1");
            if (num > 255)
                return 255m.ToString("N1");

            return num.ToString("N1");
        }
        return 67m.ToString("N1");
    }

    /// <summary>
    /// Cuts the read-frequency password to its first 8 characters, matching the length limit in
    /// Rules. Null or shorter values are left as they are.
    /// </summary>
    private void PwdVer()
    {
        if (Model.Password_ReadFrequency != null && Model.Password_ReadFrequency.Length > 8)
        {
            Model.Password_ReadFrequency = Model.Password_ReadFrequency.Substring(0, 8);
        }
    }
}
