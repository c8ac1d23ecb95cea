/*
 * Copies the H1 radio's settings from UI models into a ProgramData image, then drives the serial
 * write of that image page by page. On the image side, GetAllInfo calls the extension writers in a
 * fixed order. Each writer converts nullable UI values to bytes, applies per-field scaling or
 * offsets, and packs flags into shared bytes by clearing a bit or field and ORing the new value
 * in. Most list writers store the row count and copy fresh records over the front of a fixed
 * array; DMR contacts go out through a ref list instead. On the serial side, the position lives in
 * an H1CpsModel passed by ref: ReciverAndSend moves from page to page and step to step, finding
 * page counts and packet builders by name through reflection, and the channel-info overload walks
 * the channel bitmap, sending at most one channel per call. The three framing methods wrap a
 * payload with head, length, 0x57, optional type and address, checksum and 0x03, and return it as
 * hex text.
 */
namespace CpsHelper.Spec.H1
{
    using CpsHelper.Spec.H1.Enum;
    using CpsHelper.Spec.H1.Model;
    using static CpsHelper.Spec.H1.Model.H1DataModel;
    using CpsHelper.Spec.H1.Util;
    using ZentaRo.Model.Spec.H1;
    using ZentaRo.Model.Spec.H1.List;
    using ZentaRo.Model.Spec.H1.Menu;
    using ZentaRo.Utils;
    using ZentaRo.Model.Spec;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Every member is static and the class keeps no fields of its own. The settings image lives in
    /// the ProgramData passed in and returned, and the write position lives in the H1CpsModel
    /// passed by ref.
    /// </summary>
    public static class H1WriteUtil
    {
        #region 写入配置

        /// <summary>
        /// 将当前所有设置写入到数据模型中
        /// </summary>
        /// <param name="currSetInfo"></param>
        /// <param name="H1_Table"></param>
        /// <param name="dmrContactList"></param>
        /// <returns></returns>
        public static ProgramData GetAllInfo(this ProgramData currSetInfo, Hashtable H1_Table, ref List<StContactDMR> dmrContactList)
        {
            // 设置预设项目
            currSetInfo = currSetInfo.WriteSetRadio(H1_Table["H1_SetRadio"] as H1_SetRadio);
            // 功能控制
            currSetInfo = currSetInfo.WriteFuncCtrl(H1_Table["H1_FuncCtrl"] as H1_FuncCtrl);
            // 按键选项
            currSetInfo = currSetInfo.WriteKeyOpt(H1_Table["H1_KeyOpt"] as H1_KeyOpt);
            // 一键呼叫
            currSetInfo = currSetInfo.WriteOneTouchCallList(H1_Table["H1_OneTouchCall"] as List<H1_OneTouchCall>);
            // 麦克风Vox
            currSetInfo = currSetInfo.WriteMicVox(H1_Table["H1_MicVox"] as H1_MicVox);
            // 开机选项
            currSetInfo = currSetInfo.WritePowerOption(H1_Table["H1_PowerOption"] as H1_PowerOption);
            // 设置界面
            currSetInfo = currSetInfo.WriteSetUI(H1_Table["H1_SetUI"] as H1_SetUI);
            // 通信设置
            currSetInfo = currSetInfo.WriteCommSetOther(H1_Table["H1_CommSetOther"] as H1_CommSetOther);
            // 菜单数据
            currSetInfo = currSetInfo.WriteMenuData(H1_Table["H1_MenuData"] as H1_MenuData);
            // 指示界面
            currSetInfo = currSetInfo.WriteIndicateUI(H1_Table["H1_IndicateUI"] as H1_IndicateUI);
            // 用户自定义提示音
            currSetInfo = currSetInfo.WriteUserDefinedToneList(H1_Table["H1_UserDefinedToneList"] as List<H1_UserDefinedTone>);
            // 区域列表
            currSetInfo = currSetInfo.WriteZoneList(H1_Table["H1_ZoneList"] as List<H1_Zone>);
            // 模拟设置、数字设置
            currSetInfo = currSetInfo.WriteChannelInfo(H1_Table["H1_ChannelList"] as List<H1_Channel>);
            // DMR设置
            currSetInfo = currSetInfo.WriteDMRSetting(H1_Table["H1_DMRSetting"] as H1_DMRSetting);
            // 密钥设置
            currSetInfo = currSetInfo.WriteEncryptInfo(H1_Table["H1_EncryptInfoList"] as List<H1_EncryptInfo>);
            // 组呼接收列表
            currSetInfo = currSetInfo.WriteRxGroupList(H1_Table["H1_RxGroupsList"] as List<H1_RxGroups>);
            // 通话许可
            currSetInfo = currSetInfo.WriteTalkAlias(H1_Table["H1_TalkAlias"] as H1_TalkAlias);
            // 录音
            currSetInfo = currSetInfo.WriteRecode(H1_Table["H1_Recode"] as H1_Recode);
            // 序列号
            currSetInfo = currSetInfo.WriteRadioIdList(H1_Table["H1_RadioIDList"] as List<H1_RadioID>);
            // DTMF系统列表
            currSetInfo = currSetInfo.WriteDTMFSystemList(H1_Table["H1_DTMFSystemList"] as List<H1_DTMFSystem>);
            // DTMF联系人列表
            currSetInfo = currSetInfo.WriteDTMFContactList(H1_Table["H1_DTMFContactList"] as List<H1_DTMFContact>);
            // 扫描列表
            currSetInfo = currSetInfo.WriteScanList(H1_Table["H1_ScanList"] as List<H1_Scan>);
            // 漫游列表
            currSetInfo = currSetInfo.WriteRoamList(H1_Table["H1_RoamList"] as List<H1_Roam>);
            // 单人工作处理
            currSetInfo = currSetInfo.WriteLoneWork(H1_Table["H1_SingleWorker"] as H1_SingleWorker);
            // 跌倒
            currSetInfo = currSetInfo.WriteManDown(H1_Table["H1_Invert"] as H1_Invert);
            // 快捷文本
            currSetInfo = currSetInfo.WriteQuickText(H1_Table["H1_QuickTextList"] as List<H1_QuickText>);
            // 数字紧急报警系统列表
            currSetInfo = currSetInfo.WriteDigitalSystemList(H1_Table["H1_DigitalSystemList"] as List<H1_DigitalSystem>);
            // 模拟紧急接续系统列表
            currSetInfo = currSetInfo.WriteAnaEmgSysList(H1_Table["H1_AnaEmgSysList"] as List<H1_SimulationSystem>);
            // DMR联系人列表
            currSetInfo = currSetInfo.WriteDMRContactList(ref dmrContactList, H1_Table["H1_DMRContact"] as List<H1_DMRContact>);
            // Each writer's result is assigned back before the next call, so the chain works the
            // same whether ProgramData is a class or a struct. Entries come out of H1_Table
            // through as, so a missing key or an entry of another type arrives as null, and most
            // writers then return the image unchanged. Order matters where two writers touch the
            // same bits: WriteDMRSetting runs after WriteSetRadio and clears bits 0–1 of
            // CommSetOther.DigMoniFlag.
            return currSetInfo;
        }

        /// <summary>
        /// 写入预设项目
        /// </summary>
        /// <param name="currSetInfo"></param>
        /// <param name="setRadio"></param>
        /// <returns></returns>
        public static ProgramData WriteSetRadio(this ProgramData currSetInfo, H1_SetRadio setRadio)
        {
            // Most writers in this class repeat this early return on null. A missing or mistyped
            // table entry therefore leaves that part of the image exactly as it was, and no field
            // is reset to a default.
            if (setRadio == null)
            {
                return currSetInfo;
            }
            // 预设区域
            currSetInfo.EmergencyInfo.PresetZone[0] = Convert.ToByte(setRadio.Region1);
            // The four preset zones and four preset channels come from eight separate properties.
            // Convert.ToByte throws OverflowException outside 0–255, and this writer has no catch.
            // Such a value stops it before any later field is written, while the preset bytes
            // already stored stay changed.
            currSetInfo.EmergencyInfo.PresetZone[1] = Convert.ToByte(setRadio.Region2);
            currSetInfo.EmergencyInfo.PresetZone[2] = Convert.ToByte(setRadio.Region3);
            currSetInfo.EmergencyInfo.PresetZone[3] = Convert.ToByte(setRadio.Region4);
            // 预设信道
            currSetInfo.EmergencyInfo.PresetChannel[0] = Convert.ToByte(setRadio.Channel1);
            currSetInfo.EmergencyInfo.PresetChannel[1] = Convert.ToByte(setRadio.Channel2);
            currSetInfo.EmergencyInfo.PresetChannel[2] = Convert.ToByte(setRadio.Channel3);
            currSetInfo.EmergencyInfo.PresetChannel[3] = Convert.ToByte(setRadio.Channel4);
            // 延迟睡眠
            currSetInfo.RadioInfo.PowerSaveDelayTime = Convert.ToByte(setRadio.DelayedStartTime);
            // 省电模式
            currSetInfo.RadioInfo.PowerSave = Convert.ToByte(setRadio.PowerSavingModel);
            // 信道模式
            if (setRadio.Channel_Or_Frequency == 0)
            {
                // Only 0 and 1 change BIT2; any other value leaves the previous frequency/channel
                // setting unchanged.
                currSetInfo.RadioInfo.RADIO1 = (byte)(currSetInfo.RadioInfo.RADIO1 & (~H1DataModel.BIT2));  // 信道
            }
            else if (setRadio.Channel_Or_Frequency == 1)
            {
                // Setting BIT2 selects frequency mode. Here and in the flags below, each write
                // changes only its own bit and keeps the rest of RADIO1, whose bit5 comes from
                // WriteSetUI, bit6 from WritePowerOption and bits 0–1 from WriteIndicateUI.
                currSetInfo.RadioInfo.RADIO1 = (byte)(currSetInfo.RadioInfo.RADIO1 | H1DataModel.BIT2);     // 频率
            }

            // 自动增益控制
            currSetInfo.RadioInfo.RADIO1 = setRadio.IsAGC ? (byte)(currSetInfo.RadioInfo.RADIO1 | H1DataModel.BIT4) : (byte)(currSetInfo.RadioInfo.RADIO1 & (~H1DataModel.BIT4));
            // 省电
            currSetInfo.RadioInfo.RADIO1 = setRadio.IsPowerSaving ? (byte)(currSetInfo.RadioInfo.RADIO1 | H1DataModel.BIT7) : (byte)(currSetInfo.RadioInfo.RADIO1 & (~H1DataModel.BIT7));
            // AGC噪声门限
            currSetInfo.RadioInfo.AGC_NoiseThd = Convert.ToSByte(setRadio.AGC_Noise_HStr);
            // AGC增益
            if (setRadio.AGC_ToneUP != null)
            {
                // The stored gain is the UI value plus 28, with negative UI values clamped to 0
                // first. For example, -3 stores 28 and 10 stores 38.
                currSetInfo.RadioInfo.AGC_Gain = Convert.ToByte((setRadio.AGC_ToneUP < 0 ? 0 : setRadio.AGC_ToneUP) + 28);
            }

            // 紧闭静噪
            if (setRadio.Intensity_Level != null)
            {
                // The stored tight-squelch level is the UI level plus 3, so level 2 is stored as
                // 5.
                currSetInfo.RadioInfo.SquelchTightLevel = (byte)(setRadio.Intensity_Level + 3);
            }

            // 正常静噪
            if (setRadio.Normal_Level != null)
            {
                // Normal and open squelch levels are stored exactly as entered, unlike the tight
                // level above, which carries an offset. A null level keeps the byte already in the
                // image.
                currSetInfo.RadioInfo.SquelchNormalLevel = (byte)setRadio.Normal_Level;
            }

            // 开启静噪门限
            if (setRadio.NormallyOpen_Level != null)
            {
                // The DMR timing fields after this are stored in steps. TxPreambleDuration is the
                // UI value divided by 60, and each hang time is the UI value divided by 0.5. The
                // decimal quotient is rounded by Convert.ToByte to the nearest whole number with
                // ties to even, so 360 stores 6, 390 (6.5) stores 6, and 2.5 stores 5.
                currSetInfo.RadioInfo.SquelchOpenLevel = (byte)setRadio.NormallyOpen_Level;
            }

            // 电台别名
            currSetInfo.RadioInfo.RadioAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(setRadio.Alias), 16);
            // TxDelay
            currSetInfo.BasicDMR.TxPreambleDuration = Convert.ToByte(setRadio.NumericUpDown1 / 60m);
            // GroupHang
            currSetInfo.BasicDMR.GroupCallHangTime = Convert.ToByte(setRadio.NumericUpDown2 / 0.5m);
            // PrivateHang
            currSetInfo.BasicDMR.PrivateCallHangTime = Convert.ToByte(setRadio.NumericUpDown3 / 0.5m);
            // 数字同播
            currSetInfo.CommSetOther.DigMoniFlag = Convert.ToByte(currSetInfo.CommSetOther.DigMoniFlag | setRadio.DigitalMoniSwitch);

            // 数字监听工作码
            currSetInfo.CommSetOther.DigMoniFlag = (byte)(setRadio.DigitalMoniColorCode == 0 ? Convert.ToByte(currSetInfo.CommSetOther.DigMoniFlag | H1DataModel.BIT2) : Convert.ToByte(currSetInfo.CommSetOther.DigMoniFlag & (~H1DataModel.BIT2)));
            // 数字监听用户ID
            currSetInfo.CommSetOther.DigMoniFlag = (byte)(setRadio.DigitalMoniID == 0 ? Convert.ToByte(currSetInfo.CommSetOther.DigMoniFlag | H1DataModel.BIT3) : Convert.ToByte(currSetInfo.CommSetOther.DigMoniFlag & (~H1DataModel.BIT3)));
            // 数字监听时隙保持
            currSetInfo.CommSetOther.DigMoniFlag = !setRadio.DigitalMoniSoltHold ? Convert.ToByte(currSetInfo.CommSetOther.DigMoniFlag | H1DataModel.BIT4) : Convert.ToByte(currSetInfo.CommSetOther.DigMoniFlag & (~H1DataModel.BIT4));
            // 常见指示灯
            currSetInfo.RadioInfo.RADIO5 = Convert.ToByte(setRadio.AllIndicatorLights ? (currSetInfo.RadioInfo.RADIO5 | H1DataModel.BIT2) : (currSetInfo.RadioInfo.RADIO5 & (~H1DataModel.BIT2)));
            // 背光时间
            currSetInfo.RadioInfo.Backlight = Convert.ToByte(setRadio.Backlight ?? 0);
            // 背光时间
            if (setRadio.Backlight != null)
            {
                currSetInfo.RadioInfo.Backlight = Convert.ToByte(setRadio.Backlight);
            }

            // 背光亮度
            if (setRadio.BacklightBrightness != null)
            {
                // A null brightness keeps the existing dimmer byte, whereas BacklightTime just
                // below is converted every time.
                currSetInfo.RadioInfo.BacklightDimmer = Convert.ToByte(setRadio.BacklightBrightness);
            }

            // 背光常见
            currSetInfo.RadioInfo.BacklightTime = Convert.ToByte(setRadio.BacklightTime);
            // A的显示方式
            if (setRadio.DisplayAMode != null)
            {
                // Bits 7, 6 and 5 of CommSetOther.RADIO3 take DisplayAMode, MainChannel and
                // SubChannel. WriteCommSetOther fills only bits 0–4 of the same byte, so the two
                // writers never overwrite each other's bits, whichever runs first.
                currSetInfo.CommSetOther.RADIO3 = (byte)((currSetInfo.CommSetOther.RADIO3 & (~H1DataModel.BIT7)) | ((setRadio.DisplayAMode ?? 0) << 7));
            }

            // 当前区域
            if (setRadio.MainChannel != null)
            {
                // MainChannel is shifted into bit6 after that bit is cleared, so 1 sets it and 0
                // clears it. A null value skips the write and keeps the previous bit.
                currSetInfo.CommSetOther.RADIO3 = (byte)((currSetInfo.CommSetOther.RADIO3 & (~H1DataModel.BIT6)) | ((setRadio.MainChannel ?? 0) << 6));
            }

            // 当前信道
            currSetInfo.CommSetOther.RADIO3 = (byte)((currSetInfo.CommSetOther.RADIO3 & (~H1DataModel.BIT5)) | ((setRadio.SubChannel ? 1 : 0) << 5));
            // 短信提示
            currSetInfo.CommSetOther.SMS_Alert = Convert.ToByte(setRadio.SMSTips ?? 0);
            // 呼叫提示
            currSetInfo.CommSetOther.Call_Alert = Convert.ToByte(setRadio.CallPrompt ?? 0);
            // 按键音
            currSetInfo.CommSetOther.RADIO5 = (byte)((currSetInfo.CommSetOther.RADIO5 & (~H1DataModel.BIT7)) | ((setRadio.KeyPressTone ? 1 : 0) << 7));
            // 消除模式
            currSetInfo.CommSetOther.CTCSS_TailType = Convert.ToByte(setRadio.EliminationMode ?? 0);
            // 无信令
            currSetInfo.CommSetOther.RADIO2 = (byte)((currSetInfo.CommSetOther.RADIO2 & 0b1111_0011) | (setRadio.NoSignaling ?? 0) << 2);
            // 声控门限
            currSetInfo.RadioInfo.IntMicVoxLevel = (byte)setRadio.VoxLevel;
            // 声控延时时间
            currSetInfo.RadioInfo.VoxHoldTime = (byte)(setRadio.VoxHoldTime ?? 1);
            // 激活
            currSetInfo.ModeInfo.Option2_FLAG = setRadio.IsActivate ? (byte)(currSetInfo.ModeInfo.Option2_FLAG | H1DataModel.BIT1) : (byte)(currSetInfo.ModeInfo.Option2_FLAG & (~H1DataModel.BIT1));
            // Covert
            currSetInfo.RadioInfo.RADIO2 = Convert.ToByte(setRadio.CovertMode ? (currSetInfo.RadioInfo.RADIO2 & (~H1DataModel.BIT3)) : (currSetInfo.RadioInfo.RADIO2 | H1DataModel.BIT3));
            // 步进频率
            currSetInfo.CommSetOther.VFO_STEP = Convert.ToByte(setRadio.StepFrequency ?? 0);
            // 单脉冲
            currSetInfo.CommSetOther.RADIO1 = (byte)((currSetInfo.CommSetOther.RADIO1 & 0b1111_0011) | (setRadio.SinglePulse ?? 0) << 2);
            // 打开GPS
            currSetInfo.CommSetOther.RADIO4 = (byte)((currSetInfo.CommSetOther.RADIO4 & (~H1DataModel.BIT4)) | ((setRadio.IsOpen_GPS ? 1 : 0) << 4));
            // 开机GPS自检
            currSetInfo.RadioInfo.RADIO5 = (byte)((currSetInfo.RadioInfo.RADIO5 & (~H1DataModel.BIT7)) | ((setRadio.GPS_BootTest ? 1 : 0) << 7));
            // 时区设置
            currSetInfo.CommSetOther.Time_Zone = Convert.ToByte(setRadio.TimeZone ?? 0);
            // Several flags above have inverted sense. DigitalMoniColorCode and DigitalMoniID set
            // bits 2 and 3 of DigMoniFlag when they are 0, an unchecked DigitalMoniSoltHold sets
            // bit4, and a checked CovertMode clears bit3 of RadioInfo.RADIO2. Fallbacks also
            // differ: a null VoxHoldTime stores 1, while every other ?? fallback in this writer
            // stores 0.
            return currSetInfo;
        }

        /// <summary>
        /// Only bit2 of ModeInfo.Option2_FLAG belongs to this writer. Bit1 of the same byte comes
        /// from WriteSetRadio and bits 5–6 from WritePowerOption, which is why the flag is changed
        /// by OR or AND-NOT rather than assigned.
        /// </summary>
        public static ProgramData WriteFuncCtrl(this ProgramData currSetInfo, H1_FuncCtrl funcCtrl)
        {
            if (funcCtrl == null)
            {
                return currSetInfo;
            }

            // 窄带
            currSetInfo.ModeInfo.Option2_FLAG = funcCtrl.IsNarrowBand ? (byte)(currSetInfo.ModeInfo.Option2_FLAG | H1DataModel.BIT2) : (byte)(currSetInfo.ModeInfo.Option2_FLAG & (~H1DataModel.BIT2));
            return currSetInfo;
        }

        /// <summary>
        /// The three long-press times fall back to 5 when empty, so a blank entry stores 5 rather
        /// than 0. Key function codes go through Convert.ToByte with no catch, so a value above 255
        /// stops the writer with the earlier key bytes already changed.
        /// </summary>
        public static ProgramData WriteKeyOpt(this ProgramData currSetInfo, H1_KeyOpt keyOpt)
        {
            if (keyOpt == null)
            {
                return currSetInfo;
            }

            // 长按时间
            currSetInfo.RadioInfo.LongPressTime = Convert.ToByte(keyOpt.NumericLongPressTime ?? 5);
            // 长按紧急关闭
            currSetInfo.RadioInfo.EmergencyOffLongPressTime = Convert.ToByte(keyOpt.NumericEmergencyOffLongPressTime ?? 5);
            // 信道切换按
            currSetInfo.RadioInfo.OperationModeSwitchLongPressTime = Convert.ToByte(keyOpt.NumericOperationModeSwitchLongPressTime ?? 5);
            // 键盘Key、P1按键、P2按键、Dial、TopKey、UpKey,DownKey等都有短按以及长按时间
            currSetInfo.RadioInfo.TOP_Short = Convert.ToByte(keyOpt.TOP_Short);
            // Each key has a short-press byte and a long-press byte, copied one to one. The UI's
            // PF1 and PF2 keys land in the SK1 and SK2 fields, and the up and down keys have a
            // single byte each.
            currSetInfo.RadioInfo.TOP_Long = Convert.ToByte(keyOpt.TOP_Long);
            currSetInfo.RadioInfo.SK1_Short = Convert.ToByte(keyOpt.PF1_Short);
            currSetInfo.RadioInfo.SK1_Long = Convert.ToByte(keyOpt.PF1_Long);
            currSetInfo.RadioInfo.SK2_Short = Convert.ToByte(keyOpt.PF2_Short);
            currSetInfo.RadioInfo.SK2_Long = Convert.ToByte(keyOpt.PF2_Long);
            currSetInfo.RadioInfo.P1_Short = Convert.ToByte(keyOpt.P1_Short);
            currSetInfo.RadioInfo.P1_Long = Convert.ToByte(keyOpt.P1_Long);
            currSetInfo.RadioInfo.P2_Short = Convert.ToByte(keyOpt.P2_Short);
            currSetInfo.RadioInfo.P2_Long = Convert.ToByte(keyOpt.P2_Long);
            currSetInfo.RadioInfo.UP_KEY = Convert.ToByte(keyOpt.UPKey);
            currSetInfo.RadioInfo.DOWN_KEY = Convert.ToByte(keyOpt.DownKey);

            // 信道按钮切换的类型
            currSetInfo.RadioInfo.ChannelSwitchType = Convert.ToByte(keyOpt.ChannelSwitchType);
            // 信道按钮切换的顺序
            currSetInfo.RadioInfo.ChannelSwitchDialType = Convert.ToByte(keyOpt.ChannelSwitchDialType);

            // 手台键盘默认切换，bit2和bit3设置为0
            currSetInfo.RadioInfo.RADIO3 = (byte)(currSetInfo.RadioInfo.RADIO3 & 0xFC);
            // 默认数字键盘选择
            keyOpt.DefaultNumericKeySelection = keyOpt.DefaultNumericKeySelection ?? 0;
            // The line before clears bits 0–1 of RADIO3 with 0xFC, and the selection is ORed into
            // them, so 2 sets bit1 only. The null fallback is assigned back to keyOpt itself, so
            // writing changes the caller's model.
            currSetInfo.RadioInfo.RADIO3 = Convert.ToByte(currSetInfo.RadioInfo.RADIO3 | keyOpt.DefaultNumericKeySelection);
            // 默认数字键盘调频值
            currSetInfo.RadioInfo.RADIO3 = keyOpt.IsManualDial ? (byte)(currSetInfo.RadioInfo.RADIO3 | H1DataModel.BIT2) : (byte)(currSetInfo.RadioInfo.RADIO3 & ~H1DataModel.BIT2);
            // IsManualDial drives bits 2 and 3 together: checked sets both and unchecked clears
            // both, so the two bits always agree after this writer runs.
            currSetInfo.RadioInfo.RADIO3 = keyOpt.IsManualDial ? (byte)(currSetInfo.RadioInfo.RADIO3 | H1DataModel.BIT3) : (byte)(currSetInfo.RadioInfo.RADIO3 & ~H1DataModel.BIT3);
            // Every key-lock bit is active-low: a checked key clears its bit.
            currSetInfo.RadioInfo.OptKeyLockBit = Convert.ToByte(keyOpt.PF1Key ? currSetInfo.RadioInfo.OptKeyLockBit & ~H1DataModel.BIT4 : currSetInfo.RadioInfo.OptKeyLockBit | H1DataModel.BIT4);
            // OptKeyLockBit layout: TopKey bit0, Dial bit1, P1 bit2, P2 bit3, PF1 bit4, PF2 bit5,
            // PTT bit6. Bit7 is not touched here and keeps its previous value.
            currSetInfo.RadioInfo.OptKeyLockBit = Convert.ToByte(keyOpt.PF2Key ? currSetInfo.RadioInfo.OptKeyLockBit & ~H1DataModel.BIT5 : currSetInfo.RadioInfo.OptKeyLockBit | H1DataModel.BIT5);
            currSetInfo.RadioInfo.OptKeyLockBit = Convert.ToByte(keyOpt.PTTKey ? currSetInfo.RadioInfo.OptKeyLockBit & ~H1DataModel.BIT6 : currSetInfo.RadioInfo.OptKeyLockBit | H1DataModel.BIT6);
            currSetInfo.RadioInfo.OptKeyLockBit = Convert.ToByte(keyOpt.Dial ? currSetInfo.RadioInfo.OptKeyLockBit & ~H1DataModel.BIT1 : currSetInfo.RadioInfo.OptKeyLockBit | H1DataModel.BIT1);
            currSetInfo.RadioInfo.OptKeyLockBit = Convert.ToByte(keyOpt.TopKey ? currSetInfo.RadioInfo.OptKeyLockBit & ~H1DataModel.BIT0 : currSetInfo.RadioInfo.OptKeyLockBit | H1DataModel.BIT0);
            currSetInfo.RadioInfo.OptKeyLockBit = Convert.ToByte(keyOpt.P1key ? currSetInfo.RadioInfo.OptKeyLockBit & ~H1DataModel.BIT2 : currSetInfo.RadioInfo.OptKeyLockBit | H1DataModel.BIT2);
            // The keypad lock that follows uses the same inverted sense on bit0 of RADIO2: a
            // checked KeypadLock clears the bit.
            currSetInfo.RadioInfo.OptKeyLockBit = Convert.ToByte(keyOpt.P2key ? currSetInfo.RadioInfo.OptKeyLockBit & ~H1DataModel.BIT3 : currSetInfo.RadioInfo.OptKeyLockBit | H1DataModel.BIT3);
            // 键盘锁
            currSetInfo.RadioInfo.RADIO2 = Convert.ToByte(keyOpt.KeypadLock ? currSetInfo.RadioInfo.RADIO2 & ~H1DataModel.BIT0 : currSetInfo.RadioInfo.RADIO2 | H1DataModel.BIT0);
            return currSetInfo;
        }

        /// <summary>
        /// Each cell is written only when non-null, so a blank cell keeps the slot's earlier value,
        /// and slots beyond the list are not touched at all. There is no catch, so an exception
        /// reaches GetAllInfo with earlier rows already written.
        /// </summary>
        public static ProgramData WriteOneTouchCallList(this ProgramData currSetInfo, List<H1_OneTouchCall> oneTouchCallList)
        {
            if (oneTouchCallList == null)
            {
                return currSetInfo;
            }

            for (int i = 0; i < oneTouchCallList.Count; i++)
            {
                H1_OneTouchCall data = oneTouchCallList[i];
                // 系统类型
                if (data.ColumnKeyType != null)
                {
                    // The UI row index is used directly as the menu slot, so a list longer than
                    // OneTouchCallMenu throws.
                    currSetInfo.OneTouchCallMenu[i].SystemFlag = (byte)(data.ColumnKeyType == 0 ? currSetInfo.OneTouchCallMenu[i].SystemFlag & ~H1DataModel.BIT7 : currSetInfo.OneTouchCallMenu[i].SystemFlag | H1DataModel.BIT7);
                }

                // 模式类型
                if (data.ColumnCallMode != null)
                {
                    // Bits 0–1 of SystemFlag are cleared and take the call mode, so mode 3 sets
                    // both bits and mode 0 clears both. The bit7 written just above is kept.
                    currSetInfo.OneTouchCallMenu[i].SystemFlag = (byte)((currSetInfo.OneTouchCallMenu[i].SystemFlag & 0b1111_1100) | data.ColumnCallMode);
                }

                // 呼叫组
                if (data.CallList != null)
                {
                    // -1 from the UI means "none" and is stored as all-ones.
                    if (data.CallList == -1)
                    {
                        currSetInfo.OneTouchCallMenu[i].CallList = 0xFFFFFFFF;
                    }
                    else
                    {
                        currSetInfo.OneTouchCallMenu[i].CallList = (uint)data.CallList;
                    }
                }

                // 呼叫类型
                if (data.ColumnCallType != null)
                {
                    // Call type, quick text and menu settings are plain byte copies.
                    // Convert.ToByte throws on values above 255.
                    currSetInfo.OneTouchCallMenu[i].CallType = Convert.ToByte(data.ColumnCallType);
                }

                // 快捷文本
                if (data.ColumnQuickText != null)
                {
                    currSetInfo.OneTouchCallMenu[i].QuickText = Convert.ToByte(data.ColumnQuickText);
                }

                // 菜单设置
                if (data.ColumnMenu != null)
                {
                    currSetInfo.OneTouchCallMenu[i].SetMenu = Convert.ToByte(data.ColumnMenu);
                }
            }

            return currSetInfo;
        }

        /// <summary>
        /// Each Bluetooth audio flag is written in two steps: its bit is cleared, then 0 or 1 is
        /// shifted into place and ORed in. The Bluetooth switch goes to bit2 of
        /// CommSetOther.RADIO4, and local microphone, local speaker and PTT hold go to bits 0, 1
        /// and 2 of RadioInfo.RADIO12.
        /// </summary>
        public static ProgramData WriteMicVox(this ProgramData currSetInfo, H1_MicVox micVox)
        {
            if (micVox == null)
                return currSetInfo;

            bool blue_Para = micVox.BluetoothSwitch;
            int blue_Value = blue_Para == true ? 1 : 0;
            currSetInfo.CommSetOther.RADIO4 = (byte)(currSetInfo.CommSetOther.RADIO4 & (~H1DataModel.BIT2));
            currSetInfo.CommSetOther.RADIO4 = (byte)(currSetInfo.CommSetOther.RADIO4 | (blue_Value << 2));
            bool mic_Value = micVox.LocalMIC;
            currSetInfo.RadioInfo.RADIO12 = (byte)(currSetInfo.RadioInfo.RADIO12 & ~H1DataModel.BIT0);
            currSetInfo.RadioInfo.RADIO12 = (byte)(currSetInfo.RadioInfo.RADIO12 | (mic_Value == true ? 1 : 0));
            bool spk_Value = micVox.LocalSpk;
            currSetInfo.RadioInfo.RADIO12 = (byte)(currSetInfo.RadioInfo.RADIO12 & ~H1DataModel.BIT1);
            currSetInfo.RadioInfo.RADIO12 = (byte)(currSetInfo.RadioInfo.RADIO12 | ((spk_Value == true ? 1 : 0) << 1));

            // The two gains and two link times are copied without scaling, and only when set. A
            // null value keeps the image's current byte.
            if (micVox.MIC_gain != null)
            {
                currSetInfo.RadioInfo.BT_MicGain = (byte)micVox.MIC_gain;
            }

            if (micVox.Spk_gain != null)
            {
                currSetInfo.RadioInfo.BT_SpkGain = (byte)micVox.Spk_gain;
            }

            if (micVox.LinkHoldingTime != null)
            {
                currSetInfo.RadioInfo.BT_HOLDTM = (byte)micVox.LinkHoldingTime;
            }

            if (micVox.LinkLatencyTime != null)
            {
                currSetInfo.RadioInfo.BT_RXDEYTM = (byte)micVox.LinkLatencyTime;
            }

            bool ptt_Value = micVox.PTT_Hold;
            currSetInfo.RadioInfo.RADIO12 = (byte)(currSetInfo.RadioInfo.RADIO12 & ~H1DataModel.BIT2);
            currSetInfo.RadioInfo.RADIO12 = (byte)(currSetInfo.RadioInfo.RADIO12 | ((ptt_Value == true ? 1 : 0) << 2));
            return currSetInfo;
        }

        /// <summary>
        /// A null or empty menu group is skipped, so it leaves CovertFlag untouched instead of
        /// being handed to MenuUtil.WriteMenuData.
        /// </summary>
        public static ProgramData WriteMenuData(this ProgramData currSetInfo, H1_MenuData menuData)
        {
            if (menuData == null)
            {
                return currSetInfo;
            }
            if (menuData.CommonMenuData != null && menuData.CommonMenuData.Count > 0)
            {
                // All four menu groups are merged into the same CovertFlag in turn, with each pass
                // working on the result of the one before.
                currSetInfo.CovertFlag = MenuUtil.WriteMenuData(currSetInfo.CovertFlag, menuData.CommonMenuData);
            }
            if (menuData.SettingMenuData != null && menuData.SettingMenuData.Count > 0)
            {
                currSetInfo.CovertFlag = MenuUtil.WriteMenuData(currSetInfo.CovertFlag, menuData.SettingMenuData);
            }
            if (menuData.DigitalMenuData != null && menuData.DigitalMenuData.Count > 0)
            {
                currSetInfo.CovertFlag = MenuUtil.WriteMenuData(currSetInfo.CovertFlag, menuData.DigitalMenuData);
            }
            if (menuData.AnalogMenuData != null && menuData.AnalogMenuData.Count > 0)
            {
                currSetInfo.CovertFlag = MenuUtil.WriteMenuData(currSetInfo.CovertFlag, menuData.AnalogMenuData);
            }
            return currSetInfo;
        }

        /// <summary>
        /// Three of the four fields here are inverted. A checked Leb, KeypadAutoLock or
        /// KeypadLockBackup clears its bit (bit2 of RADIO2, bit5 of RADIO1, bit7 of RADIO2), and an
        /// unchecked one sets it. The auto-lock delay is the only value field and is copied as a
        /// byte.
        /// </summary>
        public static ProgramData WriteSetUI(this ProgramData currSetInfo, H1_SetUI model)
        {
            if (model == null)
            {
                return currSetInfo;
            }
            //按键自动锁定延迟时间  KeypadAutoLock_DelayedStartTime
            currSetInfo.RadioInfo.KeypadAutoLockDelayTime = Convert.ToByte(model.KeypadAutoLock_DelayedStartTime);
            //Leb
            currSetInfo.RadioInfo.RADIO2 = Convert.ToByte(model.Leb ? (currSetInfo.RadioInfo.RADIO2 & ~H1DataModel.BIT2) : (currSetInfo.RadioInfo.RADIO2 | H1DataModel.BIT2));
            //键盘自动锁定 KeypadAutoLock
            currSetInfo.RadioInfo.RADIO1 = Convert.ToByte(model.KeypadAutoLock ? (currSetInfo.RadioInfo.RADIO1 & ~H1DataModel.BIT5) : (currSetInfo.RadioInfo.RADIO1 | H1DataModel.BIT5));
            //键盘锁备份 KeypadLockBackup
            currSetInfo.RadioInfo.RADIO2 = Convert.ToByte(model.KeypadLockBackup ? (currSetInfo.RadioInfo.RADIO2 & ~H1DataModel.BIT7) : (currSetInfo.RadioInfo.RADIO2 | H1DataModel.BIT7));
            return currSetInfo;
        }

        /// <summary>
        /// Nullable values are written only when present, while the bool flags overwrite their bits
        /// every time. Within RadioInfo, this writer owns bits 4–7 of RADIO3, bits 5–6 of RADIO4,
        /// bits 4–5 of RADIO2, bits 0–1 of RADIO1 and bit7 of RADIO6.
        /// </summary>
        public static ProgramData WriteIndicateUI(this ProgramData currSetInfo, H1_IndicateUI model)
        {
            if (model == null)
            {
                return currSetInfo;
            }
            //最大音量 MaxVolume
            if (model.MaxVolume != null)
            {
                // The stored maximum volume is the UI value plus 5, so 3 stores 8.
                currSetInfo.RadioInfo.MaxVolume = Convert.ToByte(model.MaxVolume + 5);
            }

            //提示音 TipVolume
            if (model.TipVolume != null)
            {
                // The tip volume has no offset, unlike the maximum volume above.
                currSetInfo.RadioInfo.BeepVolume = Convert.ToByte(model.TipVolume);
            }

            //充电指示 ChargeIndicator
            currSetInfo.RadioInfo.RADIO6 = Convert.ToByte(model.ChargeIndicator ? (currSetInfo.RadioInfo.RADIO6 | H1DataModel.BIT7) : (currSetInfo.RadioInfo.RADIO6 & ~H1DataModel.BIT7));
            //发射背光延时 Transmit_BacklightDelay
            if (model.Transmit_BacklightDelay != null)
            {
                currSetInfo.RadioInfo.TxBacklightTime = Convert.ToByte(model.Transmit_BacklightDelay);
            }

            //接收背光延时 Receive_BacklightDelay
            if (model.Receive_BacklightDelay != null)
            {
                currSetInfo.RadioInfo.RxBacklightTime = Convert.ToByte(model.Receive_BacklightDelay);
            }

            //提示框 PromptBox
            currSetInfo.RadioInfo.RADIO4 = Convert.ToByte(model.PromptBox ? (currSetInfo.RadioInfo.RADIO4 | H1DataModel.BIT6) : (currSetInfo.RadioInfo.RADIO4 & ~H1DataModel.BIT6));
            //显示联系人 DisplayContact
            if (model.DisplayContact != null)
            {
                // DisplayContact is compared with 1 exactly. A value of 1 sets bit5 of RADIO4, and
                // any other non-null value, such as 2, clears it.
                currSetInfo.RadioInfo.RADIO4 = Convert.ToByte(model.DisplayContact == 1 ? (currSetInfo.RadioInfo.RADIO4 | H1DataModel.BIT5) : (currSetInfo.RadioInfo.RADIO4 & ~H1DataModel.BIT5));
            }

            //开机显示最后通话人 DisplayLastCallOnLaunch
            currSetInfo.RadioInfo.RADIO3 = Convert.ToByte(model.DisplayLastCallOnLaunch ? (currSetInfo.RadioInfo.RADIO3 | H1DataModel.BIT6) : (currSetInfo.RadioInfo.RADIO3 & ~H1DataModel.BIT6));
            //分屏显示 SplitDisplay
            currSetInfo.RadioInfo.RADIO3 = Convert.ToByte(model.SplitDisplay ? (currSetInfo.RadioInfo.RADIO3 | H1DataModel.BIT5) : (currSetInfo.RadioInfo.RADIO3 & ~H1DataModel.BIT5));
            //切换信道保留最后呼叫人 ChannelSwitch_RetainsLastCaller
            currSetInfo.RadioInfo.RADIO3 = Convert.ToByte(model.ChannelSwitch_RetainsLastCaller ? (currSetInfo.RadioInfo.RADIO3 | H1DataModel.BIT4) : (currSetInfo.RadioInfo.RADIO3 & ~H1DataModel.BIT4));
            //显示模式 DisplayMode
            if (model.DisplayMode != null)
            {
                // The display mode sits in bits 4–5, which are cleared before the new value is
                // ORed in.
                currSetInfo.RadioInfo.RADIO2 = (byte)(currSetInfo.RadioInfo.RADIO2 & 0b1100_1111);
                currSetInfo.RadioInfo.RADIO2 = (byte)((currSetInfo.RadioInfo.RADIO2) | ((model.DisplayMode ?? 0) << 4));
            }

            //显示颜色 DisplayColor
            if (model.DisplayColor != null)
            {
                currSetInfo.RadioInfo.CallSignColor = Convert.ToByte(model.DisplayColor);
            }

            //最后通话人 LastCallPerson
            if (model.LastCallPerson != null)
            {
                // LastCallPerson takes bits 0–1 of RADIO1. They are cleared first and the value is
                // ORed in, so 2 leaves bit0 clear and sets bit1.
                currSetInfo.RadioInfo.RADIO1 = (byte)(currSetInfo.RadioInfo.RADIO1 & 0b1111_1100);
                currSetInfo.RadioInfo.RADIO1 = (byte)(currSetInfo.RadioInfo.RADIO1 | (model.LastCallPerson ?? 0));
            }

            //显示模式一级菜单{信道模式}、显示模式二级菜单{信道(手动输入) DisplayMode_ChannelNum
            if (model.DisplayMode_ChannelNum != null)
            {
                // Only a value of 1 sets bit7 of RADIO3; 0 or any other value clears it, and null
                // leaves it as it was.
                currSetInfo.RadioInfo.RADIO3 = Convert.ToByte(model.DisplayMode_ChannelNum == 1 ? (currSetInfo.RadioInfo.RADIO3 | H1DataModel.BIT7) : (currSetInfo.RadioInfo.RADIO3 & ~H1DataModel.BIT7));
            }

            return currSetInfo;
        }

        /// <summary>
        /// The communication settings are packed into CommSetOther. RADIO1 and RADIO2 mirror each
        /// other for areas A and B, with storage in bit7 and auto-relay in bits 0–1. RADIO3 bits
        /// 0–4 carry the out-of-range tone, auto roaming, start condition and roaming display.
        /// RADIO4 and RADIO5 take the scan mode and several tone and hold flags. Nullable values
        /// fall back to 0.
        /// </summary>
        public static ProgramData WriteCommSetOther(this ProgramData currSetInfo, H1_CommSetOther model)
        {
            if (model == null)
            {
                return currSetInfo;
            }
            // All writes sit in one try with an empty catch. If a conversion throws partway,
            // fields before it keep their new values and fields after it keep their old ones. The
            // caller still gets currSetInfo back with no sign of the failure.
            try
            {
                //选区A Storage_A
                if (model.Storage_A != null)
                {
                    // Storage_A is shifted into bit7 of RADIO1 after that bit is cleared, so 1
                    // sets it and 0 clears it. Band B repeats the same layout on RADIO2.
                    currSetInfo.CommSetOther.RADIO1 = (byte)((currSetInfo.CommSetOther.RADIO1 & ~H1DataModel.BIT7) | (((model.Storage_A) ?? 0) << 7));
                }
                //区域A默认数量 Area_A
                currSetInfo.CommSetOther.MemorZoneA_NUM = Convert.ToByte(model.Area_A ?? 0);
                //选区B Storage_B
                if (model.Storage_B != null)
                {
                    currSetInfo.CommSetOther.RADIO2 = (byte)((currSetInfo.CommSetOther.RADIO2 & ~H1DataModel.BIT7) | (((model.Storage_B) ?? 0) << 7));
                }
                //区域B默认数量 Area_B
                currSetInfo.CommSetOther.MemorZoneB_NUM = Convert.ToByte(model.Area_B ?? 0);
                //重播器自动开关机设置A AutoRelay_A
                currSetInfo.CommSetOther.RADIO1 = (byte)((currSetInfo.CommSetOther.RADIO1 & 0b1111_1100) | (model.AutoRelay_A ?? 0));
                //重播器自动开关机设置B AutoRelay_B
                currSetInfo.CommSetOther.RADIO2 = (byte)((currSetInfo.CommSetOther.RADIO2 & 0b1111_1100) | (model.AutoRelay_B ?? 0));
                //重播器开关机UHF延时 AutoRelay_UHF
                currSetInfo.CommSetOther.AutoRptUHF = Convert.ToByte(model.AutoRelay_UHF ?? 0);
                //重播器开关机VHF延时 AutoRelay_VHF
                currSetInfo.CommSetOther.AutoRptVHF = Convert.ToByte(model.AutoRelay_VHF ?? 0);
                //定时中转检测 TimedRelayDetection
                currSetInfo.CommSetOther.RADIO1 = (byte)((currSetInfo.CommSetOther.RADIO1 & ~H1DataModel.BIT6) | ((model.TimedRelayDetection ? 1 : 0) << 6));
                //检测定时 DetectionTime
                currSetInfo.CommSetOther.RptCheck_Interval = Convert.ToByte(model.DetectionTime ?? 0);
                //中转器重连次数 RelayReconnectionTimes
                currSetInfo.CommSetOther.RptCheck_Reconnections = Convert.ToByte(model.RelayReconnectionTimes ?? 0);
                //中转器超出范围提示音 RelayOutRangeTone
                currSetInfo.CommSetOther.RADIO3 = (byte)((currSetInfo.CommSetOther.RADIO3 & 0b1111_1100) | (model.RelayOutRangeTone ?? 0));
                //重噪边沿计数 HeavyEdgeCount
                currSetInfo.CommSetOther.RptOutOfRang_Reminder = Convert.ToByte(model.HeavyEdgeCount ?? 0);
                //自动漫游 AutoRoaming
                currSetInfo.CommSetOther.RADIO3 = (byte)((currSetInfo.CommSetOther.RADIO3 & ~H1DataModel.BIT2) | ((model.AutoRoaming ? 1 : 0) << 2));
                //启动条件 StartConditions
                currSetInfo.CommSetOther.RADIO3 = (byte)((currSetInfo.CommSetOther.RADIO3 & ~H1DataModel.BIT3) | ((model.StartConditions ?? 0) << 3));
                //漫游定时 RoamingTiming
                currSetInfo.CommSetOther.AutoRoaming_Interval = Convert.ToByte(model.RoamingTiming ?? 0);
                //生效等待时间 EffectiveWaitTime
                currSetInfo.CommSetOther.RoamingEffectWaitTime = Convert.ToByte(model.EffectiveWaitTime ?? 0);
                //漫游区域 RoamingArea
                currSetInfo.CommSetOther.Roaming_ZoneList = Convert.ToByte(model.RoamingArea ?? 0);
                //漫游显示 RoamingDisplay
                currSetInfo.CommSetOther.RADIO3 = (byte)((currSetInfo.CommSetOther.RADIO3 & ~H1DataModel.BIT4) | ((model.RoamingDisplay ?? 0) << 4));
                //VHF最小频率 MinVal_VHF
                currSetInfo.CommSetOther.RptVHF_MinFrequency = Convert.ToUInt32(model.MinVal_VHF * 100000);
                //VHF最大频率 MaxVal_VHF
                currSetInfo.CommSetOther.RptVHF_MaxFrequency = Convert.ToUInt32(model.MaxVal_VHF * 100000);
                //UHF最小频率 MinVal_UHF
                currSetInfo.CommSetOther.RptUHF_MinFrequency = Convert.ToUInt32(model.MinVal_UHF * 100000);
                //UHF最大频率 MaxVal_UHF
                currSetInfo.CommSetOther.RptUHF_MaxFrequency = Convert.ToUInt32(model.MaxVal_UHF * 100000);
                //扫频模式 ScanningMode
                currSetInfo.CommSetOther.RADIO4 = (byte)((currSetInfo.CommSetOther.RADIO4 & 0b1111_1100) | (model.ScanningMode ?? 0));
                //扫频起始VHF频率 S_Frequency_VHF
                currSetInfo.CommSetOther.ScanVHF_MinFrequency = Convert.ToUInt32(model.S_Frequency_VHF * 100000);
                //扫频结束VHF频率 E_Frequency_VHF
                currSetInfo.CommSetOther.ScanVHF_MaxFrequency = Convert.ToUInt32(model.E_Frequency_VHF * 100000);
                //扫频起始UHF频率 S_Frequency_UHF
                currSetInfo.CommSetOther.ScanUHF_MinFrequency = Convert.ToUInt32(model.S_Frequency_UHF * 100000);
                //扫频结束UHF频率 E_Frequency_UHF
                currSetInfo.CommSetOther.ScanUHF_MaxFrequency = Convert.ToUInt32(model.E_Frequency_UHF * 100000);
                //呼叫复位提示 CallResetTone
                currSetInfo.CommSetOther.RADIO5 = (byte)((currSetInfo.CommSetOther.RADIO5 & ~H1DataModel.BIT4) | ((model.CallResetTone ? 1 : 0) << 4));
                //呼叫提示音 CallRromptTone
                currSetInfo.CommSetOther.Call_Tone = Convert.ToByte(model.CallRromptTone ?? 0);
                //空闲信道提示音 IdleChannelBeeping
                currSetInfo.CommSetOther.RADIO5 = (byte)((currSetInfo.CommSetOther.RADIO5 & ~H1DataModel.BIT6) | ((model.IdleChannelBeeping ? 1 : 0) << 6));
                //调音量提示音 AdjustVolumeTone
                currSetInfo.CommSetOther.RADIO5 = (byte)((currSetInfo.CommSetOther.RADIO5 & ~H1DataModel.BIT5) | ((model.AdjustVolumeTone ? 1 : 0) << 5));
                //开机提示音 PowerOnSound
                currSetInfo.CommSetOther.RADIO2 = (byte)((currSetInfo.CommSetOther.RADIO2 & ~H1DataModel.BIT6) | ((model.PowerOnSound ? 1 : 0) << 6));
                //本机CODE OwnCode
                currSetInfo.CommSetOther.RADIO4 = (byte)((currSetInfo.CommSetOther.RADIO4 & ~H1DataModel.BIT6) | ((model.OwnCode ? 1 : 0) << 6));
                //模拟通话保持时间 HoldingTime
                currSetInfo.CommSetOther.AnalogCallHoldTime = Convert.ToByte(model.HoldingTime ?? 0);
                //信道保持 ChannelHolding
                currSetInfo.CommSetOther.RADIO4 = (byte)((currSetInfo.CommSetOther.RADIO4 & ~H1DataModel.BIT5) | ((model.ChannelHolding ? 1 : 0) << 5));
                //优先区A PriorityArea_A
                currSetInfo.CommSetOther.Priority_ZoneA = Convert.ToByte(model.PriorityArea_A ?? 0);
                //优先区B PriorityArea_B
                currSetInfo.CommSetOther.Priority_ZoneB = Convert.ToByte(model.PriorityArea_B ?? 0);
                //定时静音 TimedSilence
                currSetInfo.CommSetOther.MuteTiming = Convert.ToByte(model.TimedSilence ?? 0);
                //工作模式 WorkMode
                currSetInfo.CommSetOther.RADIO4 = (byte)((currSetInfo.CommSetOther.RADIO4 & ~H1DataModel.BIT7) | ((model.WorkMode ?? 0) << 7));
            }
            catch (Exception)
            {
            }
            // The repeater and scan frequency limits above are stored as UInt32 after multiplying
            // by 100000, so 145.5 stores 14550000 and 430 stores 43000000. Convert.ToUInt32 rounds
            // any remaining fraction and throws on a negative result, which the catch absorbs.
            return currSetInfo;
        }

        /// <summary>
        /// Fresh alias and tone arrays sized to the list are built, then copied over the front of
        /// AlertToneAlias and AlertToneInfo. AlertTone_SUM is stored before the loop, so when a
        /// conversion throws, the catch logs it with the count already updated but both tone arrays
        /// unchanged.
        /// </summary>
        public static ProgramData WriteUserDefinedToneList(this ProgramData currSetInfo, List<H1_UserDefinedTone> list)
        {
            try
            {
                if (list == null)
                {
                    return currSetInfo;
                }
                //提示音段列表的个数 AlertTone_SUM
                currSetInfo.GroupNumberInfo.AlertTone_SUM = Convert.ToByte(list.Count);
                // Both arrays share index i, so alias i and tone record i describe the same user
                // tone.
                StAlias[] aliasDataList = new StAlias[list.Count];
                StAlertToneInfo[] userDefinedToneList = new StAlertToneInfo[list.Count];

                for (int i = 0; i < list.Count; i++)
                {
                    // Each row starts from a new StAlertToneInfo(1). A null segment field
                    // therefore leaves that segment at the constructor's value, not at what the
                    // image held before.
                    var aliasData = new StAlias(1);
                    var userDefinedData = new StAlertToneInfo(1);
                    H1_UserDefinedTone model = list[i];
                    aliasData.AliasName = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.Alias), 16);
                    // 第一段信息 Tone1Frequency Tone1Duration
                    if (model.Tone1Frequency != null)
                    {
                        // Frequencies and durations are stored divided by 10, so 1200 stores 120.
                        // Convert.ToByte throws if the result goes above 255.
                        userDefinedData.AlertTone[0].Frequency = Convert.ToByte(model.Tone1Frequency / 10);
                    }

                    if (model.Tone1Duration != null)
                    {
                        // Durations use the same divide-by-10 rule, so 250 stores 25.
                        userDefinedData.AlertTone[0].ToneDuration = Convert.ToByte(model.Tone1Duration / 10);
                    }
                    // 第二段信息 Tone2Frequency Tone2Duration
                    if (model.Tone2Frequency != null)
                    {
                        // Segments 2 to 14 repeat the pattern at AlertTone[1] through
                        // AlertTone[13], so AlertTone must provide at least 14 entries. A tone
                        // that uses fewer segments leaves the later ones as constructed.
                        userDefinedData.AlertTone[1].Frequency = Convert.ToByte(model.Tone2Frequency / 10);
                    }

                    if (model.Tone2Duration != null)
                    {
                        userDefinedData.AlertTone[1].ToneDuration = Convert.ToByte(model.Tone2Duration / 10);
                    }

                    // 第三段信息 Tone3Frequency Tone3Duration
                    if (model.Tone3Frequency != null)
                    {
                        userDefinedData.AlertTone[2].Frequency = Convert.ToByte(model.Tone3Frequency / 10);
                    }

                    if (model.Tone3Duration != null)
                    {
                        userDefinedData.AlertTone[2].ToneDuration = Convert.ToByte(model.Tone3Duration / 10);
                    }
                    // 第四段信息 Tone4Frequency Tone4Duration
                    if (model.Tone4Frequency != null)
                    {
                        userDefinedData.AlertTone[3].Frequency = Convert.ToByte(model.Tone4Frequency / 10);
                    }

                    if (model.Tone4Duration != null)
                    {
                        userDefinedData.AlertTone[3].ToneDuration = Convert.ToByte(model.Tone4Duration / 10);
                    }

                    // 第五段信息 Tone5Frequency Tone5Duration
                    if (model.Tone5Frequency != null)
                    {
                        userDefinedData.AlertTone[4].Frequency = Convert.ToByte(model.Tone5Frequency / 10);
                    }

                    if (model.Tone5Duration != null)
                    {
                        userDefinedData.AlertTone[4].ToneDuration = Convert.ToByte(model.Tone5Duration / 10);
                    }
                    // 第六段信息 Tone6Frequency Tone6Duration
                    if (model.Tone6Frequency != null)
                    {
                        userDefinedData.AlertTone[5].Frequency = Convert.ToByte(model.Tone6Frequency / 10);
                    }

                    if (model.Tone6Duration != null)
                    {
                        userDefinedData.AlertTone[5].ToneDuration = Convert.ToByte(model.Tone6Duration / 10);
                    }

                    // 第七段信息 Tone7Frequency Tone7Duration
                    if (model.Tone7Frequency != null)
                    {
                        userDefinedData.AlertTone[6].Frequency = Convert.ToByte(model.Tone7Frequency / 10);
                    }

                    if (model.Tone7Duration != null)
                    {
                        userDefinedData.AlertTone[6].ToneDuration = Convert.ToByte(model.Tone7Duration / 10);
                    }
                    // 第八段信息 Tone8Frequency Tone8Duration
                    if (model.Tone8Frequency != null)
                    {
                        userDefinedData.AlertTone[7].Frequency = Convert.ToByte(model.Tone8Frequency / 10);
                    }

                    if (model.Tone8Duration != null)
                    {
                        userDefinedData.AlertTone[7].ToneDuration = Convert.ToByte(model.Tone8Duration / 10);
                    }

                    // 第九段信息 Tone9Frequency Tone9Duration
                    if (model.Tone9Frequency != null)
                    {
                        userDefinedData.AlertTone[8].Frequency = Convert.ToByte(model.Tone9Frequency / 10);
                    }

                    if (model.Tone9Duration != null)
                    {
                        userDefinedData.AlertTone[8].ToneDuration = Convert.ToByte(model.Tone9Duration / 10);
                    }
                    // 第十段信息 Tone10Frequency Tone10Duration
                    if (model.Tone10Frequency != null)
                    {
                        userDefinedData.AlertTone[9].Frequency = Convert.ToByte(model.Tone10Frequency / 10);
                    }

                    if (model.Tone10Duration != null)
                    {
                        userDefinedData.AlertTone[9].ToneDuration = Convert.ToByte(model.Tone10Duration / 10);
                    }

                    // 第十一段信息 Tone11Frequency Tone11Duration
                    if (model.Tone11Frequency != null)
                    {
                        userDefinedData.AlertTone[10].Frequency = Convert.ToByte(model.Tone11Frequency / 10);
                    }

                    if (model.Tone11Duration != null)
                    {
                        userDefinedData.AlertTone[10].ToneDuration = Convert.ToByte(model.Tone11Duration / 10);
                    }
                    // 第十二段信息 Tone12Frequency Tone12Duration
                    if (model.Tone12Frequency != null)
                    {
                        userDefinedData.AlertTone[11].Frequency = Convert.ToByte(model.Tone12Frequency / 10);
                    }

                    if (model.Tone12Duration != null)
                    {
                        userDefinedData.AlertTone[11].ToneDuration = Convert.ToByte(model.Tone12Duration / 10);
                    }

                    // 第十三段信息 Tone13Frequency Tone13Duration
                    if (model.Tone13Frequency != null)
                    {
                        userDefinedData.AlertTone[12].Frequency = Convert.ToByte(model.Tone13Frequency / 10);
                    }

                    if (model.Tone13Duration != null)
                    {
                        userDefinedData.AlertTone[12].ToneDuration = Convert.ToByte(model.Tone13Duration / 10);
                    }
                    // 第十四段信息 Tone14Frequency Tone14Duration
                    if (model.Tone14Frequency != null)
                    {
                        userDefinedData.AlertTone[13].Frequency = Convert.ToByte(model.Tone14Frequency / 10);
                    }

                    if (model.Tone14Duration != null)
                    {
                        userDefinedData.AlertTone[13].ToneDuration = Convert.ToByte(model.Tone14Duration / 10);
                    }
                    // Storing at index i keeps list order, so the Array.Copy below puts row i of
                    // the list into slot i of the image.
                    aliasDataList[i] = aliasData;
                    userDefinedToneList[i] = userDefinedData;
                }
                // Only the first Count entries of the image arrays are replaced. Slots after them
                // keep whatever they held before.
                Array.Copy(aliasDataList, currSetInfo.AlertToneAlias, userDefinedToneList.Length);
                Array.Copy(userDefinedToneList, currSetInfo.AlertToneInfo, userDefinedToneList.Length);
            }
            catch (Exception ex)
            {
                // The error is logged with its message and stack trace, and the method still
                // returns currSetInfo.
                LogsUtil.Error($"H1WriteUtil_WriteUserDefinedToneList_ErrMessage:{ex.Message} ErrStackTrace:{ex.StackTrace}");
            }
            return currSetInfo;
        }

        /// <summary>
        /// Fields fall into three kinds: nullable values written only when set, strings written
        /// only when non-empty, and bools that always overwrite their bit. This writer builds bits
        /// 0–4 and 7 of RadioInfo.RADIO4, while bits 5–6 belong to WriteIndicateUI.
        /// </summary>
        public static ProgramData WritePowerOption(this ProgramData currSetInfo, H1_PowerOption powerOption)
        {
            if (powerOption == null)
            {
                return currSetInfo;
            }

            // 开机界面选择
            if (powerOption.BootInterface != null)
            {
                // The boot screen selection uses bits 0–1 of RADIO4.
                currSetInfo.RadioInfo.RADIO4 = (byte)((currSetInfo.RadioInfo.RADIO4 & 0b1111_1100) | (powerOption.BootInterface ?? 0));
            }

            //  开机字符1
            if (!string.IsNullOrEmpty(powerOption.BootCharacter))
            {
                // A boot string is written only when non-empty, so clearing it in the UI leaves
                // the earlier bytes in the image. The text is GB2312-encoded and passed through
                // ConvertBytesArray with a size of 16.
                currSetInfo.CommSetOther.PowerOnDispChar1 = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.BootCharacter), 16);
            }

            //  开机字符2
            if (!string.IsNullOrEmpty(powerOption.BootCharacter2))
            {
                currSetInfo.CommSetOther.PowerOnDispChar2 = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.BootCharacter2), 16);
            }

            // 是否启用开机密码
            currSetInfo.RadioInfo.RADIO4 = H1CpsUtil.GetDataFromCheckboxWithByte(powerOption.IsUseBootPwd, currSetInfo.RadioInfo.RADIO4, H1DataModel.BIT2, 0);

            //  开机密码信息
            if (!string.IsNullOrEmpty(powerOption.BootPwd))
            {
                // The boot password follows the same rule. An empty value leaves the stored
                // password as it was, even when the password switch above is turned off.
                currSetInfo.CommSetOther.PowerOnPassWord = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.BootPwd), 16);
            }

            // F键读频
            currSetInfo.ModeInfo.Option2_FLAG = H1CpsUtil.GetDataFromCheckboxWithByte(powerOption.F_Reading, currSetInfo.ModeInfo.Option2_FLAG, H1DataModel.BIT5, 0);
            // F键写频
            currSetInfo.ModeInfo.Option2_FLAG = H1CpsUtil.GetDataFromCheckboxWithByte(powerOption.F_Writing, currSetInfo.ModeInfo.Option2_FLAG, H1DataModel.BIT6, 0);
            // 默认开机信道
            currSetInfo.RadioInfo.RADIO4 = (byte)(powerOption.DefaultBootChannel ? currSetInfo.RadioInfo.RADIO4 & ~H1DataModel.BIT3 : currSetInfo.RadioInfo.RADIO4 | H1DataModel.BIT3);

            //  开机管理器
            if (powerOption.BootArea_A != null)
            {
                // Boot zones go through Convert.ToByte, while boot channels are cast to ushort. A
                // channel number above 255 fits, but a zone number above 255 throws.
                currSetInfo.RadioInfo.BandA_Zone = Convert.ToByte(powerOption.BootArea_A);
            }

            if (powerOption.BootChannel_A != null)
            {
                currSetInfo.RadioInfo.BandA_Chanel = (ushort)powerOption.BootChannel_A;
            }

            if (powerOption.BootArea_B != null)
            {
                currSetInfo.RadioInfo.BandB_Zone = Convert.ToByte(powerOption.BootArea_B);
            }

            if (powerOption.BootChannel_B != null)
            {
                currSetInfo.RadioInfo.BandB_Chanel = (ushort)powerOption.BootChannel_B;
            }

            // 恢复出厂设置
            currSetInfo.RadioInfo.RADIO5 = powerOption.Reset ? (byte)(currSetInfo.RadioInfo.RADIO5 | H1DataModel.BIT6) : (byte)(currSetInfo.RadioInfo.RADIO5 & ~H1DataModel.BIT6);
            // 对讲静音
            if (powerOption.IntercomSilent != null)
            {
                // An IntercomSilent of 0 clears bit6 of RADIO1; any other value sets it.
                currSetInfo.RadioInfo.RADIO1 = (byte)(powerOption.IntercomSilent == 0 ? currSetInfo.RadioInfo.RADIO1 & ~H1DataModel.BIT6 : currSetInfo.RadioInfo.RADIO1 | H1DataModel.BIT6);
            }

            // 待机文字颜色
            if (powerOption.StandbyTextColor != null)
            {
                currSetInfo.RadioInfo.StandbyCharColor = Convert.ToByte(powerOption.StandbyTextColor);
            }

            // 待机背景图片
            if (powerOption.StandbyBgImg != null)
            {
                // Only 1 sets bit4 of RADIO4; any other non-null value clears it.
                currSetInfo.RadioInfo.RADIO4 = powerOption.StandbyBgImg == 1 ? Convert.ToByte(currSetInfo.RadioInfo.RADIO4 | H1DataModel.BIT4) : Convert.ToByte(currSetInfo.RadioInfo.RADIO4 & ~H1DataModel.BIT4);
            }

            // 信道A名颜色
            if (powerOption.ChannelNameColor_A != null)
            {
                // The name colours for channel A, zone A, channel B and zone B are copied as
                // single bytes, each only when set.
                currSetInfo.RadioInfo.ChanelANameColor = Convert.ToByte(powerOption.ChannelNameColor_A);
            }

            // 区域A名颜色
            if (powerOption.AreaNameColor_A != null)
            {
                currSetInfo.RadioInfo.ZoneANameColor = Convert.ToByte(powerOption.AreaNameColor_A);
            }

            // 信道B名颜色
            if (powerOption.ChannelNameColor_B != null)
            {
                currSetInfo.RadioInfo.ChanelBNameColor = Convert.ToByte(powerOption.ChannelNameColor_B);
            }

            // 区域B名颜色
            if (powerOption.AreaNameColor_B != null)
            {
                currSetInfo.RadioInfo.ZoneBNameColor = Convert.ToByte(powerOption.AreaNameColor_B);
            }

            // 时间显示
            currSetInfo.RadioInfo.RADIO4 = Convert.ToByte(powerOption.TimeDisplay ? currSetInfo.RadioInfo.RADIO4 | H1DataModel.BIT7 : currSetInfo.RadioInfo.RADIO4 & ~H1DataModel.BIT7);

            //  系统语言
            currSetInfo.CommSetOther.Language = Convert.ToByte(powerOption.Language ?? 0);
            // Time display sets bit7 of RADIO4 when checked, completing this writer's part of that
            // byte. The language byte falls back to 0 when unset.
            return currSetInfo;
        }

        /// <summary>
        /// Each H1_Zone becomes a new StZone(1), so any field the UI leaves out starts from the
        /// constructor's value rather than the previous image. Zone_SUM is stored first, so after
        /// an exception the count is already updated while Zone is not.
        /// </summary>
        public static ProgramData WriteZoneList(this ProgramData currSetInfo, List<H1_Zone> zoneList)
        {
            try
            {
                if (zoneList == null)
                {
                    return currSetInfo;
                }
                // ZoneChanel is copied in whole when the lengths match and element by element
                // otherwise. A list longer than the fixed array throws and is logged.
                currSetInfo.GroupNumberInfo.Zone_SUM = Convert.ToByte(zoneList.Count);
                StZone[] zoneDataList = new StZone[zoneList.Count];
                for (int i = 0; i < zoneList.Count; i++)
                {
                    var zoneData = new StZone(1);
                    H1_Zone model = zoneList[i];
                    zoneData.ZoneAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.ZoneAlias), 16);
                    // The serial number and the A/B channel numbers are cast straight to ushort,
                    // without scaling or offset.
                    zoneData.ZoneSN = (ushort)model.ZoneSN;
                    zoneData.ZoneBandAChanel = (ushort)model.ZoneBandAChannel;
                    zoneData.ZoneBandBChanel = (ushort)model.ZoneBandBChannel;
                    zoneData.ZoneCh_Sum = (ushort)model.ZoneCh_Sum;
                    if (model.ZoneChannel != null && model.ZoneChannel.Count == zoneData.ZoneChanel.Length)
                    {
                        // In the shorter case below, values go into the StZone's own array, so
                        // slots past the UI list keep what StZone(1) put there.
                        zoneData.ZoneChanel = model.ZoneChannel.Select(l => (ushort)l).ToArray();
                    }
                    else if (model.ZoneChannel != null && model.ZoneChannel.Any())
                    {
                        for (int j = 0; j < model.ZoneChannel.Count; j++)
                        {
                            zoneData.ZoneChanel[j] = (ushort)model.ZoneChannel[j];
                        }
                    }
                    zoneDataList[i] = zoneData;
                }
                // Only the first Count zones of currSetInfo.Zone are replaced; later entries keep
                // their earlier contents.
                Array.Copy(zoneDataList, currSetInfo.Zone, zoneDataList.Length);
            }
            catch (Exception ex)
            {
                LogsUtil.Error("H1WriteUtil:WriteZoneList 报错信息：" + ex.StackTrace);
            }
            return currSetInfo;
        }

        /// <summary>
        /// The old-layout StChanel of a channel: the new layout's record
        /// (ChannelUtil.GetNewWriteChannelInfo) carried over by field name.
        /// </summary>
        public static StChanel GetWriteChannelInfo(this H1_Channel model)
        {
            return (StChanel)H1CpsUtil.CopyFieldsByName(new StChanel(1), ChannelUtil.GetNewWriteChannelInfo(model));
        }

        public static ProgramData WriteChannelInfo(this ProgramData currSetInfo, List<H1_Channel> channelList)
        {
            // The list must not be null. Entries 0 and 1 are the A and B VFO channels, and the
            // memory channels start at index 2.
            if (channelList.Count > 0)
            {
                currSetInfo.BandVFO_A_ChInfo = channelList[0].GetWriteChannelInfo();
            }

            if (channelList.Count > 1)
            {
                currSetInfo.BandVFO_B_ChInfo = channelList[1].GetWriteChannelInfo();
            }

            if (channelList.Count < 3)
            {
                return currSetInfo;
            }

            // Skip(2) drops the two VFO entries, so memory channel k comes from channelList[k + 2]
            // and is written to ChanelInfo[k].
            List<H1_Channel> dataList = channelList.Skip(2).ToList();
            // The real-count bitmap is rebuilt from the number of memory channels, and the
            // channel-step exchange later walks that bitmap.
            currSetInfo.ChanelList = H1CpsUtil.SetRealCount(currSetInfo.ChanelList, dataList.Count);
            StChanel[] channelDataList = new StChanel[dataList.Count];
            for (int i = 0; i < dataList.Count; i++)
            {
                channelDataList[i] = channelDataList[i] = dataList[i].GetWriteChannelInfo();
            }
            // Only the first dataList.Count entries of ChanelInfo are overwritten; later entries
            // keep their earlier contents.
            Array.Copy(channelDataList, currSetInfo.ChanelInfo, channelDataList.Length);
            return currSetInfo;
        }

        /// <summary>
        /// SyncWakeupTime and WaitAckDelay are stored in units of 30. A value of 120 stores 4, and
        /// 45 gives 1.5, which Convert.ToByte rounds to 2. WakeupRetries is copied unchanged.
        /// </summary>
        public static ProgramData WriteDMRSetting(this ProgramData currSetInfo, H1_DMRSetting model)
        {
            if (model == null)
            {
                return currSetInfo;
            }
            //数据快速唤醒时间 NumericUpDown4
            currSetInfo.BasicDMR.SyncWakeupTime = Convert.ToByte(model.NumericUpDown4 / new decimal(30));
            //唤醒重试次数 NumericUpDown5
            currSetInfo.BasicDMR.WakeupRetries = System.Convert.ToByte(model.NumericUpDown5);
            //接收等待延迟时间 NumericUpDown6
            currSetInfo.BasicDMR.WaitAckDelay = System.Convert.ToByte(model.NumericUpDown6 / new decimal(30));
            //遥控监听 RemoteListening
            if (model.RemoteListening != null)
            {
                // CheckBox1 through CheckBox8 map to SystemFlag bits 7 down to 0, one bit each.
                // The eight boxes therefore rebuild the whole byte, whatever its previous value.
                currSetInfo.BasicDMR.RemoteMonitorDuration = Convert.ToByte(model.RemoteListening);
            }

            //快速唤醒FastWarking
            currSetInfo.BasicDMR.SystemFlag = model.CheckBox1 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | H1DataModel.BIT7) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & ~H1DataModel.BIT7);
            //远程唤醒RemoteWarking
            currSetInfo.BasicDMR.SystemFlag = model.CheckBox2 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | H1DataModel.BIT6) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & ~H1DataModel.BIT6);
            //DMR传输超时提示
            currSetInfo.BasicDMR.SystemFlag = model.CheckBox3 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | H1DataModel.BIT5) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & ~H1DataModel.BIT5);
            //GPS时间同步
            currSetInfo.BasicDMR.SystemFlag = model.CheckBox4 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | H1DataModel.BIT4) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & ~H1DataModel.BIT4);
            //发送呼叫确认
            currSetInfo.BasicDMR.SystemFlag = model.CheckBox5 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | H1DataModel.BIT3) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & ~H1DataModel.BIT3);
            // 离线联系人
            currSetInfo.BasicDMR.SystemFlag = model.CheckBox6 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | H1DataModel.BIT2) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & ~H1DataModel.BIT2);
            // 在线校核
            currSetInfo.BasicDMR.SystemFlag = model.CheckBox7 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | H1DataModel.BIT1) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & ~H1DataModel.BIT1);
            // 来电显示关闭
            currSetInfo.BasicDMR.SystemFlag = model.CheckBox8 ? Convert.ToByte(currSetInfo.BasicDMR.SystemFlag | H1DataModel.BIT0) : Convert.ToByte(currSetInfo.BasicDMR.SystemFlag & ~H1DataModel.BIT0);
            //数字监听的时片 bit0,bit1
            currSetInfo.CommSetOther.DigMoniFlag = Convert.ToByte(currSetInfo.CommSetOther.DigMoniFlag & 0b1111_1100);
            // Bits 0–1 of DigMoniFlag are cleared without reading the model. GetAllInfo calls this
            // after WriteSetRadio, so any of those two bits that WriteSetRadio ORed in from
            // DigitalMoniSwitch end up clear, while bits 2–4 set there are kept.
            return currSetInfo;
        }

        /// <summary>
        /// Each entry becomes a new StEncrypt(1) holding a 16-byte alias, a 16-bit ID (null stores
        /// 0) and the key bytes. There is no catch, so a count above 255 throws from Convert.ToByte
        /// before any record is built.
        /// </summary>
        public static ProgramData WriteEncryptInfo(this ProgramData currSetInfo, List<H1_EncryptInfo> encryptInfoList)
        {
            if (encryptInfoList == null)
            {
                return currSetInfo;
            }
            //加密列表 EncryptInfoList
            currSetInfo.GroupNumberInfo.Encrypt_SUM = Convert.ToByte(encryptInfoList.Count);
            StEncrypt[] encryptDataList = new StEncrypt[encryptInfoList.Count];
            for (int i = 0; i < encryptInfoList.Count; i++)
            {
                var encryData = new StEncrypt(1);
                H1_EncryptInfo model = encryptInfoList[i];
                encryData.EncryptAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.EncryptAlias), 16);
                encryData.EncryptID = model.EncryptID == null ? (ushort)0 : (ushort)model.EncryptID.Value;
                // The key is copied as GB2312 bytes padded or cut to 32, not parsed as hex.
                encryData.EncryptData = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.EncryptPassword), 32);
                encryptDataList[i] = encryData;
            }
            Array.Copy(encryptDataList, currSetInfo.Encrypt, encryptDataList.Length);
            return currSetInfo;
        }

        /// <summary>
        /// Each group becomes a new StRxGroupList(1) holding a 16-byte alias, the member count and
        /// the contact IDs as uint. RXPeopleCount is stored as given and is not recomputed from
        /// RXPeopleList.
        /// </summary>
        public static ProgramData WriteRxGroupList(this ProgramData currSetInfo, List<H1_RxGroups> rxGroupList)
        {
            if (rxGroupList == null)
            {
                return currSetInfo;
            }
            //接收组呼列表的个数 RxGroupsList
            currSetInfo.GroupNumberInfo.RxGroupsCall_SUM = Convert.ToByte(rxGroupList.Count);
            StRxGroupList[] rxGroupDataList = new StRxGroupList[rxGroupList.Count];
            for (int i = 0; i < rxGroupList.Count; i++)
            {
                var rxGroupData = new StRxGroupList(1);
                H1_RxGroups model = rxGroupList[i];
                rxGroupData.RxGroupListAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.Alias), 16);
                rxGroupData.RxGroupCall_Num = (ushort)model.RXPeopleCount;
                // Contacts are copied in whole when the list fills the fixed array and element by
                // element otherwise. Overflow throws because this method has no catch.
                if (model.RXPeopleList != null && model.RXPeopleList.Count == rxGroupData.ContactList.Length)
                {
                    rxGroupData.ContactList = (model.RXPeopleList != null && model.RXPeopleList.Any()) ? model.RXPeopleList.Select(l => (uint)l).ToArray() : Array.Empty<uint>();
                }
                else if (model.RXPeopleList != null && model.RXPeopleList.Any())
                {
                    for (int j = 0; j < model.RXPeopleList.Count; j++)
                    {
                        rxGroupData.ContactList[j] = (uint)model.RXPeopleList[j];
                    }
                }
                rxGroupDataList[i] = rxGroupData;
            }
            // Only the first Count groups are replaced in the image; the remaining RxGroupList
            // entries keep earlier data.
            Array.Copy(rxGroupDataList, currSetInfo.RxGroupList, rxGroupDataList.Length);
            return currSetInfo;
        }

        /// <summary>
        /// TalkAlias sets bit5 of RadioInfo.RADIO5, a non-zero RxAlias sets bit4, and AliasFomat
        /// fills bits 0–1. Bits 2 and 7 of that byte come from WriteSetRadio, bit3 from WriteRecode
        /// and bit6 from WritePowerOption, so each bit is changed only through its own mask.
        /// </summary>
        public static ProgramData WriteTalkAlias(this ProgramData currSetInfo, H1_TalkAlias model)
        {
            if (model == null)
            {
                return currSetInfo;
            }
            //通话别名 TalkAlias
            currSetInfo.RadioInfo.RADIO5 = !model.TalkAlias ? Convert.ToByte(currSetInfo.RadioInfo.RADIO5 & ~H1DataModel.BIT5) : Convert.ToByte(currSetInfo.RadioInfo.RADIO5 | H1DataModel.BIT5);
            //接收别名 RxAlias
            if (model.RxAlias != null)
            {
                currSetInfo.RadioInfo.RADIO5 = (model.RxAlias == 0 ? Convert.ToByte(currSetInfo.RadioInfo.RADIO5 & ~H1DataModel.BIT4) : Convert.ToByte(currSetInfo.RadioInfo.RADIO5 | H1DataModel.BIT4));
            }
            //别名格式 AliasFomat
            if (model.AliasFomat != null)
            {
                // Bits 0–1 are cleared and AliasFomat is ORed in, so 3 sets both bits and 0 clears
                // both.
                currSetInfo.RadioInfo.RADIO5 = Convert.ToByte(currSetInfo.RadioInfo.RADIO5 & 0b1111_1100);
                currSetInfo.RadioInfo.RADIO5 = Convert.ToByte(currSetInfo.RadioInfo.RADIO5 | (model.AliasFomat ?? 0));
            }
            return currSetInfo;
        }

        /// <summary>
        /// RecodeFunc sets bit3 of RADIO5. RecodeDelay is stored as the value times 100, halved: 2
        /// stores 100, while 6 gives 300, and Convert.ToByte then throws with no catch here.
        /// </summary>
        public static ProgramData WriteRecode(this ProgramData currSetInfo, H1_Recode model)
        {
            if (model == null)
            {
                return currSetInfo;
            }
            //自动录音 RecodeFunc
            currSetInfo.RadioInfo.RADIO5 =!model.RecodeFunc ? (byte)(currSetInfo.RadioInfo.RADIO5 & ~H1DataModel.BIT3) : (byte)(currSetInfo.RadioInfo.RADIO5 | H1DataModel.BIT3);
            //录音延时 RecodeDelay
            currSetInfo.RadioInfo.RecodeDelayTime = Convert.ToByte((model.RecodeDelay * 100) / 2);
            return currSetInfo;
        }

        /// <summary>
        /// 写入序列号
        /// </summary>
        /// <param name="currSetInfo"></param>
        /// <param name="radioIdList"></param>
        /// <returns></returns>
        public static ProgramData WriteRadioIdList(this ProgramData currSetInfo, List<H1_RadioID> radioIdList)
        {
            //序列号列表的个数 RadioIDList_SUM
            if (radioIdList != null)
            {
                // With a non-null list, the count, the new StRadioID records and their IDs are
                // written together. Convert.ToByte throws here for more than 255 IDs, before any
                // record is built.
                currSetInfo.GroupNumberInfo.RadioIDList_SUM = Convert.ToByte(radioIdList.Count);
                StRadioID[] radioIdDataList = new StRadioID[radioIdList.Count];
                for (int i = 0; i < radioIdList.Count; i++)
                {
                    var radioIdData = new StRadioID(1);
                    H1_RadioID model = radioIdList[i];
                    radioIdData.RadioIDAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.Alias), 16);
                    // The ID is cast to uint, and the alias is sized to 16 through
                    // ConvertBytesArray as in the other lists.
                    radioIdData.RadioID_Code = (uint)model.Id;
                    radioIdDataList[i] = radioIdData;
                }
                Array.Copy(radioIdDataList, currSetInfo.RadioID, radioIdDataList.Length);
            }
            return currSetInfo;
        }

        /// <summary>
        /// Writes the FM frequency list and FM receive state. The list is optional; the VFO
        /// frequency, VFO/MR selector, memory channel and monitor flag are written even when it is
        /// null.
        /// </summary>
        public static ProgramData WriteFM(this ProgramData currSetInfo, H1_Radio fmModel)
        {
            if (fmModel == null)
            {
                return currSetInfo;
            }
            //频率列表的个数FMFreqList
            if (fmModel.FMFreqList != null)
            {
                // Both the real-count bitmap and the scan-add bitmap are rebuilt from the list,
                // the scan-add one from each entry's ScanAdd value in list order.
                currSetInfo.GroupNumberInfo.FmChanelList = H1CpsUtil.SetRealCount(currSetInfo.GroupNumberInfo.FmChanelList, fmModel.FMFreqList.Count);
                currSetInfo.GroupNumberInfo.FmChanelScanAdd = H1CpsUtil.SetScanAddCount(currSetInfo.GroupNumberInfo.FmChanelScanAdd,
                    fmModel.FMFreqList.Select(l => l.ScanAdd).ToList());
                // A fresh 100-entry array replaces FmChFrequency, so every slot past the list
                // becomes 0 instead of keeping an earlier frequency.
                uint[] FmChFrequency = new uint[100];
                for (int i = 0; i < fmModel.FMFreqList.Count; i++)
                {
                    // Only the first 100 FM frequencies fit, and each is stored ×100000, as the
                    // read divides it. For example, 98.1 stores 9810000.
                    FmChFrequency[i] = Convert.ToUInt32((fmModel.FMFreqList[i].Frequency) * 100000);
                }
                currSetInfo.FmChFrequency = FmChFrequency;
            }

            //VFO频率 VFOChannel
            currSetInfo.RadioReceive.VfoFrequency = Convert.ToUInt32((fmModel.VFOChannel ?? 000) * 100000);
            //VFO/MR指示  RadioChannel
            currSetInfo.RadioReceive.RadioVFO_MR = Convert.ToByte(fmModel.RadioChannel ?? 0);
            //当前MR频道的值 RadioMemoryChannel
            currSetInfo.RadioReceive.RadioChanel = Convert.ToByte((fmModel.RadioMemoryChannel == 0 ? 1 : fmModel.RadioMemoryChannel) - 1);
            //监视的开关 Radiomonitor
            currSetInfo.RadioReceive.RadioMoni = Convert.ToByte(fmModel.Radiomonitor);
            // The memory channel written above is 0-based: 5 stores 4, and both 0 and 1 store 0
            // because 0 is replaced by 1 before the subtraction. The VFO frequency uses the same
            // ×100000 scale as the list.
            return currSetInfo;
        }

        /// <summary>
        /// Each row becomes a new StDtmfSystem(1). The whole write sits in a try with an empty
        /// catch, so a failing conversion leaves DtmfSys_SUM updated and DtmfSystem unchanged, and
        /// nothing is logged.
        /// </summary>
        public static ProgramData WriteDTMFSystemList(this ProgramData currSetInfo, List<H1_DTMFSystem> DTMFSystemList)
        {
            try
            {
                if (DTMFSystemList == null)
                {
                    return currSetInfo;
                }
                //DTMF系统列表 DTMFSystemList
                currSetInfo.GroupNumberInfo.DtmfSys_SUM = Convert.ToByte(DTMFSystemList.Count);
                StDtmfSystem[] dtmfSystemDataList = new StDtmfSystem[DTMFSystemList.Count];
                for (int i = 0; i < DTMFSystemList.Count; i++)
                {
                    // SystemFlag starts from the constructor's value. Bits 3, 5 and 7 are set or
                    // cleared from the three checkboxes below, while the signalling value is only
                    // ORed in at bit6.
                    var dataModel = new StDtmfSystem(1);
                    H1_DTMFSystem model = DTMFSystemList[i];
                    dataModel.SystemAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.Alias), 16);
                    //发码速度(ms)范围从50~200 DigitSpeed
                    if (model.DigitSpeed != null)
                    {
                        // The digit speed is stored as (index+1)×5, so index 9 stores 50.
                        dataModel.DigitSpeed = Convert.ToByte((model.DigitSpeed + 1) * 5);
                    }
                    //首码延迟时间(ms) 范围从100~2000 FirstDigitDelayTime
                    if (model.FirstDigitDelayTime != null)
                    {
                        // The first-digit delay is stored times 10, so 12 stores 120. A value of
                        // 26 gives 260, which throws and ends the whole list write in the catch.
                        dataModel.FirstDigitDelayTime = Convert.ToByte(model.FirstDigitDelayTime * 10);
                    }
                    //首码时间(ms)范围从100~1000 FirstDigitTime
                    if (model.FirstDigitTime != null)
                    {
                        // The first digit time is stored as (index+1)×10, so index 4 stores 50.
                        dataModel.FirstDigitTime = Convert.ToByte((model.FirstDigitTime + 1) * 10);
                    }
                    //发E码F码时间(ms) ToneE_F_Time
                    if (model.ToneE_F_Time != null)
                    {
                        // The E/F tone time is stored divided by 10, so 100 stores 10.
                        dataModel.ToneE_F_Time = Convert.ToByte(model.ToneE_F_Time / 10);
                    }
                    //对方拉黑时DTMF码号自动分配到 DCodeAssignment
                    if (model.DCodeAssignment != null)
                    {
                        dataModel.DCodeAssignment = Convert.ToByte(model.DCodeAssignment);
                    }
                    //DTMF按键板锁 IsDTMFKeyLock
                    dataModel.SystemFlag = model.IsDTMFKeyLock ? Convert.ToByte(dataModel.SystemFlag | H1DataModel.BIT5) : Convert.ToByte(dataModel.SystemFlag & ~H1DataModel.BIT5);
                    //DTMF侧音开关 IsSidetone
                    dataModel.SystemFlag = model.IsSidetone ? Convert.ToByte(dataModel.SystemFlag | H1DataModel.BIT7) : Convert.ToByte(dataModel.SystemFlag & ~H1DataModel.BIT7);
                    //自动编码 IsAutomaticCoding
                    dataModel.SystemFlag = model.IsAutomaticCoding ? Convert.ToByte(dataModel.SystemFlag | H1DataModel.BIT3) : Convert.ToByte(dataModel.SystemFlag & ~H1DataModel.BIT3);
                    //组司码 GroupCode
                    if (model.GroupCode != null)
                    {
                        // GroupCode, Transpond, MiddleCode and TranspondTime are copied as bytes
                        // with no offset, each only when set.
                        dataModel.GroupCode = Convert.ToByte(model.GroupCode);
                    }

                    //转发 Transpond
                    if (model.Transpond != null)
                    {
                        dataModel.Transpond = Convert.ToByte(model.Transpond);
                    }

                    //中心码 MiddleCode
                    if (model.MiddleCode != null)
                    {
                        dataModel.MiddleCode = Convert.ToByte(model.MiddleCode);
                    }

                    //DTMF信令 DTMFsignalling
                    if (model.DTMFsignalling != null)
                    {
                        // A signalling value of 0 ORs in nothing, so the other flag bits stay.
                        dataModel.SystemFlag = Convert.ToByte(dataModel.SystemFlag | (model.DTMFsignalling << 6));
                    }

                    //转发时间 TranspondTime
                    if (model.TranspondTime != null)
                    {
                        dataModel.TranspondTime = Convert.ToByte(model.TranspondTime);
                    }

                    //发送ID字符串 PttIdBOTStr
                    dataModel.PttId_BOT.Length = !string.IsNullOrEmpty(model.PttIdBOTStr) ? Convert.ToByte(model.PttIdBOTStr.Length) : Convert.ToByte(0);
                    // Length holds the string's character count, so "123" gives 3 and an empty or
                    // null string gives 0. It is set on the struct before GetDTMF_Byte receives
                    // that struct, and the returned value is stored back in its place.
                    dataModel.PttId_BOT = DTMFUtil.GetDTMF_Byte(model.PttIdBOTStr, dataModel.PttId_BOT);
                    //发送ID结束码 PttIdEOTStr
                    dataModel.PttId_EOT.Length = !string.IsNullOrEmpty(model.PttIdEOTStr) ? Convert.ToByte(model.PttIdEOTStr.Length) : Convert.ToByte(0);
                    dataModel.PttId_EOT = DTMFUtil.GetDTMF_Byte(model.PttIdEOTStr, dataModel.PttId_EOT);
                    //遥晕码 StunCodeStr
                    dataModel.STUN_CODE.Length = !string.IsNullOrEmpty(model.StunCodeStr) ? Convert.ToByte(model.StunCodeStr.Length) : Convert.ToByte(0);
                    // STUN_CODE and DEAD_CODE follow the same two steps as the PTT ID codes:
                    // length first, then the encoded digits.
                    dataModel.STUN_CODE = DTMFUtil.GetDTMF_Byte(model.StunCodeStr, dataModel.STUN_CODE);
                    //复活码 DeadCodeStr
                    dataModel.DEAD_CODE.Length = !string.IsNullOrEmpty(model.DeadCodeStr) ? Convert.ToByte(model.DeadCodeStr.Length) : Convert.ToByte(0);
                    dataModel.DEAD_CODE = DTMFUtil.GetDTMF_Byte(model.DeadCodeStr, dataModel.DEAD_CODE);
                    dtmfSystemDataList[i] = dataModel;
                }
                // Only the first Count systems are replaced in DtmfSystem.
                Array.Copy(dtmfSystemDataList, currSetInfo.DtmfSystem, dtmfSystemDataList.Length);
            }
            catch (Exception)
            {
            }
            return currSetInfo;
        }

        /// <summary>
        /// Each contact becomes a new StDtmfContact(1) holding its alias, system number, code
        /// length and encoded code. Unlike the system writer, this one logs failures with their
        /// stack trace.
        /// </summary>
        public static ProgramData WriteDTMFContactList(this ProgramData currSetInfo, List<H1_DTMFContact> DTMFSystemList)
        {
            try
            {
                if (DTMFSystemList == null)
                {
                    return currSetInfo;
                }
                //DTMF系统列表 DTMFSystemList
                currSetInfo.GroupNumberInfo.DtmfContact_SUM = Convert.ToByte(DTMFSystemList.Count);
                StDtmfContact[] dtmfContactDataList = new StDtmfContact[DTMFSystemList.Count];
                for (int i = 0; i < DTMFSystemList.Count; i++)
                {
                    var dataModel = new StDtmfContact(1);
                    H1_DTMFContact model = DTMFSystemList[i];
                    dataModel.CallAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.DTMFContactAlias), 16);
                    //DTMF系统 DTMFSystem
                    if (model.DtmfSystem != null)
                    {
                        dataModel.DtmfSystem = Convert.ToByte(model.DtmfSystem);
                    }

                    //DTMF联系人代码 DTMFContactCode
                    dataModel.Length = !string.IsNullOrEmpty(model.DTMFContactCode) ? Convert.ToByte(model.DTMFContactCode.Length) : Convert.ToByte(0);
                    // Here GetDTMF_Byte takes only the string, and Length above is the string's
                    // character count, so "1234" gives 4.
                    dataModel.Code = DTMFUtil.GetDTMF_Byte(model.DTMFContactCode);
                    dtmfContactDataList[i] = dataModel;
                }
                Array.Copy(dtmfContactDataList, currSetInfo.DtmfContact, dtmfContactDataList.Length);
            }
            catch (Exception ex)
            {
                LogsUtil.Error("H1WriteUtil:WriteZoneList 报错信息：" + ex.StackTrace);
            }
            return currSetInfo;
        }

        /// <summary>
        /// Each scan list becomes a new StSCAN(1). The empty catch swallows any failure, leaving
        /// ScanList_SUM updated and ScanList unchanged.
        /// </summary>
        public static ProgramData WriteScanList(this ProgramData currSetInfo, List<H1_Scan> scanList)
        {
            try
            {
                if (scanList == null)
                {
                    return currSetInfo;
                }
                //扫描列表 ScanList
                currSetInfo.GroupNumberInfo.ScanList_SUM = Convert.ToByte(scanList.Count);
                StSCAN[] scanDataList = new StSCAN[scanList.Count];
                for (int i = 0; i < scanList.Count; i++)
                {
                    var scanData = new StSCAN(1);
                    H1_Scan model = scanList[i];
                    scanData.ScanListAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.ScanListAlias), 16);
                    //扫描通道数Num ScanChannelCount
                    if (model.ScanChannelCount != null)
                    {
                        scanData.ScanListCh_Num = Convert.ToByte(model.ScanChannelCount);
                    }

                    //优先信道的工作方式 PriorityCHMode
                    if (model.PriorityCHMode != null)
                    {
                        // The priority mode is a direct byte cast, and the two priority channels
                        // below are ushort casts, all with no offset.
                        scanData.ScanMode = (byte)model.PriorityCHMode;
                    }

                    //优先信道一 PriorityOne
                    if (model.PriorityOne != null)
                    {
                        scanData.PriorityChannel1 = (ushort)model.PriorityOne;
                    }

                    //优先信道二 PriorityTwo
                    if (model.PriorityTwo != null)
                    {
                        scanData.PriorityChannel2 = (ushort)model.PriorityTwo;
                    }

                    //优先信道回顾时间（s） LookBackTimeA
                    if (model.LookBackTimeA != null)
                    {
                        // Both look-back times are stored as the UI value plus 5, so 0 stores 5.
                        scanData.LookBackTimeA = Convert.ToByte(model.LookBackTimeA + 5);
                    }

                    //非优先信道回顾时间（s） LookBackTimeB
                    if (model.LookBackTimeB != null)
                    {
                        scanData.LookBackTimeB = Convert.ToByte(model.LookBackTimeB + 5);
                    }

                    //回复延迟时间（s）DropoutDelayTime
                    if (model.DropoutDelayTime != null)
                    {
                        // The dropout delay and dwell time are stored as the UI index plus 1.
                        scanData.DropoutDelayTime = Convert.ToByte(model.DropoutDelayTime + 1);
                    }

                    //扫描驻留时间（s） TXDwellTime
                    if (model.TXDwellTime != null)
                    {
                        scanData.DwellTime = Convert.ToByte(model.TXDwellTime + 1);
                    }
                    //通道列表 ScanChannelList
                    if (model.ScanChannelList != null && model.ScanChannelList.Count == scanData.ScanMember.Length)
                    {
                        // When the list is shorter, its values go into the StSCAN's own array, and
                        // slots past the list keep what StSCAN(1) set. A longer list throws and is
                        // swallowed by the catch.
                        scanData.ScanMember = model.ScanChannelList.Select(l => (ushort)l).ToArray();
                    }
                    else if (model.ScanChannelList != null && model.ScanChannelList.Any())
                    {
                        for (int j = 0; j < model.ScanChannelList.Count; j++)
                        {
                            scanData.ScanMember[j] = (ushort)model.ScanChannelList[j];
                        }
                    }
                    scanDataList[i] = scanData;
                }
                // Only the first Count scan lists in the image are replaced.
                Array.Copy(scanDataList, currSetInfo.ScanList, scanDataList.Length);
            }
            catch (Exception)
            {
            }
            return currSetInfo;
        }

        /// <summary>
        /// The null check sits outside the try, but the effect matches the other list writers: null
        /// leaves the image unchanged.
        /// </summary>
        public static ProgramData WriteRoamList(this ProgramData currSetInfo, List<H1_Roam> roamList)
        {
            if (roamList == null)
            {
                return currSetInfo;
            }
            try
            {
                currSetInfo.GroupNumberInfo.RoamList_SUM = Convert.ToByte(roamList.Count);
                StRoam[] roamDataList = new StRoam[roamList.Count];
                for (int i = 0; i < roamList.Count; i++)
                {
                    var roamData = new StRoam(1);
                    H1_Roam model = roamList[i];
                    roamData.RoamListAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.RoamListAlias), 16);
                    // RoamCHCount goes through Convert.ToByte and throws above 255; the empty
                    // catch swallows that with RoamList_SUM already written.
                    roamData.RoamCh_Num = Convert.ToByte(model.RoamCHCount);
                    // The RSSI threshold is cast to sbyte with no range check, so values outside
                    // -128..127 wrap.
                    roamData.RssiThreshold = (sbyte)model.RSSIThreshold;
                    // RoamFlag starts from the StRoam(1) value, and bits 0, 1 and 2 take
                    // ActiveSiteRoam, ReturnToSelectedCH and FollowAllMasterSiteConfig.
                    roamData.RoamFlag = model.ActiveSiteRoam ? (byte)(roamData.RoamFlag | H1DataModel.BIT0) : (byte)(roamData.RoamFlag & ~H1DataModel.BIT0);
                    roamData.RoamFlag = model.ReturnToSelectedCH ? (byte)(roamData.RoamFlag | H1DataModel.BIT1) : (byte)(roamData.RoamFlag & ~H1DataModel.BIT1);
                    roamData.RoamFlag = model.FollowAllMasterSiteConfig ? (byte)(roamData.RoamFlag | H1DataModel.BIT2) : (byte)(roamData.RoamFlag & ~H1DataModel.BIT2);
                    roamDataList[i] = roamData;
                }
                Array.Copy(roamDataList, currSetInfo.RoamInfo, roamDataList.Length);
            }
            catch (Exception)
            {
            }
            return currSetInfo;
        }

        /// <summary>
        /// Writes the lone-worker and man-down timings into EmergencyInfo. ResponseTime is stored
        /// plus 1 and EnterSecond plus 5, so 0 stores 1 and 5 respectively, while RemindTime,
        /// ExitSecond and InvertPreSecond are stored as given. SystemFlag takes IsSingle at bit7,
        /// IsInvert at bit5, and sets bit0 only when ResponseOperation is exactly 1.
        /// </summary>
        public static ProgramData WriteLoneWork(this ProgramData currSetInfo, H1_SingleWorker singleWorker)
        {
            //单人工作者 SingleWorker
            currSetInfo.EmergencyInfo.SystemFlag = singleWorker.IsSingle ? Convert.ToByte(currSetInfo.EmergencyInfo.SystemFlag | H1DataModel.BIT7) : Convert.ToByte(currSetInfo.EmergencyInfo.SystemFlag & ~H1DataModel.BIT7);
            // 响应时间 ResponseTime
            currSetInfo.EmergencyInfo.LoneWorkerResponseTime = Convert.ToByte(singleWorker.ResponseTime + 1);
            // 提醒时间 RemindTime
            currSetInfo.EmergencyInfo.LoneWorkerReminderTime = Convert.ToByte(singleWorker.RemindTime);
            // 响应操作 ResponseOperation
            currSetInfo.EmergencyInfo.SystemFlag = singleWorker.ResponseOperation == 1 ? Convert.ToByte(currSetInfo.EmergencyInfo.SystemFlag | H1DataModel.BIT0) : Convert.ToByte(currSetInfo.EmergencyInfo.SystemFlag & ~H1DataModel.BIT0);
            // IsInvert
            currSetInfo.EmergencyInfo.SystemFlag = singleWorker.IsInvert ? Convert.ToByte(currSetInfo.EmergencyInfo.SystemFlag | H1DataModel.BIT5) : Convert.ToByte(currSetInfo.EmergencyInfo.SystemFlag & ~H1DataModel.BIT5);
            // EnterSecond
            currSetInfo.EmergencyInfo.TrigEntryDelayTime = Convert.ToByte(singleWorker.EnterSecond + 5);
            // ExitSecond
            currSetInfo.EmergencyInfo.TrigExitDelayTime = Convert.ToByte(singleWorker.ExitSecond);
            // InvertPreSecond
            currSetInfo.EmergencyInfo.ManDownPreAlertTime = Convert.ToByte(singleWorker.InvertPreSecond);
            return currSetInfo;
        }

        public static ProgramData WriteManDown(this ProgramData currSetInfo, H1_Invert invert)
        {
            //跌倒操作 Invert
            return currSetInfo;
        }

        /// <summary>
        /// Quick texts replace the front of the QuickText array. The count byte is written first,
        /// and more than 255 entries throw from Convert.ToByte with no catch.
        /// </summary>
        public static ProgramData WriteQuickText(this ProgramData currSetInfo, List<H1_QuickText> quickTextList)
        {
            if (quickTextList == null)
            {
                return currSetInfo;
            }
            //快捷文本的个数 QuickText_SUM
            currSetInfo.GroupNumberInfo.QuickText_SUM = Convert.ToByte(quickTextList.Count);
            StQuickText[] quickTextDataList = new StQuickText[quickTextList.Count];
            for (int i = 0; i < quickTextList.Count; i++)
            {
                quickTextDataList[i] = new StQuickText();
                // Each quick text is padded or cut to 128 GB2312 bytes.
                quickTextDataList[i].TextData = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(quickTextList[i].QuickText), 128);
            }
            Array.Copy(quickTextDataList, currSetInfo.QuickText, quickTextDataList.Length);
            return currSetInfo;
        }

        /// <summary>
        /// Contacts are appended after anything already in DmrContactDataList, so a caller passing
        /// a non-empty list gets the new contacts after the old ones. DmrContact_SUM is a UInt16,
        /// so counts above 255 fit here, unlike the byte counts of the other lists.
        /// </summary>
        public static ProgramData WriteDMRContactList(this ProgramData currSetInfo, ref List<StContactDMR> DmrContactDataList, List<H1_DMRContact> dmrContactList)
        {
            if (dmrContactList == null)
            {
                return currSetInfo;
            }
            //DMR联系人列表的个数 DmrContact_SUM
            currSetInfo.GroupNumberInfo.DmrContact_SUM = Convert.ToUInt16(dmrContactList.Count);
            for (int i = 0; i < dmrContactList.Count; i++)
            {
                var dmrData = new StContactDMR();
                H1_DMRContact model = dmrContactList[i];
                dmrData.CallAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.CallAlias), 16);
                // SerialNumber and ContactID go through Convert.ToUInt32, which throws on negative
                // values. There is no catch, so such a contact ends the write with the earlier
                // contacts already added to the list.
                dmrData.SerialNumber = Convert.ToUInt32(model.SerialNumber);
                //类型 CallType
                if (model.CallType != null)
                {
                    dmrData.CallType = Convert.ToByte(model.CallType);
                }

                //DMR ID ContactID
                if (model.ContactID != null)
                {
                    dmrData.ContactID = Convert.ToUInt32(model.ContactID);
                }

                //所属城市  CityAlias
                if (!string.IsNullOrEmpty(model.CityAlias))
                {
                    // Optional text fields are written only when non-empty; otherwise they keep
                    // whatever new StContactDMR() gives. Each is GB2312-encoded and sized to 16,
                    // Remarks included.
                    dmrData.CityAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.CityAlias), 16);
                }

                //呼号 CallSign
                if (!string.IsNullOrEmpty(model.CallSign))
                {
                    dmrData.CallSign = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.CallSign), 16);
                }

                //呼号 CallSign
                if (!string.IsNullOrEmpty(model.CallSign))
                {
                    dmrData.CallSign = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.CallSign), 16);
                }

                //省 或 州 ProvStateAlias
                if (!string.IsNullOrEmpty(model.ProvStateAlias))
                {
                    dmrData.ProvStateAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.ProvStateAlias), 16);
                }

                //国家 CountryAlias
                if (!string.IsNullOrEmpty(model.CountryAlias))
                {
                    dmrData.CountryAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.CountryAlias), 16);
                }

                //备注 Remarks
                if (!string.IsNullOrEmpty(model.Remarks))
                {
                    dmrData.Remarks = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.Remarks), 16);
                }

                // Contacts go to the caller's list, and the image only gets the count.
                DmrContactDataList.Add(dmrData);
            }
            return currSetInfo;
        }

        /// <summary>
        /// Each entry becomes a new StDigitEmergency(1). A failed conversion is logged, leaving
        /// DigEmgSys_SUM updated but DigitEmergency unchanged.
        /// </summary>
        public static ProgramData WriteDigitalSystemList(this ProgramData currSetInfo, List<H1_DigitalSystem> digitalSystemList)
        {
            try
            {
                if (digitalSystemList == null)
                {
                    return currSetInfo;
                }
                //数字紧急系统列表 DigitalSystemList
                currSetInfo.GroupNumberInfo.DigEmgSys_SUM = Convert.ToByte(digitalSystemList.Count);
                StDigitEmergency[] digitalSystemDataList = new StDigitEmergency[digitalSystemList.Count];
                for (int i = 0; i < digitalSystemList.Count; i++)
                {
                    var dataModel = new StDigitEmergency(1);
                    H1_DigitalSystem model = digitalSystemList[i];
                    dataModel.EmergencySystemAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.AlarmSystemAlias), 16);
                    //告警类型    AlarmType
                    if (model.AlarmType != null)
                    {
                        // Bits 0–2 of SystemFlag are cleared and AlarmType is ORed in, so type 5
                        // sets bits 0 and 2.
                        dataModel.SystemFlag = Convert.ToByte(dataModel.SystemFlag & 0b1111_1000);
                        dataModel.SystemFlag = Convert.ToByte(dataModel.SystemFlag | model.AlarmType);
                    }

                    //告警模式    AlarmMode
                    if (model.AlarmMode != null)
                    {
                        dataModel.SystemFlag = Convert.ToByte(dataModel.SystemFlag & 0b1100_1111);
                        // Bits 4–5 take AlarmMode, so mode 2 sets bit5. The revert channel that
                        // follows stores 0 for 0 and the value plus 1 otherwise, so channel 3
                        // stores 4.
                        dataModel.SystemFlag = Convert.ToByte(dataModel.SystemFlag | (model.AlarmMode << 4));
                    }

                    //还原信道 RevertChannel
                    dataModel.RevertChannel = Convert.ToByte((model.AlarmChannel == 0) ? 0 : (model.AlarmChannel + 1));
                    //非紧急启动次数  ImpoliteRetries
                    if (model.ImpoliteLaunchNumber != null)
                    {
                        dataModel.ImpoliteRetries = Convert.ToByte(model.ImpoliteLaunchNumber);
                    }

                    //紧急启动次数 PoliteRetries
                    if (model.PoliteLaunchNumber != null)
                    {
                        dataModel.PoliteRetries = Convert.ToByte(model.PoliteLaunchNumber);
                    }

                    //自动呼叫 IsAutoCall
                    dataModel.SystemFlag = model.IsAutoCall ? Convert.ToByte(dataModel.SystemFlag | H1DataModel.BIT3) : Convert.ToByte(dataModel.SystemFlag & ~H1DataModel.BIT3);
                    //点名响应次数 CallNumber
                    if (model.CallNumber != null)
                    {
                        // The call count, hot-mic duration and transmit interval are copied as
                        // bytes, each only when set.
                        dataModel.VoiceCycles = Convert.ToByte(model.CallNumber);
                    }

                    //停留时间 HotMicroSecond
                    if (model.HotMicroSecond != null)
                    {
                        dataModel.HotMicDuration = Convert.ToByte(model.HotMicroSecond);
                    }

                    //发射间隔时间 RecSecond
                    if (model.RecSecond != null)
                    {
                        dataModel.TxIntervalDuration = Convert.ToByte(model.RecSecond);
                    }

                    //中断告警 IsInterruptAlarm
                    dataModel.SystemFlag = model.IsInterruptAlarm ? Convert.ToByte(dataModel.SystemFlag | H1DataModel.BIT7) : Convert.ToByte(dataModel.SystemFlag & ~H1DataModel.BIT7);
                    //中断行动或发送信息 IsSendMessage
                    dataModel.SystemFlag = model.IsSendMessage ? Convert.ToByte(dataModel.SystemFlag | H1DataModel.BIT6) : Convert.ToByte(dataModel.SystemFlag & ~H1DataModel.BIT6);
                    // SystemFlag now holds the type in bits 0–2, auto call in bit3, mode in bits
                    // 4–5, send message in bit6 and interrupt alarm in bit7.
                    digitalSystemDataList[i] = dataModel;
                }
                Array.Copy(digitalSystemDataList, currSetInfo.DigitEmergency, digitalSystemDataList.Length);
            }
            catch (Exception ex)
            {
                LogsUtil.Error("H1WriteUtil:WriteZoneList 报错信息：" + ex.StackTrace);
            }
            return currSetInfo;
        }

        /// <summary>
        /// Each entry becomes a new EmergInfo_t(1). Failures are logged, with AnaEmgSys_SUM already
        /// updated but AnalogEmergency unchanged.
        /// </summary>
        public static ProgramData WriteAnaEmgSysList(this ProgramData currSetInfo, List<H1_SimulationSystem> anaEmgSysList)
        {
            try
            {
                if (anaEmgSysList == null)
                {
                    return currSetInfo;
                }
                //模拟紧急系统列表 AnaEmgSysList
                currSetInfo.GroupNumberInfo.AnaEmgSys_SUM = Convert.ToByte(anaEmgSysList.Count);
                EmergInfo_t[] analogEmergencyDataList = new EmergInfo_t[anaEmgSysList.Count];
                for (int i = 0; i < anaEmgSysList.Count; i++)
                {
                    //应急系统能或不响应非紧急报警的发射 AlarmSystemAlias
                    var dataModel = new EmergInfo_t(1);
                    H1_SimulationSystem model = anaEmgSysList[i];
                    dataModel.EmergencySystemAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.AlarmSystemAlias), 16);
                    //应急系统界面类型 AlarmEmergency
                    if (model.AlarmEmergency != null)
                    {
                        dataModel.EmergMode = Convert.ToByte(model.AlarmEmergency);
                    }

                    //应急系统类型 AlarmEmergencyType
                    if (model.AlarmEmergencyType != null)
                    {
                        dataModel.EmergFlag = Convert.ToByte(dataModel.EmergFlag & 0b1111_1000);
                        // Bits 0–2 of EmergFlag hold the type; bit3 is set further down when
                        // ChoiceChannnel is not 0.
                        dataModel.EmergFlag = Convert.ToByte(dataModel.EmergFlag | model.AlarmEmergencyType);
                    }

                    //应急组 AlarmEmergencyGroup
                    if (model.AlarmEmergencyGroup != null)
                    {
                        dataModel.EmergGroup = Convert.ToByte(model.AlarmEmergencyGroup);
                    }
                    //声音三帧尖时间范围从100~3100 AlarmSecond
                    if (model.AlarmSecond != null)
                    {
                        // Timing values are stored as the UI index plus 1.
                        dataModel.EmergSoundTime = Convert.ToByte(model.AlarmSecond + 1);
                    }

                    //发射时间范围从100~1200 ShootSecond
                    if (model.ShootSecond != null)
                    {
                        // Transmit and receive times use the same plus-1 offset, so index 0 stores
                        // 1.
                        dataModel.EmergTxTime = Convert.ToByte(model.ShootSecond + 1);
                    }

                    //接收时间范围从100~1200 ReceiveSecond
                    if (model.ReceiveSecond != null)
                    {
                        dataModel.EmergRxTime = Convert.ToByte(model.ReceiveSecond + 1);
                    }
                    //应急系统周期 Cycle
                    if (model.Cycle != null)
                    {
                        dataModel.EmergCycles = Convert.ToByte(model.Cycle);
                    }

                    //选择的信道 ChoiceChannnel
                    dataModel.EmergFlag = model.ChoiceChannnel == 0 ? Convert.ToByte(dataModel.EmergFlag & ~H1DataModel.BIT3) : Convert.ToByte(dataModel.EmergFlag | H1DataModel.BIT3);
                    //模拟的信道 AnalogChannnel
                    dataModel.EmergChannel = Convert.ToByte((model.AnalogChannnel == null) ? null : model.AnalogChannnel + 1);
                    // EmergChannel was stored as AnalogChannnel plus 1, so channel 4 stores 5. A
                    // null channel stores 0, because Convert.ToByte of a null object returns 0.
                    analogEmergencyDataList[i] = dataModel;
                }
                Array.Copy(analogEmergencyDataList, currSetInfo.AnalogEmergency, analogEmergencyDataList.Length);
            }
            catch (Exception ex)
            {
                LogsUtil.Error("H1WriteUtil:WriteZoneList 报错信息：" + ex.StackTrace);
            }
            return currSetInfo;
        }
        #endregion 写入配置

        #region 数据通信

        /// <summary>
        /// 数据接收和发送
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dataArray"></param>
        public static void ReciverAndSend(SerialOperationStreamUtil serial, byte[] dataArray, byte[] buffer, ref H1CpsModel model)
        {
            // Everything runs in a try with an empty catch. A missing builder method or a failed
            // reflection call ends the step silently with nothing sent, and the model keeps any
            // changes made so far.
            try
            {
                if (serial != null)
                {
                    // The serial helper is flagged before this exchange is built. The later
                    // DataSend calls are not null-checked, so a null serial ends up in the catch
                    // below with nothing sent.
                    serial.IsFinish = true;
                }
                // The field and property lists are read once per call and reused for every name
                // lookup below.
                Type type = typeof(H1CpsModel);
                FieldInfo[] fieldInfos = type.GetFields();
                PropertyInfo[] propertyInfos = type.GetProperties();
                //获取当前读取的步骤名称
                string currStepName = model.CurrentGetInfoStep.ToString();
                var pageCount = 0;
                // The page count is found by reflection through the naming rule "<step>PageCount"
                // on a field or property, and the packet builder through "<step>Str". Renaming a
                // step enum value or its members breaks the exchange without a compile error.
                var page = CommUtil.GetFieldValueByName<H1CpsModel>(model, fieldInfos, $"{currStepName}PageCount") ?? CommUtil.GetPropertyValueByName<H1CpsModel>(model, propertyInfos, $"{currStepName}PageCount");
                // A missing count member yields 0, which sends control to the step-change branch.
                // The cast expects the member to hold a boxed int.
                pageCount = page == null ? 0 : (int)page;
                // While pages remain in the current step, the next page is sent. The index is
                // raised before the builder is called, so builders get indices starting at 1 here
                // but 0 on a step's first packet.
                if (pageCount > 0 && model.CurrentStepPageIndex < pageCount)  //满足返回
                {
                    model.CurrentStepPageIndex++;
                    // CurrentStepPageIndex is raised before this lookup, so a failure in the
                    // builder still leaves the index advanced.
                    MethodInfo methodInfo = type.GetMethod($"{currStepName}Str");
                    object curr = null;
                    ParameterInfo[] parameters = methodInfo.GetParameters();
                    // Builders with two parameters take a page index and builders with one take
                    // only the image. A builder of any other arity sends an empty string.
                    if (parameters.Length == 2)
                    {
                        // The page index is boxed as uint because MethodInfo.Invoke accepts only
                        // widening primitive conversions, and a boxed int passed to a uint
                        // parameter would throw.
                        curr = methodInfo.Invoke(model, new object[] { dataArray, (uint)model.CurrentStepPageIndex });
                    }
                    else if (parameters.Length == 1)
                    {
                        curr = methodInfo.Invoke(model, new object[] { dataArray });
                    }
                    string currStrRt = curr == null ? "" : curr.ToString();
                    // Spaces are removed from the builder's hex text before DataSend, so a builder
                    // may return spaced hex.
                    serial.DataSend(currStrRt.Replace(" ", ""));// 下发给电台的数据
                }
                else
                {
                    GetInfoStepEnum currEnum = model.CurrentGetInfoStep;
                    // When GetNextEnum returns the current step, that step is treated as the last.
                    // The check below then sends nothing and leaves CurrentGetInfoStep unchanged.
                    GetInfoStepEnum nextEnum = currEnum.GetNextEnum();
                    string nextStepName = nextEnum.ToString();
                    //没有达到最后一步		//获取每次的页数
                    if (!model.CurrentGetInfoStep.Equals(nextEnum))
                    {
                        var pg = CommUtil.GetFieldValueByName<H1CpsModel>(model, fieldInfos, $"{nextStepName}PageCount") ?? CommUtil.GetPropertyValueByName<H1CpsModel>(model, propertyInfos, $"{nextStepName}PageCount");
                        int pgCt = pg == null ? 0 : (int)pg;
                        // Steps whose page count is negative are skipped by moving to the next
                        // "Write" step. If no further step exists, the method returns without
                        // sending.
                        while ((fieldInfos.Any(l => l.Name.Equals($"{nextStepName}PageCount")) || propertyInfos.Any(l => l.Name.Equals($"{nextStepName}PageCount"))) && pgCt < 0)
                        {
                            var tmpPrvtEnm = nextEnum.GetNextEnum("Write");
                            nextStepName = tmpPrvtEnm.ToString();
                            if (nextEnum.Equals(tmpPrvtEnm))
                            {
                                return;
                            }
                            nextEnum = tmpPrvtEnm;
                            pg = CommUtil.GetFieldValueByName<H1CpsModel>(model, fieldInfos, $"{nextStepName}PageCount") ?? CommUtil.GetPropertyValueByName<H1CpsModel>(model, propertyInfos, $"{nextStepName}PageCount");
                            pgCt = pg == null ? 0 : (int)pg;
                        }
                        // Switching steps resets the page index to 0, so the first packet of the
                        // new step is built with page 0.
                        model.CurrentGetInfoStep = nextEnum;
                        model.CurrentStepPageIndex = 0;
                        MethodInfo methodInfo = type.GetMethod($"{nextStepName}Str");
                        object curr = null;
                        ParameterInfo[] parameters = methodInfo.GetParameters();
                        if (parameters.Length == 2)
                        {
                            // 0u is used for the same reason as the uint index in the page branch
                            // above.
                            curr = methodInfo.Invoke(model, new object[] { dataArray, 0u });
                        }
                        else if (parameters.Length == 1)
                        {
                            curr = methodInfo.Invoke(model, new object[] { dataArray });
                        }
                        string currStrRt = curr == null ? "" : curr.ToString();
                        serial.DataSend(currStrRt.Replace(" ", ""));// 下发给电台的数据
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///  信道信息分页处理
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dataByteArray"></param>
        /// <param name="buffer"></param>
        /// <param name="readDataLen"></param>
        public static void WriteChannelInfo(SerialOperationStreamUtil serial, byte[] dataByteArray, byte[] buffer, ref H1CpsModel h1ConfigModel)
        {
            // J==0 starts a new bitmap byte, so that byte is loaded fresh from the image. Each
            // later call on the same byte shifts it right by one bit, so bit0 always lines up with
            // slot J.
            if (h1ConfigModel.CurrentStepPageIndexJ == 0) // 第一步，取第一个字节的信息
            {
                // The bitmap byte for page p sits at ReadChannelListFileAddrNum + p in the image,
                // so each page of eight slots matches one byte. A clear bit marks a stored
                // channel, the same rule CPS_ChannelBytes_Calculate counts by.
                h1ConfigModel.ReadChannelInfoTmpByte = dataByteArray[h1ConfigModel.ReadChannelListFileAddrNum + h1ConfigModel.CurrentStepPageIndex];
            }
            else if (h1ConfigModel.CurrentStepPageIndexJ <= h1ConfigModel.WriteChannelInfoPageCountJ)
            {
                // Later calls only shift the byte, relying on J having moved one place since the
                // previous call on it.
                h1ConfigModel.ReadChannelInfoTmpByte >>= 1; // 右移动一位
            }
            // Each bit of the channel bitmap byte stands for one channel slot, with bit0 being the
            // slot at the current sub-index J. A set bit is skipped and no packet is sent for it.
            // The loop advances J and shifts the byte until it finds a clear bit or runs past the
            // last page.
            while ((h1ConfigModel.ReadChannelInfoTmpByte & H1DataModel.BIT0) != 0 && h1ConfigModel.CurrentStepPageIndex <= h1ConfigModel.WriteChannelInfoPageCount
                   && h1ConfigModel.CurrentStepPageIndexJ <= h1ConfigModel.WriteChannelInfoPageCountJ)
            {
                if (h1ConfigModel.CurrentStepPageIndexJ < h1ConfigModel.WriteChannelInfoPageCountJ)
                {
                    h1ConfigModel.CurrentStepPageIndexJ++;
                    h1ConfigModel.ReadChannelInfoTmpByte >>= 1; // 右移动一位
                }
                else if (h1ConfigModel.CurrentStepPageIndexJ == h1ConfigModel.WriteChannelInfoPageCountJ)
                {
                    // Reaching the last J of the last page inside the skip loop means every
                    // remaining slot was skipped. The zone list is sent straight away and the
                    // method returns, so the bounds check below is never reached.
                    if (h1ConfigModel.CurrentStepPageIndex == h1ConfigModel.WriteChannelInfoPageCount && h1ConfigModel.CurrentStepPageIndexJ == h1ConfigModel.WriteChannelInfoPageCountJ)
                    {
                        h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.WriteZoneList;
                        h1ConfigModel.CurrentStepPageIndex = 0;
                        serial.DataSend(h1ConfigModel.WriteZoneListStr(dataByteArray, 0).Replace(" ", ""));// 下发给电台的数据
                        return;
                    }
                    else if (h1ConfigModel.CurrentStepPageIndexJ == h1ConfigModel.WriteChannelInfoPageCountJ)
                    {
                        // Moving to the next bitmap byte resets J and reloads the byte at the new
                        // page index.
                        h1ConfigModel.CurrentStepPageIndex++;
                        h1ConfigModel.CurrentStepPageIndexJ = 0;
                        h1ConfigModel.ReadChannelInfoTmpByte = dataByteArray[h1ConfigModel.ReadChannelListFileAddrNum + h1ConfigModel.CurrentStepPageIndex];
                    }
                }
            }
            // A clear bit0 inside the read range means the slot holds a channel. That slot is sent,
            // then J or the page index moves forward. The slot number sent is page*8+J; for
            // example page 3, J 5 gives slot 29.
            if ((h1ConfigModel.ReadChannelInfoTmpByte & H1DataModel.BIT0) == 0 && (h1ConfigModel.CurrentStepPageIndex < h1ConfigModel.ReadChannelInfoPageCount
                || (h1ConfigModel.CurrentStepPageIndex == h1ConfigModel.ReadChannelInfoPageCount && h1ConfigModel.CurrentStepPageIndexJ < h1ConfigModel.ReadChannelInfoPageCountJ)))
            {
                serial.DataSend(h1ConfigModel.WriteChannelInfoStr(dataByteArray, (uint)(h1ConfigModel.CurrentStepPageIndex * 8 + h1ConfigModel.CurrentStepPageIndexJ)).Replace(" ", ""));// 下发给电台的数据
                if (h1ConfigModel.CurrentStepPageIndexJ < h1ConfigModel.WriteChannelInfoPageCountJ)
                {
                    h1ConfigModel.CurrentStepPageIndexJ++;
                }
                else if (h1ConfigModel.CurrentStepPageIndexJ == h1ConfigModel.WriteChannelInfoPageCountJ)
                {
                    // After the last J of a page, the page index advances and J returns to 0, so
                    // the next call loads the next bitmap byte fresh.
                    h1ConfigModel.CurrentStepPageIndex++;
                    h1ConfigModel.CurrentStepPageIndexJ = 0;
                }
                // End 上面代码作用是往下执行读取
            }
            else
            {
                // Once every bitmap byte has been walked, the channel step ends and the exchange
                // moves on to the zone list, starting again at page 0.
                h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.WriteZoneList;
                h1ConfigModel.CurrentStepPageIndex = 0;
                serial.DataSend(h1ConfigModel.WriteZoneListStr(dataByteArray, 0).Replace(" ", ""));// 下发给电台的数据
            }
        }

        /// <summary>
        /// 发送总数
        /// </summary>
        /// <param name="writeData"></param>
        /// <param name="offset"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string WriteTotalNumInfo(byte[] writeData, int offset, ushort len)
        {
            // The packet is laid out as head(4) + length(2) + 0x57 + payload + checksum + 0x03.
            // The length field is len+9, the whole packet size; for example, a 100-byte payload
            // gives 109 = 0x006D.
            List<byte> dataPkg = new List<byte>();
            dataPkg.AddRange(new byte[] { 0x02, 0x23, 0xE5, 0xf6 });// Head + ZoneFlag 
            dataPkg.Add((byte)((len + 9) >> 8 & 0xFF));
            dataPkg.Add((byte)((len + 9) & 0xFF));
            dataPkg.Add((byte)0x57);// main link write
            // The loop runs from 0 to len-1. A len of 0 adds no payload and gives a 9-byte packet
            // whose length field is 9, and an offset+len past the end of writeData throws.
            for (int i = 0; i <= len - 1; i++)
            {
                dataPkg.Add(writeData[i + offset]);
            }
            dataPkg.Add((byte)0); // checksum (empty. will fill in later)
            dataPkg.Add((byte)0x03);// end flag
            byte[] wrPkg = dataPkg.ToArray();
            // The checksum covers every byte before the checksum slot, end flag excluded. It is
            // written into its placeholder only after the packet is complete, so changing the
            // layout moves the slot along with it.
            byte sum = H1CpsUtil.CalculateCheckSum(wrPkg, 0, wrPkg.Length - 2);
            wrPkg[wrPkg.Length - 2] = sum;
            // The finished packet is returned as hex text from ByteToHexStr rather than as bytes.
            return DataConvertUtil.ByteToHexStr(wrPkg);
        }

        /// <summary>
        /// 发送分数据
        /// </summary>
        /// <param name="writeData"></param>
        /// <param name="offset"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string WriteDataByDataType(byte[] writeData, int offset, byte dataType, ushort len)
        {
            // This packet is the same as the total-number packet but adds a data-type byte after
            // 0x57, so the length field becomes len+10.
            List<byte> dataPkg = new List<byte>();
            dataPkg.AddRange(new byte[] { 0x02, 0x23, 0xE6, 0xf5 });// Head + ZoneFlag 
            dataPkg.Add((byte)((len + 10) >> 8 & 0xFF));
            dataPkg.Add((byte)((len + 10) & 0xFF));
            dataPkg.Add((byte)0x57);// main link write
            // With an empty payload the packet is 10 bytes, matching the len+10 length field.
            dataPkg.Add(dataType);
            for (int i = 0; i <= len - 1; i++)
            {
                dataPkg.Add(writeData[i + offset]);
            }
            dataPkg.Add((byte)0); // checksum (empty. will fill in later)
            dataPkg.Add((byte)0x03);// end flag
            byte[] wrPkg = dataPkg.ToArray();
            // The checksum range again ends just before the checksum slot, so it now covers
            // dataType as well.
            byte sum = H1CpsUtil.CalculateCheckSum(wrPkg, 0, wrPkg.Length - 2);
            wrPkg[wrPkg.Length - 2] = sum;
            return DataConvertUtil.ByteToHexStr(wrPkg);
        }

        /// <summary>
        /// 发送分数据
        /// </summary>
        /// <param name="writeData"></param>
        /// <param name="offset"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string WriteDataByAddressOrGroup(byte[] writeData, int offset, byte dataType, uint addrOrGroupNum, ushort len)
        {
            // The length field is len+16: the data type, a big-endian 4-byte address or group
            // number and a big-endian 2-byte payload length follow 0x57. For example, len 256 at
            // address 0x1000 gives 272 and the bytes 00 00 10 00 01 00.
            List<byte> dataPkg = new List<byte>();
            dataPkg.AddRange(new byte[] { 0x02, 0x23, 0xE6, 0xf5 });// Head + ZoneFlag 
            dataPkg.Add((byte)((len + 16) >> 8 & 0xFF));
            dataPkg.Add((byte)((len + 16) & 0xFF));
            dataPkg.Add((byte)0x57);// main link write
            dataPkg.Add(dataType);
            dataPkg.Add((byte)((addrOrGroupNum >> 24) & 0xFF));
            dataPkg.Add((byte)(((addrOrGroupNum >> 16) & 0xFF)));
            dataPkg.Add((byte)((addrOrGroupNum >> 8) & 0xFF));
            dataPkg.Add((byte)(addrOrGroupNum & 0xFF));
            dataPkg.Add((byte)(len >> 8 & 0xFF));
            dataPkg.Add((byte)(len & 0xFF));
            // With len 0 the packet is 16 bytes: head 4, length 2, 0x57, type, address 4, payload
            // length 2, checksum and end flag.
            for (int i = 0; i <= len - 1; i++)
            {
                dataPkg.Add(writeData[i + offset]);
            }
            dataPkg.Add((byte)0); // checksum (empty. will fill in later)
            dataPkg.Add((byte)0x03);// end flag
            byte[] wrPkg = dataPkg.ToArray();
            byte sum = H1CpsUtil.CalculateCheckSum(wrPkg, 0, wrPkg.Length - 2);
            wrPkg[wrPkg.Length - 2] = sum;
            return DataConvertUtil.ByteToHexStr(wrPkg);
        }

        /// <summary>
        /// 计算信道总数
        /// </summary>
        public static object CPS_ChannelBytes_Calculate(ref byte[] GroupNumInfo, int offset)
        {
            // Counts the clear bits across 1250 bitmap bytes, which is 10000 slots, and adds 64
            // for each. A clear bit is read as an occupied channel of 64 bytes. For example, 3
            // clear bits give 192.
            int i = 0;
            int iTotal = 0;
            byte bInfo;
            // GroupNumInfo must hold at least offset+1250 bytes. The array is passed by ref but
            // only read.
            for (i = 0; i <= 1249; i++)
            {
                bInfo = GroupNumInfo[offset + i];
                for (int jj = 0; jj <= 7; jj++)
                {
                    if ((bInfo & H1DataModel.BIT0) == 0)
                    {
                        iTotal += 64;
                    }
                    // Shifting right after each test brings the next slot into bit0, so bit j of
                    // byte i is slot i*8+j. For example, 0xFA has clear bits 0 and 2 and adds 128.
                    bInfo >>= 1;
                }
            }
            // The int total is returned boxed as object, so callers unbox it as int.
            return iTotal;
        } 
        #endregion 数据通信
    }
}
