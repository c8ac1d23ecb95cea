namespace ZentaRo.Pages.H1.Tool
{
    /// <summary>
    /// Message keys a handshake result carries in its Msg; the name is the key.
    /// </summary>
    public enum LangKey
    {
        Handle_IsErrorPwd,
    }

    /// <summary>
    /// Status names a transfer reports to its progress callback; the name is the status.
    /// </summary>
    public enum HandshakeStatus
    {
        Success,
        Fail,
        Progress,
    }
}
