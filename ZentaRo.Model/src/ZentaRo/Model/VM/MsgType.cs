namespace ZentaRo.Model.VM
{
    /// <summary>
    /// These are the message kinds sent between parts of the app. SwicthSide is grouped apart from
    /// the messages that trigger a RefreshPage.
    /// </summary>
    public enum MsgType
    {
        /// <summary>
        /// 控制页面提示连接成功
        /// </summary>
        ConnectSuccess,
        /// <summary>
        /// 刷新左侧项目菜单树
        /// </summary>
        RefreshProjectLeftMenu,
        /// <summary>
        /// 刷新页面，如切换页面
        /// </summary>
        RefreshPage,
        /// <summary>
        /// 连接设备
        /// </summary>
        ConnectDevice,
        /// <summary>
        /// 写入设备
        /// </summary>
        WriteDevice,
        /// <summary>
        /// 断开连接设备
        /// </summary>
        DisconnectDevice,
        /// <summary>
        /// 切换配置
        /// </summary>
        SelectSpec,
        /// <summary>
        /// 刷新页面配置名字
        /// </summary>
        RefreshSpecName,

        //老页面修改的非RefreshPage不刷新的
        /// <summary>
        /// 跳转正反面
        /// </summary>
        SwicthSide,

        // The names the senders and MainLayout.Notify use, each on the kind it means.
        Connected = ConnectSuccess, H1_ConnectCOM = ConnectSuccess, FrequencyChange = ConnectSuccess, ChgRadio = ConnectSuccess, None = ConnectSuccess,
        RefreshMenu = RefreshProjectLeftMenu,
        Connect = ConnectDevice, Conn = ConnectDevice, CpsWizard = ConnectDevice, NeedConnect = ConnectDevice, NoConnect = ConnectDevice, H1_NoSelectCOM = ConnectDevice,
        Write = WriteDevice, FactoryNewCps = WriteDevice,
        Disconnect = DisconnectDevice, DisConnect = DisconnectDevice,
        PowerOn = SelectSpec, NewCps = SelectSpec,
        SpecChanged = RefreshSpecName,
        Send, Trans, Back, Home, ConfigUnloaded, Confirmation, HandSuccess, HideMenu, ReadSuccess, Ready,
        RefereshTheme, Success, WriteFail, WriteSuccess, XmlValid,
    }
}
