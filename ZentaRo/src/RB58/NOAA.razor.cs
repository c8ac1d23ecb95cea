/*
 * Razor page at /RB58/NOAA that shows a read-only two-column grid of sheet names and frequencies
 * from the List_Model parameter. OnInitializedAsync builds and fills a 12-row Sheet before the
 * first render. BuildRenderTree then hands that Sheet to a Datasheet component inside a
 * full-width, scrolling column.
 */
using BlazorComponent;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Services;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using ZentaRo.Utils;
using ZentaRo.Model.VM;
using Mxl.Web.Components;

namespace ZentaRo.Pages.RB58
{
    [Route("/RB58/NOAA")]
    public class NOAA : ProComponentBase
    {
        /// <summary>
        /// Resolves to "dark" when IsDarkMode is true and "default" otherwise, and is passed to the
        /// Datasheet on each render.
        /// </summary>
        private string Theme => IsDarkMode ? "dark" : "default";
        private bool IsDarkMode { get; set; }
        [Inject] UtilService UtilSer { get; set; } = default!;
        [Inject] AvaloniaFileService FileService { get; set; } = default!;
        [Inject] IPopupService PopupService { get; set; } = default!;
        [Inject] IDispatchService<VMMsgData> DispatchService { get; set; } = default!;

        /// <summary>
        /// Built by hand as a row, then a 12-wide column, then a scrolling div, then the Datasheet;
        /// the sequence numbers are fixed literals so Blazor's diffing can match elements between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<MxCol>(2);
                rowBuilder.AddComponentParameter(3, "Cols", (StringNumber)12);
                rowBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    colBuilder.OpenElement(5, "div");
                    // The height leaves 75px of the viewport for surrounding layout, and the div
                    // scrolls in both directions when the grid is larger.
                    colBuilder.AddAttribute(6, "style", "overflow-y: auto; height: calc(100vh - 75px); overflow-x: scroll; width: 100%; border: 1px solid #51585e; ");
                    colBuilder.OpenComponent<Datasheet>(7);
                    colBuilder.AddComponentParameter(8, "Theme", Theme);
                    colBuilder.AddComponentParameter(9, "Sheet", Sheet);
                    colBuilder.AddComponentParameter(10, "IndexHeaderText", T("Index"));
                    colBuilder.AddComponentParameter(11, "ShowColHeadings", true);
                    colBuilder.AddComponentParameter(12, "ShowRowHeadings", true);
                    colBuilder.AddComponentParameter(13, "StickyHeadings", true);
                    // Stores the rendered Datasheet instance in _datasheet once the component has
                    // been rendered.
                    colBuilder.AddComponentReferenceCapture(14, reference => _datasheet = (Datasheet)reference);
                    colBuilder.CloseComponent();
                    colBuilder.CloseElement();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs before the first render and completes synchronously, so Sheet is assigned before
        /// BuildRenderTree passes it to the Datasheet.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // When the parent supplies no list, an empty one is used so the rows below fall back
            // to blank values.
            List_Model ??= new RB58_NOAAList();
            Sheet = new Sheet(12, 2);
            // Batching groups the setup edits, and pausing history keeps them out of undo; both
            // are undone at the end of this method.
            Sheet.BatchUpdates();
            Sheet.Commands.PauseHistory();
            Sheet.Columns.SetHeadings(0, 0, T("NOAASheetName"));
            Sheet.Columns.SetHeadings(1, 1, T("Fre"));
            Sheet.Columns.SetWidth(0, 0, 300);
            Sheet.Columns.SetWidth(1, 1, 300);

            for (int i = 0; i < 12; i++)
            {
                Sheet.Cells[i, 0].Type = "string";
                Sheet.Cells[i, 0].Format = new BlazorDatasheet.Core.Formats.CellFormat { IsReadOnly = true };

                Sheet.Cells[i, 1].Type = "number";
                // N4 shows four decimals, so 12.5 displays as 12.5000.
                Sheet.Cells[i, 1].Format = new BlazorDatasheet.Core.Formats.CellFormat { StringFormat = "N4", IsReadOnly = true };


                // Every row is looked up by index, whatever the length of the list.
                if ( List_Model != null )
                {
                    // The first entry whose NOAASheetIndex equals the row wins, so later
                    // duplicates are ignored, and indexes outside 0–11 are never shown.
                    if (List_Model.NOAASheetList.FirstOrDefault(x => x.NOAASheetIndex == i) is RB58_NOAA MatchedModel) 
                    { 
                        Sheet.Cells[i, 0].Value = MatchedModel.NOAASheetName;
                        Sheet.Cells[i, 1].Value = MatchedModel.Frequency;
                    }
                    else
                    {
                        // A row with no matching entry shows an empty name and a frequency of 0,
                        // displayed as 0.0000.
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

            // Closes the batch and resumes history opened at the start, so later edits are
            // recorded again.
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();

            return base.OnInitializedAsync();
        }

        [Parameter] public RB58_NOAAList List_Model { get; set; }

        private Sheet Sheet;
        private Datasheet _datasheet;
        [Inject] private Microsoft.AspNetCore.Components.NavigationManager NavMan { get; set; } = default!;
        [Inject] private ISessionStorageService SessionStorageSer { get; set; } = default!;
        [Inject] private ILocalStorageService LocalStorageSer { get; set; } = default!;
    }
}
