/*
 * Builds the channel page's drop-down data and exports imported channel rows to CSV. InitData
 * first translates the fixed option lists through T. It then appends entries read from
 * H1Cps.H1_Table (scan lists, digital systems, receive groups, encryption keys) along with
 * generated timeout and colour-code ranges. After that it calls the tone, contact, radio-ID and
 * DTMF loaders, measures the table through JavaScript and resets each row. ExportFile writes
 * ImportChannelList through ChannelMap, and Search narrows TXContactNameList into TXContactNames.
 */
using BlazorComponent;
using CpsHelper.Spec;
using CsvHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Mxl.Web.Global;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Spec.H1.CSVMap.Channel;
using ZentaRo.Model.Spec.H1.List;
using System.Globalization;
using VM = ZentaRo.Model.VM;

namespace ZentaRo.Pages.H1.Channel;

public partial class Chanel : ProComponentBase
{
    #region 初始化

    #region 加载

    private async void InitData()
    {
        // Any exception skips every later step here, but the re-render at the end still runs.
        try
        {
            // Translating before ChTypeList is built means its child lists already hold translated
            // names; entries 0 and 3 share the BusyLockAna instance and entries 1 and 2 share
            // BusyLockDig.
            BusyLockAna.ForEach(l => l.Name = T(l.Name));
            BusyLockDig.ForEach(l => l.Name = T(l.Name));
            ChTypeList = new List<VM.LinkageComBoboxType>()
            {
                new()
                {
                    Name = T("模拟信道"),
                    Id = 0,
                    ChildenList = BusyLockAna
                },
                new()
                {
                    Name = T("数字信道"),
                    Id = 1,
                    ChildenList = BusyLockDig
                },
                new()
                {
                    Name = T("混合模拟"),
                    Id = 2,
                    ChildenList = BusyLockDig
                },
                new()
                {
                    Name = T("混合数字"),
                    Id = 3,
                    ChildenList = BusyLockAna
                }
            };
            // These translations run before the loops below append aliases, so only the fixed
            // entries are translated and the radio's own aliases keep their stored text.
            TXContactNameTypeList.ForEach(l => l.Name = T(l.Name));
            PowerList.ForEach(l => l.Name = T(l.Name));
            RadioIDList.ForEach(l => l.Name = T(l.Name));
            OptionSignalList.ForEach(l => l.Name = T(l.Name));
            ScanList.ForEach(l => l.Name = T(l.Name));
            TxTimeoutTimeList.ForEach(l => l.Name = T(l.Name));
            PTTIDList.ForEach(l => l.Name = T(l.Name));
            TXSignalingSystemList.ForEach(l => l.Name = T(l.Name));
            RxSqlModeList.ForEach(l => l.Name = T(l.Name));
            MoniSqlModeList.ForEach(l => l.Name = T(l.Name));
            ChChangeSqlModeList.ForEach(l => l.Name = T(l.Name));
            SqlLevelList.ForEach(l => l.Name = T(l.Name));
            AnaAlarmSysList.ForEach(l => l.Name = T(l.Name));
            RstModeList.ForEach(l => l.Name = T(l.Name));
            EmergencySystemList.ForEach(l => l.Name = T(l.Name));
            SlotOperationList.ForEach(l => l.Name = T(l.Name));
            DMR_ModeList.ForEach(l => l.Name = T(l.Name));
            RxGroupList.ForEach(l => l.Name = T(l.Name));
            EncryptTypeList.ForEach(l => l.Name = T(l.Name));
            EncryptKeyList.ForEach(l => l.Name = T(l.Name));
            H1_RedioInfo redioInfo = null;
            // The table entry is read with an as cast, so a missing key or a value of another type
            // leaves redioInfo null and keeps RXList and TXList unchanged.
            if (H1Cps.H1_Table.ContainsKey("H1_RedioInfo"))
                redioInfo = H1Cps.H1_Table["H1_RedioInfo"] as H1_RedioInfo;
            if (redioInfo != null)
            {
                // A range with both IsRX and IsTX set lands in both lists.
                RXList = redioInfo.FreqRangList
                    .FindAll(l => l.IsRX == true);
                TXList = redioInfo.FreqRangList
                    .FindAll(l => l.IsTX == true);
            }

            /*
            * 以下下拉框数据和多语言没有关系
            */
            List<H1_Scan>? scanList = null;
            if (H1Cps.H1_Table.ContainsKey("H1_ScanList"))
            {
                scanList = H1Cps.H1_Table["H1_ScanList"] as
                                              List<H1_Scan>;
            }

            // Scan lists are appended in table order with Id equal to position plus one, so the
            // third scan list gets Id 3.
            if (scanList != null && scanList.Any())
            {
                for (int i = 0; i < scanList.Count; i++)
                {
                    ScanList.Add(new()
                    {
                        Name = scanList[i].ScanListAlias,
                        Id = i + 1
                    });
                }
            }

            // Adds 33 entries whose text is Id times 15, from 15 to 495; Id 4 shows "60".
            for (int i = 1; i <= 33; i++)
            {
                TxTimeoutTimeList.Add(new()
                {
                    Name = $"{i * 15}",
                    Id = i
                });
            }

            List<H1_DigitalSystem>? alarmSystemList = null;
            if (H1Cps.H1_Table.ContainsKey("H1_DigitalSystemList"))
            {
                alarmSystemList = H1Cps.H1_Table["H1_DigitalSystemList"] as
                                              List<H1_DigitalSystem>;
            }

            // Each digital system is added to both the alarm and emergency lists with the same Id,
            // so the two lists stay aligned by position.
            if (alarmSystemList != null && alarmSystemList.Any())
            {
                for (int i = 0; i < alarmSystemList.Count; i++)
                {
                    AnaAlarmSysList.Add(new()
                    {
                        Name = alarmSystemList[i].AlarmSystemAlias,
                        Id = i + 1
                    });
                    EmergencySystemList.Add(new()
                    {
                        Name = alarmSystemList[i].AlarmSystemAlias,
                        Id = i + 1
                    });
                }
            }

            // Colour codes 0 to 15 use the number itself as both text and Id.
            for (int i = 0; i <= 15; i++)
            {
                ColorCodeList.Add(new()
                {
                    Name = $"{i}",
                    Id = i
                });
            }

            List<H1_RxGroups>? rxGroups = null;
            if (H1Cps.H1_Table.ContainsKey("H1_RxGroupsList"))
            {
                rxGroups = H1Cps.H1_Table["H1_RxGroupsList"] as
                                              List<H1_RxGroups>;
            }

            if (rxGroups != null && rxGroups.Any())
            {
                for (int i = 0; i < rxGroups.Count; i++)
                {
                    RxGroupList.Add(new()
                    {
                        Name = rxGroups[i].Alias,
                        Id = i + 1
                    });
                }
            }

            List<H1_EncryptInfo>? encryptInfos = null;
            if (H1Cps.H1_Table.ContainsKey("H1_EncryptInfoList"))
            {
                encryptInfos = H1Cps.H1_Table["H1_EncryptInfoList"] as
                                               List<H1_EncryptInfo>;
            }

            if (encryptInfos != null && encryptInfos.Any())
            {
                for (int i = 0; i < encryptInfos.Count; i++)
                {
                    EncryptKeyList.Add(new()
                    {
                        Name = encryptInfos[i].EncryptAlias,
                        Id = i + 1
                    });
                }
            }


            GetDecSubToneList();

            SetToneByPageList();

            GetDMRContact();
            GetRadioId();
            GetDTMFSystemList();

            IsLoading = false;
            // The measured height is floored at 500, so 320 becomes 500 while 640 stays 640.
            var tableHeight = await JS.InvokeAsync<double>("getHeight", TableRef);
            TableHeight = (tableHeight > 500 ? tableHeight : 500);
            if (List_Model != null && List_Model.Count > 0)
            {
                List_Model.ForEach(l =>
                {
                    l.IsEdit = false;
                    // A row whose TXContactNameType is 1 gets the imported contacts; any other
                    // value, such as 0 or 2, gets the local ones.
                    l.TXContactNameList = (l.TXContactNameType == 1 ? ImportContactList : LocalContactList);
                });
            }
        }
        catch (Exception e)
        {
        }

        // InvokeAsync runs StateHasChanged on the component's dispatcher, because this async void
        // method can resume outside it.
        await InvokeAsync(this.StateHasChanged);
    }

    #endregion

    #endregion

    public async void ExportFile()
    {
        try
        {
            // The Any check guarantees that Find returns an entry, and only the first entry named
            // Error is marked for export.
            if (ChannelMap.ChannelList.Any(l => l.Name.Equals("Error")))
            {
                ChannelMap.ChannelList.Find(l => l.Name.Equals("Error")).IsExport = true;
            }

            // The suggested file name carries the local time to the second, so separate exports
            // get separate names.
            string path = await FileService.SaveCsvFile("Channel_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv");

            // A null or empty path writes nothing and leaves the dialog flag as it was.
            if (!string.IsNullOrEmpty(path))
            {
                using StreamWriter sw = new StreamWriter(path, false, GetGB2312Encoding());
                using CsvWriter csv = new CsvWriter(sw, CultureInfo.InvariantCulture, leaveOpen: false);
                // Registering ChannelMap makes the writer take its columns from that map rather
                // than from the record type's own properties.
                csv.Context.RegisterClassMap<ChannelMap>();
                csv.WriteRecords(ImportChannelList);
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                // The dialog flag is cleared only after the records are written, so a failure
                // leaves it set and shows the error message instead.
                dialog = false;
                await InvokeAsync(this.StateHasChanged);
            }
        }
        catch (Exception e)
        {
            await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
        }
    }

    private async void Search(string str)
    {
        // Null or empty text returns early and keeps the previous filtered result.
        if (string.IsNullOrEmpty(str)) return;
        // Filters the full list into TXContactNames, so a later search with other or shorter text
        // finds every matching entry again. Matching is case-sensitive.
        TXContactNames = TXContactNameList.FindAll(l => l.Name.Contains(str));
        await InvokeAsync(this.StateHasChanged);
    }
}
