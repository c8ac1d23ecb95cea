/*
 * Exports a list of records to a CSV file and reads a limited number of records back, with both
 * directions using a CsvHelper class map passed as a type parameter. Export writes the header,
 * then one row per item, and reports progress through the shared SetProgress callback after each
 * row. Import first checks the header row against the template fields, then maps the remaining
 * rows.
 */
using CsvHelper;
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using System.Globalization;
using System.Text;

namespace ZentaRo.Utils
{
    public class CSVHelper
    {
        /// <summary>
        /// 更新进度条
        /// </summary>
        public Action<double> SetProgress;
        /// <summary>
        /// 导出数据到文件
        /// </summary>
        /// <param name="selectedFile">CSV文件地址</param>
        /// <param name="List_Model">需要导出的数据列表</param>
        /// <param name="encoding">编码</param>
        public async Task ExportData<T, S>(string selectedFile, List<T> List_Model, Encoding encoding) where S : ClassMap
        {
            //打开文件写入流
            using StreamWriter? fileStream = new StreamWriter(selectedFile, false, encoding);

            using CsvWriter csv = new(fileStream, CultureInfo.InvariantCulture, false);
            //注册模板
            csv.Context.RegisterClassMap<S>();

            //写表头
            csv.WriteHeader<T>();

            // 换行
            await csv.NextRecordAsync();

            // 已处理记录数
            int processedRecords = 0;
            //总条数
            int count = List_Model.Count;
            //遍历写入数据
            foreach (var channel in List_Model)
            {
                csv.WriteRecord(channel);
                //换行
                await csv.NextRecordAsync();
                // 更新进度
                processedRecords++;
                // The long multiplication keeps processedRecords * 100 from overflowing int, and
                // integer division truncates: for example, 3 of 7 records gives 300 / 7 = 42. An
                // empty list never enters the loop, so count is never zero here.
                long percent = (processedRecords * 100L / count);
                //更新进度条
                SetProgress(percent);
            }
            return;
        }
        /// <summary>
        /// 从指定路径中读取指定行数
        /// </summary>
        /// <param name="csvModels">模板字段列表</param>
        public List<T> GetCsvFileData<T, S>(string file, List<CSVModel> csvModels, int count, Encoding encoding) where S : ClassMap
        {
            using StreamReader streamReader = new(file, encoding);
            using CsvReader csv = new(streamReader, CultureInfo.InvariantCulture, false);
            try
            {
                // The first row is consumed as the header, so GetRecords later starts at the data
                // rows.
                csv.Read();
                csv.ReadHeader();
                csv.ValidateHeader<S>();
                var headList = csv.HeaderRecord;
                // Every template field except those named "Error" must have its ExportName appear
                // exactly, case-sensitively, in the header. Any failure in this block, including
                // one thrown by ValidateHeader, is replaced with one generic exception.
                if (headList is not null && csvModels.Any(l => !headList.Any(x => x.Equals(l.ExportName))
                                                               && !l.Name.Equals("Error")))
                {
                    //如果表头和模板中的表头没有匹配上，抛出异常
                    throw new Exception($"TemplatErrMsg");
                }
            }
            catch (Exception)
            {
                //把异常信息抛出，在外层提示信息
                throw new Exception($"TemplatErrMsg");
            }
            //注册csv配置类
            csv.Context.RegisterClassMap<S>();
            //获取指定数量
            return csv.GetRecords<T>().Take(count).ToList();
        }
    }
}
