using CpsHelper.Spec.SYVENEX5.Enum;
using Microsoft.AspNetCore.Components;

namespace ZentaRo.Pages.SYVENEX5
{
    /// <summary>
    /// The SYVENEX5 scan lists (SYVENEX5_ScanData): members, transmit and priority channels are
    /// channel numbers (ChNum); SYVENEX5Cps checks them against the channels on Write.
    /// </summary>
    [Route("/SYVENEX5/Scan")]
    public partial class Scan
    {
        protected override string Key => nameof(SendOrWriteConstEnum.SYVENEX5_ScanData);
    }
}
