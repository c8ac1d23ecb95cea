/*
 * Backs a Blazor page for editing the NR40 channel list, which lives in the shared
 * NR40Cps.NR40_Table dictionary. Loaders turn table entries (DMR contacts, radio IDs,
 * DTMF/two-tone/five-tone systems, signaling option bits) and the sub-tone code list into
 * ComBoboxType sources, where Id 0 is usually a "none/OFF" entry and item i gets Id i+1. Edits
 * keep each sub-tone's numeric Id, display string and type in step, and SaveConfig puts List_Model
 * back into the table. CSV export runs FormatterEnumData first: SetEnum fills each ChannelMap
 * column's EnumList by reflecting over this page's public fields, and each numeric, boolean or
 * enum value then gets a readable "Name" text before CsvHelper writes the rows in GB2312.
 */
using BlazorComponent;
using CsvHelper;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.NR40.List;
using ZentaRo.Model.Spec.NR40.Data;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using NR40Cps = CpsHelper.Spec.NR40Cps;

namespace ZentaRo.Pages.NR40.Channel
{
    public partial class Chanel : ProComponentBase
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
        /// Public static so that SetEnum's reflection over public fields can find it by the name
        /// "DecSubToneList"; it is shared by every instance of the page.
        /// </summary>
        public static List<ComBoboxType> DecSubToneList;

        public static List<ComBoboxType> EncSubToneList;

        private void GetDecSubToneList()
        {


            // Both lists are rebuilt on each call, so calling again replaces them rather than
            // appending; entry i of ChannelDecSubToneList gets Id i+1 (the first code is Id 1),
            // leaving Id 0 for OFF.
            DecSubToneList = new List<ComBoboxType> { new()
            {
                Name = T("OFF"),
                Id = 0
            } };
            EncSubToneList = new List<ComBoboxType> { new()
            {
                Name = T("OFF"),
                Id = 0
            } };
            var codeList = ComboboxData.ChannelDecSubToneList;
            for (int i = 0; i < codeList.Count; i++)
            {
                DecSubToneList.Add(new ComBoboxType()
                {
                    Name = codeList[i],
                    Id = i + 1,
                });
                // The encoding list is built from the same decode code list, so the same Id means
                // the same tone string in both lists.
                EncSubToneList.Add(new ComBoboxType()
                {
                    Name = codeList[i],
                    Id = i + 1,
                });
            }
        }

        /// <summary>
        /// 获取(DMR)联系人
        /// </summary>
        private async Task GetDMRContact()
        {
            // Resets the contact list with a placeholder at Id 0; the contact at position i gets
            // Id i+1, the same offset of one that OnCallChangeBack adds to DataSheetIndex.
            TXContactNameList = new List<ComBoboxType> { new()
            {
                Name = T("无"),
                Id = 0
            } };
            // The "as" cast gives null when the entry holds another type, and the pattern test
            // skips both null and an empty list, leaving only the placeholder.
            var codeList = NR40Cps.NR40_Table["NR40_DMRContact"] as List<NR40_DMRContact>;
            if (codeList is { Count: > 0 })
            {
                for (int i = 0; i < codeList.Count; i++)
                {
                    var item = codeList[i];
                    TXContactNameList.Add(new ComBoboxType()
                    {
                        Name = item.CallAlias,
                        Id = i + 1,
                    });
                }
            }
        }

        private void OnScroll(EventArgs e)
        {
        }





        /// <summary>
        /// 获取无线电ID列表
        /// </summary>
        private void GetRadioId()
        {
            // Ids start at 1 with no placeholder entry, and RadioIDList is not cleared here, so
            // each call appends to what the list already holds.
            var codeList = NR40Cps.NR40_Table["NR40_RadioIDList"] as List<NR40_RadioID>;
            if (codeList is { Count: > 0 })
            {
                for (int i = 1; i <= codeList.Count; i++)
                {
                    RadioIDList.Add(new ComBoboxType()
                    {
                        Name = codeList[i - 1].Alias,
                        Id = i,
                    });
                }
            }
        }

        /// <summary>
        /// 获取 信令选项数据源
        /// </summary>
        private void GetOptionSignalList()
        {
            // The "as byte?" cast gives null unless the entry is a boxed byte, and in that case no
            // option is added.
            var RadioTypeOption1 = NR40Cps.NR40_Table["RadioTypeOption1"] as byte?;
            if (RadioTypeOption1 != null)
            {
                // Each tested bit adds one option with a fixed Id, whatever the other bits are;
                // for example 0x21 adds Ids 1 and 3 only.
                if ((RadioTypeOption1 & 0x01) != 0)
                {
                    OptionSignalList.Add(new ComBoboxType()
                    {
                        Name = "双音多频",
                        Id = 1
                    });
                }

                if ((RadioTypeOption1 & 0x10) != 0)
                {
                    OptionSignalList.Add(new ComBoboxType()
                    {
                        Name = "两音",
                        Id = 2
                    });
                }

                if ((RadioTypeOption1 & 0x20) != 0)
                {
                    OptionSignalList.Add(new ComBoboxType()
                    {
                        Name = "五音",
                        Id = 3
                    });
                }

                if ((RadioTypeOption1 & 0x40) != 0)
                {
                    OptionSignalList.Add(new ComBoboxType()
                    {
                        Name = "TDC1200",
                        Id = 4
                    });
                }


            }
        }

        private bool SaveConfig()
        {
            try
            {
                // The list is removed and then added, so the key ends up holding a reference to
                // List_Model itself; later changes to List_Model show through the table until the
                // key is replaced again.
                NR40Cps.NR40_Table.Remove("NR40_ChannelList");
                NR40Cps.NR40_Table.Add("NR40_ChannelList", List_Model);
                return true;
            }
            catch (Exception e)
            {
                // An exception is logged and turned into false; the callers in this class ignore
                // the result.
                LogsUtil.Info(e.ToString());
                return false;
            }
            
        }


        private void GetPageLen()
        {
            // Ceiling division: 25 rows with a PageListLen of 10 gives 2, and the remainder of 5
            // raises it to 3 pages.
            pageLength = List_Model.Count / PageListLen;
            if (List_Model.Count % PageListLen > 0)
            {
                pageLength++;
            }
        }

        private void SetToneByPageList()
        {
            // Rebuilds the numeric sub-tone Ids and types from the stored strings, the reverse of
            // the OnChange handlers.
            foreach (var item in List_Model)
            {
                if (DecSubToneList != null && !string.IsNullOrEmpty(item.DecSubToneStr))
                {
                    // The match is an exact Equals on Name, so a string missing from the list
                    // gives Id 0, and the next line then gives type 0.
                    item.DecSubTone = DecSubToneList.Find(l => l.Name.Equals(item.DecSubToneStr))?.Id ?? 0;
                    // Type rule: 0 for OFF or not found, 1 when the name does not start with "D",
                    // 2 when it starts with "D" and ends with "N", and 3 for any other "D" name.
                    item.DecSubToneType = item.DecSubTone == 0 ? 0 :
                        !item.DecSubToneStr.StartsWith("D") ? 1 :
                        item.DecSubToneStr.StartsWith("D") && item.DecSubToneStr.EndsWith("N") ? 2 : 3;
                }
                else
                {
                    item.DecSubTone = 0;
                    item.DecSubToneType = 0;
                }

                if (EncSubToneList != null && !string.IsNullOrEmpty(item.EncSubToneStr))
                {
                    item.EncSubTone = EncSubToneList.Find(l => l.Name.Equals(item.EncSubToneStr))?.Id ?? 0;
                    item.EncSubToneType = item.EncSubTone == 0 ? 0 :
                        !item.EncSubToneStr.StartsWith("D") ? 1 :
                        item.EncSubToneStr.StartsWith("D") && item.EncSubToneStr.EndsWith("N") ? 2 : 3;
                }
                else
                {
                    item.EncSubTone = 0;
                    item.EncSubToneType = 0;
                }
            }
        }

        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }


        /// <summary>
        /// 修改对应下接收的值。
        /// </summary>
        /// <param name="model"></param>
        private void DecSubToneOnChange(ZentaRo.Model.Spec.NR40_Channel model)
        {
            // Id-to-string direction: an Id missing from the list gives "", and since the Id is
            // not 0, "" does not start with "D" and the type becomes 1.
            if (model != null && model.DecSubTone != null)
            {
                model.DecSubToneStr = DecSubToneList.Find(l => l.Id.Equals(model.DecSubTone))?.Name ?? "";
                if (model.DecSubTone == 0)
                {
                    model.DecSubToneType = 0;
                }
                else if (!model.DecSubToneStr.StartsWith("D"))
                {
                    model.DecSubToneType = 1;
                }
                else if (model.DecSubToneStr.StartsWith("D") && model.DecSubToneStr.EndsWith("N"))
                {
                    model.DecSubToneType = 2;
                }
                else if (model.DecSubToneStr.StartsWith("D") && model.DecSubToneStr.EndsWith("I"))
                {
                    model.DecSubToneType = 3;
                }
            }
        }

        private void EncSubToneOnChange(ZentaRo.Model.Spec.NR40_Channel model)
        {
            // Mirrors DecSubToneOnChange for the encoding tone, with the same Id lookup and the
            // same type rules.
            if (model != null && model.EncSubTone != null)
            {
                model.EncSubToneStr = EncSubToneList.Find(l => l.Id.Equals(model.EncSubTone))?.Name ?? "";
                if (model.EncSubTone == 0)
                {
                    model.EncSubToneType = 0;
                }
                else if (!model.EncSubToneStr.StartsWith("D"))
                {
                    model.EncSubToneType = 1;
                }
                else if (model.EncSubToneStr.StartsWith("D") && model.EncSubToneStr.EndsWith("N"))
                {
                    model.EncSubToneType = 2;
                }
                else if (model.EncSubToneStr.StartsWith("D") && model.EncSubToneStr.EndsWith("I"))
                {
                    model.EncSubToneType = 3;
                }
            }
        }



        /// <summary>
        /// 编辑回调函数
        /// </summary>
        /// <param name="model"></param>
        private void OnEditCallBack(ZentaRo.Model.Spec.NR40_Channel model)
        {
            // In edit mode the row with the same ChNum is replaced in place; otherwise the model
            // is appended only when it has a receive frequency.
            if (IsEdit)
            {
                var current_index = List_Model.FindIndex(l => l.ChNum == model.ChNum);
                model.IsEdit = false;
                if (model != null)
                    List_Model[current_index] = model;
            }
            else
            {
                if (model.RxFrequency != null)
                    List_Model.Add(model);
            }
            if (model != null)
                DoubleClickRow(model);
            // Saves to the shared table after every edit, so the table always holds the current
            // list.
            SaveConfig();
            StateHasChanged();
            
        }

        /// <summary>
        /// 修改联系人Name
        /// </summary>
        /// <param name="model"></param>
        private void OnCallChangeBack(NR40_DMRContact model)
        {
            if (model != null)
            {
                // Stores the 1-based contact Id that matches the Ids built in GetDMRContact,
                // together with the alias for display.
                CurrentItem.TXContactName = model.DataSheetIndex + 1;
                CurrentItem.TXContactNameName = model.CallAlias;
            }
            SaveConfig();

            StateHasChanged();
        }



        /// <summary>
        /// GetDTMFSystemList, GetTone2List and GetTone5List each replace RXSignalingSystemList with
        /// "None" at Id 0 plus one entry per system, so the list holds only the source loaded last.
        /// </summary>
        private void GetDTMFSystemList()
        {
            //重置列表
            RXSignalingSystemList = new List<ComBoboxType> { new()
            {
                Name = "None",
                Id = 0
            } };
            var codeList = NR40Cps.NR40_Table["NR40_DTMFSystemList"] as List<NR40_DTMFSystem>;
            if (codeList != null && codeList.Any())
            {
                for (int i = 0; i < codeList.Count; i++)
                {
                    RXSignalingSystemList.Add(new ComBoboxType()
                    {
                        Name = codeList[i].Alias,
                        Id = i + 1,
                    });
                }
            }
        }

        private void GetTone2List()
        {
            //重置列表
            RXSignalingSystemList = new List<ComBoboxType> { new()
            {
                Name = "None",
                Id = 0
            } };
            var codeList = NR40Cps.NR40_Table["NR40_Tone2SysList"] as List<NR40_2ToneSystem>;
            if (codeList != null && codeList.Any())
            {
                for (int i = 0; i < codeList.Count; i++)
                {
                    RXSignalingSystemList.Add(new ComBoboxType()
                    {
                        Name = codeList[i].SystemAlias,
                        Id = i + 1,
                    });
                }
            }
        }

        private void GetTone5List()
        {
            //重置列表
            RXSignalingSystemList = new List<ComBoboxType> { new()
            {
                Name = "None",
                Id = 0
            } };
            var codeList = NR40Cps.NR40_Table["NR40_Tone5List"] as List<NR40_5ToneInfo>;
            if (codeList != null && codeList.Any())
            {
                for (int i = 0; i < codeList.Count; i++)
                {
                    RXSignalingSystemList.Add(new ComBoboxType()
                    {
                        Name = codeList[i].SystemAlias,
                        Id = i + 1,
                    });
                }
            }
        }




        /// <summary>
        /// 导出数据
        /// </summary>
        private async void OnExport()
        {

            try
            {
                // A timestamp in the default file name keeps repeated exports from sharing a name.
                var fileName = $"Channel_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
                var selectedFile = await FileService.SaveCsvFile(fileName);
                // A null or empty path returns before the progress dialog opens, so no dialog is
                // left showing.
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }
                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;
                // The CSV is written on a thread-pool thread while the handler awaits it; any
                // exception from ExportData rises to the catch, which closes the dialog.
                await Task.Run(async () =>
                {
                    await ExportData(selectedFile);
                });
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                progressDlg.Close();
            }
            catch (Exception e)
            {
                progressDlg.Close();
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }


        private async Task ExportData(string selectedFile)
        {

            // Must run before writing: it fills Index, ChNumStr and the "Name" text properties
            // from the numeric values, and sets up EnumList through SetEnum.
            await FormatterEnumData(List_Model);

            //翻译导出项目
            ZentaRo.Model.Spec.NR40.CSVMap.Channel.ChannelMap.ChannelList.ForEach(l => l.ExportName = T(l.Name));

            //不导出Error列
            if (ZentaRo.Model.Spec.NR40.CSVMap.Channel.ChannelMap.ChannelList.Any(l => l.Name.Equals("Error")))
            {
                // The ChannelList entries are shared map settings, so ExportName and IsExport
                // changes stay in effect after this export.
                ZentaRo.Model.Spec.NR40.CSVMap.Channel.ChannelMap.ChannelList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }

            // The "false" argument truncates an existing file instead of appending, and the text
            // is written in GB2312.
            using var fileStream = new StreamWriter(selectedFile, false, GetGB2312Encoding());
            var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, false);
            csv.Context.RegisterClassMap<ZentaRo.Model.Spec.NR40.CSVMap.Channel.ChannelMap>();
            // The header comes from NR40_Channel through the registered ChannelMap;
            // NextRecordAsync ends the header row before the data rows.
            csv.WriteHeader<ZentaRo.Model.Spec.NR40_Channel>();
            await csv.NextRecordAsync();
            int processedRecords = 0;

            int totalRecords = List_Model.Count;
            foreach (var name in List_Model)
            {
                csv.WriteRecord(name);
                await csv.NextRecordAsync();
                processedRecords++;
                // Percentage with a long multiply; for example 3 of 8 rows gives 300 / 8 = 37. For
                // an empty list the loop never runs, so there is no division by zero.
                var currentProgress = processedRecords * 100L / totalRecords;
                // Progress is only pushed when it rises, so rows that leave the whole percentage
                // unchanged do not update the dialog.
                if (progressDlg.CurrentProgress < currentProgress)
                {
                    progressDlg.SetProgress(currentProgress);
                }
            }
        }

        /// <summary>
        /// Renumbers Index as 1-based positions in the current List_Model order.
        /// </summary>
        private async Task ListFormatterEnumData()
        {
            for (var i = 0; i < List_Model.Count; i++)
            {
                List_Model[i].Index = (i + 1).ToString();

            }
        }


        /// <summary>
        /// 数值类型转为可读文字      
        /// </summary>
        /// <param name="list"></param>
        private async Task FormatterEnumData(List<ZentaRo.Model.Spec.NR40_Channel> list)
        {
            // Properties are read once and matched by name for every model and column.
            var pros = typeof(ZentaRo.Model.Spec.NR40_Channel).GetProperties();

            // Runs first so that each enum or boolean column has its EnumList before values are
            // turned into text.
            SetEnum();//顺便设置导出功能可设置Enum界面的list待用

            for (var i = 0; i < list.Count; i++)
            {
                var model = list[i];
                model.Index = (i + 1).ToString();
                model.ChNumStr = model.ShowChNum;
                // Only columns flagged as enum, boolean or number get a text form; other columns
                // are exported as they stand.
                var items = ZentaRo.Model.Spec.NR40.CSVMap.Channel.ChannelMap.ChannelList.Where(l => l.IsEnum || l.IsBool || l.IsNum);
                if (model.ChType != null && ChTypeList.Any(l => l.Id.Equals(model.ChType)))
                {
                    model.ChTypeName = T(ChTypeList.Find(l => l.Id.Equals(model.ChType)).Name);
                }
                if (model.AdjFrequency != null)
                {
                    model.AdjFrequencyName = model.AdjFrequency.ToString();
                }

                foreach (var item in items)
                {
                    //排除字中的单位
                    if (item.FieldName is "DecSubToneStr" or "EncSubToneStr") continue;

                    // Convention: column X is converted only when the model has both a property X
                    // and a property "XName"; otherwise it is skipped.
                    if (pros.Any(l => l.Name.Equals(item.FieldName)))
                    {
                        var str = item.FieldName + "Name";
                        if (pros.Any(l => l.Name.Equals(str)))
                        {
                            var pro = pros.First(l => l.Name.Equals(item.FieldName));
                            var pro1 = pros.First(l => l.Name.Equals(str));
                            if (item.IsNum)
                            {
                                var value = pro.GetValue(model);
                                if (value != null)
                                    pro1.SetValue(model, value.ToString());
                            }
                            else if (item.IsBool)
                            {
                                var value = pro.GetValue(model);
                                if (value != null)
                                    pro1.SetValue(model, (bool)value ? T("开启") : T("关闭"));
                            }
                            else
                            {
                                // BusyLock choices depend on channel type, so the shared column's
                                // EnumList is swapped for that type's child list; every model
                                // overwrites it again.
                                if (item.FieldName == "BusyLock")
                                {
                                    if (model.ChType != null)
                                    {
                                        //0-模拟；1-数字
                                        if (ChTypeList.Any(l => l.Id.Equals(model.ChType)))
                                        {
                                            var chTypeModel = ChTypeList.Find(l => l.Id.Equals(model.ChType));
                                            if (chTypeModel.ChildenList != null)
                                            {
                                                item.EnumList = chTypeModel.ChildenList;
                                            }
                                        }
                                    }

                                }

                                var value = pro.GetValue(model);
                                if (value != null)
                                {
                                    var enumVal = (int)value;
                                    // Ids are compared with the boxed value through Equals; when
                                    // nothing matches, "XName" keeps whatever text it held before.
                                    if (item.EnumList != null && item.EnumList.Any(l => l.Id.Equals(value)))
                                    {
                                        // IsNeedT decides whether the option name is run through
                                        // translation before it is stored.
                                        pro1.SetValue(model, item.IsNeedT ? T(item.EnumList.Find(l => l.Id.Equals(value)).Name) : item.EnumList.Find(l => l.Id.Equals(value)).Name);
                                    }
                                }


                            }
                        }

                    }
                }



            }

        }
        /// <summary>
        /// 导入数据
        /// </summary>
        private async void OnImport()
        {
            try
            {

                // A null or empty path returns before the progress dialog opens.
                var file = await FileService.SelectCSVFile();
                if (string.IsNullOrEmpty(file))
                {
                    return;
                }
                progressDlg.ProgressTip = T("Importing");
                progressDlg.ShowDlg();

                // ReadFile runs off the UI thread; any failure is logged, closes the dialog and
                // shows an import error snackbar.
                await Task.Run(async () =>
                {
                    await ReadFile(file);
                });

                progressDlg.Close();
            }
            catch (Exception e)
            {
                progressDlg.Close();
                LogsUtil.Error(e.Message);
                await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
            }
        }

        public System.Text.Encoding GetGB2312Encoding()
        {
            // .NET Core ships only a few encodings, so registering CodePagesEncodingProvider is
            // needed before GB2312 can be resolved by name.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            return System.Text.Encoding.GetEncoding("GB2312");
        }

        /// <summary>
        /// 加载导入导出项目
        /// </summary>
        private void SetEnum()
        {
            // Shared choices for boolean columns: Id 1 is on and Id 0 is off.
            var booleanItem = new List<ComBoboxType>()
            {
                new()
                {
                    Name = T("开启"),
                    Id = 1
                },
                new()
                {
                    Name = T("关闭"),
                    Id = 0
                }
            };
            // GetFields() returns only public fields, static ones included, so only public list
            // fields such as DecSubToneList can be found; properties are not searched.
            var fileds = GetType().GetFields();
            foreach (var item in ZentaRo.Model.Spec.NR40.CSVMap.Channel.ChannelMap.ChannelList.Where(l => l.IsEnum || l.IsBool))
            {
                // ChType is skipped because FormatterEnumData converts it directly through
                // ChTypeList.
                if (item.FieldName == "ChType") continue;
                if (item.IsEnum)
                {
                    // Default lookup name is FieldName plus "List"; ScanList and RxGroupList use
                    // their own names, and the tone string columns map to the two tone lists.
                    var fieldName = item.FieldName + "List";
                    if (item.FieldName == "ScanList")
                    {
                        fieldName = "ScanList";

                    }
                    else if (item.FieldName == "DecSubToneStr")
                    {
                        fieldName = "DecSubToneList";
                    }
                    else if (item.FieldName == "EncSubToneStr")
                    {
                        fieldName = "EncSubToneList";
                    }
                    else if (item.FieldName == "RxGroupList")
                    {
                        fieldName = "RxGroupList";
                    }
                    if (fileds.Any(l => l.Name.Equals(fieldName)))
                    {
                        var val = fileds.First(l => l.Name.Equals(fieldName)).GetValue(this);
                        // A missing or null field leaves the column's existing EnumList in place.
                        if (val != null)
                        {
                            item.EnumList = (List<ComBoboxType>)val;
                        }
                    }
                }
                else
                {
                    item.EnumList = booleanItem;
                }
            }
        }

        private void OnCancel()
        {
            // Clearing the bound dialog flag and then calling StateHasChanged re-renders the page
            // with the dialog closed.
            this.dialog = false;
            StateHasChanged();
        }


    }
}
