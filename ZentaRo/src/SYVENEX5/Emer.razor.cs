using CpsHelper.Spec.SYVENEX5.Enum;
using Microsoft.AspNetCore.Components;

namespace ZentaRo.Pages.SYVENEX5
{
    /// <summary>
    /// The SYVENEX5 alarms (SYVENEX5_EmerData), each shown as the SYVENEX Emer page shows its
    /// first.
    /// </summary>
    [Route("/SYVENEX5/Emer")]
    public partial class Emer
    {
        protected override string Key => nameof(SendOrWriteConstEnum.SYVENEX5_EmerData);
    }
}
