/*
 * Shows band settings on a page: initialization takes the stored band data from the shared hash
 * table when present, then pads its range list to three entries, and two static helpers format a
 * band index and a raw frequency for display.
 */
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using Mxl.Web.Global;
using Mxl.Web.Services;

namespace ZentaRo.Pages.RA89;

[Route("/RA89/Band")]
public partial class Band : ProComponentBase
{
    [Inject] private UtilService UtilSer { get; set; } = null!;
    [Inject] private AvaloniaFileService FileService { get; set; } = null!;
    [Inject] private IPopupService PopupService { get; set; } = null!;
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; } = null!;
    [Inject] private NavigationManager NavMan { get; set; } = null!;
    [Inject] private ISessionStorageService SessionStorageSer { get; set; } = null!;
    [Inject] private ILocalStorageService LocalStorageSer { get; set; } = null!;

    private RA89_Band Model { get; set; } = new();

    protected override Task OnInitializedAsync()
    {
        if (CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable.ContainsKey(DataKeyName.RA89_BandData))
        {
            // An entry that is not an RA89_Band, including null, gives a new default model
            // instead.
            Model = CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable[DataKeyName.RA89_BandData] as RA89_Band ?? new RA89_Band();
        }

        EnsureRanges();
        return base.OnInitializedAsync();
    }

    private void EnsureRanges()
    {
        // This only pads the list: one with 1 range gets 2 new ranges, and one already holding 3
        // or more is left unchanged.
        while (Model.BandRanges.Count < BandCount)
        {
            Model.BandRanges.Add(new RA89_BandRange());
        }
    }

    private const int BandCount = 3;

    private static string BandText(int value)
    {
        // Indexes 0, 1 and 2 get fixed labels; any other value is shown as its invariant-culture
        // number.
        return value switch
        {
            0 => "150 MHz / 150 兆赫",
            1 => "245 MHz / 245 兆赫",
            2 => "435 MHz / 435 兆赫",
            _ => value.ToString(CultureInfo.InvariantCulture)
        };
    }

    private static string FormatFrequency(long rawValue)
    {
        // Divides by 100000 and keeps five decimals in invariant culture; e.g. 14500000 becomes
        // "145.00000".
        return (rawValue / 100000d).ToString("F5", CultureInfo.InvariantCulture);
    }
}
