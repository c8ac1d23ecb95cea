/*
 * Shows and edits eight zones in a four-column datasheet, bound to the zone and channel lists kept
 * in the shared RB58Cps.RB58_Table under the keys RB58_ZoneData and RB58_ChannelData.
 * OnInitializedAsync reads both lists and fills any missing zone rows with new models, so that
 * sheet row n maps to ZoneSheetList[n]. It also wires up the sheet's edit, button and delete
 * callbacks. Cell edits flow through AfterEdit into SetValue, which updates the zone model and
 * writes the list back with SaveConfig. The Edit button in column 3 opens a drawer of enabled
 * channels through ButtonClick; CheckChange keeps between one and sixty-four of them ticked, and
 * SetChannelValue stores the ticked channel indices for that row and saves.
 */
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formats;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Global;
using Mxl.Web.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using CpsHelper.Spec;
using Masa.Blazor;
using Masa.Blazor.Presets;
using BlazorDatasheet.DataStructures.Geometry;
using System.Linq.Expressions;

namespace ZentaRo.Pages.RB58
{
    [Route("/RB58/Zone")]
    public class Zone : ProComponentBase
    {
        /// <summary>
        /// Created in OnInitializedAsync; the render tree passes it to the datasheet, and every
        /// handler below uses it.
        /// </summary>
        private Sheet? Sheet;
        /// <summary>
        /// Row whose Edit button opened the drawer; it is -1 until a button is clicked, and
        /// SetChannelValue treats -1 as nothing to save.
        /// </summary>
        private int currentRow { get; set; } = -1;
        #region 属性
        /// <summary>
        /// 控件
        /// </summary>
        private BlazorDatasheet.Datasheet? _datasheet;

        [Inject]
        private UtilService UtilSer { get; set; } = default!;
        [Inject]
        AvaloniaFileService FileService { get; set; } = default!;
        [Inject]
        private IPopupService PopupService { get; set; } = default!;

        [Inject] private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; } = default!;

        [Inject] private NavigationManager NavMan { get; set; } = default!;
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; } = default!;
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; } = default!;
        /// <summary>
        /// 默认0不显示，1显示
        /// </summary>

        private bool showDrawer { get; set; } = false;
        /// <summary>
        /// Theme name handed to the datasheet: "dark" when IsDarkMode is set, otherwise "default".
        /// </summary>
        private string Theme
        {
            get
            {
                if (IsDarkMode)
                    return "dark";
                else
                    return "default";
            }
        }
        private bool IsDarkMode { get; set; } = false;

        /// <summary>
        /// Zone list being edited; OnInitializedAsync replaces any supplied value with the entry
        /// read from RB58Cps.RB58_Table.
        /// </summary>
        [Parameter]
        public RB58_ZoneList? List_Model { get; set; }

        /// <summary>
        /// Checkbox items for the drawer, rebuilt by ButtonClick for the clicked row: one per
        /// enabled channel, with Status telling whether the zone uses that channel.
        /// </summary>
        public List<AreaChannelType>? ArealList { get; set; }
        #endregion
        /// <summary>
        /// Channel table read at start-up; only entries with ChannelStatus set are offered to zones
        /// or assigned to them.
        /// </summary>
        public RB58_ChannelList? ChannelList { get; set; }

        /// <summary>
        /// Hand-built render tree: a full-width column holding a scrolling datasheet, followed by a
        /// drawer that lists ArealList as checkboxes. Sequence numbers are fixed constants, and
        /// those inside the loop repeat for each channel, as Blazor expects for a loop body.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "Style", "");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<MxCol>(3);
                rowBuilder.AddAttribute(4, "Cols", (StringNumber)12);
                rowBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    colBuilder.OpenElement(6, "div");
                    colBuilder.AddAttribute(7, "style", "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                    colBuilder.OpenComponent<BlazorDatasheet.Datasheet>(8);
                    colBuilder.AddAttribute(9, "Theme", Theme);
                    colBuilder.AddAttribute(10, "Sheet", Sheet);
                    colBuilder.AddAttribute(11, "IndexHeaderText", T("Index"));
                    colBuilder.AddAttribute(12, "ShowColHeadings", true);
                    colBuilder.AddAttribute(13, "ShowRowHeadings", true);
                    colBuilder.AddAttribute(14, "StickyHeadings", true);
                    // Keeps a reference to the rendered datasheet component in _datasheet.
                    colBuilder.AddComponentReferenceCapture(15, value => _datasheet = (BlazorDatasheet.Datasheet)value);
                    colBuilder.CloseComponent();
                    colBuilder.CloseElement();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\r\n\r\n");
            builder.OpenComponent<MxDrawer>(17);
            builder.AddAttribute(18, "Title", T("ChannelList"));
            // Saving the drawer runs SetChannelValue, which applies the ticks to the row held in
            // currentRow.
            builder.AddAttribute(19, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, SetChannelValue));
            builder.AddAttribute(20, "SaveProps", new Action<ModalButtonProps>(prop =>
            {
                prop.Color = "primary";
                prop.Depressed = true;
            }));
            builder.AddAttribute(21, "Width", (StringNumber)500);
            // Two-way binding: ButtonClick opens the drawer by setting showDrawer, and changes
            // coming from the drawer flow back through ValueChanged.
            builder.AddAttribute(22, "Value", showDrawer);
            builder.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => showDrawer = value));
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(drawerBuilder =>
            {
                drawerBuilder.OpenComponent<MxRow>(25);
                drawerBuilder.AddAttribute(26, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                drawerBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(listBuilder =>
                {
                    if (ArealList != null)
                    {
                        // The foreach variable is fresh on each iteration, so each checkbox's
                        // lambdas bind to their own channel item.
                        foreach (var channel in ArealList)
                        {
                            listBuilder.OpenComponent<MxCol>(28);
                            listBuilder.AddAttribute(29, "Md", (StringNumber)6);
                            listBuilder.AddAttribute(30, "Sm", (StringNumber)6);
                            listBuilder.AddAttribute(31, "ChildContent", (RenderFragment)(itemBuilder =>
                            {
                                itemBuilder.OpenComponent<MxSubheader>(32);
                                itemBuilder.AddAttribute(33, "Style", "overflow:visible");
                                itemBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(checkBuilder =>
                                {
                                    checkBuilder.OpenComponent<MxCheckbox<bool?>>(35);
                                    // The handler ignores the new value and calls CheckChange,
                                    // which recounts the Status flags across the whole of
                                    // ArealList.
                                    checkBuilder.AddAttribute(36, "OnChange", EventCallback.Factory.Create<bool?>(this, () => CheckChange(channel.Id)));
                                    checkBuilder.AddAttribute(37, "Value", channel.Status);
                                    // Writes straight into the AreaChannelType item, so ArealList
                                    // itself holds the ticked state that SetChannelValue reads
                                    // later.
                                    checkBuilder.AddAttribute(38, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => channel.Status = value));
                                    checkBuilder.AddAttribute(39, "ValueExpression", (Expression<Func<bool?>>)(() => channel.Status));
                                    checkBuilder.AddAttribute(40, "LabelContent", (RenderFragment)(labelBuilder =>
                                    {
                                        labelBuilder.AddContent(41, channel.Name);
                                    }));
                                    checkBuilder.CloseComponent();
                                }));
                                itemBuilder.CloseComponent();
                            }));
                            listBuilder.CloseComponent();
                        }
                    }
                }));
                drawerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Loads both lists, then lays out eight rows: column 0 is the zone's enabled flag, column
        /// 1 its name, column 2 a read-only count of its channels, and column 3 an Edit button that
        /// opens the channel drawer.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // Any object under this key that is not a zone list is replaced by an empty list, so
            // List_Model is non-null from here on.
            var obj = RB58Cps.RB58_Table["RB58_ZoneData"];
            if (obj is RB58_ZoneList) List_Model = (RB58_ZoneList)obj;
            else List_Model = new RB58_ZoneList();
            // ChannelList stays null when the entry is missing or of another type; the row loop
            // then shows a count of 0 for every zone.
            ChannelList = RB58Cps.RB58_Table["RB58_ChannelData"] as RB58_ChannelList;
            // AfterEdit receives the row, the column and the new value of each edit.
            Sheet = new Sheet(8, 4, AfterEdit);
            //绑定事件
            Sheet.ButtonClick = ButtonClick;
            Sheet.Editor.DeleteRegions = DeleteRegions;
            //设置表格
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            Sheet.Columns.SetHeadings(0, 0, T("ZoneStatus"));
            Sheet.Columns.SetHeadings(1, 1, T("ZoneName"));
            Sheet.Columns.SetHeadings(2, 2, T("Area_ChannelCount"));
            Sheet.Columns.SetHeadings(3, 3, T("Area_ChannelList"));

            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 300);
            Sheet.Columns.SetWidth(2, 2, 200);
            Sheet.Columns.SetWidth(3, 3, 200);

            for (int row = 0; row < 8; row++)
            {
                Sheet.Cells[row, 0].Value = "Bool:";
                Sheet.Cells[row, 0].Type = "boolean";
                Sheet.Cells[row, 1].Type = "string";
                Sheet.Cells[row, 1].Format = new CellFormat() { MaxLength = 12 };
                // Each name cell is limited to twelve characters, and its regex validator accepts
                // only characters with codes from 0x00 to 0xFF.
                Sheet.Validators.Add(row, 1, new BlazorDatasheet.Core.Validation.RegexValidator("^[\\x00-\\xff]+$",false));
                Sheet.Cells[row, 2].Type = "number";
                Sheet.Cells[row, 2].Format = new CellFormat() { IsReadOnly = true };
                Sheet.Cells[row, 3].Type = "button";
                Sheet.Cells[row, 3].Value = T("Edit");

                // Rows with an existing model show that model; rows past the end of the list get a
                // new model appended. With three stored zones, rows 3 to 7 append five new models
                // in order, so ZoneSheetList[row] lines up with the sheet row, which SetValue and
                // DeleteRegions index by.
                if ((List_Model is not null) && (List_Model.ZoneSheetList.Count() > row))
                {
                    var model = List_Model.ZoneSheetList[row];
                    // The index is rewritten to the row so that ButtonClick and SetChannelValue,
                    // which search by ZoneSheetIndex, find this model.
                    model.ZoneSheetIndex = row;
                    Sheet.Cells[row, 0].Value = model.ZoneSheeStatus;
                    Sheet.Cells[row, 1].Value = model.ZoneSheetName;
                    // There are three cases. With no enabled channel anywhere, the count is 0 and
                    // the stored list is kept. A list that is null or names no enabled channel is
                    // reset to the first enabled channel, with count 1. Otherwise the count is the
                    // number of enabled channels the list names: with enabled indices 0, 2 and 5
                    // and a list {2, 5, 9}, it is 2. Duplicates do not add to it, because channels
                    // are counted, not list entries.
                    if ((ChannelList is null) || (ChannelList.ChannelSheetList is null) ||
                        !ChannelList.ChannelSheetList.Any(l => l.ChannelStatus))
                    {
                        model.ZoneChannelCount = 0;
                    }
                    else if ((model.ZoneChannelList is null) || !ChannelList.ChannelSheetList.Any(l => (l.ChannelStatus && model.ZoneChannelList.Any(k => k.Equals(l.ChannelSheetIndex)))))
                    {
                        /*初始化区域信道明细，*/
                        model.ZoneChannelList = new List<int> { ChannelList.ChannelSheetList.First(l => l.ChannelStatus).ChannelSheetIndex };
                        model.ZoneChannelCount = 1;
                    }
                    else
                        model.ZoneChannelCount = ChannelList.ChannelSheetList.Count(l => (l.ChannelStatus && model.ZoneChannelList.Any(k => k.Equals(l.ChannelSheetIndex))));
                    Sheet.Cells[row, 2].Value = model.ZoneChannelCount;
                }
                else
                {/*初始化区域*/
                    // A new zone starts disabled with an empty name and sixty-four entries of 255,
                    // one per possible channel slot; below, this list is replaced whenever the
                    // channel table has an enabled channel.
                    var model = new RB58_Zone()
                    {
                        ZoneSheetIndex = row,
                        ZoneSheeStatus = false,
                        ZoneSheetName = string.Empty,
                        ZoneChannelCount = 0,
                        ZoneChannelList = new List<int>() { 255,255,255,255,255,255,255,255,255,255,
                                                            255,255,255,255,255,255,255,255,255,255,
                                                            255,255,255,255,255,255,255,255,255,255,
                                                            255,255,255,255,255,255,255,255,255,255,
                                                            255,255,255,255,255,255,255,255,255,255,
                                                            255,255,255,255,255,255,255,255,255,255,
                                                            255,255,255,255 }
                    };
                    // Without an enabled channel, the new zone keeps its sixty-four 255 entries
                    // and shows a count of 0.
                    if ((ChannelList is null) || (ChannelList.ChannelSheetList is null) ||
                        !ChannelList.ChannelSheetList.Any(l => l.ChannelStatus))
                    {
                        model.ZoneChannelCount = 0;
                    }
                    else
                    {
                        // Like the branch for existing zones, this takes the first enabled
                        // channel; its count is shown as 1.
                        model.ZoneChannelList = new List<int> { ChannelList.ChannelSheetList.First(l => l.ChannelStatus).ChannelSheetIndex };
                        model.ZoneChannelCount = 1;
                    }
                    List_Model.ZoneSheetList.Add(model);
                    Sheet.Cells[row, 0].Value = false;
                    Sheet.Cells[row, 1].Value = string.Empty;
                    Sheet.Cells[row, 2].Value = model.ZoneChannelCount;
                }
            }

            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Runs for the Edit button of any row; only the row is used. It opens the drawer and
        /// rebuilds ArealList. With no channel table, or an empty one, the drawer opens with no
        /// checkboxes.
        /// </summary>
        private async Task ButtonClick(int row, int col)
        {
            showDrawer = true;
            currentRow = row;
            ArealList = new List<AreaChannelType>();

            if ((ChannelList is not null) && (ChannelList.ChannelSheetList is not null)
                && (ChannelList.ChannelSheetList.Count > 0))
            {
                /*区域信道列表*/
                var rb58_zone = List_Model?.ZoneSheetList?.Find(x => x.ZoneSheetIndex == row);
                // A row with no matching model gets a temporary zone pointing at the first channel
                // in the table, enabled or not. It is not added to List_Model, so SetChannelValue
                // later finds no zone for it.
                if (rb58_zone is null)
                {
                    rb58_zone = new RB58_Zone
                    {
                        /*未分配时默认使用第一个信道*/
                        ZoneChannelList = new List<int>() { ChannelList.ChannelSheetList.First().ChannelSheetIndex }
                    };
                }
                // This is the raw list length, so entries that are not enabled channels, such as
                // the 255 fillers, are included; it is not written to the sheet.
                rb58_zone.ZoneChannelCount = rb58_zone.ZoneChannelList.Count;
                /*状态处于启用的信道序列*/
                var enable = ChannelList?.ChannelSheetList?.Where(x => x.ChannelStatus)
                    .ToList() ?? new List<RB58_Channel>();

                foreach (var item in enable)
                {
                    // A channel is ticked when its index appears anywhere in the zone's list; list
                    // entries naming disabled or unknown channels produce no checkbox.
                    if (rb58_zone.ZoneChannelList.Any(l => l.Equals(item.ChannelSheetIndex)))
                    {
                        ArealList.Add(new AreaChannelType()
                        {
                            Id = item.ChannelSheetIndex,
                            Name = item.ChannelSheetName,
                            Status = true
                        });
                    }
                    else
                    {
                        ArealList.Add(new AreaChannelType()
                        {
                            Id = item.ChannelSheetIndex,
                            Name = item.ChannelSheetName,
                            Status = false
                        });
                    }
                }
                // Sorted by channel index, which is also the order in which SetChannelValue stores
                // the ticked indices.
                ArealList = ArealList.OrderBy(l => l.Id).ToList();
            }

            // Re-renders so that the opened drawer and its new checkboxes appear.
            await InvokeAsync(StateHasChanged);
        }


        private async Task SetChannelValue()
        {
            if ((List_Model is not null) && (currentRow > -1))
            {
                // The zone is looked up by ZoneSheetIndex, not by position; when none matches,
                // only the save below runs.
                var index = List_Model.ZoneSheetList.FindIndex(x => x.ZoneSheetIndex == currentRow);
                if (index != -1)
                {
                    // Ticked items are taken in ArealList order. For example, ticking channels 5
                    // and 2 stores {2, 5} with count 2. The Clear drops any earlier entries,
                    // including 255 fillers and disabled channels.
                    var areaList = ArealList.Where(x => x.Status ?? false).ToList();
                    List_Model.ZoneSheetList[index].ZoneChannelList.Clear();
                    foreach (var item in areaList)
                    {
                        List_Model.ZoneSheetList[index].ZoneChannelList.Add(Convert.ToInt32(item.Id));
                    }
                    List_Model.ZoneSheetList[index].ZoneChannelCount = List_Model.ZoneSheetList[index].ZoneChannelList.Count;
                    // The count cell is updated outside the command history, as during set-up.
                    Sheet.BatchUpdates();
                    Sheet.Commands.PauseHistory();
                    Sheet.Cells[currentRow, 2].Value = List_Model.ZoneSheetList[index].ZoneChannelCount;
                    Sheet.EndBatchUpdates();
                    Sheet.Commands.ResumeHistory();
                }
                // The save runs even when no zone matched; the message reports only the result of
                // SaveConfig.
                if (SaveConfig())
                    await ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                else
                    await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            }
            else
            {
                await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            }
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// 批量删除、清空事件
        /// </summary>
        private async Task DeleteRegions(IReadOnlyList<IRegion> region)
        {
            // Handles delete and clear over the selected regions, with inclusive row and column
            // bounds. Only column 1 is cleared, both in the cell and in ZoneSheetList at the same
            // position, so deletes over status, count or button cells change nothing. Rows beyond
            // the list length clear only the cell.
            foreach (var rg in region)
            {
                //循环
                for (int i = rg.Start.row; i <= rg.End.row; i++)
                {
                    for (int j = rg.Start.col; j <= rg.End.col; j++)
                    {
                        if (j == 1)
                        {
                            Sheet.Cells[i, j].Value = "";
                            if ((List_Model != null) && (List_Model.ZoneSheetList != null)
                                    && (List_Model.ZoneSheetList.Count > i))
                            {
                                List_Model.ZoneSheetList[i].ZoneSheetName = "";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edit callback passed to the Sheet constructor; it hands the edit to SetValue
        /// synchronously.
        /// </summary>
        private async Task AfterEdit(int row, int col, BlazorDatasheet.Formula.Core.CellValue val)
        {
            SetValue(row, col, val);
            await Task.CompletedTask;
        }
        /// <summary>
        /// 智能设置-数据初始化
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="value"></param>
        private void SetValue(int row, int col, BlazorDatasheet.Formula.Core.CellValue value)
        {
            // Edits with no value or null data are ignored, and nothing is saved.
            if ((value is not null) && (value.Data is not null))
            {
                // When the list is missing or empty, it is re-read from the shared table or
                // replaced with an empty one. The code below uses row directly as the position in
                // ZoneSheetList.
                if ((List_Model is null) || (List_Model.ZoneSheetList.Count() <= 0))/*避免从其他界面跳转，无数据*/
                {
                    var obj = RB58Cps.RB58_Table["RB58_ZoneData"];
                    if (obj is RB58_ZoneList) List_Model = (RB58_ZoneList)obj;
                    else List_Model = new RB58_ZoneList();
                }
                switch (col)
                {
                    case 0:
                        var state = Convert.ToBoolean(value.Data);
                        if (state)
                        {
                            List_Model.ZoneSheetList[row].ZoneSheeStatus = state;
                            List_Model.ZoneSheetList[row].ZoneSheetIndex = row;
                            // Enabling a zone whose list is null, empty or holds only 255 entries
                            // points it at the first enabled channel, with count 1. Both inner
                            // branches assign the same value. When no channel is enabled, the list
                            // is left as it is and the cell shows the stored count.
                            if ((List_Model.ZoneSheetList[row].ZoneChannelList is null) ||
                                (List_Model.ZoneSheetList[row].ZoneChannelList.Count == 0) ||
                                (!List_Model.ZoneSheetList[row].ZoneChannelList.Any(l => !l.Equals(255))))
                            {/*未设置信道或全部为默认值*/
                                if ((List_Model.ZoneSheetList[row].ZoneChannelList is null)
                                    && (ChannelList != null)
                                    && (ChannelList.ChannelSheetList != null)
                                    && ChannelList.ChannelSheetList.Any(l => l.ChannelStatus))
                                {
                                    /*初始化用户启用后，若指向信道为null时，自动指向为信道列表中第一个启用的信道*/
                                    List_Model.ZoneSheetList[row].ZoneChannelList = new List<int>
                                    { ChannelList.ChannelSheetList.First(l => l.ChannelStatus).ChannelSheetIndex } ;
                                    List_Model.ZoneSheetList[row].ZoneChannelCount = 1;
                                }
                                else if ((ChannelList != null)
                                    && (ChannelList.ChannelSheetList != null)
                                    && ChannelList.ChannelSheetList.Any(l => l.ChannelStatus))
                                {
                                    List_Model.ZoneSheetList[row].ZoneChannelList = new List<int>
                                    { ChannelList.ChannelSheetList.First(l => l.ChannelStatus).ChannelSheetIndex };
                                    List_Model.ZoneSheetList[row].ZoneChannelCount = 1;
                                }
                                Sheet.BatchUpdates();
                                Sheet.Commands.PauseHistory();
                                Sheet.Cells[row, 2].Value = List_Model.ZoneSheetList[row].ZoneChannelCount;
                                Sheet.EndBatchUpdates();
                                Sheet.Commands.ResumeHistory();
                            }

                        }
                        else { List_Model.ZoneSheetList[row].ZoneSheeStatus = state; }
                        break;
                    case 1:
                        // The name is stored as the string form of the cell data.
                        List_Model.ZoneSheetList[row].ZoneSheetName = value.Data.ToString();
                        break;
                    // The count and button columns change no model field, but the save below still
                    // runs.
                    case 2:
                        //信道明细
                        break;
                    case 3:
                        break;
                }
                //保存配置
                List_Model.ZoneSheetCount = List_Model.ZoneSheetList.Count;
                SaveConfig();

            }
        }

        /// <summary>
        /// Called after each checkbox toggle with the toggled channel's Id. More than 64 ticked
        /// unticks that channel, and zero ticked re-ticks it. For example, unticking the only
        /// ticked channel leaves 0, so it is ticked again and KeepLastOneChannel is shown. The
        /// limit matches the sixty-four slots a new zone is given.
        /// </summary>
        private async Task CheckChange(int? id)
        {
            var destination = ArealList.Where(x => x.Status ?? false).ToList().Count;
            if (destination > 64)
            {
                var channel = ArealList.FirstOrDefault(x => x.Id == id);
                if (channel != null)
                    channel.Status = false;
                await ShowMsgInfo(T("ChannelCountIsLessThan64"), AlertTypes.Error);
            }
            else if (destination == 0)
            {
                var channel = ArealList.FirstOrDefault(x => x.Id == id);
                if (channel != null)
                    channel.Status = true;
                await ShowMsgInfo(T("KeepLastOneChannel"), AlertTypes.Error);
            }
            await Task.CompletedTask;
        }
        /// <summary>
        /// Replaces the RB58_ZoneData entry with List_Model by removing the key and adding it
        /// again; any exception is logged through LogsUtil.Info and reported as false.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                RB58Cps.RB58_Table.Remove("RB58_ZoneData");
                RB58Cps.RB58_Table.Add("RB58_ZoneData", List_Model);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// Shows the message as a snackbar for 5000 ms.
        /// </summary>
        Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
