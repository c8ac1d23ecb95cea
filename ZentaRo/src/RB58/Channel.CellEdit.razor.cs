/*
 * Applies one edited cell of the channel spreadsheet to the matching channel record, then saves
 * and redraws. The handler records the edited position, loads the channel list from the shared
 * RB58 table (or starts an empty one) when none is held yet, and picks the record field to update
 * from the column number. Some edits are refused by writing the old value back into the sheet.
 * After any change it refreshes the channel count, calls SaveConfig and asks the component to
 * re-render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlazorComponent;
using BlazorComponent.I18n;
using BlazorDatasheet.Core.Edit;
using BlazorDatasheet.DataStructures.Geometry;
using BlazorDatasheet.Formula.Core;
using CpsHelper;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using Mxl.Web.Global;
using Microsoft.JSInterop;

namespace ZentaRo.Pages.RB58;

public partial class Channel : ProComponentBase
{
    private async void Sheet_OnCellValueChanged(CellValue value, int row, int col)
    {
        // The position is stored before the null check, so clearing a cell still moves currentRow
        // and currentCol.
        currentRow = row;
        currentCol = col;
        if (value == null || value.Data == null) return;
        // The model is loaded here, on the first edit, from the "RB58_ChannelData" entry of the
        // shared table; a new empty list is used when that entry is not an RB58_ChannelList.
        if (List_Model == null || List_Model.ChannelSheetList.Count() <= 0)
        {
            var temp_list = CpsHelper.Spec.RB58Cps.RB58_Table["RB58_ChannelData"] as RB58_ChannelList;
            if (temp_list is not null)
            {
                List_Model = temp_list;
            }
            else
            {
                List_Model = new RB58_ChannelList
                {
                    ChannelSheetList = new List<RB58_Channel>()
                };
            }
        }
        switch (col)
        {
            case 0:
                var ChannelStatus = Convert.ToBoolean(value.Data);
                // Turning a channel on also stamps its row number into ChannelSheetIndex.
                if (ChannelStatus)
                {
                    List_Model.ChannelSheetList[row].ChannelStatus = ChannelStatus;
                    List_Model.ChannelSheetList[row].ChannelSheetIndex = row;
                }
                else
                {
                    // The count is taken before this row changes, so it still includes the row
                    // being turned off. With two channels on, the count is 2 and the uncheck is
                    // allowed; with one left, the count is 1 and the uncheck is refused.
                    if (List_Model is not null
                        && List_Model.ChannelSheetList is not null
                        && List_Model.ChannelSheetList.Count(l => l.ChannelStatus) > 1)
                    {
                        List_Model.ChannelSheetList[row].ChannelStatus = ChannelStatus;
                    }
                    else
                    {
                        List_Model.ChannelSheetList[row].ChannelStatus = true;
                        // The checkbox is reset in the sheet so the grid matches the model before
                        // the error message is shown.
                        Sheet.Cells[row, 0].Value = true;
                        await ShowMsgInfo(T("KeepLastOneChannel"), AlertTypes.Error);
                    }
                }
                break;
            case 1:
                var chanelname = value.Data.ToString();
                // Names of up to 12 characters are accepted. A 13-character name is replaced in
                // the cell by the stored name.
                if (chanelname.Length <= 12)
                {
                    List_Model.ChannelSheetList[row].ChannelSheetName = chanelname;
                }
                else
                {
                    Sheet.Cells[row, 1].Value = List_Model.ChannelSheetList[row].ChannelSheetName;
                }
                break;
            case 2:
                // The bandwidth is stored as the text's position in BandWidthArray. FindIndex
                // gives -1 when the text matches no entry.
                List_Model.ChannelSheetList[row].BandWidth = RB58_Array.BandWidthArray.FindIndex(bw => bw == value.Data.ToString());
                break;
            case 3:
                // Any entry after the first in LaunchPowerArray stores power code 2. The first
                // entry, or text with no match (-1), stores 0.
                if (RB58_Array.LaunchPowerArray.FindIndex(lp => lp == value.Data.ToString()) > 0)
                {
                    List_Model.ChannelSheetList[row].ChannelPower = 2;
                }
                else
                {
                    List_Model.ChannelSheetList[row].ChannelPower = 0;
                }
                break;
            case 4:
                List_Model.ChannelSheetList[row].TailElimination = RB58_Array.TailEliminationArray.ToList().FindIndex(te => te == value.Data.ToString());
                break;
            case 5:
                // The frequency is kept unchanged when the text does not parse as a double, and
                // the cell keeps the typed text.
                if (!string.IsNullOrEmpty(value.Data.ToString()) && double.TryParse(value.Data.ToString(), out double r_fre))
                {
                    List_Model.ChannelSheetList[row].ReciverFre = r_fre;
                }
                break;
            case 6:
                if (!string.IsNullOrEmpty(value.Data.ToString()) && double.TryParse(value.Data.ToString(), out double l_fre))
                {
                    List_Model.ChannelSheetList[row].LaunchFre = l_fre;
                }
                break;
            case 7:
                // The cell text is matched against the Id of each StandardIndexArray entry. On a
                // match, that entry's Id and Value are stored; otherwise 0 and "0" are stored.
                if (StandardIndexArray != null && StandardIndexArray.Any(s => s.Id.ToString() == value.Data.ToString()))
                {
                    CTCSS_DCSComBoboxType reciverIndex = StandardIndexArray.Find(s => s.Id.ToString() == value.Data.ToString());
                    List_Model.ChannelSheetList[row].ReciverValueIndex = reciverIndex.Id ?? 0;
                    List_Model.ChannelSheetList[row].ReciverValue = reciverIndex.Value ?? "0";
                }
                else
                {
                    List_Model.ChannelSheetList[row].ReciverValueIndex = 0;
                    List_Model.ChannelSheetList[row].ReciverValue = "0";
                }
                // The type code depends on the stored index: 261 gives code 1, while 260 or below
                // gives 0.
                if (List_Model.ChannelSheetList[row].ReciverValueIndex > 260)
                {
                    List_Model.ChannelSheetList[row].ReciverTypeCode = 1;
                }
                else
                {
                    List_Model.ChannelSheetList[row].ReciverTypeCode = 0;
                }
                break;
            case 8:
                if (StandardIndexArray != null && StandardIndexArray.Any(s => s.Id.ToString() == value.Data.ToString()))
                {
                    CTCSS_DCSComBoboxType launchIndex = StandardIndexArray.Find(s => s.Id.ToString() == value.Data.ToString());
                    List_Model.ChannelSheetList[row].LaunchValueIndex = launchIndex.Id ?? 0;
                    List_Model.ChannelSheetList[row].LaunchValue = launchIndex.Value ?? "0";
                }
                else
                {
                    List_Model.ChannelSheetList[row].LaunchValueIndex = 0;
                    List_Model.ChannelSheetList[row].LaunchValue = "0";
                }
                // This uses the same threshold as the receive side, applied to the transmit index.
                if (List_Model.ChannelSheetList[row].LaunchValueIndex > 260)
                {
                    List_Model.ChannelSheetList[row].LaunchTypeCode = 1;
                }
                else
                {
                    List_Model.ChannelSheetList[row].LaunchTypeCode = 0;
                }
                break;
            case 9:
                List_Model.ChannelSheetList[row].LaunchTime = RB58_Array.LaunchTimeArray.ToList().FindIndex(tot => tot == value.Data.ToString());
                break;
            case 10:
                List_Model.ChannelSheetList[row].LaunchPermissions = RB58_Array.LaunchPermissionArray.ToList().FindIndex(tot => tot == value.Data.ToString());
                break;
            case 11:
                List_Model.ChannelSheetList[row].IsOffline_ReversalEnable = RB58_Array.Offline_ReversalArray.ToList().FindIndex(tot => tot == value.Data.ToString());
                break;
            case 12:
                List_Model.ChannelSheetList[row].IsCompandingEnable = Convert.ToBoolean(value.Data);
                break;
            case 13:
                List_Model.ChannelSheetList[row].IsScrambleEnable = Convert.ToBoolean(value.Data);
                break;
            case 14:
                // Scramble compares the cell value, cast to int, with the array entries, unlike
                // the text comparisons in the other columns.
                List_Model.ChannelSheetList[row].Scramble = RB58_Array.ScrambleArray.ToList().FindIndex(tot => tot == ((int)value.Data));
                break;
            default:
                break;
        }
        // The count is recomputed from the list after every edit, including edits that were
        // refused.
        List_Model.ChannelSheetCount = List_Model.ChannelSheetList.Count;
        SaveConfig();
        // StateHasChanged is routed through InvokeAsync so it runs on the renderer's context after
        // the await.
        await InvokeAsync(StateHasChanged);
    }
}
