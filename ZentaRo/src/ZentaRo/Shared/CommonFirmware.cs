namespace ZentaRo.Shared
{
    /// <summary>
    /// The firmware panel of the upgrade dialog for every model but H1 and NR40: the HA1G firmware
    /// page (bootloader menu, then YModem). It reads port and model from session storage, where
    /// FirmwareUpgrade stores them before calling SetCom or SetSpec.
    /// </summary>
    public class CommonFirmware : ZentaRo.Pages.HA1G.Firmware
    {
        public async Task SetCom(string com)
        {
            await OnInitializedAsync();
            await InvokeAsync(StateHasChanged);
        }

        public async Task SetSpec(string spec)
        {
            await OnInitializedAsync();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// The progress bar shows from the first block sent until the upload has succeeded.
        /// </summary>
        public bool GetIsDownloading()
        {
            return ShowProgress;
        }
    }
}
