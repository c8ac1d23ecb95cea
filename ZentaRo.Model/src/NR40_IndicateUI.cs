namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Display, indicator, backlight and volume settings.
    /// </summary>
    public class NR40_IndicateUI
    {
        /// <summary>
        /// 指示灯
        /// API 代码:AnaPara.CallTip
        /// </summary>
        public bool AllIndicatorLights { get; set; } = false;

        /// <summary>
        /// 充电指示:AnaPara.ChargeIndicator
        /// </summary>
        public bool ChargeIndicator { get; set; } = false;

        /// <summary>
        /// 提示音量
        /// API 代码:AnaPara.PromptVolume
        /// </summary>
        public int? TipVolume { get; set; }

        /// <summary>
        /// 背光亮度:AnaPara.BgBrightness
        /// API 代码 0 (1级).  1 （2级） 2（3级）
        /// </summary>
        public int? BacklightBrightness { get; set; }

        /// <summary>
        /// 常亮/自动   API 代码 AnaPara.BgLightOpen
        /// 0（时间）.  1（常亮）  2（静止时关闭）
        /// </summary>
        public int? Backlight { get; set; }
        /// <summary>
        /// 背光时长:AnaPara.BgLightTime
        /// </summary>

        public int BacklightTime { get; set; } = 0;

        /// <summary>
        /// 发射 背光延时(AnaPara.SendLightTime)
        /// </summary>
        public int? Transmit_BacklightDelay { get; set; }

        /// <summary>
        /// 收听 背光延时(AnaPara.RecieveLightTime)
        /// </summary>
        public int? Receive_BacklightDelay { get; set; }

        /// <summary>
        /// 显示时间:AnaPara.ShowTime
        /// </summary>

        public bool TimeDisplay { get; set; } = false;

        /// <summary>
        /// 通道显示:AnaPara.DisplayContents
        /// 0 (通道名称)  1 (用户ID)
        /// </summary>
        public int? LastCallPerson { get; set; }

        /// <summary>
        /// No default, so it stays null until assigned, unlike DisplayColor.
        /// </summary>
        public int? DisplayMode { get; set; }

        /// <summary>
        /// API 代码 DemoCaseSM.DataDisplay
        /// </summary>
        public int? DisplayColor { get; set; } = 0;

        /// <summary>
        /// 通道模式:DemoCaseSM.ChControl
        /// </summary>
        public int? DisplayMode_ChannelNum { get; set; } = 0;// 通道显示控制,默认显示通道序号

        /// <summary>
        /// 选择开机界面:DemoCaseSM.UI_DisplayContent
        /// </summary>
        public int? DisplayContact { get; set; } = 0;// 0 默认界面类型（默认） 1 自定义文本（用户自定义）2 开机图片 (用户选择)

        /// <summary>
        /// 弹窗提示分路
        /// 短信接收/遥晕/强拆 API 代码 DemoCaseSM.PopupPrompt_DataAdmin
        /// 辅助短信接收/遥晕/强拆 API 代码 DemoCaseSM.PopupPrompt_DataAdmin
        /// 对讲信息模板 API 代码 DemoCaseSM.PopupPrompt_InfoTemplate
        /// 遥控指令 API 代码 DemoCaseSM.PopupPrompt_CombCmdCode
        /// 遥控指令及反控 API 代码 DemoCaseSM.PopupPrompt_CombCmdCode
        /// 弹窗提示上下线 API 代码 DemoCaseSM.PopupPrompt_OnOffLine
        /// </summary>
        public bool PromptBox { get; set; } = false;

        /// <summary>
        /// 开机界面接续显示最后一次通话联系人
        /// </summary>
        public bool DisplayLastCallOnLaunch { get; set; }

        /// <summary>
        /// 开启分屏显示(SplitScreenSet)
        /// </summary>
        public bool SplitDisplay { get; set; }

        /// <summary>
        /// 切换通道-保留上次呼叫联系人(SwitchChannel_KeepLastCallID)
        /// </summary>
        public bool ChannelSwitch_RetainsLastCaller { get; set; }

        /// <summary>
        /// 内对讲静噪值(Comm.Sensitivty)
        /// </summary>
        public int? IntercomSilent { get; set; } = 0;

        /// <summary>
        /// 最大音量值(MaxVolume)
        /// </summary>
        public int? MaxVolume { get; set; } = 8;

        /// <summary>
        /// 最小音量值(MinVolume)
        /// </summary>
        public int? MinVolume { get; set; } = 0;
        /// <summary>
        /// standbyTextColor  // 待机颜色
        /// </summary>
        public int? StandbyTextColor { get; set; } = 6;
        /// <summary>
        /// 待机背景图片
        /// </summary>
        public int? StandbyBgImg { get; set; } = 0;

        /// <summary>
        /// channelTextColor
        /// </summary>
        public int? ChannelNameColor_A { get; set; } = 6;

        /// <summary>
        /// 通道区域名称A颜色
        /// </summary>
        public int? AreaNameColor_A { get; set; } = 6;

        /// <summary>
        /// BchannelTextColor
        /// </summary>
        public int? ChannelNameColor_B { get; set; } = 6;

        /// <summary>
        /// 通道区域名称B颜色
        /// </summary>
        public int? AreaNameColor_B { get; set; } = 6;
    }
}
