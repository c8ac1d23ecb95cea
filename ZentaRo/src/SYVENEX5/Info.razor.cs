using CpsHelper.Spec.SYVENEX5.Enum;
using Microsoft.AspNetCore.Components;

namespace ZentaRo.Pages.SYVENEX5
{
    /// <summary>
    /// The SYVENEX5 radio information (SYVENEX5_ParaData), shown as the SYVENEX Info page shows its
    /// own.
    /// </summary>
    [Route("/SYVENEX5/Info")]
    public partial class Info
    {
        protected override string Key => nameof(SendOrWriteConstEnum.SYVENEX5_ParaData);

        private string ProductImage => "img/spec/SYVENEX5.png";
    }
}
