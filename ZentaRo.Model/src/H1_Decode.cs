namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Five-tone decode settings. The string fields have no initializer and start null. The ints
    /// start at 0 and the bools start false.
    /// </summary>
    public class H1_Decode
    {
        /// <summary>
        /// 信息码回答方式
        /// 0：静音呼叫
        /// 1：状态呼叫
        /// </summary>
        public int InformationCode { get; set; }
        /// <summary>
        /// 标准
        /// </summary>
        public string Standard { get; set; }
        /// <summary>
        /// 1路识别码
        /// </summary>
        public string FirstFrame { get; set; }
        /// <summary>
        /// 1路识别码数据
        /// </summary>
        public string FirstFrameData { get; set; }
        /// <summary>
        /// 2路识别码
        /// </summary>
        public string SecondFrame { get; set; }
        /// <summary>
        /// 2路识别码数据
        /// </summary>
        public string SecondFrameData { get; set; }
        /// <summary>
        /// 监听
        /// </summary>
        public string Monitor { get; set; }
        /// <summary>
        /// 遥晕
        /// </summary>
        public string RemoteControl { get; set; }
        /// <summary>
        /// 遥毙
        /// </summary>
        public string Scan { get; set; }
        /// <summary>
        /// 激活
        /// </summary>
        public string EmergencyAlarm { get; set; }
        /// <summary>
        /// LED
        /// </summary>
        public string LED { get; set; }
        /// <summary>
        /// 解码应答
        /// </summary>
        public string DecodedReply { get; set; }
        /// <summary>
        /// 主叫ID
        /// </summary>
        public string IndividualCall { get; set; }
        
        /// <summary>
        /// 被叫ID
        /// </summary>
        public string GroupCall { get; set; }
        /// <summary>
        /// 自动重启时间
        /// </summary>
        public int AutoReseTime { get; set; }
        /// <summary>
        /// 0.7~20
        /// </summary>
        public int WaitTime { get; set; } = 0;
        /// <summary>
        /// 提示
        /// 0--关
        /// 1--开
        /// </summary>
        public bool Tip { get; set; }
        /// <summary>
        /// LED是否个码点亮显示
        /// </summary>
        public bool IsLED { get; set; }
        /// <summary>
        /// 监听是否个人自定义
        /// </summary>
        public bool IsMonitor { get; set; }
        /// <summary>
        /// 恢复延时
        /// </summary>
        public int RecoveryDelayTime { get; set; }
    }
}
