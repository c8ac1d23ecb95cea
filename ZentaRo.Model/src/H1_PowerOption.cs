namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Power-on and display settings. The colour fields take 0 to 6 per their notes. Nullable ints
    /// let an editing screen show no selection. The initializers give a new instance its defaults:
    /// text colour 6, background 0, language 0 and battery display 0.
    /// </summary>
    public class H1_PowerOption
    {
        /// <summary>
        /// 开机界面显示字符
        /// </summary>
        public string BootCharacter { get; set; } = string.Empty;


        /// <summary>
        ///  开机界面显示字符2
        /// </summary>
        public string BootCharacter2 { get; set; } = string.Empty;
        /// <summary>
        ///  是否写频
        /// </summary>
        public bool F_Writing { get; set; }
        /// <summary>
        /// 写频密码
        /// </summary>
        public string F_Writing_Pwd { get; set; } = string.Empty;
        /// <summary>
        ///  是否读频
        /// </summary>
        public bool F_Reading { get; set; }
        /// <summary>
        /// 读频密码
        /// </summary>
        public string F_Reading_Pwd { get; set; } = string.Empty;
        /// <summary>
        /// 是否开启开机密码
        /// </summary>
        public bool IsUseBootPwd { get; set; }
        /// <summary>
        /// 开机密码
        /// </summary>
        public string BootPwd { get; set; } = string.Empty;
        /// <summary>
        /// 开机自检-关闭 /开启
        /// </summary>
        public int? IntercomSilent { get; set; } = 0;
        /// <summary>
        /// 待机显示颜色
        /// </summary>
        public int? StandbyTextColor { get; set; } = 6;
        /// <summary>
        /// 待机显示背景
        /// 0-6
        /// </summary>
        public int? StandbyBgImg { get; set; } = 0;
        /// <summary>
        /// 频道名称显示颜色
        /// 0~6
        /// </summary>
        public int? ChannelNameColor_A { get; set; } = 6;
        /// <summary>
        /// 区域名称显示颜色
        /// 0~6
        /// </summary>
        public int? AreaNameColor_A { get; set; } = 6;
        /// <summary>
        /// 频道名称显示颜色
        /// 0~6
        /// </summary>
        public int? ChannelNameColor_B { get; set; } = 6;
        /// <summary>
        /// 区域名称显示颜色
        /// 0~6
        /// </summary>
        public int? AreaNameColor_B { get; set; } = 6;

        /// <summary>
        /// 开机默认语言
        /// 0:汉语
        /// 1:英语
        /// </summary>
        public int? Language { get; set; } = 0;
        /// <summary>
        /// 电量显示
        /// 0：电压；
        /// 1：百分比；
        /// 11：图形
        /// </summary>
        public int? BatteryDisplay { get; set; } = 0;
        /// <summary>
        /// This is a plain bool with no initializer, so it starts false. The boot area and channel
        /// fields below have no initializer either, so they start null until set.
        /// </summary>
        public bool DefaultBootChannel { get; set; }
        /// <summary>
        /// 开机A区域
        /// 0~15
        /// </summary>
        public int? BootArea_A { get; set; }
        /// <summary>
        /// 开机A频道
        ///  软件解析显示频道为区间内频道
        /// </summary>
        public int? BootChannel_A { get; set; }
        /// <summary>
        /// 开机B区域
        /// 0~15
        /// </summary>
        public int? BootArea_B { get; set; }
        /// <summary>
        /// 开机B频道
        ///  软件解析显示频道为区间内频道
        /// </summary>
        public int? BootChannel_B { get; set; }
        /// <summary>
        /// 开机方式 
        ///  关：0   开：1
        /// </summary>
        public bool Reset { get; set; }
        /// <summary>
        /// 开机界面
        /// 序号为机型查询
        /// 0：默认
        /// 1：开机动画
        /// 21：开机图片1
        /// </summary>
        public int? BootInterface { get; set; } = 0;
        /// <summary>
        /// 显示日期时间
        /// </summary>
        public bool TimeDisplay { get; set; }


    }
}
