/*
 * Shows a zone table as a 64-row, four-column datasheet and writes changes back into the shared
 * HA1GCps.HA1G_Table under the HA1G_ZoneData key. Initialization wraps the stored zone list, or a
 * new model, pads it to 64 zones and fills the grid. Cell edits flow through AfterEdit and
 * SetValue into the zone at the same list position and are saved at once. The Edit button in
 * column 3 calls ButtonClick, which builds ArealList from the enabled channels and ticks those the
 * zone already holds. CheckChange caps the ticks at 16, and SetChannelValue stores them and
 * updates the count column. currentRow and ArealList carry state from the button click to that
 * later save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formats;
using BlazorDatasheet.Core.Validation;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using BlazorComponent;
using BlazorDatasheet.Core.Events.Layout;
using Masa.Blazor.Presets;
using Mxl.Web.Global;
using Mxl.Web.Services;

namespace ZentaRo.Pages.HA1G
{
    [Route("/HA1G/Zone")]
    public partial class Zone:ProComponentBase
    {
        /// <summary>
        /// 编辑的行
        /// </summary>
        private int currentRow { get; set; } = -1;
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] protected NavigationManager NavMan { get; set; }
        [Inject] private ZentaRo.Services.ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ZentaRo.Services.ILocalStorageService LocalStorageSer { get; set; }

        private bool showDrawer { get; set; }
        /// <summary>
        /// 区域表
        /// </summary>
        private BlazorDatasheet.Core.Data.Sheet Sheet;
        private BlazorDatasheet.Datasheet _datasheet;
        [Parameter]
        public HA1G_ZoneList List_Model { get; set; }
        /// <summary>
        /// Channel choices for the zone in currentRow. ButtonClick rebuilds it on each Edit click,
        /// and CheckChange and SetChannelValue read it.
        /// </summary>
        public List<AreaChannelType> ArealList { get; set; }

        private string Theme
        {
            get
            {
                if (IsDarkMode)
                {
                    return "dark";
                }
                return "default";
            }
        }

        private bool IsDarkMode { get; set; }
        /// <summary>
        /// 区域表初始化
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // The pattern match keeps the stored list object itself, so later changes to
            // List_Model.AreaSheetList change the table's list directly. Any other value under the
            // key gives a new, empty model.
            HA1G_ZoneList areaList = CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_ZoneData"] is List<HA1G_Zone> areaListList ? new HA1G_ZoneList { AreaSheetList = areaListList, AreaSheetCount = areaListList.Count } : null;
            if (areaList != null)
            {
                List_Model = areaList;
            }
            else
            {
                List_Model = new HA1G_ZoneList();
            }

            // The 64 rows are the fixed number of zones, and AfterEdit receives each user edit.
            Sheet = new BlazorDatasheet.Core.Data.Sheet(64, 4, AfterEdit);
            Sheet.ButtonClick = ButtonClick;
            // Batching and pausing history apply the initial fill as one update that does not
            // enter the undo history.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            Sheet.Columns.SetHeadings(0, 0, this.T("ZoneStatus"));
            Sheet.Columns.SetHeadings(1, 1, this.T("AreaSheetName"));
            Sheet.Columns.SetHeadings(2, 2, this.T("Area_ChannelCount"));
            // Headings are localized through T.
            Sheet.Columns.SetHeadings(3, 3, this.T("Area_ChannelList"));

            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 200);
            Sheet.Columns.SetWidth(2, 2, 100);
            Sheet.Columns.SetWidth(3, 3, 100);
            
            for (int i = 0; i < 64; i++)
            {
                Sheet.Cells[i, 0].Value = "Bool:";
                Sheet.Cells[i, 0].Type = "boolean";
                Sheet.Cells[i, 1] .Type = "string";
                // Names are limited to 12 characters and are also checked by the validator below,
                // which accepts only characters in the range 0x00 to 0xFF.
                Sheet.Cells[i, 1].Format = new BlazorDatasheet.Core.Formats.CellFormat() { MaxLength = 12 };
                Sheet.Validators.Add(i,1,new RegexValidator("^[\\x00-\\xff]+$", false));
                Sheet.Cells[i, 2].Type = "number";
                // The count cell is read-only and is written only here and in SetChannelValue, not
                // by ButtonClick's model update.
                Sheet.Cells[i, 2].Format = new CellFormat() { IsReadOnly = true };
                Sheet.Cells[i, 3].Type = "button";
                Sheet.Cells[i, 3].Value = this.T("Edit");
                // Existing zones have AreaSheetIndex reset to their position, which overwrites the
                // 0xFFFF that SetValue stores for a zone switched off.
                if (List_Model != null && List_Model.AreaSheetList.Count() > i)
                {
                    List_Model.AreaSheetList[i].AreaSheetIndex = i;
                    Sheet.Cells[i, 0].Value = List_Model.AreaSheetList[i].AreaSheeStatus;
                    Sheet.Cells[i, 1].Value = List_Model.AreaSheetList[i].AreaSheetName;
                    Sheet.Cells[i, 2].Value = List_Model.AreaSheetList[i].AreaChannelCount;
                }
                else
                {
                    Sheet.Cells[i, 0].Value = false;
                    Sheet.Cells[i, 1].Value = string.Empty;
                    Sheet.Cells[i, 2].Value = 0;
                    // Missing zones are appended switched off, with 16 channel slots each set to
                    // 0xFF. After the loop, a list that was shorter than 64 holds exactly 64
                    // entries, and SetValue indexes it by row.
                    List_Model.AreaSheetList.Add(new HA1G_Zone()
                    {
                        AreaSheetIndex = i,
                        AreaSheeStatus = false,
                        AreaSheetName = string.Empty,
                        AreaChannelCount = 0,
                        AreaChannelList = new List<int>{ 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }
                    });
                }
            }
            Sheet.EndBatchUpdates();
            // History resumes after the batch so that later user edits are recorded.
            Sheet.Commands.ResumeHistory();
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// 信道列表按钮触发事件
        /// </summary>
        private async Task ButtonClick(int row, int col)
        {
            showDrawer = true;
            // Remembers the row for SetChannelValue, which runs later from the drawer.
            currentRow = row;
            ArealList = new List<AreaChannelType>();
            HA1G_ChannelList model = CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_ChannelData"] is List<HA1G_Channel> modelList ? new HA1G_ChannelList { ChannelSheetList = modelList, ChannelSheetCount = modelList.Count } : null;
            if (model!=null&&model.ChannelSheetList.Count > 0)
            {
                // Only enabled channels whose sheet index is 3 or more are offered. For example,
                // with channels 1, 3 and 7 enabled, the drawer lists 3 and 7.
                List<HA1G_Channel> channelList = model.ChannelSheetList.Where(x=>x.ChannelStatus&&x.ChannelSheetIndex>=3).ToList();
                for (int i = 0; i < channelList.Count(); i++)
                {
                    bool status = false;
                    if (List_Model != null && List_Model.AreaSheetList.Count() > 0)
                    {
                        // The zone is found by AreaSheetIndex, not by position. A zone switched
                        // off in column 0 holds 0xFFFF there, so it is not found and every channel
                        // shows unticked.
                        int index = List_Model.AreaSheetList.FindIndex(x => x.AreaSheetIndex == row);
                        if (index != -1)
                        {
                            if (List_Model.AreaSheetList.Count() > index && List_Model.AreaSheetList[index].AreaChannelList.Count>0)
                            {
                                if (List_Model.AreaSheetList[index].AreaChannelList.Any(x=> x == channelList[i].ChannelSheetIndex))
                                {
                                    status = true;
                                }
                                else
                                {
                                    status = false;
                                }
                            }
                            else
                            {
                                status = false;
                            }
                            // Only entries naming an offered channel count, so the 0xFF fill of an
                            // unassigned zone gives 0 while a real channel 255 still counts.
                            List_Model.AreaSheetList[index].AreaChannelCount = List_Model.AreaSheetList[index].AreaChannelList.Distinct().Count(x => channelList.Any(c => c.ChannelSheetIndex == x));
                        }
                    }
                    // Each offered channel gets an entry even when the zone is not found. Its
                    // Status is then false.
                    ArealList.Add(new AreaChannelType()
                    {
                        Id = channelList[i].ChannelSheetIndex,
                        Name = channelList[i].ChannelSheetName,
                        Status = status,
                    });
                }
            }
            // Re-renders so the drawer shows the rebuilt list.
            await InvokeAsync(StateHasChanged);
        }


        /// <summary>
        /// 保存信道列表选择
        /// </summary>
        private async Task SetChannelValue()
        {
            if (List_Model != null && currentRow > -1)
            {
                // Uses the same AreaSheetIndex lookup as ButtonClick, so a zone switched off ends
                // in the SaveFail message.
                int index = List_Model.AreaSheetList.FindIndex(x => x.AreaSheetIndex == currentRow);
                if (index != -1)
                {
                    var list = ArealList.Where(x => x.Status.GetValueOrDefault()).ToList();
                    // The slot list is replaced by just the ticked ids, so the 0xFF padding is
                    // gone and the count equals the number of ticks.
                    List_Model.AreaSheetList[index].AreaChannelList.Clear();
                    foreach (var channel in list)
                    {
                        List_Model.AreaSheetList[index].AreaChannelList.Add(Convert.ToInt32(channel.Id));
                    }
                    List_Model.AreaSheetList[index].AreaChannelCount = List_Model.AreaSheetList[index].AreaChannelList.Count;
                    // Writes the new count into the read-only column without adding an undo entry.
                    Sheet.BatchUpdates();
                    Sheet.Commands.PauseHistory();
                    Sheet.Cells[currentRow, 2].Value = List_Model.AreaSheetList[index].AreaChannelCount;
                    Sheet.EndBatchUpdates();
                    Sheet.Commands.ResumeHistory();
                }
                // Success needs both a found zone and a SaveConfig that returned true.
                if (index != -1 && SaveConfig())
                {
                    await ShowMsgInfo(this.T("SaveSuccessfully"), AlertTypes.Success);
                }
                else
                {
                    await ShowMsgInfo(this.T("SaveFail"), AlertTypes.Error);
                }
            }
            else
            {
                await ShowMsgInfo(this.T("SaveFail"), AlertTypes.Error);
            }
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// 修改单元格事件
        /// </summary>
        private async Task AfterEdit(int row, int col, BlazorDatasheet.Formula.Core.CellValue val)
        {
            // Forwards every cell edit to SetValue, which saves it immediately.
            SetValue(row, col, val);
            await Task.CompletedTask;
        }

        /// <summary>
        /// 保存单元格数据到配置文件
        /// </summary>
        private void SetValue(int row, int col, BlazorDatasheet.Formula.Core.CellValue value)
        {
            // Values without data are ignored, leaving the model unchanged.
            if (value != null && value.Data != null)
            {
                // Reloads the model from the table when it is null or empty.
                if (List_Model == null || List_Model.AreaSheetList.Count() <= 0)
                {
                    HA1G_ZoneList areaList = CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_ZoneData"] is List<HA1G_Zone> areaListList ? new HA1G_ZoneList { AreaSheetList = areaListList, AreaSheetCount = areaListList.Count } : null;
                    if (areaList != null)
                    {
                        List_Model = areaList;
                    }
                    else
                    {
                        List_Model = new HA1G_ZoneList();
                    }
                }
                // The row addresses the list by position, unlike the AreaSheetIndex lookup that
                // the drawer methods use.
                switch (col)
                {
                    case 0:
                        // Turning a zone off also sets its AreaSheetIndex to 0xFFFF. That hides it
                        // from the drawer's lookup until it is turned on again and gets its row
                        // back as its index.
                        bool status = Convert.ToBoolean(value.Data);
                        if (status)
                        {
                            List_Model.AreaSheetList[row].AreaSheeStatus = status;
                            List_Model.AreaSheetList[row].AreaSheetIndex = row;
                        }
                        else
                        {
                            List_Model.AreaSheetList[row].AreaSheeStatus = status;
                            List_Model.AreaSheetList[row].AreaSheetIndex = 0xFFFF;
                        }
                        break;
                    case 1:
                        List_Model.AreaSheetList[row].AreaSheetName = value.Data.ToString();
                        break;
                    // Column 2 is read-only and column 3 is the button, so neither carries model
                    // data.
                    case 2:
                        break;
                    case 3:
                        break;
                }
                List_Model.AreaSheetCount = List_Model.AreaSheetList.Count;
                // Every accepted edit is saved at once, and the save result is not shown to the
                // user.
                SaveConfig();
            }
        }

        /// <summary>
        /// 复选框变更事件
        /// </summary>
        private async Task CheckChange(int? id)
        {
            // If the ticked total exceeds 16, the box for this id is unticked again and an error
            // is shown. For example, a 17th tick is reverted, keeping a zone at no more than 16
            // channels, the same number of slots a new zone starts with.
            if (ArealList.Where(x=>x.Status.GetValueOrDefault()).ToList().Count>16)
            {
                AreaChannelType area = ArealList.FirstOrDefault(x=>x.Id == id);
                if (area!=null)
                {
                    area.Status = false;
                }
                await ShowMsgInfo(this.T("ChannelCountIsLessThan16"), AlertTypes.Error);
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// Replaces the HA1G_ZoneData entry with List_Model's list. Any exception is logged and
        /// returns false, which SetChannelValue reports as SaveFail.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                HA1GCps.HA1G_Table.Remove("HA1G_ZoneData");
                HA1GCps.HA1G_Table.Add("HA1G_ZoneData", List_Model.AreaSheetList);
                return true;
            }catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// 提示信息
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Queues a snackbar popup with the given text and alert type.
            return PopupService.EnqueueSnackbarAsync(content,type);
        }
    }
}
