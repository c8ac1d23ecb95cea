namespace ZentaRo.Model.Common
{
    /// <summary>
    /// This is the outcome of a connection handshake. A wrong password and no reply at all are kept
    /// as separate results.
    /// </summary>
    public enum HandshakeState
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,
        /// <summary>
        /// 密码错误
        /// </summary>
        IsErrorPwd,
        /// <summary>
        /// 无返回
        /// </summary>
        IsConnectFail
    }
}
