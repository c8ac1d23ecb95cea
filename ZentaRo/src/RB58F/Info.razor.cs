using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using static CpsHelper.Comm.RDTP_RRCP_ReadAndWrite;

namespace ZentaRo.Pages.RB58F;

/// <summary>
/// RB58F's radio info, as RB58's info page shows it (all read-only), from the RB58_Para that
/// RB58FCps keeps in the RDTP table. RB58's region change is not here: it swaps in RB58's channel
/// lists, which RB58FCps does not keep.
/// </summary>
public partial class Info : ProComponentBase
{
    private RB58_Para Model { get; set; } = new();

    protected override Task OnInitializedAsync()
    {
        Model = hashTable["RB58_ParaData"] as RB58_Para ?? new();
        return base.OnInitializedAsync();
    }
}
