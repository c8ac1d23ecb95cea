using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 系统设置
    /// </summary>
    [ByteModel(0, ByteOverallLen)]
    public class RB58_Settings
    {
        /// <summary>
        /// 系统设置全部长度
        /// </summary>
        public const int ByteOverallLen = 0x5E;

        /// <summary>
        /// 机器byte[]
        /// 8*8 位读频
        /// </summary>
        [ByteField(0x0, 0x8, EncodingType.ASCII)]
        public string Password_ReadFrequency { get; set; } = string.Empty;

        /// <summary>
        /// 机器byte[]
        /// 8*8 位写频
        /// </summary>
        [ByteField(0x8, 0x8, EncodingType.ASCII)]
        public string Password_WriteFrequency { get; set; } = string.Empty;

        /// <summary>
        /// 机器byte[]
        /// 接收者静噪级别
        /// 1字节(8bit)
        /// 1:  低
        /// 2： 中
        /// 3： 高
        /// 4： 适中
        /// 5： 最严格
        /// </summary>
        [ByteField(0x10, 1)]
        public int? SquelchLevel { get; set; } = 0x4;
        #region 数据库只读

        /// <summary>
        /// 机器byte[]
        /// weather_scan(WX) true=>1， false=>0
        /// <br/> 
        /// 第8位 默认关闭 23:1001
        /// (左移23 = 1  先取值  在赋值左移)
        /// </summary>
        [ByteField(0x19, 1, 7, 1, EncodingType.UTF8)]
        public bool IsWx_Scan { get; set; }

        /// <summary>
        /// 机器byte[]
        /// wx_prio alert screen true=>1, false=>0
        /// <br/>  
        /// 第7位 默认关闭 23:1001 
        /// </summary>
        [ByteField(0x19, 1, 6, 1, EncodingType.UTF8)]
        public bool IsAGC { get; set; }

        /// <summary>
        /// 机器byte[]
        /// autolock true=>1, false=>0    自动键盘硬件锁 - 基本没用,25字段
        /// <br/>  
        /// 第6位 默认关闭  22:100101 
        /// </summary>
        [ByteField(0x19, 1, 5, 1, EncodingType.UTF8)]
        public bool IsRTC { get; set; }  //bit9

        /// <summary>
        /// 机器byte[]
        /// 汉语（1默认3为默认启用）
        /// <br/> 
        /// 第4.3位 默认打开 23:001
        /// 0：英语
        /// 1：中文
        /// </summary>
        [ByteField(0x19, 1, 4, 1, EncodingType.UTF8)]
        public bool IsDisplayBatteryLevel { get; set; }



        /// <summary>
        /// 机器byte[]
        /// weather_alert true=>1, false=>0
        /// <br/> 
        /// 第3位 默认关闭 23:0001
        /// 0x1：WX报警
        /// 0x0：无音频
        /// </summary>
        [ByteField(0x19, 1, 3, 1, EncodingType.UTF8)]
        public bool IsBatterLevelReport { get; set; }


        /// <summary>
        /// 机器byte[]
        /// wx_mode true==>1, false=>0
        /// <br/> 
        /// 第2位  默认打开 23 
        /// </summary>
        [ByteField(0x19, 1, 2, 1, EncodingType.UTF8)] //BIT6--左移6 = 64 
        public bool IsLowBatteryReminder { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 无线装置活动。0.1.3为默认启用
        /// <br/> 
        /// 0x0：关闭
        /// 0x1：仅发射
        /// 0x2：仅接收
        /// 0x3：发送和接收
        /// </summary>
        [ByteField(0x19, 1, 0, 2, EncodingType.UTF8)]
        public int StunMode { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 语音提示音。(基本用不上)
        /// <br/> 
        /// 取值：0x0或0x1
        /// <br/> 
        /// 0x1打开
        /// </summary>
        [ByteField(0x1a, 1, 7, 1, EncodingType.UTF8)]
        public bool IsVoicePrompts { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 按键提示音
        /// <br/> 
        /// 第6位 false：0=>默认打开 
        /// </summary>
        [ByteField(0x1a, 1, 6, 1, EncodingType.UTF8)]
        public bool IsTouchTone { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 发射检测提示音
        /// <br/> 
        /// 第5位 false：0=>默认打开 
        /// </summary>
        [ByteField(0x1a, 1, 5, 1, EncodingType.UTF8)]
        public bool IsTransmissionTone { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 扫描通道模式切换
        /// <br/> 
        /// 第4位 默认关闭 
        /// </summary>
        [ByteField(0x1a, 1, 4, 1, EncodingType.UTF8)]
        public bool IsSwitchVFO_Channel { get; set; }       //用不上

        /// <summary>
        /// Bit 3 of byte 0x1a, between IsSwitchVFO_Channel at bit 4 and IsRogerBeep at bit 2. Every
        /// bit of 0x1a belongs to one field, so moving this one overlaps a neighbour.
        /// </summary>
        [ByteField(0x1a, 1, 3, 1, false, true)] //观察没有改变
        public bool IsScreenLight { get; set; }

        /// <summary>
        /// 机器byte[]
        /// scno 确定音
        /// 默认启用
        /// <br/> 
        /// 第二位 默认打开 62 
        /// </summary>
        [ByteField(0x1a, 1, 2, 1, EncodingType.UTF8)]
        public bool IsRogerBeep { get; set; }

        /// <summary>
        /// 机器byte[]
        /// autolock true=>1, false=>0 - 自动键盘硬件锁 - 基本没用,25字段
        /// <br/> 
        /// 第一位 默认关闭 61 
        /// </summary>
        [ByteField(0x1a, 1, 1, 1, EncodingType.UTF8)]
        public bool IsKeyLock { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 汉语（1默认3为默认启用）
        /// <br/> 
        /// 第0位 
        /// 0：英语
        /// 1：中文
        /// </summary>
        [ByteField(0x1a, 1, 0, 1, EncodingType.UTF8)]
        public int Language { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 噪音消除。0.1.3默认启用
        /// <br/> 
        /// 13位 默认打开 63 
        /// </summary>
        [ByteField(0x1b, 1, 7, 1, EncodingType.UTF8)]
        public bool IsNR { get; set; }//61

        /// <summary>
        /// 机器byte[]
        /// 语音激励（VOX）。可选值：0：全部禁用，1：全部启用
        /// <br/> 
        /// 默认打开 63 
        /// </summary>
        [ByteField(0x1b, 1, 6, 1, EncodingType.UTF8)]
        public bool IsVox { get; set; }

        /// <summary>
        /// 机器byte[]
        /// autolock true=>1, false=>0
        /// 自动键盘硬件锁 - 基本没用,25字段
        /// <br/>  
        /// 第5位 默认关闭 
        /// </summary>
        [ByteField(0x1b, 1, 5, 1, EncodingType.UTF8)]
        public bool IsAutoLock { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 关闭蓝牙
        /// 第4位 默认关闭 
        /// </summary>
        [ByteField(0x1b, 1, 4, 1, EncodingType.UTF8)]
        public bool IsBlueTooth { get; set; }

        /// <summary>
        /// Bit 3 of byte 0x1b. CloneMode takes bits 0-2 of the same byte and IsNR, IsVox,
        /// IsAutoLock and IsBlueTooth take bits 7-4, so this is the only free bit left in that
        /// byte.
        /// </summary>
        [ByteField(0x1b, 1, 3, 1, false, true)]
        public bool IsGlobalAudioOff { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 第12位 默认关闭
        /// 0x0：键盘锁禁用手持客户端按钮
        ///  0x1: 键盘锁启用手持客户端按钮
        /// </summary>
        [ByteField(0x3a, 1, 0, 1, EncodingType.UTF8)]
        public bool IsHeadsetKeyboardLock { get; set; }
        #endregion

        /// <summary>
        /// CTC1显示文本
        /// </summary>
        public string CTC1Str { get; set; }

        /// <summary>
        /// CTC2显示文本
        /// </summary>
        public string CTC2Str { get; set; }

        /// <summary>
        /// CTC3显示文本
        /// </summary>
        public string CTC3Str { get; set; }

        /// <summary>
        /// CTC4显示文本
        /// </summary>
        public string CTC4Str { get; set; }

        /// <summary>
        /// CTC5显示文本
        /// </summary>
        public string CTC5Str { get; set; }

        /// <summary>
        /// CTC6显示文本
        /// </summary>
        public string CTC6Str { get; set; }

        /// <summary>
        /// DPL1显示文本
        /// </summary>
        public string DPL1Str { get; set; }

        /// <summary>
        /// DPL2显示文本
        /// </summary>
        public string DPL2Str { get; set; }

        /// <summary>
        /// DPL3显示文本
        /// </summary>
        public string DPL3Str { get; set; }

        /// <summary>
        /// DPL4显示文本
        /// </summary>
        public string DPL4Str { get; set; }

        /// <summary>
        /// DPL5显示文本
        /// </summary>
        public string DPL5Str { get; set; }

        /// <summary>
        /// DPL6显示文本
        /// </summary>
        public string DPL6Str { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 当前针对通道组使用 - 最大128通道
        /// </summary>
        public int? GroupChannel { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 低音警报。取值(0x0-0x64)在外部取值保持与LSCT软件取值一致，需要 *10或/10
        /// </summary>
        [ByteField(0x11, 1, 0, 4, EncodingType.UTF8)]
        public int? BatteryMode { get; set; } = 0x2;

        /// <summary>
        /// 机器byte[]
        /// 低音警报延迟。取值： 0x0-0x22
        /// </summary>
        [ByteField(0x11, 1, 4, 4, EncodingType.UTF8)]
        public int? BatteryDelayTime { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// CTC1* 10(发射给定切换值乘以10)(一个偶数索引，总计：0-50)往前
        /// 0: 60.0
        /// 1: 67.0
        /// 2: 71.9
        /// 3: 74.4
        /// 4: 77.0
        /// 5: 79.7
        /// </summary>
        [ByteField(0x12, 2)]
        public int? Tk1 { get; set; } = 0x6;

        /// <summary>
        /// 机器byte[]
        /// 长按检测到左侧顶部键
        /// 取值0x0-0x9 端口见说明
        /// </summary>
        [ByteField(0x15, 1)]
        public int? LongPress_Sk1 { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 短按，检测左上按下键
        /// 取值0x0-0x9 端口见说明
        /// </summary>
        [ByteField(0x14, 1)]
        public int? ShortPress_Sk1 { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 按一下，检测左下按下键
        /// 取值0x0-0x9 端口见说明
        /// </summary>
        [ByteField(0x16, 1)]
        public int? ShortPress_Sk2 { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 私长按左下键
        /// 取值0x0-0x9 端口见说明
        /// </summary>
        [ByteField(0x17, 1)]
        public int? LongPress_Sk2 { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 长按时间。取值(0.5-1.0-1.5-2.0-2.5-3.0-3.5-4.0-4.5-5.0)(当前数值/2)
        /// </summary>
        [ByteField(0x18, 1)]
        public decimal? PressTime { get; set; } = 0.5M;

        /// <summary>
        /// 机器byte[]
        /// 克隆模式：
        /// IP：1
        /// OP：2
        /// CP：3
        /// </summary>
        [ByteField(0x1b, 1, 0, 3, EncodingType.UTF8)]
        public int? CloneMode { get; set; } = 0x1;

        /// <summary>
        /// 机器byte[]
        /// 扩音器尾音：关闭-5S
        /// </summary>
        [ByteField(0x1c, 1)]
        public int? RelayTailDelayTime { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 麦克风增益：-3~3 = 1 - 7
        /// </summary>
        [ByteField(0x1d, 1)]
        public int? MIC { get; set; } = 0x2; //Text  bit[3,4]

        /// <summary>
        /// 机器byte[]
        /// 场景设置：危险(0x2)，安全(0x1)
        /// </summary>
        public int? SceneMode { get; set; } = 0x1;  //Space  bit[3,4]

        /// <summary>
        /// 机器byte[]
        /// 自动关机：关（默认）1-10H
        /// </summary>
        public int? ShutDown_Auto { get; set; } = 0x0; //Text  bit[5]

        /// <summary>
        /// 机器byte[]
        /// 菜单退出延迟:5-30s （AutoMenuExitTimer）
        /// </summary>
        [ByteField(0x21, 1)]
        public int? MenuExitDelayTime { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 时间单独工作：关（默认），时间：5-25分钟
        /// </summary>
        [ByteField(0x22, 1)]
        public int? AloneWorkTime { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 延时语音激活器：0.5-2s
        /// </summary>
        [ByteField(0x23, 1, 0, 4, EncodingType.UTF8)]
        public int? Vox_DelayTime { get; set; } = 0x1;

        /// <summary>
        /// 机器byte[]
        /// VOX门限:1-5
        /// </summary>
        [ByteField(0x23, 1, 4, 4, EncodingType.UTF8)]
        public int? Vox_Threshold { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 不能获取完整频段波段位置
        /// 此位置bit[3,4]应该为0xc 
        /// 3=>400M(FRS)
        /// 4=>470M(Both)
        /// </summary>
        [ByteField(0x24, 1, 4, 3, EncodingType.UTF8)]
        public int? BandSelectionIndex { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 不能获取完整频段波段位置
        /// N/A, PMR446=0x1, FRS=0x22
        /// </summary>
        public int? BandSelection { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// <br/> 
        /// 00:PMR446
        /// <br/> 
        /// 01:FRS
        /// <br/> 
        /// 10:BOTH
        /// </summary>
        [ByteField(0x24, 1, 2, 2, EncodingType.UTF8)]
        public int? BandIndex { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// decimal=>onff 
        /// 将第14个bit改成设置模式
        /// 0x0：通道
        /// 0x1：VFO
        /// </summary>
        [ByteField(0x24, 1, 0, 2, EncodingType.UTF8)]
        public int? ChannelDisplay { get; set; } = 0x0;

        #region 3段波段指定数据
        /// <summary>
        /// 机器byte[]
        /// BandA开机指定频道
        /// 作用于以下开机指定频道：
        /// BandAOnOffStartingChannel
        /// BandBOnOffStartingChannel
        /// BandCOnOffStartingChannel
        /// 最大4096通道
        /// 实际值 +1
        /// 取值0x0-0xFFF
        /// </summary>
        [ByteField(0x25, 2, 12, 4, true, true, false)]
        public int? BandA_PowerOn { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// BandB开机指定频道
        /// 作用于以下开机指定频道：
        /// BandAOnOffStartingChannel
        /// BandBOnOffStartingChannel
        /// BandCOnOffStartingChannel
        /// 取值0x0-0xFFF
        /// </summary>
        [ByteField(0x29, 2, 12, 4, true, true, false)]
        public int? BandB_PowerOn { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// BandC开机指定频道
        /// 作用于以下开机指定频道：
        /// BandAOnOffStartingChannel
        /// BandBOnOffStartingChannel
        /// BandCOnOffStartingChannel
        /// 取值0x0-0xFFF
        /// </summary>
        [ByteField(0x2d, 2, 12, 4, true, true, false)]
        public int? BandC_PowerOn { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// bandA 指定区域
        /// 最大4096通道
        /// 实际值 +1
        /// 取值0x0-0xFFF
        /// </summary>
        [ByteField(0x25, 2, 0, 0xc, true, true, false)]
        public int? BandA_SpecifyZone { get; set; } = 0x0; //ABC0-4096

        /// <summary>
        /// 机器byte[]
        /// bandB 指定区域
        /// 最大4096通道
        /// 实际值 +1
        /// 取值0x0-0xFFF
        /// </summary>
        [ByteField(0x29, 2, 0, 0xc, true, true, false)]
        public int? BandB_SpecifyZone { get; set; } = 0x0; //ABC0-4096

        /// <summary>
        /// 机器byte[]
        /// bandC 指定区域
        /// 最大4096通道
        /// 实际值 +1
        /// 取值0x0-0xFFF
        /// </summary>
        [ByteField(0x2d, 2, 0, 0xc, true, true, false)]
        public int? BandC_SpecifyZone { get; set; } = 0x0; //ABC0-4096

        /// <summary>
        /// 机器byte[]
        /// BandA指定通道
        /// </summary>
        [ByteField(0x27, 2)]
        public int? BandA_SpecifyChannel { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// BandB指定通道
        /// </summary>
        [ByteField(0x2b, 2)]
        public int? BandB_SpecifyChannel { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// BandC指定通道
        /// </summary>
        [ByteField(0x2f, 2)]
        public int? BandC_SpecifyChannel { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// FRS/GMRS：bandA0，bandB1，bandC2 （AdvancedKeyActionMode1）
        /// </summary>
        [ByteField(0x31, 1, 0, 1, EncodingType.UTF8)]
        public int? BandA_ChannelType { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// FRS/GMRS：bandA0，bandB1，bandC2 （AdvancedKeyActionMode1）
        /// </summary>
        [ByteField(0x31, 1, 1, 1, EncodingType.UTF8)]
        public int? BandB_ChannelType { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// FRS/GMRS：bandA0，bandB1，bandC2 （AdvancedKeyActionMode1）
        /// </summary>
        [ByteField(0x31, 1, 2, 1, EncodingType.UTF8)]
        public int? BandC_ChannelType { get; set; } = 0x0;

        #endregion

        /// <summary>
        /// 机器byte[]
        /// 步进频率数据
        /// 实际值 * 10 换算频率 
        /// 实际值/10 频率MHz
        /// 0x3a98 = 15000 Hz  = 15kHZ 1500 MHz
        /// 2500/5000/12500/15000/25000/30000/50000/100000
        /// </summary>
        [ByteField(0x32, 2)]
        public int? FreStep { get; set; } = 0x1388;

        /// <summary>
        /// 机器byte[]
        /// 背光亮度
        /// 0,1
        /// </summary>
        [ByteField(0x34, 1, 4, 4, EncodingType.UTF8)]
        public int? BacklightBrightness { get; set; } = 0x0;
        /// <summary>
        /// 机器byte[]
        /// 背光时间数据
        /// </summary>
        [ByteField(0x34, 1, 0, 4, EncodingType.UTF8)]
        public int? BacklightTime { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 选择WX频道
        /// (byte)0x1
        /// </summary>
        [ByteField(0x35, 1)]//53-54
        public int? WxChannel { get; set; } = 0x1;

        /// <summary>
        /// 机器byte[]
        /// 通话提示音赋值:
        /// 关闭：0
        /// START：1
        /// END：2
        /// BOTH：3 ,
        /// </summary>
        [ByteField(0x36, 1)]
        public int? CallTone { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 扰频模式:
        /// 关闭：0
        /// 启用-主态：1
        /// 静态/动态启用：2,
        /// </summary>
        [ByteField(0x37, 1)]
        public int? SpreadSpectrumMode { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 远离墙壁：0
        /// 靠近墙壁：1
        /// </summary>
        [ByteField(0x38, 1)]
        public int? Region { get; set; } = 0x1;

        /// <summary>
        /// 机器byte[]
        /// 单一音调：关闭-2000
        /// </summary>
        [ByteField(0x39, 1)]
        public int? SingleTone { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 再次键延迟:0-2(0.5)
        /// third bit
        /// </summary>
        [ByteField(0x3b, 1)]
        public int? TOT_RekeyDelay { get; set; } = 0x0; //LEITE RE-key Delay Monitor 

        #region CTC

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射亚音频数据*10
        /// 默认670
        /// </summary>
        public decimal? CTC1 { get; set; } = 67.0M;  //first CTC ctcsstxvalue  decCTC

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射亚音频数据*10
        /// 默认670
        /// </summary>
        public decimal? CTC2 { get; set; } = 67.0M;  //first CTC ctcsstxvalue  decCTC

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射亚音频数据*10
        /// 默认670
        /// </summary>
        public decimal? CTC3 { get; set; } = 67.0M;  //first CTC ctcsstxvalue  decCTC

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射亚音频数据*10
        /// 默认670
        /// </summary>
        public decimal? CTC4 { get; set; } = 67.0M;  //first CTC ctcsstxvalue  decCTC

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射亚音频数据*10
        /// 默认670
        /// </summary>
        public decimal? CTC5 { get; set; } = 67.0M;  //first CTC ctcsstxvalue  decCTC

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射亚音频数据*10
        /// 默认670
        /// </summary>
        public decimal? CTC6 { get; set; } = 67.0M;  //first CTC ctcsstxvalue  decCTC
        #endregion

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射数字数据
        /// 默认23
        /// </summary>
        public int DPL1 { get; set; } = 0x17; //first DPL ctcsstxvalue  

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射数字数据
        /// 默认23
        /// </summary>
        public int DPL2 { get; set; } = 0x17; //first DPL ctcsstxvalue  

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射数字数据
        /// 默认23
        /// </summary>
        public int DPL3 { get; set; } = 0x17; //first DPL ctcsstxvalue  

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射数字数据
        /// 默认23
        /// </summary>
        public int DPL4 { get; set; } = 0x17; //first DPL ctcsstxvalue  

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射数字数据
        /// 默认23
        /// </summary>
        public int DPL5 { get; set; } = 0x17; //first DPL ctcsstxvalue  

        /// <summary>
        /// 前向  -  机器byte[]
        /// 发射数字数据
        /// 默认23
        /// </summary>
        public int DPL6 { get; set; } = 0x17; //first DPL ctcsstxvalue  
    }

}
