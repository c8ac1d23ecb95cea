/*
 * Imports a channel list from a CSV file, checks every row, and either replaces the page's channel
 * model or shows the rows with their errors. It also writes text content out as a downloaded file.
 * ReadFile sets each column's expected header to its translated name, checks the file's header row
 * against those names, and maps up to 256 records. It then checks duplicates and each field,
 * adding messages to each record's ErrorMessage and clearing a single result flag on any failure.
 * downloadFileButton_Click writes downloadContent with the same GB2312 encoding and passes it to a
 * JavaScript download function.
 */
using BlazorDatasheet.DataStructures.Util;
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ZentaRo.Model;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.NR40.CSVMap.Channel;
using ZentaRo.Model.VM;
using ZentaRo.Utils;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Unicode;

namespace ZentaRo.Pages.NR40.Channel
{
    public partial class Chanel
    {
        /// <summary>
        /// Text written out by downloadFileButton_Click; when it is null or empty, nothing is
        /// downloaded.
        /// </summary>
        string? downloadContent;
        private async Task ReadFile(string file)
        {
            // Expected headers are the translated column names, so a file only passes the header
            // check when its headers use the current language's names.
            ChannelMap.ChannelList.ForEach(l => l.ExportName = T(l.Name));
            //临时处理
            if (ChannelMap.ChannelList.Any(l => l.Name.Equals("Error")))
            {
                // The Error column is kept out of export, and the header check below skips it, so
                // a template without an Error column is accepted.
                ChannelMap.ChannelList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            // Reading uses the same GB2312 encoding as the download below, so an exported file can
            // be imported again.
            using var reader = new StreamReader(file, GetGB2312Encoding());
            using var csv = new CsvHelper.CsvReader(reader, CultureInfo.InvariantCulture);
            try
            {
                // Read and ReadHeader must run before ValidateHeader and HeaderRecord; any
                // exception thrown in these steps is reported to the user as a template error.
                csv.Read();
                csv.ReadHeader();
                csv.ValidateHeader<ChannelMap>();
                var headList = csv.HeaderRecord;
                //模板错误处理
                if (headList != null && ChannelMap.ChannelList.Any(l => !headList.Any(x => x.Equals(l.ExportName)) && !l.ExportName.Equals(T("Error"))))
                {
                    // The progress dialog is closed on each early return, so it does not stay open
                    // behind the error message.
                    progressDlg.Close();
                    await ShowMsgInfo(T("TemplatErrMsg"), BlazorComponent.AlertTypes.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                await ShowMsgInfo(T("TemplatErrMsg"), BlazorComponent.AlertTypes.Error);
                return;
            }
            // The class map is registered only after the header passes, so the record mapping
            // below uses the ChannelMap columns.
            csv.Context.RegisterClassMap<ChannelMap>();
            // Rows after the 256th are dropped without any message.
            var ChList = csv.GetRecords<NR40_Channel>().Take(256).ToList();
            this.GetType().GetFields();
            // Only enum, bool and numeric columns go through the generic loop; text and frequency
            // columns are handled one by one above it.
            var csvMap = ChannelMap.ChannelList.Where(l => l.IsEnum || l.IsBool || l.IsNum);
            List<NR40_Channel> ImportChannelList = new List<NR40_Channel>();
            var matchingProperties = typeof(NR40_Channel).GetProperties();
            //校验前准备
            SetEnum();
            var result = true;
            var index = 0;
            var arrCount = ChList.Count;
            // Duplicates are found by the raw number text, so "1" and "01" do not count as the
            // same number. The message is assigned rather than appended, and its leading ";" is
            // removed at the end of the row loop.
            var duplicateNumbers = ChList.GroupBy(l => l.ChNumStr).Where(l => l.Count() > 1);
            if (duplicateNumbers is not null && duplicateNumbers.Any())
            {
                result = false;
                foreach (var item in duplicateNumbers)
                {
                    foreach (var emp in item)
                    {
                        emp.ErrorMessage = ";" + T("ChannelNumber") + T("MustBeUnique");
                    }
                }
            }
            var duplicateNames = ChList.GroupBy(l => l.ChName).Where(l => l.Count() > 1);
            if (duplicateNames is not null && duplicateNames.Any())
            {
                result = false;
                foreach (var item in duplicateNames)
                {
                    foreach (var emp in item)
                    {
                        emp.ErrorMessage = ";" + T("信道名称") + T("MustBeUnique");
                    }
                }
            }
            //逐行校验
            foreach (var record in ChList)
            {
                if (index >= 256)
                {
                    break;
                }
                //信道编号处理
                if (int.TryParse(record.ChNumStr, out int realNum))
                {
                    // RealChNum is zero-based: the text "5" gives 4.
                    record.RealChNum = realNum - 1;
                    record.ShowChNum = record.ChNumStr;
                }
                else
                {
                    result = false;
                    record.ErrorMessage = record.ErrorMessage + ";" + T("ChannelNumber") + T("NumberForamtError");
                }
                // Index (one-based) and ChNum (zero-based) come from the row's position in the
                // file, not from its number column.
                record.Index = (index + 1).ToString();
                record.ChNum = index;
                //信道名字处理
                if (string.IsNullOrEmpty(record.ChName))
                {
                    result = false;
                    record.ErrorMessage = record.ErrorMessage + ";" + T("信道名称") + T("NotNull");
                }
                record.ChName = CommUtil.SubstringByBytes(record.ChName, 16);
                // The Rx value is only range-checked by ValidateRxNum when it parses as a decimal;
                // an empty or non-numeric value adds an error.
                if (!string.IsNullOrEmpty(record.RxFrequencyStr) && decimal.TryParse(record.RxFrequencyStr, out decimal _))
                {
                    record.RxFrequencyStr = record.RxFrequencyStr;
                    ValidateRxNum(record);
                }
                else
                {
                    result = false;
                    record.ErrorMessage = record.ErrorMessage + ";" + T("ReciverFre") + T("NotNullAndNumber");
                }
                if (!string.IsNullOrEmpty(record.TxFrequencyStr) && decimal.TryParse(record.TxFrequencyStr, out decimal asd))
                {
                    record.TxFrequencyStr = record.TxFrequencyStr;
                    ValidateTxNum(record);
                }
                else
                {
                    result = false;
                    record.ErrorMessage = record.ErrorMessage + ";" + T("LaunchFre") + T("NotNullAndNumber");
                }
                // A blank or non-integer step is not an error: AdjFrequency keeps whatever the
                // mapping gave it.
                if (!string.IsNullOrWhiteSpace(record.AdjFrequencyName) && int.TryParse(record.AdjFrequencyName, out int adjf))
                {
                    //步进频率
                    if (ChannelMap.ChannelList.Any(l => l.FieldName.Equals(nameof(record.AdjFrequencyName))))
                    {
                        var adjFrequencyColumn = ChannelMap.ChannelList.Find(l => l.FieldName.Equals(nameof(record.AdjFrequencyName)));
                        // The step is clamped to the column's MinNum..MaxNum. A value in range
                        // with units digit 5–9 rounds up to the next ten, so 27 becomes 30 (and
                        // -27 becomes -30), and one with units 0–4 is kept, so 24 stays 24.
                        if (adjf > adjFrequencyColumn.MaxNum)
                        {
                            record.AdjFrequency = (int)adjFrequencyColumn.MaxNum;
                        }
                        else if (adjf < adjFrequencyColumn.MinNum)
                        {
                            record.AdjFrequency = (int)adjFrequencyColumn.MinNum;
                        }
                        else if (adjf % 10 > 4)
                        {
                            record.AdjFrequency = (adjf / 10 + 1) * 10;
                        }
                        else if (adjf % 10 < -4)
                        {
                            record.AdjFrequency = (adjf / 10 - 1) * 10;
                        }
                        else
                        {
                            record.AdjFrequency = adjf;
                        }
                    }
                    else
                    {
                        // If no column is configured for the step, the integer is used without
                        // clamping or rounding.
                        record.AdjFrequency = adjf;
                    }
                }


                //信道类型处理
                if (!string.IsNullOrEmpty(record.ChTypeName))
                {
                    // Channel type text is compared with translated type names; a blank type
                    // leaves ChType unchanged and is not an error.
                    if (ChTypeList.Any(l => T(l.Name).Equals(record.ChTypeName)))
                    {
                        var type = ChTypeList.Find(l => T(l.Name).Equals(record.ChTypeName));
                        record.ChType = type.Id;
                    }
                    else
                    {
                        result = false;
                        record.ErrorMessage = record.ErrorMessage + ";" + T("信道类型") + " " + T("DataMismatch");
                    }
                }
                // Contact names are compared without translation, and a name that does not match
                // is ignored without an error.
                if (!string.IsNullOrEmpty(record.TXContactNameName) && TXContactNameList.Any(l => l.Name.Equals(record.TXContactNameName)))
                {
                    var item = TXContactNameList.First(l => l.Name.Equals(record.TXContactNameName));
                    record.TXContactName = item.Id;
                }
                record.DecSubToneStr = record.DecSubToneStr;
                record.EncSubToneStr = record.EncSubToneStr;
                record.DTMFID = record.DTMFID;
                record.BaiscEncrypt = record.BaiscEncrypt;
                foreach (var item in csvMap)
                {
                    // Each option column is read from the text property FieldName + "Name" and
                    // written to FieldName. Subtones are the exception: the text comes from the
                    // Str property and the tone's Id is written to DecSubTone/EncSubTone.
                    var val = item.FieldName + "Name";
                    var field = item.FieldName;
                    if (item.FieldName == "DecSubToneStr")
                    {
                        (val, field) = (item.FieldName, "DecSubTone");
                    }
                    else if (item.FieldName == "EncSubToneStr")
                    {
                        (val, field) = (item.FieldName, "EncSubTone");
                    }
                    // A column is skipped without any error unless NR40_Channel has both the text
                    // property and the target property.
                    if (matchingProperties.Any(l => l.Name.Equals(val)) && matchingProperties.Any(l => l.Name.Equals(field)))
                    {
                        var prop = matchingProperties.First(l => l.Name.Equals(val));
                        var valueProp = matchingProperties.First(l => l.Name.Equals(field));
                        var cellText = prop.GetValue(record);
                        // BusyLock options depend on the row's channel type. The type's child list
                        // replaces EnumList on the shared ChannelMap item, so it stays for later
                        // rows and later imports whenever a type has no child list.
                        if (item.FieldName == nameof(record.BusyLock) && record.ChType is not null)
                        {
                            //busy屏蔽使用
                            if (ChTypeList.Any(l => l.Id.Equals(record.ChType)))
                            {
                                var com = ChTypeList.Find(l => l.Id.Equals(record.ChType));
                                if (com.ChildenList is not null)
                                {
                                    item.EnumList = com.ChildenList;
                                }
                            }
                        }
                        // A blank enum or bool cell leaves the target property unchanged and is
                        // not an error.
                        if (item.IsBool || item.IsEnum)
                        {
                            if (cellText is not null && !string.IsNullOrWhiteSpace(cellText.ToString()))
                            {
                                // With IsNeedT the cell is compared with translated option names;
                                // otherwise it is compared with the raw names.
                                if (item.IsNeedT && item.EnumList.Any(l => T(l.Name).Equals(cellText.ToString())) || !item.IsNeedT && item.EnumList.Any(l => l.Name.Equals(cellText.ToString())))
                                {
                                    var com = item.IsNeedT ? item.EnumList.Find(l => T(l.Name).Equals(cellText.ToString())) : item.EnumList.Find(l => l.Name.Equals(cellText.ToString()));
                                    if (item.IsBool && matchingProperties.Any(l => l.Name.Equals(val)))
                                    {
                                        // A bool is true for any nonzero option Id: Id 0 gives
                                        // false and Id 1 gives true.
                                        valueProp.SetValue(record, com.Id != 0);
                                        continue;
                                    }
                                    if (item.IsEnum)
                                    {
                                        valueProp.SetValue(record, com.Id);
                                    }
                                    continue;
                                }
                                else
                                {
                                    result = false;
                                    record.ErrorMessage = record.ErrorMessage + ";" + item.ExportName + " " + T("DataMismatch");
                                    continue;
                                }
                            }
                        }
                        // Numbers are clamped, not rejected. With MinNum 0 and MaxNum 100, a cell
                        // of 150 is stored as 100 without an error; only non-integer text adds an
                        // error.
                        if (item.IsNum && cellText is not null && !string.IsNullOrWhiteSpace(cellText.ToString()))
                        {
                            if (int.TryParse(cellText.ToString(), out int a))
                            {
                                if (a > item.MaxNum)
                                {
                                    valueProp.SetValue(record, (int)item.MaxNum);
                                }
                                else if (a < item.MinNum)
                                {
                                    valueProp.SetValue(record, (int)item.MinNum);
                                }
                                else
                                {
                                    valueProp.SetValue(record, a);
                                }
                            }
                            else
                            {
                                result = false;
                                record.ErrorMessage = record.ErrorMessage + ";" + item.ExportName + " " + T("IntForamtError");
                            }
                        }
                    }
                }
                // index is read before it is incremented, so with 10 rows the fourth row gives 30.
                // The progress bar is only ever moved forward.
                var rate = (index * 100) / arrCount;
                if (progressDlg.CurrentProgress < rate)
                {
                    progressDlg.SetProgress(rate);
                }
                index++;
                // Each message was added with a leading ";", so ";A;B" becomes "A;B".
                record.ErrorMessage = !string.IsNullOrEmpty(record.ErrorMessage) ? record.ErrorMessage[1..] : "";
                // The type is 0 when the tone is 0, 1 when the text does not start with "D", 2
                // when it starts with "D" and ends with "N", and 3 otherwise. For example, "D023N"
                // gives 2 and "D023I" gives 3.
                record.DecSubToneType = record.DecSubTone == 0 ? 0 : !record.DecSubToneStr.StartsWith("D") ? 1 : record.DecSubToneStr.StartsWith("D") && record.DecSubToneStr.EndsWith("N") ? 2 : 3;
                record.EncSubToneType = record.EncSubTone == 0 ? 0 : !record.EncSubToneStr.StartsWith("D") ? 1 : record.EncSubToneStr.StartsWith("D") && record.EncSubToneStr.EndsWith("N") ? 2 : 3;
                ImportChannelList.Add(record);
            }
            // The model is replaced only when no row produced an error; one bad row keeps all rows
            // out.
            if (result)
            {
                progressDlg.SetProgress(100);
                //导入
                List_Model = ImportChannelList;
                // Saving comes first, then the page count is recomputed and the current page and
                // its tones are refreshed, before the UI is re-rendered.
                SaveConfig();
                GetPageLen();
                PageChanged();
                SetToneByPageList();
                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T("导入成功"), BlazorComponent.AlertTypes.Success);
            }
            else
            {
                // On failure every mapped row, valid or not, is handed to the error dialog through
                // the component's ImportChannelList, which is separate from the local list of the
                // same name.
                this.ImportChannelList = ChList;
                dialog = true;
                await InvokeAsync(StateHasChanged);
            }
        }
        private async void downloadFileButton_Click(object sender, EventArgs e)
        {
            // A true result from GetContentAsync stops the download, as does empty content below.
            if (await GetContentAsync())
            {
                return;
            }
            string? content = downloadContent;
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            // The writer is flushed and the stream rewound to 0 so JavaScript reads the full
            // encoded text from the start.
            Stream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream,GetGB2312Encoding());
            writer.Write(content);
            writer.Flush();
            stream.Position = 0;
            var streamref = new DotNetStreamReference(stream);
            // The JavaScript function downloadFileFromStream receives the file name and a
            // reference to the stream, not the bytes themselves.
            await sys.JS.InvokeVoidAsync("downloadFileFromStream", downloadFileName, streamref);
            // The writer is closed only after the JavaScript call finishes; closing it also closes
            // the MemoryStream it wraps.
            writer.Close();
        }
    }
}
