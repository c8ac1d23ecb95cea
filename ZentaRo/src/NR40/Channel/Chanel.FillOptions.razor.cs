/*
 * Fills the channel page's dropdown option lists and handles two user actions.
 * SetEnumDataCompleted translates the static option names through T and builds the four-entry
 * channel-type cascade. It appends entries taken from NR40Cps.NR40_Table (frequency ranges, scan
 * lists, digital systems, RX groups and encryption keys), calls further loaders, clears row edit
 * flags and re-renders. OnTXContactFilterTextChanged narrows the contacts shown by the
 * autocomplete. OnExportImportErrors writes ImportChannelList to a user-chosen CSV file through
 * the ChannelMap class map.
 */
using BlazorComponent;
using CpsHelper;
using CpsHelper.Spec;
using CsvHelper;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.NR40.CSVMap.Channel;
using ZentaRo.Model.Spec.NR40.List;
using ZentaRo.Model.VM;
using System.Globalization;

namespace ZentaRo.Pages.NR40.Channel
{
    public partial class Chanel : Mxl.Web.Global.ProComponentBase
    {
        /// <summary>
        /// 初始化后
        /// </summary>
        private async Task SetEnumDataCompleted()
        {
            // Any exception is swallowed so the re-render at the end still runs, but IsLoading is
            // only cleared at the end of this block and stays true after a failure.
            try
            {
                // Names are overwritten in place, so running this method twice would pass
                // already-translated names through T again.
                BusyLockAna.ForEach(l => l.Name = T(l.Name));
                BusyLockDig.ForEach(l => l.Name = T(l.Name));

                // Ids 0 to 3 pick the lock options: analog (0) and mixed digital (3) share
                // BusyLockAna, while digital (1) and mixed analog (2) share BusyLockDig, as the
                // same list objects.
                ChTypeList = new List<LinkageComBoboxType>()
                {
                    new LinkageComBoboxType()
                    {
                        Name = T("模拟信道"),
                        Id = 0,
                        ChildenList = BusyLockAna
                    },
                    new LinkageComBoboxType()
                    {
                        Name = T("数字信道"),
                        Id = 1,
                        ChildenList = BusyLockDig
                    },
                    new LinkageComBoboxType()
                    {
                        Name = T("混合模拟"),
                        Id = 2,
                        ChildenList = BusyLockDig
                    },
                    new LinkageComBoboxType()
                    {
                        Name = T("混合数字"),
                        Id = 3,
                        ChildenList = BusyLockAna
                    },
                };

                PowerList.ForEach(l => l.Name = T(l.Name));
                BandWidthList.ForEach(l => l.Name = T(l.Name));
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

                //获取频率范围

                if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_RedioInfo"] is NR40_RedioInfo temp)
                {
                    // A null IsRX or IsTX counts as false, and a range flagged for both ends up in
                    // both lists.
                    RXList = temp.FreqRangList.FindAll(l => l.IsRX.GetValueOrDefault());
                    TXList = temp.FreqRangList.FindAll(l => l.IsTX.GetValueOrDefault());
                }

                //获取扫描列表
                var scanList = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_ScanList"] as List<NR40_Scan>;
                // Each Id is the table index plus one, so the first scan list gets Id 1. These
                // aliases are added after the translation pass and are not passed through T.
                if (scanList != null && scanList.Any())
                {
                    for (int i = 0; i < scanList.Count; i++)
                    {
                        ScanList.Add(new ComBoboxType() { Name = scanList[i].ScanListAlias, Id = i + 1 });
                    }
                }

                // Adds 33 timeout entries, each shown as i times 15: Id 1 is "15" and Id 33 is
                // "495". They come after translation and stay untranslated.
                for (int i = 1; i <= 33; i++)
                {
                    TxTimeoutTimeList.Add(new ComBoboxType()
                    {
                        Name = (i * 15).ToString(),
                        Id = i
                    });
                }

                //获取报警系统
                var digitalSystems = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_DigitalSystemList"] as List<NR40_DigitalSystem>;
                if (digitalSystems != null && digitalSystems.Any())
                {
                    for (int i = 0; i < digitalSystems.Count; i++)
                    {
                        // Both lists receive identical names and ids, so one digital system index
                        // serves as both the alarm and the emergency choice.
                        AnaAlarmSysList.Add(new ComBoboxType() { Name = digitalSystems[i].AlarmSystemAlias, Id = i + 1 });
                        EmergencySystemList.Add(new ComBoboxType() { Name = digitalSystems[i].AlarmSystemAlias, Id = i + 1 });
                    }
                }

                // Color codes 0 through 15, with each name equal to its id.
                for (int i = 0; i < 16; i++)
                {
                    ColorCodeList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
                }

                //RXGrop
                var rxGroup = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_RxGroupsList"] as List<NR40_RxGroups>;
                if (rxGroup != null && rxGroup.Any())
                {
                    for (int i = 0; i < rxGroup.Count; i++)
                    {
                        RxGroupList.Add(new ComBoboxType() { Name = rxGroup[i].Alias, Id = i + 1 });
                    }
                }


                //加密组
                var encryptInfo = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_EncryptInfoList"] as List<NR40_EncryptInfo>;
                if (encryptInfo != null && encryptInfo.Any())
                {
                    for (int i = 0; i < encryptInfo.Count; i++)
                    {
                        EncryptKeyList.Add(new ComBoboxType() { Name = encryptInfo[i].EncryptAlias, Id = i + 1 });
                    }
                }

                // These loaders run only after the option lists above are filled.
                GetDecSubToneList();
                SetToneByPageList();
                GetDMRContact();

                GetRadioId();
                GetDTMFSystemList();

                // The autocomplete starts with the full contact list, and the filter handler later
                // swaps in subsets.
                TXContactNames = TXContactNameList;
                IsLoading = false;

                // Every loaded row is reset to view mode.
                if (List_Model != null && List_Model.Count > 0)
                {
                    List_Model.ForEach(l =>
                    {
                        l.IsEdit = false;
                    });
                }
            }
            catch (Exception)
            {
            }

            await InvokeAsync(StateHasChanged);
        }


        /// <summary>
        /// autocomplete过滤文本变化
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public async void OnTXContactFilterTextChanged(string str)
        {
            // Null or empty text returns early, leaving TXContactNames as it was. Other text keeps
            // names containing it, with a case-sensitive ordinal match.
            if (!string.IsNullOrEmpty(str))
            {
                TXContactNames = TXContactNameList.FindAll(l => l.Name.Contains(str));

                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// 导出导入失败的信道
        /// </summary>
        /// <returns></returns>
        public async void OnExportImportErrors()
        {
            // Flags the first "Error" column in the map for export so the failure reason is
            // written alongside each channel.
            if (ChannelMap.ChannelList.Any(l => l.Name.Equals("Error")))
            {
                ChannelMap.ChannelList.Find(l => l.Name.Equals("Error")).IsExport = true;
            }


            // The name carries a year-month-day_hour-minute-second timestamp, which keeps repeated
            // exports apart.
            string fileName = "Channel_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
            var file = await FileService.SaveCsvFile(fileName);

            // An empty path from the save dialog means nothing is written and no message is shown.
            if (!string.IsNullOrEmpty(file))
            {
                try
                {
                    // Passing false overwrites any existing file, and the text is encoded as
                    // GB2312.
                    using (StreamWriter writer = new StreamWriter(file, false, GetGB2312Encoding()))
                    {
                        CsvWriter csv = new CsvWriter(writer, CultureInfo.InvariantCulture);

                        // ChannelMap decides which columns are written and in what order.
                        csv.Context.RegisterClassMap<ChannelMap>();

                        csv.WriteRecords(ImportChannelList);
                        // Buffered rows are flushed before the success alert is shown and the
                        // dialog is closed.
                        csv.Flush();

                        await ShowMsgInfo(T("CSVDownloadSuccess"), BlazorComponent.AlertTypes.Success);
                        dialog = false;
                        await InvokeAsync(StateHasChanged);
                    }
                }
                catch (Exception)
                {
                    // Any failure while writing shows the error alert and leaves the dialog open.
                    await ShowMsgInfo(T("CSVDownloadError"), BlazorComponent.AlertTypes.Error);
                }
            }

        }
    }
}
