using CsvHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ZentaRo.Model.Spec.NR40.CSVMap.Channel;
using System.Globalization;

namespace ZentaRo.Pages.NR40.Channel
{
    public partial class Chanel
    {
        [Inject]
        private IJSRuntime JS { get; set; }

        /// <summary>
        /// The page, whose JS runtime downloadFileButton_Click hands the file to (sys.JS).
        /// </summary>
        private Chanel sys => this;

        /// <summary>
        /// Name the browser saves the download under.
        /// </summary>
        private string? downloadFileName;

        /// <summary>
        /// Writes the channels of the failed import, each with its error text, as CSV into
        /// downloadContent and names the file. True when there is no such list, which ends the
        /// download.
        /// </summary>
        private async Task<bool> GetContentAsync()
        {
            if (ImportChannelList == null)
            {
                return true;
            }
            if (ChannelMap.ChannelList.Any(l => l.Name.Equals("Error")))
            {
                ChannelMap.ChannelList.Find(l => l.Name.Equals("Error")).IsExport = true;
            }
            using var writer = new StringWriter();
            using var csv = new CsvWriter(writer, CultureInfo.InvariantCulture);
            csv.Context.RegisterClassMap<ChannelMap>();
            await csv.WriteRecordsAsync(ImportChannelList);
            await csv.FlushAsync();
            downloadContent = writer.ToString();
            downloadFileName = "Channel_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
            return false;
        }
    }
}
