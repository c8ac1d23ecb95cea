/*
 * Edits up to 64 zones of a shared HA1UV configuration table in a four-column spreadsheet: enabled
 * flag, name, channel count and an Edit button. OnInitializedAsync loads the "HA1UV_ZoneData" list
 * and a filtered channel list from CpsHelper, fills any missing rows with defaults and builds the
 * sheet. Cell edits flow through AfterEdit into SetValue, which updates the matching zone and
 * stores the list back with SaveConfig. The Edit button opens a drawer whose checkboxes are built
 * by ButtonClick. Saving the drawer runs SetChannelValue, which rewrites that zone's channel
 * indexes and count. These steps share List_Model, ChannelList, ArealList and currentRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorComponent;
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formats;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.DataStructures.Geometry;
using BlazorDatasheet.Formula.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.HA1UV
{
    [Route("/HA1UV/Zone")]
    public class Zone : ProComponentBase
    {
        /// <summary>
        /// Blazor Datasheet
        /// </summary>
        private Sheet Sheet;

        /// <summary>
        /// Set by the reference capture in BuildRenderTree once the Datasheet component renders, so
        /// it is null before the first render.
        /// </summary>
        private Datasheet _datasheet;

        /// <summary>
        /// Sequence numbers are fixed per source position, so the numbers inside the foreach (27 to
        /// 40) repeat for every channel, as Blazor expects for loops. The first block renders the
        /// sheet in a scrolling box sized to the viewport height minus 75 pixels. The second
        /// renders the channel drawer: its visibility is two-way bound to showDrawer and its Save
        /// button calls SetChannelValue. Each checkbox writes channel.Status directly, and its
        /// OnChange passes the channel's Id to CheckChange, which enforces the 16-channel limit.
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
                    colBuilder.OpenComponent<Datasheet>(8);
                    colBuilder.AddAttribute(9, "Theme", Theme);
                    colBuilder.AddAttribute(10, "Sheet", Sheet);
                    colBuilder.AddAttribute(11, "IndexHeaderText", T("Index"));
                    colBuilder.AddAttribute(12, "ShowColHeadings", true);
                    colBuilder.AddAttribute(13, "ShowRowHeadings", true);
                    colBuilder.AddAttribute(14, "StickyHeadings", true);
                    colBuilder.AddComponentReferenceCapture(15, value => _datasheet = (Datasheet)value);
                    colBuilder.CloseComponent();
                    colBuilder.CloseElement();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxDrawer>(16);
            builder.AddAttribute(17, "Title", T("Area_ChannelList"));
            builder.AddAttribute(18, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, SetChannelValue));
            builder.AddAttribute(19, "SaveProps", (Action<ModalButtonProps>)(prop =>
            {
                prop.Color = "primary";
                prop.Depressed = true;
            }));
            builder.AddAttribute(20, "Width", (StringNumber)500);
            builder.AddAttribute(21, "Value", showDrawer);
            builder.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<bool>(this, (Action<bool>)(value => showDrawer = value)));
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(drawerBuilder =>
            {
                drawerBuilder.OpenComponent<MxRow>(24);
                drawerBuilder.AddAttribute(25, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                drawerBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(listBuilder =>
                {
                    // ArealList stays null until the first ButtonClick, so the drawer has no
                    // checkboxes before any row's Edit button is pressed.
                    if (ArealList != null)
                    {
                        foreach (var channel in ArealList)
                        {
                            listBuilder.OpenComponent<MxCol>(27);
                            listBuilder.AddAttribute(28, "Md", (StringNumber)6);
                            listBuilder.AddAttribute(29, "Sm", (StringNumber)6);
                            listBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(cellBuilder =>
                            {
                                cellBuilder.OpenComponent<MxSubheader>(31);
                                cellBuilder.AddAttribute(32, "Style", "overflow:visible");
                                cellBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(headerBuilder =>
                                {
                                    headerBuilder.OpenComponent<MxCheckbox<bool?>>(34);
                                    headerBuilder.AddAttribute(35, "OnChange", EventCallback.Factory.Create<bool?>(this, (Func<Task>)(() => CheckChange(channel.Id))));
                                    headerBuilder.AddAttribute(36, "Value", channel.Status);
                                    headerBuilder.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<bool?>(this, (Action<bool?>)(value => channel.Status = value)));
                                    headerBuilder.AddAttribute(38, "ValueExpression", (Expression<Func<bool?>>)(() => channel.Status));
                                    headerBuilder.AddAttribute(39, "LabelContent", (RenderFragment)(labelBuilder => labelBuilder.AddContent(40, channel.Name)));
                                    headerBuilder.CloseComponent();
                                }));
                                cellBuilder.CloseComponent();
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
        /// 是否显示面板
        /// </summary>
        private bool showDrawer { get; set; }

        /// <summary>
        /// IsDarkMode is not assigned anywhere in this class, so it stays false and the sheet gets
        /// the "default" theme.
        /// </summary>
        private string Theme => IsDarkMode ? "dark" : "default";
        private bool IsDarkMode { get; set; }

        /// <summary>
        /// Although declared as a parameter, any value passed in is replaced in OnInitializedAsync,
        /// either by the list from the shared table or by a fresh model.
        /// </summary>
        [Parameter]
        public HA1UV_ZoneList List_Model { get; set; }

        /// <summary>
        /// 所有可选通道
        /// </summary>
        public List<AreaChannelType> ArealList { get; set; }

        /// <summary>
        /// 道
        /// </summary>
        private List<HA1UV_Channel> ChannelList { get; set; }

        // 当前区域
        private int currentRow { get; set; } = -1;

        protected override Task OnInitializedAsync()
        {

            // The stored list instance is reused rather than copied, so edits to
            // List_Model.ZoneSheetList change the table's list in place, and SaveConfig later
            // registers that same instance again.
            if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_ZoneData"] is List<HA1UV_Zone> load)
            {
                List_Model = new HA1UV_ZoneList { ZoneSheetList = load, ZoneSheetCount = load.Count };
            }
            else
            {
                List_Model = new HA1UV_ZoneList();
            }

            try
            {
                // Only enabled channels with a sheet index of 3 or more can be assigned to zones.
                // A missing or differently typed entry gives null, which the next lines replace
                // with an empty list so later Any() and First() calls have a list to work on.
                ChannelList = (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_ChannelData"] as List<HA1UV_Channel>)?.Where(x => x.ChannelStatus && x.ChannelSheetIndex >= 3)
                        .ToList();
                if (ChannelList == null)
                {
                    ChannelList = new List<HA1UV_Channel>();
                }
            }
            catch (Exception)
            {
            }

            // Sized at 64 rows by 4 columns to match the loop below. Edits call AfterEdit, and
            // Edit buttons call ButtonClick with the clicked row and column.
            Sheet = new Sheet(64, 4, AfterEdit)
            {
                ButtonClick = ButtonClick    // 按钮点击事件
            };
            // Clearing a selection goes through DeleteRegions, so zone names in the model are
            // blanked together with the cells.
            Sheet.Editor.DeleteRegions = DeleteRegions;

            // Batching and pausing history keep the initial fill as one update and out of the undo
            // history. Both are reversed in the same order at the end of the method.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();

            Sheet.Columns.SetHeadings(0, 0, T("ZoneStatus"));
            Sheet.Columns.SetHeadings(1, 1, T("AreaSheetName"));
            Sheet.Columns.SetHeadings(2, 2, T("Area_ChannelCount"));
            Sheet.Columns.SetHeadings(3, 3, T("Area_ChannelList"));

            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 300);
            Sheet.Columns.SetWidth(2, 2, 200);
            Sheet.Columns.SetWidth(3, 3, 200);

            for (var i = 0; i < 64; i++)
            {
                Sheet.Cells[i, 0].Value = "Bool:";
                Sheet.Cells[i, 0].Type = "boolean";
                Sheet.Cells[i, 1].Type = "string";
                Sheet.Cells[i, 1].Format = new CellFormat
                {
                    MaxLength = 12
                };

                // Names are limited to 12 characters, and the pattern accepts only characters with
                // codes 0 to 255, so wider characters fail validation.
                Sheet.Validators.Add(i, 1, new RegexValidator("^[\\x00-\\xff]+$", false));

                Sheet.Cells[i, 2].Type = "number";
                Sheet.Cells[i, 2].Format = new CellFormat
                {
                    IsReadOnly = true
                };


                Sheet.Cells[i, 3].Type = "button";
                Sheet.Cells[i, 3].Value = T("Edit");


                // Rows with a stored zone show its values, and ZoneSheetIndex is reset to the row
                // position, which ButtonClick and SetChannelValue later search by. Rows beyond the
                // stored list get a default zone appended, so after the loop the list holds at
                // least 64 entries.
                if (List_Model != null && List_Model.ZoneSheetList.Count() > i)
                {
                    HA1UV_Zone zone = List_Model.ZoneSheetList[i];
                    zone.ZoneSheetIndex = i;

                    Sheet.Cells[i, 0].Value = zone.ZoneSheeStatus;
                    Sheet.Cells[i, 1].Value = string.IsNullOrEmpty(zone.ZoneSheetName) ? $"Zone-{i + 1}" : zone.ZoneSheetName;
                    // A stored count of 0 is shown as 1 when channels exist, matching the single
                    // default channel the next line assigns. The stored ZoneChannelCount is not
                    // changed here.
                    Sheet.Cells[i, 2].Value = zone.ZoneChannelCount == 0 && ChannelList != null && ChannelList.Any() ? 1 : zone.ZoneChannelCount;
                    // The zone's channel list is reset to the first available channel when it is
                    // null, empty, or holds no index found in ChannelList. Example: with
                    // ChannelList indexes {3, 5} and a stored list {9}, nothing matches, so the
                    // list becomes {3}.
                    if (ChannelList != null && ChannelList.Any() && (zone.ZoneChannelList == null || zone.ZoneChannelList.Count == 0 || !zone.ZoneChannelList.Any(l => ChannelList.Any(k => k.ChannelSheetIndex.Equals(l)))))
                    {
                        zone.ZoneChannelList = new List<int>() { ChannelList.First().ChannelSheetIndex };
                    }
                }
                else
                {
                    Sheet.Cells[i, 0].Value = false;
                    Sheet.Cells[i, 1].Value = $"Zone-{i + 1}";
                    Sheet.Cells[i, 2].Value = 1;

                    // New zones start disabled with one channel, the first available one, or with
                    // no channel when ChannelList is empty.
                    List_Model.ZoneSheetList.Add(new HA1UV_Zone
                    {
                        ZoneSheetIndex = i,
                        ZoneSheeStatus = false,
                        ZoneSheetName = String.Empty ?? $"{T("Zone")}-{i + 1}",
                        ZoneChannelCount = ChannelList != null && ChannelList.Any() ? 1 : 0,
                        ZoneChannelList = ChannelList == null || !ChannelList.Any() ? new List<int>() : new List<int>() { ChannelList.First().ChannelSheetIndex },
                    });
                }
            }

            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();
            return base.OnInitializedAsync();
        }

        //按钮点击事件
        private async Task ButtonClick(int row, int col)
        {
            // currentRow records which row SetChannelValue will write when the drawer is saved.
            showDrawer = true;

            currentRow = row;
            ArealList = new List<AreaChannelType>();

            // The zone is looked up by ZoneSheetIndex, not by list position. A zone disabled in
            // SetValue carries index 65535, so its Edit button leaves ArealList empty.
            if (List_Model.ZoneSheetList.Any(x => x.ZoneSheetIndex == row) && ChannelList != null)
            {
                var areaSheetModel = List_Model.ZoneSheetList.Find(x => x.ZoneSheetIndex == row);
                // Syncs the stored count with the actual list length before the drawer is shown.
                areaSheetModel.ZoneChannelCount = areaSheetModel.ZoneChannelList.Count;

                // Every available channel becomes a checkbox, checked when its index is already in
                // the zone's list.
                foreach (var item in ChannelList)
                {
                    if (areaSheetModel.ZoneChannelList.Any(l => l.Equals(item.ChannelSheetIndex)))
                    {
                        ArealList.Add(new AreaChannelType
                        {
                            Id = item.ChannelSheetIndex,
                            Name = item.ChannelSheetName,
                            Status = true
                        });
                    }
                    else
                    {
                        ArealList.Add(new AreaChannelType
                        {
                            Id = item.ChannelSheetIndex,
                            Name = item.ChannelSheetName,
                            Status = false
                        });
                    }
                }

                //添加copy
                foreach (var item in (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_ChannelDataCopy"] as List<HA1UV_Channel>)?.FindAll(x => x.ChannelSheetIndex >= 3 && areaSheetModel.ZoneChannelList.Any(l => l.Equals(x.ChannelSheetIndex)) && !ArealList.Any(k => k.Id.Equals(x.ChannelSheetIndex)))?? new List<HA1UV_Channel>())
                {
                    // Indexes that are in the zone but come only from the "HA1UV_ChannelDataCopy"
                    // table (index 3 or more and not already listed) are added as checked, so
                    // saving keeps them. Example: with ChannelList {3, 4, 5}, zone list {4, 7} and
                    // 7 in the copy table, sorting gives 3 off, 4 on, 5 off, 7 on.
                    ArealList.Add(new AreaChannelType
                    {
                        Id = item.ChannelSheetIndex,
                        Name = item.ChannelSheetName,
                        Status = true
                    });
                }

                // Sorting by Id interleaves entries from both tables into one stable order.
                ArealList = ArealList.OrderBy(l => l.Id).ToList();

            }

            // The click arrives from a sheet callback, so StateHasChanged is marshalled through
            // InvokeAsync to show the drawer with the new list.
            await InvokeAsync(StateHasChanged);
        }

        // 渠道是否选中
        private async Task CheckChange(int? id)
        {
            // When more than 16 entries are checked, the entry with this id is set back to
            // unchecked and an error snackbar appears, so no more than 16 stay selected.
            if (ArealList.Count(x => x.Status == true) > 16)
            {
                var areaSheet = ArealList.FirstOrDefault(x => x.Id == id);
                if (areaSheet != null) areaSheet.Status = false;
                await ShowMsgInfo(T("ChannelCountIsLessThan16"), AlertTypes.Error);
            }

            await Task.CompletedTask;
        }

        // 设置区域里道的值
        private async Task SetChannelValue()
        {
            if (List_Model != null)
            {
                if (currentRow > -1)
                {
                    // currentRow is a sheet row matched against ZoneSheetIndex. When no zone
                    // carries that index, the channel list is left alone, but the save below still
                    // runs.
                    var first = List_Model.ZoneSheetList.FindIndex(x => x.ZoneSheetIndex == currentRow);
                    if (first != -1)
                    {
                        // The zone's list is cleared and refilled in place, so it ends up holding
                        // exactly the checked Ids, in ArealList's sorted order.
                        var arealSubmitItem = ArealList.Where(x => x.Status == true).ToList();

                        //清空数据
                        List_Model.ZoneSheetList[first].ZoneChannelList.Clear();

                        foreach (var item in arealSubmitItem)
                        {
                            List_Model.ZoneSheetList[first].ZoneChannelList.Add(Convert.ToInt32(item.Id));
                        }

                        List_Model.ZoneSheetList[first].ZoneChannelCount = List_Model.ZoneSheetList[first].ZoneChannelList.Count;

                        Sheet.BatchUpdates();
                        Sheet.Commands.PauseHistory();

                        // Only the count cell changes. Batching and pausing history keep this
                        // programmatic write out of the undo history.
                        Sheet.Cells[currentRow, 2].Value = List_Model.ZoneSheetList[first].ZoneChannelCount;

                        Sheet.EndBatchUpdates();
                        Sheet.Commands.ResumeHistory();
                    }


                    #region 保存配置

                    // The SaveConfig result decides which snackbar appears. A missing model or no
                    // selected row reports failure without saving.
                    if (SaveConfig())
                    {
                        await ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                    }
                    else
                    {
                        await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                    }

                    #endregion

                }
                else
                {
                    await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                }
            }
            else
            {
                await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            }

            await InvokeAsync(StateHasChanged);
        }

        //设置cell值
        private async Task AfterEdit(int row, int col, CellValue val)
        {
            // Every edit goes straight to SetValue, which also saves, so each cell change is
            // stored in the shared table immediately.
            SetValue(row, col, val);
            await Task.CompletedTask;
        }

        /// <summary>
        /// 删除单元格
        /// </summary>
        /// <param name="region"></param>
        /// <returns></returns>
        private async Task DeleteRegions(IReadOnlyList<IRegion> region)
        {
            foreach (var r in region)
            {
                // Region bounds are inclusive at both ends. Only column 1 is handled: names are
                // blanked in the sheet and in the zone at the same list position, while flags,
                // counts and buttons stay as they are.
                for (var i = r.Start.row; i <= r.End.row; i++)
                {
                    for (var j = r.Start.col; j <= r.End.col; j++)
                    {
                        switch (j)
                        {
                            case 1:
                                Sheet.Cells[i, j].Value = "";
                                if (List_Model != null && List_Model.ZoneSheetList != null && List_Model.ZoneSheetList.Count > i)
                                {
                                    List_Model.ZoneSheetList[i].ZoneSheetName = "";
                                }

                                break;
                        }
                    }
                }
            }
        }

        //设置值
        private void SetValue(int row, int col, CellValue value)
        {
            if (value != null && value.Data != null)
            {
                // An empty model is reloaded from the shared table so the indexers below have
                // entries to write. Rows are addressed by list position here, not by
                // ZoneSheetIndex.
                if (List_Model == null || List_Model.ZoneSheetList.Count <= 0)
                {
                    if (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_ZoneData"] is List<HA1UV_Zone> load)
                    {
                        List_Model = new HA1UV_ZoneList { ZoneSheetList = load, ZoneSheetCount = load.Count };
                    }
                    else
                    {
                        List_Model = new HA1UV_ZoneList();
                    }
                }

                switch (col)
                {
                    case 0:
                        bool status = Convert.ToBoolean(value.Data);


                        // Enabling restores ZoneSheetIndex to the row. Disabling sets it to 65535,
                        // which removes the zone from the index lookups in ButtonClick and
                        // SetChannelValue until it is enabled again.
                        if (status)
                        {
                            List_Model.ZoneSheetList[row].ZoneSheeStatus = status;
                            List_Model.ZoneSheetList[row].ZoneSheetIndex = row;
                        }
                        else
                        {
                            List_Model.ZoneSheetList[row].ZoneSheeStatus = status;
                            List_Model.ZoneSheetList[row].ZoneSheetIndex = 65535;
                        }

                        break;
                    case 1:
                        List_Model.ZoneSheetList[row].ZoneSheetName = value.Data.ToString();
                        break;
                    // The count column is read-only and maintained by SetChannelValue, and the
                    // button column holds only its label, so neither writes to the model.
                    case 2:
                        break;
                    case 3:
                        break;
                }

                //保存数据
                List_Model.ZoneSheetCount = List_Model.ZoneSheetList.Count;
                // The result is ignored here, so a failed save after a cell edit is only logged.
                SaveConfig();
            }
        }

        //保存区域
        private bool SaveConfig()
        {
            try
            {
                // Remove then Add replaces the entry under the same key, so the table always
                // points at this page's List_Model.ZoneSheetList instance.
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_ZoneData");
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_ZoneData", List_Model.ZoneSheetList);

                return true;
            }
            catch (Exception e)
            {
                // Any exception from the table is logged and returned as false, which
                // SetChannelValue reports with a failure snackbar.
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        /**
         * 弹消息框
         */
        private Task ShowMsgInfo(string content, AlertTypes type) => PopupService.EnqueueSnackbarAsync(content, type);

        /// <summary>
        /// Injected by Blazor before OnInitializedAsync runs. PopupService backs ShowMsgInfo.
        /// </summary>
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
    }
}
