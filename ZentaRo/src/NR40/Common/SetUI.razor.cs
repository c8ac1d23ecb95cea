/*
 * Routable page that, when initialized, takes its parameter model from the shared NR40 table entry
 * keyed by the type's name, or creates a default one.
 */
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.Common;

[Route("/NR40/SetUI")]
public partial class SetUI : ProComponentBase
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
    /// 参数表
    /// </summary>
    public NR40_SetUI Model { get; set; }
    protected override Task OnInitializedAsync()
    {
        var obj = NR40Cps.NR40_Table[nameof(NR40_SetUI)];
        // The type pattern rejects null and entries of any other type, so Model is never null
        // afterwards.
        if (obj is NR40_SetUI data)
        {
            Model = data;
        }
        else
        {
            // This default is not stored back into the table.
            Model = new NR40_SetUI();
        }
        // Base initialization runs only after Model is set.
        return base.OnInitializedAsync();
    }
}
