/*
 * Supplies the option lists that the channel editor's selection controls use, each entry pairing a
 * display Name with a numeric Id, and the deletion handler for channel records. Some lists start
 * with fixed choices, some start empty, and some hold only an Id 0 "None"-style entry. The two
 * helpers rewrite names in place through the string overload of T. The deletion handler keeps
 * List_Model numbering contiguous after a removal and then asks the component to render again.
 */
using Avalonia.Controls;
using Avalonia.Media;
using BlazorComponent;
using CsvHelper;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using System.Collections.Frozen;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace ZentaRo.Pages.NR40.Channel
{
    public partial class Chanel : ProComponentBase
    {
        //当前页码
        private int _page { get; set; } = 1;
        //页码
        private int PageListLen = 8;
        private int pageLength { get; set; } = 1;
        //显示页数
        private int RealpageLength { get; set; } = 1;
        public List<LinkageComBoboxType> ChTypeList = new();
        /// <summary>
        /// The Ids are 0 and 2, not 0 and 1, so code that looks up power by list position instead
        /// of by Id would pick the wrong entry.
        /// </summary>
        public List<ComBoboxType> PowerList = new()
        {
            new(){ Name="低",Id=0},
            new(){ Name="高",Id=2}
        };
        public List<ComBoboxType> BandWidthList = new()
        {
            new(){ Name="窄带(12.5KHz)",Id=0},
            new(){ Name="宽带(25KHz)",Id=1}
        };
        public List<ComBoboxType> TXContactNameList = new();
        public List<ComBoboxType> TXContactNames = new();
        /// <summary>
        /// Starts with only the Id 0 "无" (none) entry, as do ScanList, TxTimeoutTimeList,
        /// TXSignalingSystemList, AnaAlarmSysList, EmergencySystemList, RxGroupList and
        /// EncryptKeyList with their single Id 0 items.
        /// </summary>
        public List<ComBoboxType> RadioIDList = new()
        {
            new(){Name="无",Id=0},
        };
        public List<ComBoboxType> OptionSignalList = new()
        {
            new(){ Name="无",Id=0},
            new(){ Name="双音多频",Id=1}
        };
        /// <summary>
        /// The digital and analog busy-lock lists share Ids 0 and 1 and differ only at Id 2, which
        /// is color code idle here and subtone mismatch in BusyLockAna.
        /// </summary>
        public List<ComBoboxType> BusyLockDig = new()
        {
            new(){ Name="允许发射",Id=0 },
            new(){ Name="信道空闲",Id=1 },
            new(){ Name="色码空闲",Id=2 }
        };
        public List<ComBoboxType> BusyLockAna = new()
        {
            new(){ Name="允许发射",Id=0 },
            new(){ Name="信道空闲",Id=1 },
            new(){ Name="亚音不匹配",Id=2 }
        };
        public List<ComBoboxType> ScanList = new()
        {
            new(){ Name="None",Id=0 },
        };
        public List<ComBoboxType> TxTimeoutTimeList = new()
        {
            new(){ Name="无限制",Id=0 },
        };
        public List<ComBoboxType> PTTIDList = new()
        {
            new(){ Name="Close",Id=0 },
            new(){ Name="BOT",Id=1 },
            new(){ Name="EOT",Id=2 },
            new(){ Name="16204",Id=3 },
        };
        public List<ComBoboxType> RXSignalingSystemList = new();
        public List<ComBoboxType> TXSignalingSystemList = new()
        {
            new(){ Name="None",Id=0 },
        };
        public List<ComBoboxType> RxSqlModeList = new()
        {
            new(){ Name="AlarmToneMode_CarrierWave",Id=0 },
            new(){ Name="11869",Id=1 },
            new(){ Name="11870",Id=2 },
            new(){ Name="11871",Id=3 },
            new(){ Name="11872",Id=4 },
        };
        /// <summary>
        /// Holds the first two entries of RxSqlModeList with the same Ids, so a value valid here is
        /// also valid there but not the other way round.
        /// </summary>
        public List<ComBoboxType> MoniSqlModeList = new()
        {
            new(){ Name="AlarmToneMode_CarrierWave",Id=0 },
            new(){ Name="11869",Id=1 },
        };
        public List<ComBoboxType> ChChangeSqlModeList = new()
        {
            new(){ Name="RxSquelchMode",Id=0 },
            new(){ Name="MonitorSquelchMode",Id=1 },
        };
        public List<ComBoboxType> SqlLevelList = new()
        {
            new(){ Name="11873",Id=0 },
            new(){ Name="11874",Id=1 },
            new(){ Name="11875",Id=2 },
        };
        public List<ComBoboxType> AnaAlarmSysList = new()
        {
            new(){ Name="None",Id=0 },
        };
        public List<ComBoboxType> RstModeList = new()
        {
             new(){ Name="11876",Id=0 },
             new(){ Name="11877",Id=1 },
             new(){ Name="11878",Id=2 },
             new(){ Name="11879",Id=3 },
        };
        public List<ComBoboxType> EmergencySystemList = new()
        {
            new(){ Name="None",Id=0 },
        };
        public List<ComBoboxType> ColorCodeList = new();
        public List<ComBoboxType> SlotOperationList = new()
        {
            new(){ Name="时隙 1",Id=0 },
            new(){ Name="时隙 2",Id=1 },
        };
        public List<ComBoboxType> DMR_ModeList = new()
        {
            new(){ Name="单工",Id=0 },
            new(){ Name="中继",Id=1 },
            new(){ Name="双时隙",Id=2 },
        };
        public List<ComBoboxType> RxGroupList = new()
        {
            new(){ Name="None",Id=0 },
        };
        public List<ComBoboxType> EncryptTypeList = new()
        {
            new(){ Name="基本",Id=0 },
            new(){ Name="AES",Id=1 },
            new(){ Name="ARC4",Id=2 },
        };
        //加密方式
        public List<ComBoboxType> ScramblerList = new()
        {
            new(){ Name="3000HZ",Id=0 },
            new(){ Name="3100HZ",Id=1 },
            new(){ Name="3200HZ",Id=2 },
            new(){ Name="3290HZ",Id=3 },
            new(){ Name="3300HZ",Id=4 },
            new(){ Name="3380HZ",Id=5 },
        };
        public List<ComBoboxType> EncryptKeyList = new()
        {
            new(){ Name="None",Id=0 },
        };
        #region 多语言
        /// <summary>
        /// Overwrites Name in place, so running it twice on the same item passes an already
        /// converted name back into T.
        /// </summary>
        private void T(ComBoboxType l) => l.Name = T(l.Name);
        /// <summary>
        /// Leaves Name untouched and writes the result to ExportName, so repeated calls always
        /// start again from the same Name.
        /// </summary>
        private void CSVItemT(CSVModel l) => l.ExportName = T(l.Name);
        #endregion

        //删除选项
        private async Task OnDeleteClick(NR40_Channel item)
        {
            // If item is not in the list, Remove changes nothing, and the renumbering below still
            // runs over the whole list.
            List_Model.Remove(item);
            // Renumbers every remaining record so the removal leaves no gap. For example, removing
            // the second of three records gives the other two ChNum 0 and 1 and Index "1" and "2".
            for (int i = 0; i < List_Model.Count; i++)
            {
                NR40_Channel record = List_Model[i];
                //赋值
                record.ChNum = i;
                //以一递增
                record.Index = (i + 1).ToString();
            }
            // InvokeAsync runs StateHasChanged on the component's dispatcher, so the view
            // re-renders with the new list and numbering.
            await InvokeAsync(StateHasChanged);
        }
    }
}
