/*
 * Reads and writes CSV files of T through CsvHelper, with a ClassMap type S binding columns to
 * properties, and converts enum and bool fields between raw values and display names.
 * GetCsvFileData checks the file's header against the expected CSVModel export names, then reads
 * up to count records. SetEnum fills each CSVModel's EnumList, and SetItemValue (through
 * FormatterEnumData) and GetItemValueByName then read that list, so it must run before either
 * mapping. ExportData writes a header and records with progress reports, and OnDownErrorList
 * writes a whole list at once. When no encoding is given, reading and exporting use GB2312.
 */
using CsvHelper;
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.VM;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace ZentaRo.Utils
{
    public class CSVHelper<T>
    {
        /// <summary>
        /// Receives a percentage from 0 to 100 after each record that ExportData writes.
        /// </summary>
        public Action<double> SetProgress;
        /// <summary>
        /// Called on each record in FormatterEnumData before its display names are filled, so it
        /// can adjust raw values first.
        /// </summary>
        public Action<T> FormatterCallBack { get; set; }
        /// <summary>
        /// 导出CSV文件
        /// </summary>
        public async Task ExportData<S>(string selectedFile, List<T> List_Model, Encoding encoding = null) where S : ClassMap
        {
            // GetGB2312Encoding registers the code-page provider before looking the encoding up.
            if (encoding == null)
                encoding = GetGB2312Encoding();
            // append is false, so an existing file is overwritten.
            using (var fileStream = new StreamWriter(selectedFile, false, encoding))
            {
                var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture,false);
                // The map is registered before the header is written, so header names and column
                // order come from S.
                csv.Context.RegisterClassMap<S>();
                csv.WriteHeader<T>();
                // Ends the header row so the first record starts on a new line.
                await csv.NextRecordAsync();
                var processedRecords = 0;
                var totalRecords = List_Model.Count;
                foreach (var record in List_Model)
                {
                    csv.WriteRecord(record);
                    await csv.NextRecordAsync();
                    processedRecords++;
                    // The product is a long before the integer division, so the result is
                    // truncated; for 3 of 8 records it is 300 / 8 = 37. With an empty list the
                    // loop never runs, so no division by zero occurs.
                    var per = processedRecords * 100L / totalRecords;
                    SetProgress?.Invoke(per);
                }
            }
        }
        /// <summary>
        /// 获取csv文件数据
        /// </summary>
        public List<T> GetCsvFileData<S>(string file, List<CSVModel> csvModels, int count, Encoding encoding = null) where S : ClassMap
        {
            if (encoding == null)
                encoding = GetGB2312Encoding();
            using var streamReader = new StreamReader(file, encoding);
            using var csvReader = new CsvReader(streamReader, CultureInfo.InvariantCulture,false);
            try
            {
                // Read loads the first row and ReadHeader then takes it as the header; both must
                // come before ValidateHeader and HeaderRecord.
                csvReader.Read();
                csvReader.ReadHeader();
                // Any failure in this block, including header validation, is replaced by a plain
                // Exception with the message "TemplatErrMsg".
                csvReader.ValidateHeader<S>();
                var headList = csvReader.HeaderRecord;
                // The file is rejected when any CSVModel not named "Error" has an ExportName
                // missing from the header cells, compared exactly and case-sensitively. Extra
                // columns in the file are allowed.
                if (headList != null && csvModels.Any(l => !headList.Any(x => x.Equals(l.ExportName)) && !l.Name.Equals("Error")))
                {
                    csvModels.FindAll(l => !headList.Any(x => x.Equals(l.ExportName)) && !l.Name.Equals("Error"));
                    throw new Exception("TemplatErrMsg");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("TemplatErrMsg");
            }
            // GetRecords reads lazily from the row after the header, so Take stops reading after
            // count rows; a count of 0 gives an empty list.
            csvReader.Context.RegisterClassMap<S>();
            return csvReader.GetRecords<T>()
                .Take(count)
                .ToList();
        }
        /// <summary>
        /// Reflects T's properties once and loads the enum lists for enum and bool items. It then
        /// runs the callback and SetItemValue on each record. SetEnum gets a filtered list, but its
        /// items are the same objects passed to SetItemValue, so the lists it sets are seen there.
        /// </summary>
        public async Task FormatterEnumData<S>(S type, List<T> dataList, List<ComBoboxType> boolItems, List<CSVModel> itemList)
        {
            var props = typeof(T).GetProperties();
            SetEnum(type, boolItems, itemList.FindAll(l => l.IsEnum || l.IsBool));
            for (int i = 0; i < dataList.Count; i++)
            {
                var m = dataList[i];
                FormatterCallBack?.Invoke(m);
                SetItemValue(dataList[i], itemList, props);
            }
        }

        /// <summary>
        /// For an enum item, the list comes from a public field, not a property, of S named
        /// FieldName plus "List". For example, FieldName "Mode" reads field "ModeList", which is
        /// cast to List&lt;ComBoboxType&gt;. A null field value leaves EnumList unchanged. Every
        /// bool item gets the same boolItems list.
        /// </summary>
        public void SetEnum<S>(S type, List<ComBoboxType> boolItems, List<CSVModel> itemList)
        {
            if (itemList == null)
            {
                return;
            }
            var fields = typeof(S).GetFields();
            foreach (var item in itemList)
            {
                if (item.IsEnum)
                {
                    var fieldName = item.FieldName + "List";
                    if (fields.Any(l => l.Name.Equals(fieldName)))
                    {
                        var value = fields.First(l => l.Name.Equals(fieldName)).GetValue(type);
                        if (value != null)
                        {
                            item.EnumList = (List<ComBoboxType>)value;
                        }
                    }
                }
                else if (item.IsBool)
                {
                    item.EnumList = boolItems;
                }
            }
        }
        /// <summary>
        /// For each item where T has both FieldName and FieldName plus "Name" as properties, writes
        /// the display text of the raw value into the Name property. Numbers are written through
        /// ToString. A true bool takes the first list entry's Name and a false one takes the entry
        /// with Id 0, falling back to "ON" or "OFF". An enum takes the Name of the entry whose Id
        /// equals the parsed int. A null raw value, or an enum with no matching Id, leaves the Name
        /// property unchanged.
        /// </summary>
        public void SetItemValue(T model, List<CSVModel> itemList, PropertyInfo[] props)
        {
            foreach (var item in itemList)
            {
                if (props.Any(l => l.Name.Equals(item.FieldName)))
                {
                    var name = item.FieldName + "Name";
                    if (props.Any(l => l.Name.Equals(name)))
                    {
                        var prop = props.First(l => l.Name.Equals(item.FieldName));
                        var nameProp = props.First(l => l.Name.Equals(name));
                        var outValue = prop.GetValue(model);
                        if (outValue != null)
                        {
                            if (item.IsNum)
                            {
                                nameProp.SetValue(model, outValue.ToString());
                            }
                            else
                            {
                                if (item.IsBool && bool.TryParse(outValue.ToString(), out var boolValue))
                                {
                                    nameProp.SetValue(model, boolValue ? item.EnumList?.FirstOrDefault()?.Name ?? "ON" : item.EnumList?.FirstOrDefault(l => l.Id == 0)?.Name ?? "OFF");
                                }
                                else if (item.IsEnum && int.TryParse(outValue.ToString(), out var intValue))
                                {
                                    if (item.EnumList != null && item.EnumList.Any(l => l.Id.Equals(intValue)))
                                    {
                                        nameProp.SetValue(model, item.EnumList?.FirstOrDefault(l => l.Id.Equals(intValue))?.Name ?? "");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Does the reverse of SetItemValue: it reads text from the ImportName property and stores
        /// the raw value in the FieldName property. Property names are matched ignoring case.
        /// Returns false when any value could not be matched and a property named errorFieldName
        /// exists.
        /// </summary>
        public bool GetItemValueByName(T model, List<CSVModel> itemList, PropertyInfo[] props, string errorFieldName = "ErrorMessage")
        {
            var isScuuess = true;
            StringBuilder sb = new StringBuilder();
            var errorProp = props.FirstOrDefault(l => l.Name.Equals(errorFieldName, StringComparison.OrdinalIgnoreCase));
            foreach (var item in itemList)
            {
                if (!string.IsNullOrEmpty(item.ImportName) && props.Any(l => l.Name.Equals(item.ImportName, StringComparison.OrdinalIgnoreCase)) && props.Any(l => l.Name.Equals(item.FieldName, StringComparison.OrdinalIgnoreCase)))
                {
                    var prop = props.First(l => l.Name.Equals(item.FieldName, StringComparison.OrdinalIgnoreCase));
                    var nameProp = props.First(l => l.Name.Equals(item.ImportName, StringComparison.OrdinalIgnoreCase));
                    var outValue = nameProp.GetValue(model);
                    if (outValue != null)
                    {
                        var valueStr = outValue.ToString();
                        // Empty text is skipped unless IsMust is set. For a required field, empty
                        // text matches no rule and so goes to the error branch.
                        if ((item.IsMust || !string.IsNullOrEmpty(valueStr)))
                        {
                            // The text itself is stored, not the parsed decimal, so the target
                            // property must accept a string. Non-numeric text on a numeric item
                            // falls through to the checks below.
                            if (item.IsNum && decimal.TryParse(valueStr, out var outValue2))
                            {
                                prop.SetValue(model, valueStr);
                            }
                            else
                            {
                                if (item.IsBool && item.EnumList != null && item.EnumList.Any(l => (!string.IsNullOrEmpty(l.Name)) && l.Name.Equals(valueStr, StringComparison.OrdinalIgnoreCase)))
                                {
                                    var id = item?.EnumList?.Find(l => (!string.IsNullOrEmpty(l.Name)) && l.Name.Equals(valueStr, StringComparison.OrdinalIgnoreCase))?.Id ?? 0;
                                    // The stored bool is true only when the matched entry's Id is
                                    // 1.
                                    prop.SetValue(model, id == 1);
                                }
                                else if (item.IsEnum && item.EnumList != null && item.EnumList.Any(l => (!string.IsNullOrEmpty(l.Name)) && l.Name.Equals(valueStr, StringComparison.OrdinalIgnoreCase)))
                                {
                                    // Stores the Id of the first entry whose Name matches the
                                    // text, ignoring case.
                                    prop.SetValue(model, item?.EnumList?.FirstOrDefault(l => (!string.IsNullOrEmpty(l.Name)) && l.Name.Equals(valueStr, StringComparison.OrdinalIgnoreCase))?.Id ?? 0);
                                }
                                else
                                {
                                    if (errorProp != null)
                                    {
                                        isScuuess = false;
                                        var val = errorProp.GetValue(model);
                                        // Each failure appends the error property's value, a comma
                                        // and the column's ExportName plus " Error". With an empty
                                        // error property and failures on columns A and B, the
                                        // builder holds ",A Error,B Error", and Substring(1)
                                        // stores "A Error,B Error".
                                        sb.Append($"{val},{item.ExportName} Error");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (!isScuuess && errorProp != null && sb != null && sb.Length > 0)
            {
                errorProp.SetValue(model, sb.ToString().Substring(1));
            }
            return isScuuess;
        }

        /// <summary>
        /// Writes the header and every record through WriteRecords with the mapping of S. The
        /// StreamWriter's default encoding is used here, not GB2312. Exceptions are rethrown to the
        /// caller.
        /// </summary>
        public bool OnDownErrorList<S>(List<T> importChList, string filePath) where S : ClassMap
        {
            try
            {
                using var sw = new StreamWriter(filePath, append: false);
                var csv = new CsvWriter(sw, CultureInfo.InvariantCulture,false);
                csv.Context.RegisterClassMap<S>();
                csv.WriteRecords(importChList);
                csv.Flush();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The code-page provider is registered on each call before the lookup, because GB2312 is
        /// not among the encodings built into .NET Core.
        /// </summary>
        static Encoding GetGB2312Encoding()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312");
        }
    }
}
