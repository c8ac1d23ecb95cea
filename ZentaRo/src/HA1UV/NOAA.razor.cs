/*
 * Builds a 12-row, two-column datasheet of NOAA sheet names and frequencies from the shared HA1UV
 * table. On initialization the list stored under "HA1UV_NOAAData" is wrapped in List_Model, or an
 * empty model is used instead, and every row is filled with a name and a read-only frequency. Rows
 * without data show an empty name and 0. Theme picks the datasheet style from IsDarkMode.
 */
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Threading;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.HA1UV;

public partial class NOAA : ProComponentBase
{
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

    /// <summary>
    /// Replaced during initialization, so any value passed in by a parent component is discarded.
    /// </summary>
    [Parameter]
    public HA1UV_NOAAList List_Model { get; set; }

    private BlazorDatasheet.Core.Data.Sheet Sheet;

    private BlazorDatasheet.Datasheet _datasheet;

    private string Theme
    {
        get
        {
            if (IsDarkMode == false)
            {
                return "default";
            }

            return "dark";
        }
    }

    private bool IsDarkMode { get; set; }

    protected override Task OnInitializedAsync()
    {
        // The `as` cast yields null when the stored value is not a List<HA1UV_NOAA>, and that case
        // falls through to an empty model.
        var listmodel = CpsHelper.Spec.HA1UVCps.HA1UV_Table["HA1UV_NOAAData"] as List<HA1UV_NOAA>;
        if (listmodel != null)
        {
            List_Model = new HA1UV_NOAAList { NOAASheetList = listmodel, NOAASheetCount = listmodel.Count };
        }
        else
        {
            List_Model = new HA1UV_NOAAList();
        }

        //开始读取数据
        Sheet = new BlazorDatasheet.Core.Data.Sheet(12, 2);
        // Batching and pausing history around the fill groups the initial values into one update
        // and keeps them out of the command history; both are ended afterwards in the same order.
        Sheet.BatchUpdates();
        Sheet.Commands.PauseHistory();
        Sheet.Columns.SetHeadings(0, 0, T("NOAASheetName"));
        Sheet.Columns.SetHeadings(1, 1, T("Fre"));
        Sheet.Columns.SetWidth(0, 0, 300);
        Sheet.Columns.SetWidth(1, 1, 300);

        for (int i = 0; i < 12; i++)
        {
            Sheet.Cells[i, 0].Type = "string";
            Sheet.Cells[i, 1].Format = new BlazorDatasheet.Core.Formats.CellFormat { MaxLength = 12, IsReadOnly = true };
            // Column 1 only accepts text made entirely of characters in the 0x00–0xFF range.
            Sheet.Validators.Add(i, 1, new BlazorDatasheet.Core.Validation.RegexValidator
                    ("^[\\x00-\\xff]+$", false));
            Sheet.Cells[i, 1].Type = "number";
            Sheet.Cells[i, 1].Format = new BlazorDatasheet.Core.Formats.CellFormat { StringFormat = "N4", IsReadOnly = true };
            //开始绑定数据
            if (List_Model != null && List_Model.NOAASheetList.Count() > i)
            {
                // A row is filled from the list element at position i only when some item has
                // NOAASheetIndex equal to i. For example, three items indexed 0, 1 and 2 fill rows
                // 0–2, and rows 3–11 stay empty with 0.
                if (List_Model.NOAASheetList.FirstOrDefault(x => x.NOAASheetIndex == i) != null)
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
        
        Sheet.EndBatchUpdates();
        Sheet.Commands.ResumeHistory();
        return base.OnInitializedAsync();
    }

}
