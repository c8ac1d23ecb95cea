namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Power-on settings: welcome text, boot password and start channel for sides A and B.
    /// </summary>
    public class NR40_PowerOption
    {
        /// <summary>
        /// 2.6.6  添加接口
        /// </summary>
        public int? BootInterface { get; set; } = 0;



        /// <summary>
        /// 欢迎词
        /// </summary>
        public string BootCharacter { get; set; } = string.Empty;

        /// <summary>
        /// 开机输入密码
        /// </summary>
        public bool IsUseBootPwd { get; set; }

        /// <summary>
        /// 开机信道
        /// </summary>
        public bool DefaultBootChannel { get; set; }

        /// <summary>
        /// 上电区域A
        /// </summary>
        public int? BootArea_A { get; set; }

        /// <summary>
        /// 开机信道A
        /// </summary>
        public int? BootChannel_A { get; set; }

        /// <summary>
        /// 上电区域B
        /// </summary>
        public int? BootArea_B { get; set; }

        /// <summary>
        /// 开机信道B
        /// </summary>
        public int? BootChannel_B { get; set; }

        /// <summary>
        /// 副欢迎词
        /// </summary>
        public string BootCharacter2 { get; set; } = string.Empty;

        /// <summary>
        /// 开机密码
        /// </summary>
        public string BootPwd { get; set; } = string.Empty;

        /// <summary>
        /// 开机GPS自检
        /// </summary>
        public bool GPS_BootTest { get; set; } = false;

        /// <summary>
        /// 重置设备数据
        /// </summary>
        public bool Reset { get; set; } = false;
    }
}
