using CpsHelper.Spec.SYVENEX5.Enum;
using Microsoft.AspNetCore.Components;

namespace ZentaRo.Pages.SYVENEX5
{
    /// <summary>
    /// The SYVENEX5 settings (SYVENEX5_SettingData). The band's two radio fields, the write
    /// password (the read one) and the channel types are set by SYVENEX5Cps on Write, so the page
    /// leaves them out.
    /// </summary>
    [Route("/SYVENEX5/Settings")]
    public partial class Settings
    {
        protected override string Key => nameof(SendOrWriteConstEnum.SYVENEX5_SettingData);
    }
}
