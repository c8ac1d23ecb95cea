/*
 * Drives an editable table of up to eight DTMF system records, kept in the shared
 * CpsHelper.Spec.H1Cps.H1_Table dictionary under "H1_DTMFSystemList". On start it loads the saved
 * list or creates one default row. It builds the option lists behind each combo column and fills
 * each row's display-name fields from them. Rows switch between text display and edit controls
 * when clicked. Every change, delete, add or import writes the list back to the table through
 * SaveConfig, and deleting a row also renumbers the channel settings that point at it. CSV export
 * and import run through the map's column models, with a progress dialog shown and an error dialog
 * opened when imported cells do not match any option.
 */
using BlazorComponent;

using BlazorDatasheet.Core.Data;

using CpsHelper.Spec;

using CsvHelper;

using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.WebView;
using Microsoft.JSInterop;


using ZentaRo.Model.Spec.H1.CSVMap.DTMF;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;

using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

using Toolbelt.Blazor.HotKeys2;

using Action = System.Action;
using Environment = System.Environment;
using ModalActionEventArgs = Masa.Blazor.Presets.ModalActionEventArgs;

namespace ZentaRo.Pages.H1.AnalogServices.DTMF;

/// <summary>
/// Routable page whose markup is built by hand in BuildRenderTree rather than from a template.
/// </summary>
[Route("/H1/DTMFSystem")]

public class DTMFSystem : ProComponentBase
{

    #region 注入

    [Inject] private UtilService UtilSer { get; set; }

    [Inject] private AvaloniaFileService FileService { get; set; }

    [Inject] private IPopupService PopupService { get; set; }

    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }

    [Inject] private NavigationManager NavMan { get; set; }

    [Inject] private ISessionStorageService SessionStorageSer { get; set; }

    [Inject] private ILocalStorageService LocalStorageSer { get; set; }

    #endregion 注入



    /// <summary>
    /// Working list of rows, which is the same list object stored in the shared table and the
    /// collection the table's Virtualize renders.
    /// </summary>
    [Parameter]
    public List<ZentaRo.Model.Spec.H1.List.H1_DTMFSystem> List_Model { get; set; }

    /// <summary>
    /// Slice of List_Model for the current page. It is set during initialization and by
    /// PageChanged, not by add, delete or import.
    /// </summary>
    public List<ZentaRo.Model.Spec.H1.List.H1_DTMFSystem> PageList { get; set; }

    /// <summary>
    /// One-based page number that PageChanged uses to compute the skip offset.
    /// </summary>
    private int _page { get; set; } = 1;

    /// <summary>
    /// Page size, eight rows, which matches the eight-row cap in OnAdd and ImportData.
    /// </summary>
    private int PageListLen = 8;
    /// <summary>
    /// Number of pages, set by GetPageLen as a ceiling of row count over PageListLen.
    /// </summary>
    private int pageLength { get; set; } = 1;

    /// <summary>
    /// The option lists are public fields and not properties, because SetEnum finds them by
    /// reflection with GetFields(), which returns public fields only, under the name of the CSV
    /// field plus "List".
    /// </summary>
    public List<ComBoboxType> DigitSpeedList = new List<ComBoboxType>();

    public List<ComBoboxType> FirstDigitDelayTimeList = new List<ComBoboxType>();

    public List<ComBoboxType> FirstDigitTimeList = new List<ComBoboxType>();

    /// <summary>
    /// Fixed options whose Id is a tenth of the shown value: the default ToneE_F_Time of 10
    /// displays as "100".
    /// </summary>
    public List<ComBoboxType> ToneE_F_TimeList = new List<ComBoboxType>()
    {
          new ComBoboxType(){Name = "100",Id =10 },
          new ComBoboxType(){Name = "500",Id =50 },
          new ComBoboxType(){Name = "1000",Id =100 },
    };

    /// <summary>
    /// Built in OnInitializedAsync with Id 0 as a translated label, Ids 1 to 14 as the digits 0 to
    /// 13, then "*" and "#" as 15 and 16.
    /// </summary>
    public List<ComBoboxType> DCodeAssignmentList = new List<ComBoboxType>();

    public List<ComBoboxType> GroupCodeList = new List<ComBoboxType>();


    public List<ComBoboxType> TranspondList = new List<ComBoboxType>();

    public List<ComBoboxType> MiddleCodeList = new List<ComBoboxType>();

    public List<ComBoboxType> DTMFsignallingList = new List<ComBoboxType>();

    public List<ComBoboxType> TranspondTimeList = new List<ComBoboxType>();

    /// <summary>
    /// Bound to the import error modal's Value. It is set to true when an import finds mismatches
    /// and cleared by OnCancel or a successful error download.
    /// </summary>
    private bool dialog { get; set; }

    /// <summary>
    /// 导入的数表
    /// </summary>
    public List<H1_DTMFSystem> ImportDTMFSystemList { get; set; }

    /// <summary>
    /// 进度条弹窗
    /// </summary>
    private ProgressDlg progressDlg { get; set; }
    #region 页面初始化
    /// <summary>
    /// The option lists are filled before the final loop, which calls FormatterItem. FormatterItem
    /// looks each value up in those lists, so running it earlier would leave every display name
    /// empty.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        #region 对码表初始化 

        // A missing key or a stored value of another type leaves savedList null, and the default
        // row is used instead.
        List<H1_DTMFSystem> savedList = null;
        if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_DTMFSystemList"))
        {
            savedList = CpsHelper.Spec.H1Cps.H1_Table["H1_DTMFSystemList"] as List<H1_DTMFSystem>;
        }
        // The fallback holds a single row. Its Alias uses the "DTMFSystemList" key, while OnAdd
        // names rows with the "DTMFSystem" key.
        List_Model = savedList ?? new List<H1_DTMFSystem>()
        {
          new H1_DTMFSystem()
          {
              DataSheetIndex = 0,
              Alias = T("DTMFSystemList") + " 1",//别名
              DigitSpeed = 0,
              FirstDigitDelayTime=2,
              FirstDigitTime=0,
              ToneE_F_Time=10,
              DCodeAssignment=0,
              SystemFlag=0,
              DTMFsignalling=1,
              GroupCode=0,
              Transpond=0,
              MiddleCode=1,
              TranspondTime=0,
          }
        };

        // Takes at most the first eight rows as the first page.
        PageList = List_Model.Take(PageListLen).ToList();

        // Example: 9 rows gives 9 / 8 = 1 with a remainder of 1, so pageLength becomes 2.
        GetPageLen();
        #region 数字呼号速度
        // Lists are cleared first so a second initialization does not duplicate entries. Id i - 1
        // maps to i * 50, so Id 0 shows "50" and Id 9 shows "500".
        DigitSpeedList.Clear();
        for (int i = 1; i <= 10; i++)
        {
            DigitSpeedList.Add(new ComBoboxType() { Name = (i * 50).ToString(), Id = i - 1 });
        }
        #endregion 数字呼号速度
        #region 数字呼号首位延时时间
        // Here Id equals i, so the default FirstDigitDelayTime of 2 shows as "200", and Id 0 shows
        // "0".
        FirstDigitDelayTimeList.Clear();
        for (int i = 0; i <= 10; i++)
        {
            FirstDigitDelayTimeList.Add(new ComBoboxType() { Name = (i * 100).ToString(), Id = i });
        }
        #endregion 数字呼号首位延时时间
        #region 数字呼号首位时长
        // Id i - 1 maps to i * 100, so the default FirstDigitTime of 0 shows as "100".
        FirstDigitTimeList.Clear();
        for (int i = 1; i <= 10; i++)
        {
            FirstDigitTimeList.Add(new ComBoboxType() { Name = (i * 100).ToString(), Id = i - 1 });
        }
        #endregion 数字呼号首位时长
        #region DTMF码分配
        // Only the first entry goes through T. The digit names are the plain decimal text of i -
        // 1.
        DCodeAssignmentList.Clear();
        DCodeAssignmentList.Add(new ComBoboxType() { Name = T("DCode"), Id = 0 });
        for (int i = 1; i <= 14; i++)
        {
            DCodeAssignmentList.Add(new ComBoboxType() { Name = Convert.ToByte(i - 1).ToString(), Id = i });
        }
        DCodeAssignmentList.Add(new ComBoboxType() { Name = "*", Id = 15 });
        DCodeAssignmentList.Add(new ComBoboxType() { Name = "#", Id = 16 });
        #endregion DTMF码分配
        #region DTMF群呼码表
        // Group-call options: Id 0 is the translated OFF label, Ids 1 to 6 are A, B, C, D, * and
        // #.
        GroupCodeList = new List<ComBoboxType>()
            {
                new ComBoboxType(){Name = T("OFF"),Id=0},
                new ComBoboxType(){Name = "A",Id=1},
                new ComBoboxType(){Name = "B",Id=2},
                new ComBoboxType(){Name = "C",Id=3},
                new ComBoboxType(){Name = "D",Id=4},
                new ComBoboxType(){Name = "*",Id=5},
                new ComBoboxType(){Name = "#",Id=6},
            };
        #endregion DTMF群呼码表
        #region 转播
        // TranspondList is replaced here but is neither rendered as a column nor formatted in
        // FormatterItem.
        TranspondList = new List<ComBoboxType>()
            {
                 new ComBoboxType(){Name = T("OFF"),Id=0},
                 new ComBoboxType(){Name = T("Alert"),Id=1},
                 new ComBoboxType(){Name = T("AlertandTranspond"),Id=2},
            };
        #endregion 转播
        #region DTMF信令选择
        // The default DTMFsignalling of 1 selects the second entry.
        DTMFsignallingList = new List<ComBoboxType>()
            {
                 new ComBoboxType(){Name = T("SelectiveCall"),Id=0},
                 new ComBoboxType(){Name = T("CodeSquelch"),Id=1},
            };
        #endregion DTMF信令选择
        #region 中文码表
        // Id 1 shows "0" and Id 13 shows "12", so the default MiddleCode of 1 displays as "0". Ids
        // 14 and 15 are "*" and "#".
        MiddleCodeList.Clear();
        for (int i = 1; i <= 13; i++)
        {
            MiddleCodeList.Add(new ComBoboxType() { Name = Convert.ToByte(i - 1).ToString(), Id = i });
        }
        MiddleCodeList.Add(new ComBoboxType() { Name = "*", Id = 14 });
        MiddleCodeList.Add(new ComBoboxType() { Name = "#", Id = 15 });
        #endregion 中文码表
        #region 转播延时计时
        // Id 0 is OFF and Ids 1 to 180 show their own number, which gives 181 entries.
        TranspondTimeList.Clear();

        TranspondTimeList.Add(new ComBoboxType() { Name = T("OFF"), Id = 0 });
        for (int i = 1; i <= 180; i++)
        {
            TranspondTimeList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
        }
        #endregion 转播延时计时


        // Renumbers rows so DataSheetIndex is zero-based and Index is its one-based display text,
        // whatever was stored. It then fills each row's display names.
        for (int i = 0; i < List_Model.Count; i++)
        {
            var item = List_Model[i];
            item.DataSheetIndex = i;
            item.Index = (i + 1).ToString();
            FormatterItem(item);
        }

        #endregion 对码表初始化

        return base.OnInitializedAsync();
    }
    #endregion 页面初始化

    #region 业务功能
    /// <summary>
    /// 删除数据
    /// 当前行减一
    /// </summary>
    /// <param name="item"></param>
    private async Task DeleteItem(ZentaRo.Model.Spec.H1.List.H1_DTMFSystem item)
    {
        // The last remaining row is never removed. The user gets an info snackbar and nothing
        // changes.
        if (List_Model.Count == 1)
        {
            await ShowMsgInfo(T("LastOneCanNot2Del"), AlertTypes.Info);
            return;
        }
        #region 清空告警系统参数配置
        //通道编码配置:接收信令系统
        /*                 
        若选择通道工作模式为DTMF：
        若此处设置为选择的此条告警系统，
        则将通道编码配置中的：接收信令系统设置为【关闭】;
        若大于此条告警系统，
        则将通道编码配置中的：接收信令系统减1*/
        if (item.DataSheetIndex != null)
        {
            if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_ChannelList"))
            {
                var ChannelList = CpsHelper.Spec.H1Cps.H1_Table["H1_ChannelList"] as List<H1_Channel>;

                // Channels store the DTMF system as a one-based number, so the row at
                // DataSheetIndex 2 is referenced as 3. A value of 0 means off.
                var alarmIndex = item.DataSheetIndex.Value + 1; //告警系统索引从1开始

                // First pass: channels in DTMF mode (OptionSignal 1) that point at the deleted
                // system are set to 0. This must run before the shift below. Otherwise a channel
                // pointing at the next system would be decremented onto the deleted number and
                // then cleared.
                if (ChannelList != null && ChannelList.Any(l =>
                {
                    if (l.OptionSignal.HasValue)
                        if (l.OptionSignal == 1)
                            if (l.RXSignalingSystem != null)
                                return l.RXSignalingSystem.Equals(alarmIndex);
                    return false;
                }))
                {
                    ChannelList.FindAll(l =>
                    {
                        if (l.OptionSignal != null && l.OptionSignal == 1)
                            if (l.RXSignalingSystem != null)
                                return l.RXSignalingSystem == alarmIndex;
                        return false;
                    }).ForEach(l =>
                    {
                        l.RXSignalingSystem = 0;
                    });
                }
                // Second pass: DTMF channels that point past the deleted system move down by one
                // so they keep their system. Example: deleting alarmIndex 3 leaves a channel at 3
                // as 0 and changes a channel at 5 to 4.
                if (ChannelList != null && ChannelList.Any(l =>
                {
                    if (l.OptionSignal != null && l.OptionSignal == 1)
                        if (l.RXSignalingSystem != null && l.RXSignalingSystem > 1 && l.RXSignalingSystem > alarmIndex)
                            return true;
                    return false;
                }))
                {
                    ChannelList.FindAll(l =>
                    {
                        if (l.OptionSignal != null && l.OptionSignal == 1)
                            if (l.RXSignalingSystem != null)
                                if (l.RXSignalingSystem > 1)
                                    if (l.RXSignalingSystem > alarmIndex)
                                        return true;
                        return false;
                    }).ForEach(l =>
                    {
                        l.RXSignalingSystem = l.RXSignalingSystem - 1;
                    }); ;
                }
            }
        }
        #endregion 清空告警系统参数配置
        // Remove matches by reference, so the exact row object passed from the table is removed.
        List_Model.Remove(item);
        #region 数据序列
        // Closes the gap in numbering so DataSheetIndex stays 0..Count-1 and matches the one-based
        // channel references adjusted above.
        for (int i = 0; i < List_Model.Count; i++)
        {
            var item1 = List_Model[i];
            item1.DataSheetIndex = i;
            item1.Index = (i + 1).ToString();
        }
        #endregion 数据序列
        // Writes the list back to the shared table before the page re-renders.
        SaveConfig();

        //页面刷新
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Bound to the row's onclick. A row already in edit mode is left alone, which keeps clicks
    /// inside its inputs from resetting it.
    /// </summary>
    private void DoubleClickRow(H1_DTMFSystem item)
    {
        if (item != null && item.IsEdit)
        {
            return;
        }

        // Only this method sets IsEdit, so at most one row is in edit mode. The previous one gets
        // its display names rebuilt from the values chosen while editing, then returns to text
        // mode.
        var editItem = List_Model.FirstOrDefault(l => l.IsEdit);
        if (editItem != null)
        {
            FormatterItem(editItem);
            editItem.IsEdit = false;
        }
        // item is dereferenced here without a null check, so callers pass a row.
        item.IsEdit = true;
        StateHasChanged();
    }

    /// <summary>
    /// Each name is looked up by matching Id in the option list. A null value or an Id missing from
    /// the list gives an empty string, so a cell shows blank and does not throw. Example:
    /// DigitSpeed 0 finds Id 0 in DigitSpeedList and shows "50".
    /// </summary>
    private async void FormatterItem(H1_DTMFSystem item)
    {
        //数字呼号速度
        item.DigitSpeedName = item.DigitSpeed != null && DigitSpeedList != null && DigitSpeedList.Any(l => l.Id.Equals(item.DigitSpeed)) ? DigitSpeedList.First(l => l.Id.Equals(item.DigitSpeed)).Name : "";
        //数字呼号首位延时时间
        item.FirstDigitDelayTimeName = item.FirstDigitDelayTime != null && FirstDigitDelayTimeList != null && FirstDigitDelayTimeList.Any(l => l.Id.Equals(item.FirstDigitDelayTime)) ? FirstDigitDelayTimeList.First(l => l.Id.Equals(item.FirstDigitDelayTime)).Name : "";
        //数字呼号首位时长
        item.FirstDigitTimeName = item.FirstDigitTime != null && FirstDigitTimeList != null && FirstDigitTimeList.Any(l => l.Id.Equals(item.FirstDigitTime)) ? FirstDigitTimeList.First(l => l.Id.Equals(item.FirstDigitTime)).Name : "";
        //双音和*#音
        item.ToneE_F_TimeName = item.ToneE_F_Time != null && ToneE_F_TimeList != null && ToneE_F_TimeList.Any(l => l.Id.Equals(item.ToneE_F_Time)) ? ToneE_F_TimeList.First(l => l.Id.Equals(item.ToneE_F_Time)).Name : "";
        //DTMF码分配
        item.DCodeAssignmentName = item.DCodeAssignment != null && DCodeAssignmentList != null && DCodeAssignmentList.Any(l => l.Id.Equals(item.DCodeAssignment)) ? DCodeAssignmentList.First(l => l.Id.Equals(item.DCodeAssignment)).Name : "";
        //DTMF侧音
        item.IsSidetoneName = item.IsSidetone ? T("开启") : T("关闭");
        //DTMF群呼码表
        item.GroupCodeName = item.GroupCode != null && GroupCodeList != null && GroupCodeList.Any(l => l.Id.Equals(item.GroupCode)) ? GroupCodeList.First(l => l.Id.Equals(item.GroupCode)).Name : "";
        //中文码表
        item.MiddleCodeName = item.MiddleCode != null && MiddleCodeList != null && MiddleCodeList.Any(l => l.Id.Equals(item.MiddleCode)) ? MiddleCodeList.First(l => l.Id.Equals(item.MiddleCode)).Name : "";
        //DTMF信令选择
        item.DTMFsignallingName = item.DTMFsignalling != null && DTMFsignallingList != null && DTMFsignallingList.Any(l => l.Id.Equals(item.DTMFsignalling)) ? DTMFsignallingList.First(l => l.Id.Equals(item.DTMFsignalling)).Name : "";
        //转播延时计时
        item.TranspondTimeName = item.TranspondTime != null && TranspondTimeList != null && TranspondTimeList.Any(l => l.Id.Equals(item.TranspondTime)) ? TranspondTimeList.First(l => l.Id.Equals(item.TranspondTime)).Name : "";
    }

    /// <summary>
    /// Runs on each input event of the PTT-ID end-of-transmission cell.
    /// </summary>
    private async void PttIdEOTVer(H1_DTMFSystem item)
    {
        // Non-empty text is replaced by the result of CommUtil.GetIntNumStr with a length of 12.
        // Null becomes "", so later code sees a string. The three handlers below follow the same
        // pattern for their fields.
        if (!string.IsNullOrEmpty(item.PttIdEOTStr))
        {
            item.PttIdEOTStr = CommUtil.GetIntNumStr(item.PttIdEOTStr, 12);
        }
        else
        {
            item.PttIdEOTStr = "";
        }
    }

    private async void PttIdBOTVer(H1_DTMFSystem item)
    {
        if (!string.IsNullOrEmpty(item.PttIdBOTStr))
        {
            item.PttIdBOTStr = CommUtil.GetIntNumStr(item.PttIdBOTStr, 12);
        }
        else
        {
            item.PttIdBOTStr = "";
        }
    }

    private async void StunCodeVer(H1_DTMFSystem item)
    {
        if (!string.IsNullOrEmpty(item.StunCodeStr))
        {
            item.StunCodeStr = CommUtil.GetIntNumStr(item.StunCodeStr, 12);
        }
        else
        {
            item.StunCodeStr = "";
        }
    }

    private async void DeadCodeVer(H1_DTMFSystem item)
    {
        if (!string.IsNullOrEmpty(item.DeadCodeStr))
        {
            item.DeadCodeStr = CommUtil.GetIntNumStr(item.DeadCodeStr, 12);
        }
        else
        {
            item.DeadCodeStr = "";
        }
    }

    /// <summary>
    /// Keeps the sidetone display text in step with the checkbox, using the same two translated
    /// labels as FormatterItem.
    /// </summary>
    private async void IsSidetoneOnChange(H1_DTMFSystem item)
    {
        item.IsSidetoneName = item.IsSidetone ? T("开启") : T("关闭");
    }

    /// <summary>
    /// 保存编辑数据
    /// </summary>
    private bool SaveConfig()
    {
        try
        {
            // Dictionary.Add throws on a duplicate key, so any existing entry is removed first.
            // The stored value is the List_Model object itself.
            if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_DTMFSystemList"))
            {
                CpsHelper.Spec.H1Cps.H1_Table.Remove("H1_DTMFSystemList");
            }
            // A failure is logged at info level and reported as false. No caller here checks the
            // result.
            CpsHelper.Spec.H1Cps.H1_Table.Add("H1_DTMFSystemList", List_Model);
        }
        catch (Exception ex)
        {
            LogsUtil.Info(ex.ToString());
            return false;
        }
        return true;
    }

    /// <summary>
    /// 展示提示信息
    /// </summary>
    /// <returns></returns>

    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        // Queues a snackbar through the popup service, so messages appear in order and do not
        // replace each other.
        return PopupService.EnqueueSnackbarAsync(content, type);
    }

    /// <summary>
    /// 添加项
    /// </summary>
    private void OnAdd()
    {
        // Any exception during add is swallowed and the list is left as it was before the failing
        // step.
        try
        {
            // Hard cap of eight rows, the same limit ImportData trims to.
            if (List_Model.Count >= 8)
            {
                ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                return;
            }
            //选择一个未使用的数据名称
            int index = 1;
            // Picks the first free "name n". Example: with "X 1" and "X 2" present, the loop stops
            // at 3. The check stops after Count tries, so the result is at most Count + 1.
            var name = T("DTMFSystem");
            // Alias.Equals is called on each row, so every row is expected to have a non-null
            // Alias.
            while (index <= List_Model.Count && List_Model.Any(l => l.Alias.Equals($"{name} {index}")))
            {
                index++;
            }
            var item = new H1_DTMFSystem()
            {
                Alias = $"{name} {index}",
                DigitSpeed = 0,
                FirstDigitDelayTime = 2,
                FirstDigitTime = 0,
                ToneE_F_Time = 10,
                DCodeAssignment = 0,
                IsSidetone = false,
                DTMFsignalling = 1,
                GroupCode = 0,
                MiddleCode = 1,
                TranspondTime = 0
            };

            // Continues numbering after the highest DataSheetIndex. Max over the nullable selector
            // returns null for an empty list or all-null indexes, so ?? turns that into 0.
            // Example: indexes 0 to 2 give 3 and Index "4".
            item.DataSheetIndex = List_Model?.Max(l => l.DataSheetIndex) + 1 ?? 0;
            item.Index = item.DataSheetIndex + 1 + "";

            FormatterItem(item);
            List_Model.Add(item);
            SaveConfig();
        }
        catch (Exception ex)
        {
            return;
        }
    }

    /// <summary>
    /// 导出数据
    /// </summary>
    private async void OnExport()
    {
        try
        {
            //获取选择的文件路径
            var csvFileName = "DTMFSystem_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
            // The file service returns the chosen path, or an empty or null value when the user
            // cancels, which ends the export quietly.
            var selectedFile = await FileService.SaveCsvFile(csvFileName);

            if (string.IsNullOrEmpty(selectedFile))
            {
                return;
            }

            // progressDlg is filled by the reference capture in BuildRenderTree, so it is only
            // available after the first render.
            progressDlg.ProgressTip = T("Exporting");
            progressDlg.ShowDlg();
            progressDlg.CurrentProgress = 0;

            #region 枚举

            #region 向枚举项添加枚举列表
            // Fills each enum or bool column model's EnumList before the CSV helper writes the
            // rows.
            SetEnum();

            #endregion 向枚举项添加枚举列表

            var enumList = DTMFSystemMap.cSVModels.Where(l => l.IsEnum || l.IsBool);
            var properties = typeof(H1_DTMFSystem).GetProperties();

            #endregion 枚举

            // Marks the Error column not exported and refreshes translated headers so the file
            // uses the current language.
            SetCsvFileName();
            var csv = new CSVHelper();
            csv.SetProgress = SetExportProgress;
            // The CSV write runs off the UI thread. SetExportProgress is passed as the callback
            // for progress reports, and the file is written in GB2312.
            await Task.Run(async () =>
            {
                await csv.ExportData<H1_DTMFSystem, DTMFSystemMap>(selectedFile, List_Model, GetGB2312Encoding());
            });
            await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
            progressDlg.Close();
        }
        catch (Exception ex)
        {
            var error = ex;
            progressDlg.Close();
            LogsUtil.Error(error.Message);
            await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
        }
    }

    private void SetExportProgress(double progressNum)
    {
        // Progress only moves forward. A report lower than the current value is ignored, so the
        // bar never jumps back.
        if (progressDlg.CurrentProgress < progressNum) { progressDlg.SetProgress(progressNum); }
    }

    /// <summary>
    /// 导入数据
    /// </summary>
    private async void OnImport()
    {
        try
        {
            //获取选择的文件路径
            var file = await FileService.SelectCSVFile();

            // An empty path means the picker was cancelled, and no dialog is shown.
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            //显示进度条
            progressDlg.ProgressTip = T("Importing");
            progressDlg.ShowDlg();
            SetCsvFileName();
            // ImportData runs on a worker thread. It reports its own errors and success, so this
            // handler only closes the dialog afterwards.
            await Task.Run(async () =>
            {
                await ImportData(file);
            });

            progressDlg.Close();
        }
        catch (Exception ex)
        {
            var error = ex;
            progressDlg.Close();
            LogsUtil.Error(error.Message);
            await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
        }
    }

    /// <summary>
    /// 导入数据
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    private async Task ImportData(string file)
    {
        //错误信息初始化,预处理        
        #region 错误信息初始化,预处理
        #region 创建导入的字典
        ImportDTMFSystemList = new List<H1_DTMFSystem>();
        int i = 0;
        try
        {
            var csvHelper = new CSVHelper();
            // The CSV helper reads rows through DTMFSystemMap's column models in GB2312. A read
            // failure is shown as a translated snackbar of the exception message and the import
            // ends without touching List_Model.
            ImportDTMFSystemList = csvHelper.GetCsvFileData<H1_DTMFSystem, DTMFSystemMap>(file, DTMFSystemMap.cSVModels, 8, GetGB2312Encoding());
        }
        catch (Exception ex)
        {
            var error = ex;
            //关闭进度条
            progressDlg.Close();
            #region 弹出错误信息
            await ShowMsgInfo(T(error.Message), AlertTypes.Error);
            #endregion 弹出错误信息
            LogsUtil.Info(error.ToString());
            return;
        }

        #endregion 创建导入的字典

        int count = 0;
        bool isSuccess = true;
        // total is taken before trimming, so the progress ratio below uses the full row count of
        // the file.
        int total = ImportDTMFSystemList.Count;
        // Rows beyond the eighth are dropped from the end, keeping the first eight.
        for (i = ImportDTMFSystemList.Count - 1; i >= 8; i--) { ImportDTMFSystemList.RemoveAt(i); }
        #endregion 错误信息初始化,预处理

        #region 枚举
        #region 表值与值的映射初始化

        #region 向枚举项添加枚举列表

        // EnumList must be filled before the lookups below, which compare each imported display
        // name against those options.
        SetEnum();

        #endregion 向枚举项添加枚举列表

        var enumList = DTMFSystemMap.cSVModels.Where(l => l.IsEnum || l.IsBool);
        var properties = typeof(H1_DTMFSystem).GetProperties();
        #endregion 表值与值的映射初始化

        #endregion 枚举
        // Each row is renumbered from zero in file order, replacing any index read from the file.
        foreach (var item in ImportDTMFSystemList)
        {
            #region 序号
            if (count >= 8)
            {
                break;
            }
            item.DataSheetIndex = count;
            item.Index = count + 1 + "";
            // Integer percentage of rows started. Example: with total 4 the steps are 0, 25, 50
            // and 75, and the final 100 is set only on success.
            var progress = count * 100 / total;//进度计算
            if (progressDlg.CurrentProgress < progress) { progressDlg.SetProgress(progress); }
            count++;
            #endregion 序号
            #region 值处理
            if (!string.IsNullOrWhiteSpace(item.Alias))
            {
                item.Alias = item.Alias;
                // 检查输入的长度是否超过16个字节
                if (GetGB2312Encoding().GetByteCount(item.Alias) > 16)
                {
                    // Alias is cut to 16 GB2312 bytes without splitting a character, the same
                    // limit ValidateAlias applies when typing.
                    item.Alias = SubstringByBytes(item.Alias, 16);  // 如果超过了，截取前16个字节
                }
            }
            item.PttIdBOTStr = item.PttIdBOTStr;
            item.PttIdEOTStr = item.PttIdEOTStr;
            item.DeadCodeStr = item.DeadCodeStr;
            item.StunCodeStr = item.StunCodeStr;
            //枚举类或Bool类型需要检查数据
            foreach (var item_enum in enumList)
            {
                // For each enum or bool column, the imported text sits in the "...Name" property
                // and is turned back into the value property. A column whose pair of properties
                // does not both exist is skipped.
                string nameProp = item_enum.FieldName + "Name";
                if (properties.Any(l => l.Name.Equals(nameProp)))
                {
                    if (properties.Any(l => l.Name.Equals(item_enum.FieldName)))
                    {
                        var nameP = properties.First(l => l.Name.Equals(nameProp));
                        var valueP = properties.First(l => l.Name.Equals(item_enum.FieldName));
                        var value = nameP.GetValue(item);
                        if (item_enum.IsBool || item_enum.IsEnum)
                        {
                            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
                            {
                                // Matching is against the translated option name when IsNeedT is
                                // set, and against the raw name otherwise. Blank text is not
                                // checked and leaves the value property as it was read.
                                if ((item_enum.IsNeedT && item_enum.EnumList.Any(l => T(l.Name).Equals(value.ToString()))) || (!item_enum.IsNeedT && item_enum.EnumList.Any(l => l.Name.Equals(value.ToString()))))
                                {
                                    //获取错误码的值
                                    var errValue = item_enum.IsNeedT ? item_enum.EnumList.Find(l => T(l.Name).Equals(value.ToString()))
                                        : item_enum.IsNeedT ? item_enum.EnumList.Find(l => T(l.Name).Equals(value.ToString())) : item_enum.EnumList.Find(l => l.Name.Equals(value.ToString()));
                                    if (item_enum.IsBool && properties.Any(l => l.Name.Equals(nameProp)))
                                    {
                                        // For bool columns any non-zero Id means true. With
                                        // SetEnum's options the translated "on" label (Id 1) gives
                                        // true and "off" (Id 0) gives false.
                                        valueP.SetValue(item, errValue.Id != 0); continue;
                                    }
                                    // Enum columns store the matching option's Id.
                                    if (item_enum.IsEnum) { valueP.SetValue(item, errValue.Id); }
                                }
                                else
                                {
                                    // A mismatch marks the whole import as failed and appends ";
                                    // column DataMismatch" to the row's ErrorMsg. The row is still
                                    // kept so the error file can list it.
                                    isSuccess = false;
                                    item.ErrorMsg = $"{item.ErrorMsg};{T(item_enum.ExportName)} {T("DataMismatch")}";
                                }
                            }
                        }
                    }
                }
            }

            // Drops the leading ';' left by the appending above. Example: ";A DataMismatch;B
            // DataMismatch" becomes "A DataMismatch;B DataMismatch".
            item.ErrorMsg = !string.IsNullOrWhiteSpace(item.ErrorMsg) ? item.ErrorMsg.Substring(1) : "";
            #endregion 值处理

        }
        // Import is all-or-nothing. If any row has a mismatch, List_Model and the saved table are
        // left as they were, and only the error dialog is opened. A file with no rows would empty
        // the list, so it is refused and the list stays.
        if (isSuccess && ImportDTMFSystemList.Count == 0)
        {
            await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
        }
        else if (isSuccess)
        {
            //关闭进度条，刷新界面，展示导入成功信息
            progressDlg.SetProgress(100);
            List_Model = ImportDTMFSystemList;
            SaveConfig();
            await InvokeAsync(StateHasChanged);
            await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
        }
        else
        {
            //关闭进度条，刷新界面，导出错误信息
            dialog = true;
            await InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// 设置CSV文件名称
    /// </summary>
    /// <param name="isExportError">是否导出错误信息</param>
    private void SetCsvFileName(bool isExportError = false)
    {
        // The Error column is exported only for the error download. SetCsvFileName(true) turns it
        // on and the default call turns it off.
        if (DTMFSystemMap.cSVModels.Any(l => l.Name.Equals("Error")))
        {
            DTMFSystemMap.cSVModels.Find(l => l.Name.Equals("Error")).IsExport = isExportError;
        }

        // ExportName holds the translated header, and ImportData also uses it in mismatch
        // messages.
        DTMFSystemMap.cSVModels.ForEach(l =>
        {
            l.ExportName = T(l.Name);
        });
    }

    /// <summary>
    /// 设置枚举
    /// </summary>
    private void SetEnum()
    {
        // Shared options for every bool column: translated on is Id 1 and translated off is Id 0.
        List<ComBoboxType> isNeedTtype = new List<ComBoboxType>()
        {
            new ComBoboxType(){Name = T("开启"),Id = 1},
            new ComBoboxType(){Name = T("关闭"),Id = 0},
        };

        // Only public fields are found, so an option list exposed as a property or kept private
        // would leave that column's EnumList unset.
        var fields = this.GetType().GetFields();
        foreach (var item in DTMFSystemMap.cSVModels.Where(l => l.IsEnum || l.IsBool))
        {
            if (item.IsEnum)
            {
                var FieldName = item.FieldName + "List";
                if (fields.Any(l => l.Name.Equals(item.FieldName + "List")))
                {
                    var filed = fields.First(l => l.Name.Equals(FieldName));
                    if (filed.GetValue(this) is List<ComBoboxType> list_ComBoboxType)
                    {
                        if (list_ComBoboxType != null)
                        {
                            item.EnumList = list_ComBoboxType;
                        }
                    }
                }
            }
            else
            {
                // Bool columns always get the on/off pair, whatever lists exist on the page.
                item.EnumList = isNeedTtype;
            }
        }
    }

    /// <summary>
    /// 展示错误信息，提示用户导出错误信息
    /// </summary>
    private async void OnDownErrorList()
    {
        try
        {
            // Turns the Error column on before writing, so the file includes each row's ErrorMsg
            // alongside its data.
            SetCsvFileName(true);

            var csvFileName = "DTMFSystem_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
            //获取选择的文件路径
            var selectedFile = await FileService.SaveCsvFile(csvFileName);

            if (string.IsNullOrEmpty(selectedFile))
            {
                return;
            }

            try
            {
                // The file is overwritten, not appended, and is written in GB2312 with invariant
                // culture through the same class map used for import.
                using (var writer = new StreamWriter(selectedFile, false, GetGB2312Encoding()))
                {
                    using var csv = new CsvHelper.CsvWriter(writer, CultureInfo.InvariantCulture);
                    {
                        csv.Context.RegisterClassMap<DTMFSystemMap>();
                        csv.WriteRecords(ImportDTMFSystemList);
                    }
                }
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                // The error dialog closes only after a successful write. A failed write keeps it
                // open with an error snackbar.
                dialog = false;
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception ex)
            {
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }
        catch (Exception ex)
        {
            await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
        }
    }

    private void OnCancel()
    {
        dialog = false;
        StateHasChanged();
    }

    private void PageChanged()
    {
        // Example: page 2 with 8 rows per page skips 8 and takes up to the next 8.
        PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
    }

    private void GetPageLen()
    {
        int Len = List_Model?.Count ?? 0;
        // Integer ceiling of Len / PageListLen. An empty or null list gives 0 pages.
        pageLength = Len / PageListLen; if (Len % PageListLen > 0) { pageLength++; }
    }
    public void ValidateAlias(H1_DTMFSystem item)
    {
        // Runs on each input event of the alias cell, so the text is trimmed as it is typed and
        // then saved.
        if (GetGB2312Encoding().GetByteCount(item.Alias) > 16)
        {
            item.Alias = SubstringByBytes(item.Alias, 16);  // 如果超过了，截取前16个字节
        }
        SaveConfig();
    }
    // 截取16字节数据的方法
    public string SubstringByBytes(string value, int byteLength)
    {
        // 获取 GB2312 编码
        Encoding gb2312Encoding = GetGB2312Encoding();

        // Empty input or a non-positive limit returns an empty string.
        if (string.IsNullOrEmpty(value) || byteLength <= 0)
        {
            return string.Empty;
        }

        // 使用 GB2312 编码计算字符数组的字节数
        byte[] bytes = gb2312Encoding.GetBytes(value);
        if (bytes.Length <= byteLength)
        {
            return value;
        }

        int totalBytes = 0;
        int charIndex = 0;

        // Characters are added one at a time, so a two-byte character that would pass the limit is
        // left out whole. Example: 15 ASCII letters followed by one Chinese character is 17 bytes,
        // so the cut keeps the 15 letters.
        for (int i = 0; i < value.Length; i++)
        {
            totalBytes += gb2312Encoding.GetByteCount(value[i].ToString());  // 按字符累计字节数，避免截断双字节字符
            if (totalBytes > byteLength)
            {
                break;
            }
            charIndex++;
        }

        // 截取指定的字符范围并返回
        return value.Substring(0, charIndex);
    }
    /// <summary>
    /// On .NET Core and later, code-page encodings such as GB2312 are available only after
    /// CodePagesEncodingProvider is registered, so registration comes before GetEncoding.
    /// </summary>
    public Encoding GetGB2312Encoding()
    {
        // Register the CodePagesEncodingProvider
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        // Now you can get the GB2312 encoding
        return Encoding.GetEncoding("GB2312");
    }

    #endregion 业务功能

    #region 页面布局
    /// <summary>
    /// The card holds the three action buttons and the table. The import error modal and the
    /// progress dialog are rendered after it as siblings.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
        {
            cardBuilder.OpenComponent<MxCardTitle>(0);
            cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                RenderButton(titleBuilder, 0, "margin-top:10px", OnAdd, T("Add"));
                RenderButton(titleBuilder, 1, "margin-top:10px;margin-left:20px", OnExport, T("导出"));
                RenderButton(titleBuilder, 2, "margin-top:10px;margin-left:20px", OnImport, T("导入"));
            }));
            cardBuilder.CloseComponent();

            cardBuilder.OpenComponent<MxCardText>(2);
            cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)RenderTable);
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        //导入错误提示弹窗
        builder.OpenComponent<MxModal>(2);
        // Persistent keeps the modal open when the user clicks outside it, so it closes only
        // through Download or Cancel.
        builder.AddComponentParameter(3, "Title", T("Error"));
        builder.AddComponentParameter(4, "Persistent", true);
        builder.AddComponentParameter(5, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, new Action(OnDownErrorList)));
        builder.AddComponentParameter(6, "CancelText", T("Cancel"));
        builder.AddComponentParameter(7, "SaveText", T("Download"));
        builder.AddComponentParameter(8, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, new Action(OnCancel)));
        builder.AddComponentParameter(9, "MaxWidth", (StringNumber)400);
        builder.AddComponentParameter(10, "Value", dialog);
        // Keeps dialog in step when the modal changes its own open state.
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => dialog = value)));
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(modalBuilder => modalBuilder.AddContent(0, T("ImportErrorMsg"))));
        builder.CloseComponent();

        //进度条弹窗
        builder.OpenComponent<ProgressDlg>(13);
        // Captures the progress dialog instance that OnExport, OnImport and ImportData drive
        // directly.
        builder.AddComponentReferenceCapture(14, component => progressDlg = (ProgressDlg)component);
        builder.CloseComponent();
    }

    private void RenderButton(RenderTreeBuilder builder, int sequence, string style, Action onClick, string text)
    {
        // A region gives each button its own sequence space, so the inner numbers 0 to 4 can
        // repeat for every button.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxButton>(0);
        builder.AddComponentParameter(1, "Style", style);
        builder.AddComponentParameter(2, "Color", "primary");
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderTable(RenderTreeBuilder builder)
    {
        // Renders a fixed-header table with index and operation columns pinned to the left and
        // right edges.
        builder.OpenComponent<MsTable>(0);
        builder.AddComponentParameter(1, "FixedHeader", true);
        builder.AddComponentParameter(2, "Class", "cpstable1");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(tableBuilder =>
        {
            #region 表头
            tableBuilder.OpenElement(0, "thead");
            tableBuilder.OpenElement(1, "tr");
            // Header order must match the cell order in RenderRow, or labels shift against their
            // columns.
            RenderHeaderCell(tableBuilder, 2, " text-start m-data-table__column--fixed-left first-fixed-column ", "width: 80px;min-width: 60px;left: 0px;padding: 0 3px;", T("Index"));
            RenderHeaderCell(tableBuilder, 3, "text-center", "padding: 0 3px;", T("DTMFSysAlias"));
            // The fourteen middle headers reuse sequence 4 inside the loop. Each sits in its own
            // region, so the diff treats them as repeated frames of the same shape.
            foreach (var key in new[]
            {
                "DTMFSpeed[ms]", "FirstDigitDelayTime[ms]", "FirstDigitTime[ms]", "and*#Tone", "DCodeAssignment[s]",
                "DTMFSideTone", "PTT-IDBOTCode", "PTT-IDEOTCode", "GroupCode", "MiddleCode", "DTMFSignaling",
                "AutoResetTimer", "DeadBeatDisable(RX)", "DeadBeatDisable(RXandTX)"
            })
            {
                RenderHeaderCell(tableBuilder, 4, "text-left", "padding: 0 3px;", T(key));
            }
            RenderHeaderCell(tableBuilder, 5, "text-center m-data-table__column--fixed-right first-fixed-column", "width: 100px;min-width: 100px;right: 0px;padding: 0 3px;", T("Operation"));
            tableBuilder.CloseElement();
            tableBuilder.CloseElement();
            #endregion 表头

            #region 表体
            tableBuilder.OpenElement(6, "tbody");
            // Virtualize renders only the rows in view from List_Model. An ItemSize of 10 pixels
            // and an overscan of 10 control how many extra rows are prepared.
            tableBuilder.OpenComponent<Virtualize<H1_DTMFSystem>>(7);
            tableBuilder.AddComponentParameter(8, "Items", (ICollection<H1_DTMFSystem>)List_Model);
            tableBuilder.AddComponentParameter(9, "ItemSize", 10f);
            tableBuilder.AddComponentParameter(10, "OverscanCount", 10);
            // The spacer is a tr so the placeholder elements stay valid inside tbody.
            tableBuilder.AddComponentParameter(11, "SpacerElement", "tr");
            tableBuilder.AddComponentParameter(12, "ChildContent", (RenderFragment<H1_DTMFSystem>)RenderRow);
            tableBuilder.CloseComponent();
            tableBuilder.CloseElement();
            #endregion 表体
        }));
        builder.CloseComponent();
    }

    private void RenderHeaderCell(RenderTreeBuilder builder, int sequence, string cssClass, string style, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "th");
        builder.AddAttribute(1, "class", cssClass);
        builder.AddAttribute(2, "style", style);
        builder.AddContent(3, text);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Each cell shows the row's text in display mode and an input or combo box when the row is in
    /// edit mode.
    /// </summary>
    private RenderFragment RenderRow(H1_DTMFSystem context) => builder =>
    {
        builder.OpenElement(0, "tr");
        builder.AddAttribute(1, "id", "row-" + context.DataSheetIndex);
        // A click calls DoubleClickRow, which puts this row in edit mode and takes any other row
        // out of it.
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
        // Keying by DataSheetIndex lets the diff match rows by position number. After a delete,
        // the renumbering hands the removed row's key to the next row.
        builder.SetKey(context.DataSheetIndex);

        //序号
        builder.OpenElement(3, "td");
        builder.AddAttribute(4, "class", "text-start m-data-table__column--fixed-left first-fixed-column");
        builder.AddAttribute(5, "style", "left: 0px;padding: 0 3px;");
        builder.AddContent(6, context.Index);
        builder.CloseElement();

        //别名
        RenderTextCell(builder, 7, context, "max-width:150px;min-width:120px;", context.Alias, v => context.Alias = v, () => context.Alias, () => ValidateAlias(context));
        //数字呼号速度
        RenderComboCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 8, context, context.DigitSpeedName, DigitSpeedList, context.DigitSpeed, v => context.DigitSpeed = v, () => context.DigitSpeed);
        //数字呼号首位延时时间
        RenderComboCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 9, context, context.FirstDigitDelayTimeName, FirstDigitDelayTimeList, context.FirstDigitDelayTime, v => context.FirstDigitDelayTime = v, () => context.FirstDigitDelayTime);
        //数字呼号首位时长
        RenderComboCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 10, context, context.FirstDigitTimeName, FirstDigitTimeList, context.FirstDigitTime, v => context.FirstDigitTime = v, () => context.FirstDigitTime);
        //双音和*#音
        RenderComboCell<MxSelect<ComBoboxType, int?, int?>>(builder, 11, context, context.ToneE_F_TimeName, ToneE_F_TimeList, context.ToneE_F_Time, v => context.ToneE_F_Time = v, () => context.ToneE_F_Time);
        //DTMF码分配
        RenderComboCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 12, context, context.DCodeAssignmentName, DCodeAssignmentList, context.DCodeAssignment, v => context.DCodeAssignment = v, () => context.DCodeAssignment);

        //DTMF侧音
        builder.OpenElement(13, "td");
        builder.AddAttribute(14, "style", "padding: 0 3px;max-width:100px;min-width:80px;");
        // The sidetone cell is written inline because it uses a checkbox rather than the text or
        // combo helpers.
        if (!context.IsEdit)
        {
            builder.AddContent(15, context.IsSidetoneName);
        }
        else
        {
            builder.OpenComponent<MxCheckbox<bool>>(16);
            builder.AddComponentParameter(17, "OnChange", EventCallback.Factory.Create<bool>(this, () => IsSidetoneOnChange(context)));
            builder.AddComponentParameter(18, "Value", context.IsSidetone);
            builder.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(v => context.IsSidetone = v)));
            builder.AddComponentParameter(20, "ValueExpression", (Expression<Func<bool>>)(() => context.IsSidetone));
            builder.CloseComponent();
        }
        builder.CloseElement();

        //PTT-ID上线码
        RenderTextCell(builder, 21, context, "max-width:100px;min-width:80px;", context.PttIdBOTStr, v => context.PttIdBOTStr = v, () => context.PttIdBOTStr, () => PttIdBOTVer(context));
        //PTT-ID下线码
        RenderTextCell(builder, 22, context, "max-width:100px;min-width:80px;", context.PttIdEOTStr, v => context.PttIdEOTStr = v, () => context.PttIdEOTStr, () => PttIdEOTVer(context));
        //DTMF群呼码表
        RenderComboCell<MxSelect<ComBoboxType, int?, int?>>(builder, 23, context, context.GroupCodeName, GroupCodeList, context.GroupCode, v => context.GroupCode = v, () => context.GroupCode);
        //中文码表
        RenderComboCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 24, context, context.MiddleCodeName, MiddleCodeList, context.MiddleCode, v => context.MiddleCode = v, () => context.MiddleCode);
        //DTMF信令选择
        RenderComboCell<MxSelect<ComBoboxType, int?, int?>>(builder, 25, context, context.DTMFsignallingName, DTMFsignallingList, context.DTMFsignalling, v => context.DTMFsignalling = v, () => context.DTMFsignalling);
        //转播延时计时
        RenderComboCell<MxAutocomplete<ComBoboxType, int?, int?>>(builder, 26, context, context.TranspondTimeName, TranspondTimeList, context.TranspondTime, v => context.TranspondTime = v, () => context.TranspondTime);
        //遥晕码
        RenderTextCell(builder, 27, context, "max-width:100px;min-width:80px;", context.StunCodeStr, v => context.StunCodeStr = v, () => context.StunCodeStr, () => StunCodeVer(context));
        //遥毙码
        RenderTextCell(builder, 28, context, "max-width:100px;min-width:80px;", context.DeadCodeStr, v => context.DeadCodeStr = v, () => context.DeadCodeStr, () => DeadCodeVer(context));

        //操作
        builder.OpenElement(29, "td");
        builder.AddAttribute(30, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
        builder.AddAttribute(31, "style", "right: 0px;padding: 0 3px;");
        // The delete icon appears only for rows after the first, so the row at DataSheetIndex 0
        // cannot be deleted from the table.
        if (context.DataSheetIndex.HasValue && context.DataSheetIndex > 0)
        {
            builder.OpenComponent<MxIcon>(32);
            builder.AddComponentParameter(33, "Small", true);
            builder.AddComponentParameter(34, "Color", "red lighten-4");
            builder.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
            builder.AddAttribute(36, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(0, "iconfont mx-delete")));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.CloseElement();
    };

    private void RenderTextCell(RenderTreeBuilder builder, int sequence, H1_DTMFSystem context, string width, string value, Action<string> setValue, Expression<Func<string>> valueExpression, Action onInput)
    {
        // The region keeps this cell's inner sequence numbers apart from the caller's and from the
        // other cells.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "td");
        builder.AddAttribute(1, "style", "padding: 0 3px;" + width);
        // In display mode the plain value is shown with no input.
        if (!context.IsEdit)
        {
            builder.AddContent(2, value);
        }
        else
        {
            builder.OpenComponent<MxInput<string>>(3);
            // OnInput runs the field's check or trim callback on each keystroke, while
            // ValueChanged writes the typed text back to the row.
            builder.AddComponentParameter(4, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
            builder.AddComponentParameter(5, "Label", "");
            builder.AddComponentParameter(6, "Type", "string");
            builder.AddComponentParameter(7, "Dense", true);
            builder.AddComponentParameter(8, "SingleLine", true);
            builder.AddComponentParameter(9, "Outlined", true);
            builder.AddComponentParameter(10, "Style", width);
            builder.AddComponentParameter(11, "Value", value);
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(13, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// TCombo is MxAutocomplete or MxSelect. Both receive the same parameter names, so any
    /// component used here must accept Items, ItemText, ItemValue, OnChange, Value, ValueChanged
    /// and ValueExpression.
    /// </summary>
    private void RenderComboCell<TCombo>(RenderTreeBuilder builder, int sequence, H1_DTMFSystem context, string text, List<ComBoboxType> items, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression) where TCombo : IComponent
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "td");
        builder.AddAttribute(1, "style", "padding: 0 3px;max-width:100px;min-width:80px;");
        if (!context.IsEdit)
        {
            // Display mode shows the precomputed Name field, which FormatterItem refreshes when
            // the row leaves edit mode, not on each selection.
            builder.AddContent(2, text);
        }
        else
        {
            builder.OpenComponent<TCombo>(3);
            builder.AddComponentParameter(4, "Items", (IList<ComBoboxType>)items);
            builder.AddComponentParameter(5, "Outlined", true);
            builder.AddComponentParameter(6, "Style", "max-width:100px;min-width:80px;");
            builder.AddComponentParameter(7, "Label", "");
            // Every option name goes through T, including plain numbers and symbols.
            builder.AddComponentParameter(8, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            builder.AddComponentParameter(9, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            // Each selection saves the list back to the shared table right away.
            builder.AddComponentParameter(10, "OnChange", EventCallback.Factory.Create<int?>(this, () => { SaveConfig(); }));
            builder.AddComponentParameter(11, "Value", value);
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddComponentParameter(13, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseRegion();
    }
    #endregion 页面布局
}
