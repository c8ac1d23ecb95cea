namespace ZentaRo.Model.VM
{
    /// <summary>
    /// 最近连接
    /// </summary>
    public class VMRecentDevice
    {
        /// <summary>
        /// 数据key
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 端口号 和 机型名称
        /// </summary>
        public (string, string) ComAndSpec { get; set; }
    }
}
