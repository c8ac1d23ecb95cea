/*
 * A routable Blazor page that shows a grid for two-tone contact entries and writes the user's
 * edits back into a shared table under the key "HA1UV_DTMFData". On initialization it loads the
 * stored HA1UV_DTMFList, or makes a new one, and builds a 6-row by 5-column Sheet with translated
 * headings and widths. The cells are filled inside a batched update with history paused. The
 * render tree hosts that Sheet in a Datasheet component inside a scrolling row and column layout.
 * Each edit the sheet reports through AfterEdit reaches SetValue, which updates, adds or removes
 * the entry for that row and then stores List_Model back in the shared table.
 */
using BlazorComponent;
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Formula.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.AnalogServices.TwoTone
{
    /// <summary>
    /// Makes the component reachable at this URL, so it can be navigated to as a page rather than
    /// only nested.
    /// </summary>
    [Route("/NR40/2ToneContact")]
    public class _2ToneContact : ProComponentBase
    {
        /// <summary>
        /// OnInitializedAsync replaces any supplied value with the stored list or a new one, and
        /// SetValue writes every accepted edit into this object.
        /// </summary>
        [Parameter]
        public HA1UV_DTMFList List_Model { get; set; }

        /// <summary>
        /// Created in OnInitializedAsync, which runs before the first render, so BuildRenderTree
        /// already has a built sheet to pass to the Datasheet.
        /// </summary>
        private Sheet Sheet;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree each time the Datasheet renders.
        /// </summary>
        private Datasheet _datasheet;

        /// <summary>
        /// Builds the markup by hand. The sequence numbers 0 to 15 are fixed literals that the
        /// renderer uses to match frames between renders, so they must stay constant and unique
        /// when components or attributes are added.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Style", "");
            // Child content is passed as a RenderFragment lambda, so the column and the grid are
            // built inside the row's own builder.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<MxCol>(3);
                rowBuilder.AddComponentParameter(4, "Cols", (StringNumber)12);
                rowBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    colBuilder.OpenElement(6, "div");
                    // The fixed height with both overflow rules makes the grid scroll inside this
                    // bordered box instead of stretching the page.
                    colBuilder.AddAttribute(7, "style", "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                    colBuilder.OpenComponent<Datasheet>(8);
                    // Theme is recomputed from IsDarkMode on each render.
                    colBuilder.AddComponentParameter(9, "Theme", Theme);
                    colBuilder.AddComponentParameter(10, "Sheet", Sheet);
                    colBuilder.AddComponentParameter(11, "IndexHeaderText", T("Index"));
                    colBuilder.AddComponentParameter(12, "ShowColHeadings", true);
                    colBuilder.AddComponentParameter(13, "ShowRowHeadings", true);
                    colBuilder.AddComponentParameter(14, "StickyHeadings", true);
                    // Stores the rendered Datasheet instance in _datasheet once the component
                    // exists.
                    colBuilder.AddComponentReferenceCapture(15, reference => _datasheet = (Datasheet)reference);
                    colBuilder.CloseComponent();
                    colBuilder.CloseElement();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns "default" while IsDarkMode is false and "dark" when it is true. IsDarkMode
        /// starts false, so the default theme applies until something sets it.
        /// </summary>
        private String Theme
        {
            get
            {
                if (!IsDarkMode)
                {
                    return "default";
                }
                else
                {
                    return "dark";
                }
            }
        }

        private Boolean IsDarkMode { get; set; }

        /// <summary>
        /// The following services are supplied by dependency injection when the component is
        /// created, before initialization runs.
        /// </summary>
        [Inject]
        private ZentaRo.Services.UtilService UtilSer { get; set; }

        [Inject]
        private ZentaRo.Services.AvaloniaFileService FileService { get; set; }

        [Inject]
        private Masa.Blazor.IPopupService PopupService { get; set; }

        [Inject]
        private Mxl.Web.Services.IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        private ZentaRo.Services.ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ZentaRo.Services.ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// Runs once, before the first render. It does all of its work synchronously and then
        /// returns the base task.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // The `as` cast yields null when the stored value is missing or is not an
            // HA1UV_DTMFList. In that case a new, empty list is used below.
            HA1UV_DTMFList storedList = (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_DTMFData"] as HA1UV_DTMFList);
            if (storedList != null)
            {
                List_Model = storedList;
            }
            else
            {
                List_Model = new HA1UV_DTMFList();
            }
            // Creates a sheet of 6 rows and 5 columns and hands it AfterEdit, the only route in
            // this class by which SetValue is reached.
            Sheet = new Sheet(6, 5, AfterEdit, null);
            // Groups the changes below until the EndBatchUpdates call, so the two calls must stay
            // paired.
            Sheet.BatchUpdates();

            // Pausing history keeps the setup edits out of the undo stack. ResumeHistory near the
            // end re-enables it.
            Sheet.Commands.PauseHistory();

            // Each call covers a single column, since the start and end indices are equal. The
            // heading text goes through T() for translation, and the indices must stay below the
            // five columns.
            Sheet.Columns.SetHeadings(0, 0, T("呼叫别名"));
            Sheet.Columns.SetHeadings(1, 1, T("发码模式"));
            Sheet.Columns.SetHeadings(2, 2, T("两音系统"));
            Sheet.Columns.SetHeadings(3, 3, T("第一个音频率[Hz]"));
            Sheet.Columns.SetHeadings(4, 4, T("第二个音频率[Hz]"));

            // Column 0 is 100 wide and columns 1 to 4 are 200 each.
            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 200);
            Sheet.Columns.SetWidth(2, 2, 200);
            Sheet.Columns.SetWidth(3, 3, 200);
            Sheet.Columns.SetWidth(4, 4, 200);
            // Fills rows 0 to 4, which is five of the sheet's six rows. Row 5 keeps whatever the
            // Sheet constructor gave it.
            for (Int32 index = 0; index < 5; ++index)
            {
                // Each cell gets Type "string" here. Whichever branch runs below, all five cells
                // of the row end with Value String.Empty, so only the Type set here remains.
                Sheet.Cells[index, 0].Value = "string";
                Sheet.Cells[index, 0].Type = "string";
                Sheet.Cells[index, 1].Value = "string";
                Sheet.Cells[index, 1].Type = "string";
                Sheet.Cells[index, 2].Value = "string";
                Sheet.Cells[index, 2].Type = "string";
                Sheet.Cells[index, 3].Value = "string";
                Sheet.Cells[index, 3].Type = "string";
                Sheet.Cells[index, 4].Value = "string";
                Sheet.Cells[index, 4].Type = "string";

                // Count() is the LINQ extension. This branch is taken only when a list exists and
                // holds at least one entry.
                if (List_Model != null && List_Model.DTMFSheetList.Count() > 0)
                {
                    // Looks for a stored entry whose DTMFSheetIndex equals this row. Entries are
                    // matched by sheet row, not by their position in the list.
                    if (List_Model.DTMFSheetList.FirstOrDefault(x => x.DTMFSheetIndex == index) != null)
                    {
                        Sheet.Cells[index, 0].Value = String.Empty;
                        Sheet.Cells[index, 1].Value = String.Empty;
                        Sheet.Cells[index, 2].Value = String.Empty;
                        Sheet.Cells[index, 3].Value = String.Empty;
                        Sheet.Cells[index, 4].Value = String.Empty;
                    }
                    else
                    {
                        Sheet.Cells[index, 0].Value = String.Empty;
                        Sheet.Cells[index, 1].Value = String.Empty;
                        Sheet.Cells[index, 2].Value = String.Empty;
                        Sheet.Cells[index, 3].Value = String.Empty;
                        Sheet.Cells[index, 4].Value = String.Empty;
                    }
                }
                else
                {
                    Sheet.Cells[index, 0].Value = String.Empty;
                    Sheet.Cells[index, 1].Value = String.Empty;
                    Sheet.Cells[index, 2].Value = String.Empty;
                    Sheet.Cells[index, 3].Value = String.Empty;
                    Sheet.Cells[index, 4].Value = String.Empty;
                }
            }



            // Closes the batch opened above, before history resumes, mirroring the order in which
            // they were opened.
            Sheet.EndBatchUpdates();

            Sheet.Commands.ResumeHistory();

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Adapts SetValue to the asynchronous callback the sheet was given. The work is
        /// synchronous, and awaiting a completed task just finishes the method.
        /// </summary>
        private async Task AfterEdit(int row, int col, CellValue val)
        {
            SetValue(row, col, val);
            await Task.CompletedTask;
        }

        /// <summary>
        /// Applies one edited cell to the matching HA1UV_DTMF entry, found by its row, and then
        /// republishes List_Model to the shared table.
        /// </summary>
        private void SetValue(Int32 row, Int32 col, CellValue value)
        {
            // A null value or null Data leaves the model and the table untouched.
            if (value != null && value.Data != null)
            {
                // When the list is null or empty, it is re-read from the shared table. After the
                // first write at the end of this method, that table entry is List_Model itself
                // unless it is replaced elsewhere.
                if (List_Model == null || List_Model.DTMFSheetList.Count() <= 0)
                {
                    HA1UV_DTMFList storedList = (CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_DTMFData"] as HA1UV_DTMFList);
                    if (storedList != null)
                    {
                        List_Model = storedList;
                    }
                    else
                    {
                        List_Model = new HA1UV_DTMFList();
                    }
                }

                HA1UV_DTMF _HA1UV_DTMF;

                // Finds the first entry for this row. FindIndex then gives that entry's list
                // position for the indexed writes. For example, if the list holds entries with
                // indices 3 and then 0, an edit on row 0 uses position 1.
                _HA1UV_DTMF = List_Model.DTMFSheetList.FirstOrDefault(x => x.DTMFSheetIndex == row);
                if (_HA1UV_DTMF != null)
                {
                    Int32 FeatureChannelIndex = List_Model.DTMFSheetList.FindIndex(x => x.DTMFSheetIndex == row);
                    switch (col)
                    {
                        // Column 0 acts as an on/off switch. Convert.ToBoolean returns false for
                        // null, parses "True" and "False" in either case, treats nonzero numbers
                        // as true, and throws FormatException for other text. True refreshes every
                        // field from the row's cells, and false removes the entry.
                        case 0:
                            if (Convert.ToBoolean(value.Data))
                            {
                                // Each field is copied from its own column of the same row, 0
                                // through 15. The ToString() calls require those cell values to be
                                // non-null, while Convert.ToInt32 and Convert.ToBoolean turn null
                                // into 0 or false.
                                List_Model.DTMFSheetList[FeatureChannelIndex].DTMFSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value);
                                List_Model.DTMFSheetList[FeatureChannelIndex].DTMFSheetName = (Sheet.Cells[row, 1].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].DTMFCodeLength = Convert.ToInt32(Sheet.Cells[row, 2].Value);
                                List_Model.DTMFSheetList[FeatureChannelIndex].GroupCode = Convert.ToInt32(Sheet.Cells[row, 3].Value);
                                List_Model.DTMFSheetList[FeatureChannelIndex].FastCall1 = (Sheet.Cells[row, 4].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].FastCall2 = (Sheet.Cells[row, 5].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].FastCall3 = (Sheet.Cells[row, 6].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].FastCall4 = (Sheet.Cells[row, 7].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].FastCall5 = (Sheet.Cells[row, 8].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].FastCall6 = (Sheet.Cells[row, 9].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].FastCall7 = (Sheet.Cells[row, 10].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].FastCall8 = (Sheet.Cells[row, 11].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].FastCall9 = (Sheet.Cells[row, 12].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].FastCall10 = (Sheet.Cells[row, 13].Value).ToString();
                                List_Model.DTMFSheetList[FeatureChannelIndex].IsEncodingEnable = Convert.ToBoolean(Sheet.Cells[row, 14].Value);
                                List_Model.DTMFSheetList[FeatureChannelIndex].IsDecodingEnable = Convert.ToBoolean(Sheet.Cells[row, 15].Value);
                            }
                            else
                            {
                                // Removes this exact instance, so the row stops having an entry
                                // until column 0 is switched on again.
                                List_Model.DTMFSheetList.Remove(_HA1UV_DTMF);
                            }
                            break;
                        case 1:
                            // A name is accepted only if every character has a code of 127 or
                            // less, the ASCII range. For example "Base1" is stored, while "Bäse"
                            // is rejected and the cell is reset to the stored name. An empty
                            // string passes, because All is true for no characters.
                            String Sting = (value.Data).ToString();
                            if (Sting.All(v => v <= 127))
                            {
                                List_Model.DTMFSheetList[FeatureChannelIndex].DTMFSheetName = Sting;
                            }
                            else
                            {
                                Sheet.Cells[row, 1].Value = List_Model.DTMFSheetList[FeatureChannelIndex].DTMFSheetName;
                            }
                            break;
                        case 2:
                            // Convert.ToInt32 parses numeric text, throws FormatException on other
                            // text, and rounds fractional numbers to the nearest even integer, so
                            // 2.5 becomes 2.
                            List_Model.DTMFSheetList[FeatureChannelIndex].DTMFCodeLength = Convert.ToInt32(value.Data);
                            break;
                        case 3:
                            List_Model.DTMFSheetList[FeatureChannelIndex].GroupCode = Convert.ToInt32(value.Data);
                            break;
                        case 4:
                            // Columns 4 to 13 map in order to FastCall1 through FastCall10 and are
                            // stored as text.
                            List_Model.DTMFSheetList[FeatureChannelIndex].FastCall1 = (value.Data).ToString();
                            break;
                        case 5:
                            List_Model.DTMFSheetList[FeatureChannelIndex].FastCall2 = (value.Data).ToString();
                            break;
                        case 6:
                            List_Model.DTMFSheetList[FeatureChannelIndex].FastCall3 = (value.Data).ToString();
                            break;
                        case 7:
                            List_Model.DTMFSheetList[FeatureChannelIndex].FastCall4 = (value.Data).ToString();
                            break;
                        case 8:
                            List_Model.DTMFSheetList[FeatureChannelIndex].FastCall5 = (value.Data).ToString();
                            break;
                        case 9:
                            List_Model.DTMFSheetList[FeatureChannelIndex].FastCall6 = (value.Data).ToString();
                            break;
                        case 10:
                            List_Model.DTMFSheetList[FeatureChannelIndex].FastCall7 = (value.Data).ToString();
                            break;
                        case 11:
                            List_Model.DTMFSheetList[FeatureChannelIndex].FastCall8 = (value.Data).ToString();
                            break;
                        case 12:
                            List_Model.DTMFSheetList[FeatureChannelIndex].FastCall9 = (value.Data).ToString();
                            break;
                        case 13:
                            List_Model.DTMFSheetList[FeatureChannelIndex].FastCall10 = (value.Data).ToString();
                            break;
                        case 14:
                            // Columns 14 and 15 hold the encoding and decoding flags, converted
                            // with the same Boolean rules as column 0.
                            List_Model.DTMFSheetList[FeatureChannelIndex].IsEncodingEnable = Convert.ToBoolean(value.Data);
                            break;
                        case 15:
                            List_Model.DTMFSheetList[FeatureChannelIndex].IsDecodingEnable = Convert.ToBoolean(value.Data);
                            break;
                        // Other columns change no field, but the count update and the table write
                        // below still run.
                        default:
                            break;
                    }
                }
                else
                {
                    // A row with no entry gets one only when column 0 is switched on. The new
                    // entry records the row in DTMFSheetIndex and copies all its fields from the
                    // row's cells. Edits to other columns of such a row are not stored.
                    if (col == 0 && Convert.ToBoolean(value.Data))
                    {
                        List_Model.DTMFSheetList.Add(new HA1UV_DTMF()
                        {
                            DTMFSheetIndex = row,
                            DTMFSheetStatus = Convert.ToBoolean(Sheet.Cells[row, 0].Value),
                            DTMFSheetName = (Sheet.Cells[row, 1].Value).ToString(),
                            DTMFCodeLength = Convert.ToInt32(Sheet.Cells[row, 2].Value),
                            GroupCode = Convert.ToInt32(Sheet.Cells[row, 3].Value),
                            FastCall1 = (Sheet.Cells[row, 4].Value).ToString(),
                            FastCall2 = (Sheet.Cells[row, 5].Value).ToString(),
                            FastCall3 = (Sheet.Cells[row, 6].Value).ToString(),
                            FastCall4 = (Sheet.Cells[row, 7].Value).ToString(),
                            FastCall5 = (Sheet.Cells[row, 8].Value).ToString(),
                            FastCall6 = (Sheet.Cells[row, 9].Value).ToString(),
                            FastCall7 = (Sheet.Cells[row, 10].Value).ToString(),
                            FastCall8 = (Sheet.Cells[row, 11].Value).ToString(),
                            FastCall9 = (Sheet.Cells[row, 12].Value).ToString(),
                            FastCall10 = (Sheet.Cells[row, 13].Value).ToString(),
                            IsEncodingEnable = Convert.ToBoolean(Sheet.Cells[row, 14].Value),
                            IsDecodingEnable = Convert.ToBoolean(Sheet.Cells[row, 15].Value)
                        }
                        );
                    }
                }
                // Keeps DTMFSheetCount equal to the list length after each add, remove or update.
                List_Model.DTMFSheetCount = List_Model.DTMFSheetList.Count;
                // Removing before adding replaces the stored entry, leaving List_Model under this
                // key. This runs after every edit with non-null data.
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Remove("HA1UV_DTMFData");
                CpsHelper.Spec.HA1UVCps.HA1UV_Table.Add("HA1UV_DTMFData", List_Model);
            }
        }
    }
}
