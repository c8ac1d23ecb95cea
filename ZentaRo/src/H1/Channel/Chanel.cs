/*
 * Imports channel rows from a CSV file into the page's channel list, checking every row and then
 * either committing the whole set or showing the rows with their errors. Column definitions from
 * the shared ChannelMap.ChannelList drive three steps: the header check, the CsvHelper mapping,
 * and a reflection pass that turns each text cell into an id, a flag or a clamped number. Each row
 * collects ';'-prefixed messages in ErrorMessage, and any single failure clears isVal for the
 * whole import. SetEnum runs before any row is converted, and progressDlg is moved forward as rows
 * are processed.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using BlazorComponent;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebView;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.Win32;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Common;
using ZentaRo.Model.VM;
using ZentaRo.Model.Spec.H1.CSVMap.Channel;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using CSVMap = ZentaRo.Model.Spec.H1.CSVMap;


namespace ZentaRo.Pages.H1.Channel
{
    public partial class Chanel : ProComponentBase
    {
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected async Task Import(string file)
        {
            // Column headers are matched against translated names, so ExportName is refreshed from
            // the current language before the header check.
            CSVMap.Channel.ChannelMap.ChannelList.ForEach(l =>
            {
                l.ExportName = T(l.Name);
            });
            // The Error column is marked as not exported, and the header check below also skips
            // it, so a template without that column is accepted.
            if (CSVMap.Channel.ChannelMap.ChannelList.Any(l => l.Name.Equals("Error")))
            {
                CSVMap.Channel.ChannelMap.ChannelList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            // The file is decoded with the encoding from GetGB2312Encoding rather than the
            // reader's default, so header text can compare equal to the translated names.
            using (StreamReader reader = new StreamReader(file, GetGB2312Encoding()))
            {
                using (CsvReader csvReader = new CsvReader(reader, CultureInfo.InvariantCulture, false))
                {
                    try
                    {
                        csvReader.Read();
                        // ReadHeader needs the preceding Read to load the first row.
                        // ValidateHeader then checks it against ChannelMap, and under CsvHelper's
                        // default configuration a failure throws into the catch below, which
                        // reports a template error.
                        csvReader.ReadHeader();
                        csvReader.ValidateHeader<ChannelMap>();
                        var headList = csvReader.HeaderRecord;
                        // This second check requires every column except Error to appear under its
                        // translated name. One missing column stops the import before any row is
                        // read.
                        if (headList != null && CSVMap.Channel.ChannelMap.ChannelList.Any(l => !headList.Any(x => x.Equals(l.ExportName)) && !l.ExportName.Equals(T("Error"))))
                        {
                            await ShowMsgInfo(T("TemplatErrMsg"), AlertTypes.Error);
                            return;
                        }
                        csvReader.Context.RegisterClassMap<ChannelMap>();
                        // At most 4002 rows are read. The first two become VF0A and VF0B, and the
                        // rest become numbered channels, so the last Index is 4000.
                        var records = csvReader.GetRecords<H1_Channel>().Take(4002).ToList();
                        var fiedls = this.GetType().GetFields();
                        var head = CSVMap.Channel.ChannelMap.ChannelList;
                        var enumNumBools = head.Where(l => l.IsEnum || l.IsBool || l.IsNum);
                        var temptList = new List<H1_Channel>();
                        var propertys = typeof(H1_Channel).GetProperties();
                        SetEnum();
                        var isVal = true;
                        var index = 0;
                        var count = records.Count;
                        // This only shows a message and the import goes on. Rows set to use
                        // imported contacts are still bound to ImportContactList further down.
                        if (records.Any(l => l.TXContactNameTypeName.Equals(T("导入联系人"))) && (ImportContactList == null || ImportContactList.Count == 0))
                        {
                            await ShowMsgInfo(T("信道导入联系人为空"), AlertTypes.Error);
                        }
                        // Duplicate numbers and names are found across all rows before the per-row
                        // loop. Each message starts with ';' so that the strip near the end of the
                        // loop yields clean text. These lines assign rather than append, so a row
                        // that is in both a number group and a name group keeps only the name
                        // message.
                        var duplicateNumbers = records.GroupBy(l => l.ChNumStr).Where(l => l.Count() > 1);
                        if (duplicateNumbers != null && duplicateNumbers.Any())
                        {
                            isVal = false;
                            foreach (var item in duplicateNumbers)
                            {
                                foreach (var xl in item)
                                {
                                    xl.ErrorMessage = $";{T("ChannelNumber")}{T("MustBeUnique")}";
                                }
                            }
                        }
                        var duplicateNames = records.GroupBy(l => l.ChName).Where(l => l.Count() > 1);
                        if (duplicateNames != null && duplicateNames.Any())
                        {
                            isVal = false;
                            foreach (var item in duplicateNames)
                            {
                                foreach (var xl in item)
                                {
                                    xl.ErrorMessage = $";{T("信道名称")}{T("MustBeUnique")}";
                                }
                            }
                        }
                        //前台验证
                        foreach (var record in records)
                        {
                            if (index >= 4002)
                            {
                                break;
                            }
                            // The first two rows are the VFO rows and skip number parsing. From
                            // the third row on, the file's number is one-based: "1" gives
                            // RealChNum 0, while ShowChNum keeps "1".
                            if (index > 1 && int.TryParse(record.ChNumStr, out int num))
                            {
                                record.RealChNum = num - 1;
                                record.ShowChNum = record.ChNumStr;
                            }
                            else if (index > 1)
                            {
                                isVal = false;
                                record.ErrorMessage = $"{record.ErrorMessage};{T("ChannelNumber")}{T("NumberForamtError")}";
                            }
                            else
                            {
                                record.RealChNum = 0;
                                record.ShowChNum = index == 0 ? "VF0A" : "VF0B";
                            }
                            // Index counts numbered rows from 1 by position, whatever number the
                            // file gives: the third row (index 2) gets "1". ChNum holds the raw
                            // row position.
                            record.Index = index == 0 ? "VF0A" : index == 1 ? "VF0B" : (index - 1).ToString();
                            record.ChNum = index;
                            if (string.IsNullOrEmpty(record.ChName))
                            {
                                isVal = false;
                                record.ErrorMessage = $"{record.ErrorMessage};{T("信道名称")}{T("NotNull")}";
                            }
                            // The name is passed through SubstringByBytes with a limit of 16 after
                            // the empty check, so an over-long name produces no error.
                            record.ChName = SubstringByBytes(record.ChName, 16);
                            // RX must be present and parse as a decimal. The parsed value is only
                            // used as a check.
                            if (!string.IsNullOrEmpty(record.RxFrequencyStr) && decimal.TryParse(record.RxFrequencyStr, out decimal d1))
                            {
                                // ValidateRxNum also sets TX to RX; the file's TX is kept.
                                var txStr = record.TxFrequencyStr;
                                ValidateRxNum(record);
                                record.TxFrequencyStr = txStr;
                            }
                            else
                            {
                                isVal = false;
                                record.ErrorMessage = $"{record.ErrorMessage};{T("ReciverFre")}{T("NotNullAndNumber")}";
                            }
                            // This runs after the restore above, so it checks the file's own TX
                            // value.
                            if (!string.IsNullOrEmpty(record.TxFrequencyStr) && decimal.TryParse(record.TxFrequencyStr, out decimal d2))
                            {
                                record.TxFrequencyStr = record.TxFrequencyStr;
                                ValidateTxNum(record);
                            }
                            else
                            {
                                isVal = false;
                                record.ErrorMessage = $"{record.ErrorMessage};{T("LaunchFre")}{T("NotNullAndNumber")}";
                            }
                            // A non-integer or empty offset is skipped with no error, and
                            // AdjFrequency keeps the value set by the map. An in-range value is
                            // rounded to a multiple of 10 when its last digit is 5 to 9. For
                            // example, 47 becomes 50 and 43 stays 43. A negative value whose
                            // remainder is -5 to -9 is rounded the same way, e.g. -47 becomes
                            // -50.
                            if (!string.IsNullOrWhiteSpace(record.AdjFrequencyName) && int.TryParse(record.AdjFrequencyName, out int dd))
                            {
                                // The limits come from the AdjFrequencyName column definition.
                                // Without that column, the parsed value is stored unchanged.
                                if (CSVMap.Channel.ChannelMap.ChannelList.Any(l => l.FieldName.Equals("AdjFrequencyName")))
                                {
                                    var adjFrequencyColumn = CSVMap.Channel.ChannelMap.ChannelList.Find(l => l.FieldName.Equals("AdjFrequencyName"));
                                    if (dd > adjFrequencyColumn.MaxNum)
                                    {
                                        record.AdjFrequency = (int)adjFrequencyColumn.MaxNum;
                                    }
                                    else if (dd < adjFrequencyColumn.MinNum)
                                    {
                                        record.AdjFrequency = (int)adjFrequencyColumn.MinNum;
                                    }
                                    else
                                    {
                                        if ((dd % 10) > 4)
                                        {
                                            record.AdjFrequency = (((dd / 10) + 1) * 10);
                                        }
                                        else if ((dd % 10) < -4)
                                        {
                                            record.AdjFrequency = (((dd / 10) - 1) * 10);
                                        }
                                        else
                                        {
                                            record.AdjFrequency = dd;
                                        }
                                    }
                                }
                                else
                                {
                                    record.AdjFrequency = dd;
                                }
                            }
                            // Channel type text is compared with the translated ChTypeList names.
                            // An empty cell is left alone, while an unknown value fails the row.
                            // The resulting ChType also selects the BusyLock options later.
                            if (!string.IsNullOrEmpty(record.ChTypeName))
                            {
                                if (ChTypeList.Any(l => T(l.Name).Equals(record.ChTypeName)))
                                {
                                    record.ChType = ChTypeList.Find(l => T(l.Name).Equals(record.ChTypeName)).Id;
                                }
                                else
                                {
                                    isVal = false;
                                    record.ErrorMessage = $"{record.ErrorMessage};{T("信道类型")} {T("DataMismatch")}";
                                }
                            }
                            // Contact type text is compared without translation. Unlike the
                            // channel type, an unknown value adds no error, and TXContactNameType
                            // keeps its mapped value.
                            if (!string.IsNullOrEmpty(record.TXContactNameTypeName) && TXContactNameTypeList.Any(l => l.Name.Equals(record.TXContactNameTypeName)))
                            {
                                var contactType = TXContactNameTypeList.First(l => l.Name.Equals(record.TXContactNameTypeName));
                                record.TXContactNameType = contactType.Id;
                            }
                            // Type id 1 selects the imported contacts. Any other value, or none,
                            // selects the local list, which the row keeps for the contact lookup
                            // below.
                            if (record.TXContactNameType.HasValue && record.TXContactNameType == 1)
                            {
                                record.TXContactNameList = ImportContactList;
                            }
                            else
                            {
                                record.TXContactNameList = LocalContactList;
                            }
                            // An unmatched contact name adds no error and leaves TXContactName as
                            // mapped.
                            if (!string.IsNullOrEmpty(record.TXContactNameName) && record.TXContactNameList != null && record.TXContactNameList.Any(l => l.Name.Equals(record.TXContactNameName)))
                            {
                                var contact = record.TXContactNameList.First(l => l.Name.Equals(record.TXContactNameName));
                                record.TXContactName = contact.Id;
                            }
                            record.DecSubToneStr = record.DecSubToneStr;
                            record.EncSubToneStr = record.EncSubToneStr;
                            record.DTMFID = record.DTMFID;
                            record.BaiscEncrypt = record.BaiscEncrypt;
                            // In this reflection pass, each enum, bool or numeric column reads its
                            // text from a source property and writes the converted value to the
                            // property named by FieldName. The source is FieldName plus "Name",
                            // except for the two sub-tone columns, which read DecSubTone and
                            // EncSubTone and write the Str properties. A column is skipped when
                            // either property is missing from H1_Channel.
                            foreach (var item in enumNumBools)
                            {
                                var name = item.FieldName + "Name";
                                if (item.FieldName=="DecSubToneStr")
                                {
                                    name = "DecSubTone";
                                }
                                else if(item.FieldName == "EncSubToneStr")
                                {
                                    name = "EncSubTone";
                                }
                                if (propertys.Any(l => l.Name.Equals(name)) && propertys.Any(l => l.Name.Equals(item.FieldName)))
                                {
                                    var prName = propertys.First(l => l.Name.Equals(name));
                                    var prIsEnum = propertys.First(l => l.Name.Equals(item.FieldName));
                                    var nameVale = prName.GetValue(record);
                                    // BusyLock options depend on the row's channel type. The
                                    // replacement list is stored on the shared column definition,
                                    // so it stays in effect for later rows until another row's
                                    // type with a ChildenList replaces it.
                                    if (item.FieldName.Equals("BusyLock"))
                                    {
                                        if (record.ChType.HasValue && ChTypeList.Any(l => l.Id.Equals(record.ChType)))
                                        {
                                            var linkageCom = ChTypeList.Find(l => l.Id.Equals(record.ChType));
                                            if (linkageCom.ChildenList != null)
                                            {
                                                item.EnumList = linkageCom.ChildenList;
                                            }
                                        }
                                    }
                                    if (item.IsBool || item.IsEnum)
                                    {
                                        // Blank text leaves the target property as the map set it,
                                        // with no error.
                                        if (nameVale != null && !string.IsNullOrWhiteSpace(nameVale.ToString()))
                                        {
                                            // IsNeedT decides whether option names are translated
                                            // before they are compared with the cell.
                                            if ((item.IsNeedT && item.EnumList.Any(l => T(l.Name).Equals(nameVale.ToString())))
                                            || (!item.IsNeedT && item.EnumList.Any(l => l.Name.Equals(nameVale.ToString()))))
                                            {
                                                var itemEnum = item.IsNeedT ? item.EnumList.Find(l => T(l.Name).Equals(nameVale.ToString())) : item.EnumList.Find(l => l.Name.Equals(nameVale.ToString()));
                                                if (item.IsBool && propertys.Any(l => l.Name.Equals(name)))
                                                {
                                                    // For a bool column, any option id other than 0
                                                    // counts as true.
                                                    prIsEnum.SetValue(record, itemEnum.Id != 0);
                                                    // Once a value is set, continue skips the numeric
                                                    // step for this column.
                                                    continue;
                                                }
                                                else if(item.IsEnum)
                                                {
                                                    prIsEnum.SetValue(record, itemEnum.Id);
                                                    continue;
                                                }

                                            }
                                            else
                                            {
                                                // An unmatched value fails the row, and the loop
                                                // moves on to the next column.
                                                isVal = false;
                                                record.ErrorMessage = $"{record.ErrorMessage};{item.ExportName} {T("DataMismatch")}";
                                                continue;
                                            }

                                        }
                                    }
                                    if (item.IsNum)
                                    {
                                        if (nameVale != null && !string.IsNullOrWhiteSpace(nameVale.ToString()))
                                        {
                                            if (int.TryParse(nameVale.ToString(), out int value))
                                            {
                                                // Numbers outside the column range are clamped, not
                                                // rejected: with MinNum 0 and MaxNum 15, 20 is
                                                // stored as 15 and -3 as 0. Only text that is not an
                                                // integer fails the row.
                                                if (value > item.MaxNum)
                                                {
                                                    prIsEnum.SetValue(record, (int)(item.MaxNum));
                                                }
                                                else if (value < item.MinNum)
                                                {
                                                    prIsEnum.SetValue(record, (int)(item.MinNum));
                                                }
                                                else
                                                {
                                                    prIsEnum.SetValue(record, value);
                                                }
                                            }
                                            else
                                            {
                                                isVal = false;
                                                record.ErrorMessage = $"{record.ErrorMessage};{item.ExportName} {T("IntForamtError")}";
                                            }
                                        }
                                    }
                                }
                            }
                            // Multiplying as long keeps index * 100 from overflowing; with 200
                            // rows, the row at index 50 gives 25. The dialog is only moved
                            // forward, never back. count is above zero here because the loop body
                            // needs at least one record.
                            var percent = index * 100L / count;
                            if (progressDlg.CurrentProgress < percent)
                            {
                                progressDlg.SetProgress(percent);
                            }
                            index++;
                            // Drops the leading ';' so the message starts with the first error.
                            record.ErrorMessage = !string.IsNullOrEmpty(record.ErrorMessage) ? record.ErrorMessage.Substring(1) : "";
                            // The sub-tone type comes from the decoded tone and its text. It is 0
                            // when the tone is 0, 1 when the text does not start with "D", 2 when
                            // it starts with "D" and ends with "N", and 3 for any other text
                            // starting with "D".
                            record.DecSubToneType = record.DecSubTone == 0 ? 0 : !record.DecSubToneStr.StartsWith("D") ? 1 : (record.DecSubToneStr.StartsWith("D") && record.DecSubToneStr.EndsWith("N")) ? 2 : 3;
                            record.EncSubToneType = record.EncSubTone == 0 ? 0 : !record.EncSubToneStr.StartsWith("D") ? 1 : (record.EncSubToneStr.StartsWith("D") && record.EncSubToneStr.EndsWith("N")) ? 2 : 3;
                            temptList.Add(record);
                        }
                        // Rows are committed only when none of them failed, so one bad row keeps
                        // the whole file out of List_Model.
                        if (isVal)
                        {
                            progressDlg.SetProgress(100);
                            // After List_Model is replaced, the config is saved and
                            // SetToneByPageList runs before the page re-renders and reports
                            // success.
                            List_Model = temptList;
                            SaveConfig();
                            SetToneByPageList();
                            await InvokeAsync(StateHasChanged);
                            await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
                        }
                        else
                        {
                            // On failure, all rows with their messages go to ImportChannelList,
                            // and the dialog flag is raised to show them. List_Model is left
                            // unchanged.
                            ImportChannelList = records;
                            dialog = true;
                            await InvokeAsync(StateHasChanged);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception during reading, mapping or conversion closes the progress
                        // dialog and is reported as a template error. The exception details are
                        // not shown.
                        progressDlg.Close();
                        await ShowMsgInfo(T("TemplatErrMsg"), AlertTypes.Error);
                    }
                }
            }

        }

    }


}
