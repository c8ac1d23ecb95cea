namespace ZentaRo.Shared
{
    /// <summary>
    /// The connect dialog for writing: port and model, password if asked, handshake, then the
    /// memory goes to the radio with a progress bar.
    /// </summary>
    public class WriteDevice : ConnectDevice
    {
        protected override bool IsWrite => true;
    }
}
