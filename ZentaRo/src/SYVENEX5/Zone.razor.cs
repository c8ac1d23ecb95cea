using CpsHelper.Spec.SYVENEX5.Enum;
using Microsoft.AspNetCore.Components;

namespace ZentaRo.Pages.SYVENEX5
{
    /// <summary>
    /// The SYVENEX5 zones (SYVENEX5_ZoneData): a zone's channels are channel numbers (ChNum);
    /// SYVENEX5Cps counts them on Write.
    /// </summary>
    [Route("/SYVENEX5/Zone")]
    public partial class Zone
    {
        protected override string Key => nameof(SendOrWriteConstEnum.SYVENEX5_ZoneData);
    }
}
