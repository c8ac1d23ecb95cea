namespace ZentaRo.Model
{
    /// <summary>
    /// 应用程序常量
    /// </summary>
    public class AppConst
    {
        /// <summary>
        /// 连接状态
        /// </summary>
        public const string IsConnected = "IsConnected";
        /// <summary>
        /// 设备型号
        /// </summary>
        public const string Spec = "Spec";
        /// <summary>
        /// 设备型号
        /// </summary>
        public const string SpecName = "SpecName";
        /// <summary>
        /// COM
        /// </summary>
        public const string Com = "Com";
        /// <summary>
        /// 是否需要密码
        /// </summary>
        public const string IsNeedPwd = "IsNeedPwd";
        /// <summary>
        /// 使用新协议
        /// </summary>
        public const string IsSupportNewCps = "IsSupportNewCps";
        /// <summary>
        /// 使用新协议
        /// </summary>
        public const string IsFactoryNewCps = "IsFactoryNewCps";
        /// <summary>
        /// 生成bin文件的时候需要选择测试选项
        /// </summary>        
        public const string GenerateBinFileNeedSelTest = "GenerateBinFileNeedSelTest";
        /// <summary>
        /// 用户最近使用的设备
        /// </summary>
        public const string RecentDevice = "UserRecentDevice";
        /// <summary>
        /// 返回地址
        /// </summary>
        public const string ReturnUrl = "ReturnUrl";
        /// <summary>
        /// 成功
        /// </summary>
        public const string Success = "Success";
        /// <summary>
        /// 失败
        /// </summary>
        public const string Fail = "Fail";
        /// <summary>
        /// 进度
        /// </summary>
        public const string Progress = "Progress";
        /// <summary>
        /// 解析进度
        /// </summary>
        public const string Analyzing = "Analyzing";
        /// <summary>
        /// 频率读取写入密码
        /// </summary>
        public const string Pwd_FreqRead = "Pwd_FreqRead";
        /// <summary>
        /// 频率写入密码
        /// </summary>
        public const string Pwd_FreqWrite = "Pwd_FreqWrite";
        /// <summary>
        /// 页面处理密码错误
        /// </summary>
        public const string Handle_IsErrorPwd = "Handle_IsErrorPwd";
    }
}
