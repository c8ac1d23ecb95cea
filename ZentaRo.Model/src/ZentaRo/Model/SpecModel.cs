namespace ZentaRo.Model
{
    /// <summary>
    /// Per-model protocol and feature flags; the defaults here apply to every SpecData entry that
    /// does not override them.
    /// </summary>
    public class SpecModel
    {
        /// <summary>
        /// Id is the key stored in settings and messages, while Name is only for display.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// SaveFileName is never set in the SpecData catalogue, so it stays null for every listed
        /// model.
        /// </summary>
        public string SaveFileName { get; set; }
        /// <summary>
        /// 是否需要密码
        /// </summary>
        public bool IsNeedPwd { get; set; }
        /// <summary>
        /// 密码长度
        /// </summary>
        public int? PwdLen { get; set; }
        /// <summary>
        /// 使用新协议
        /// </summary>
        public bool IsSupportNewCps { get; set; }
        /// <summary>
        /// 生成bin文件的时候需要选择测试选项
        /// </summary>
        public bool GenerateBinFileNeedSelTest { get; set; } = true;
        /// <summary>
        /// 自研
        /// </summary>
        public bool IsSelfDeveloped { get; set; } = true;
        /// <summary>
        /// 固件更新
        /// </summary>
        public bool IsSupportFirmwareUpdate { get; set; } = true;
        /// <summary>
        /// 读写时刷新
        /// </summary>
        public bool IsRereshInfo { get; set; }

        #region 各型号差异点
        /// <summary>
        /// 和传统算法保持一致：判断返回消息是否为128 开始字节 
        /// </summary>
        public int STX { get; set; } = 1;
        /// <summary>
        /// 和传统算法保持一致：返回校验Low在前，High在后
        /// </summary>
        public bool IsCRC16LittleEndian { get; set; } = true;
        #endregion
    }
}
