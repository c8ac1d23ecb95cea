/*
 * Shows a read-only grid of 12 rows and two columns, holding sheet names and frequencies, inside a
 * full-width row and column layout. On initialization it looks up an entry under "HA1G_NOAAData"
 * in a shared table. It wraps that entry, when it is a list, in a list model with its count, then
 * builds the Sheet from that model. Rendering passes the Sheet and Theme to a Datasheet component
 * and stores the rendered instance in _datasheet.
 */
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Formats;
using BlazorDatasheet.Core.Interfaces;
using BlazorDatasheet.Core.Validation;
using System;
using System.Linq;
using System.Threading.Tasks;
using CpsHelper;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using static System.Net.Mime.MediaTypeNames;
using ZentaRo.Services;

namespace ZentaRo.Pages.HA1G
{
    [Route("/HA1G/NOAA")]
    public class NOAA : ProComponentBase
    {
        /// <summary>
        /// Passed as the Datasheet theme: "dark" when IsDarkMode is true, otherwise "default".
        /// </summary>
        string Theme => IsDarkMode ? "dark" : "default";

        /// <summary>
        /// Built in OnInitializedAsync, which finishes synchronously, so it is set before the first
        /// render reads it.
        /// </summary>
        Sheet Sheet;
        Datasheet _datasheet;
        bool IsDarkMode { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Mxl.Web.Components.MxRow>(0);
            __builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Mxl.Web.Components.MxCol>(2);
                __builder2.AddComponentParameter(3, "Cols", (global::BlazorComponent.StringNumber)12);
                __builder2.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(5, "div");
                    // The grid scrolls inside this box, whose height is the viewport minus 75px.
                    __builder3.AddAttribute(6, "style", "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                    __builder3.OpenComponent<global::BlazorDatasheet.Datasheet>(7);
                    __builder3.AddComponentParameter(8, "Theme", Theme);
                    __builder3.AddComponentParameter(9, "Sheet", Sheet);
                    __builder3.AddComponentParameter(10, "IndexHeaderText", T("Index"));
                    __builder3.AddComponentParameter(11, "ShowColHeadings", true);
                    __builder3.AddComponentParameter(12, "ShowRowHeadings", true);
                    __builder3.AddComponentParameter(13, "StickyHeadings", true);
                    // Runs after the Datasheet renders and keeps that component instance in
                    // _datasheet.
                    __builder3.AddComponentReferenceCapture(14, (__value) => {
                        _datasheet = (global::BlazorDatasheet.Datasheet)__value;
                    }
                    );
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

        [Inject]
        UtilService UtilSer { get; set; }
        [Inject]
        ZentaRo.Services.AvaloniaFileService FileService { get; set; }
        [Inject]
        Masa.Blazor.IPopupService PopupService { get; set; }
        [Inject]
        Mxl.Web.Services.IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; }
        [Inject]
        NavigationManager NavMan { get; set; }
        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }

        [Parameter]
        public ZentaRo.Model.Spec.HA1G_NOAAList List_Model { get; set; }

        protected override Task OnInitializedAsync()
        {
            // The pattern match fails when the entry is null or not a List of HA1G_NOAA, and that
            // falls through to an empty model.
            if (CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_NOAAData"] is List<ZentaRo.Model.Spec.HA1G_NOAA> tempModel)
            {
                List_Model = new ZentaRo.Model.Spec.HA1G_NOAAList { NOAASheetList = tempModel, NOAASheetCount = tempModel.Count };
            }
            else
            {
                List_Model = new ZentaRo.Model.Spec.HA1G_NOAAList();
            }

            // The 12 rows match the loop bound below, so every row gets a type, format and value.
            Sheet = new Sheet(12, 2);
            // Changes made before EndBatchUpdates are grouped, and while history is paused they
            // are not recorded as undoable steps.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();

            Sheet.Columns.SetHeadings(0, 0, T("NOAASheetName"));
            Sheet.Columns.SetHeadings(1, 1, T("Fre"));

            Sheet.Columns.SetWidth(0, 0, 300);
            Sheet.Columns.SetWidth(1, 1, 300);

            for (int i = 0; i < 12; i++)
            {
                Sheet.Cells[i, 0].Type = "string";
                // Column 0 is read-only text limited to 12 characters.
                Sheet.Cells[i, 0].Format = new CellFormat()
                {
                    MaxLength = 12,
                    IsReadOnly = true
                };
                // Each name cell in column 0 gets its own regex validator.
                Sheet.Validators.Add(i, 0, new RegexValidator("^[\\x00-\\xff]+$", false));

                Sheet.Cells[i, 1].Type = "number";
                Sheet.Cells[i, 1].Format = new CellFormat()
                {
                    StringFormat = "N4",
                    IsReadOnly = true
                };

                // A row is filled only while the list has more than i entries. With 3 entries,
                // rows 3 to 11 get "" and 0.
                if (List_Model != null && List_Model.NOAASheetList.Count() > i)
                {
                    // The row is filled only when some entry's NOAASheetIndex equals the row
                    // number. Otherwise it is left blank.
                    if (List_Model.NOAASheetList.FirstOrDefault(x => x.NOAASheetIndex == i) is ZentaRo.Model.Spec.HA1G_NOAA noaaModel)
                    {
                        Sheet.Cells[i, 0].Value = List_Model.NOAASheetList[i].NOAASheetName;
                        Sheet.Cells[i, 1].Value = List_Model.NOAASheetList[i].Frequency;
                    }
                    else
                    {
                        Sheet.Cells[i, 0].Value = "";
                        Sheet.Cells[i, 1].Value = 0;
                    }
                }
                else
                {
                    Sheet.Cells[i, 0].Value = "";
                    Sheet.Cells[i, 1].Value = 0;
                }
            }

            // Applies the grouped changes, then resumes history so later edits become undoable.
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();

            return base.OnInitializedAsync();
        }
    }
}
