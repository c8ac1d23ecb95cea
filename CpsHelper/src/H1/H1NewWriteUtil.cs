/*
 * Turns the H1 settings held in a Hashtable into the radio's binary program image, then drives the
 * paged write of that image over a serial link. GetAllInfo runs a fixed chain of section writers.
 * Each writer takes the image, fills bytes, bit fields and fixed-size arrays from one settings
 * object, and hands the image back. Several writers share the same RADIO and flag bytes, so their
 * order decides which bits are kept. WriteChannelInfo also stores the channel section length on
 * the H1CpsModel, where GetCurrentStepPageCount later finds it by reflection.
 * HandleReciverFeedbackEvent runs once per reply: it checks the reply, resends the current
 * 1024-byte page up to five times, or moves on to the next page or step, with the step, page, fail
 * count and step buffer kept on the ref model between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CpsHelper.Spec.H1.Enum;
using CpsHelper.Spec.H1.Model;
using CpsHelper.Spec.H1.Util;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.Spec.H1.Menu;
using ZentaRo.Utils;


namespace CpsHelper.Spec.H1
{
    /// <summary>
    /// Every member is static, so all state travels in the arguments. Every writer except
    /// WriteSetRedioInfo wraps its work in a try/catch that logs and returns the image. A bad value
    /// in one field therefore stops that writer at that point and leaves its later fields as they
    /// were, while the chain in GetAllInfo carries on. Many writers also change the settings
    /// objects they are given, for example by normalising references or filling defaults, so the
    /// caller's table afterwards reflects what was written.
    /// </summary>
    public static class H1NewWriteUtil
    {
        /// <summary>
        /// 写入返回事件
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="serial"></param>
        /// <param name="h1ConfigModel"></param>
        public static void HandleReciverFeedbackEvent(byte[] buffer, ref SerialOperationStreamUtil serial, byte[] dataArray, ref H1CpsModel h1ConfigModel)
        {
            // The first 12 bytes of a reply are its header. It is compared below with the header
            // this model expects for a write reply. A null buffer becomes 12 zero bytes, so the
            // comparison still runs and the reply is treated as failed rather than throwing.
            byte[] bufferPg = buffer?.Take(12).ToArray();
            if (bufferPg == null)
            {
                bufferPg = new byte[12];
            }

            byte[] bufferPgHead = bufferPg;
            // isRetry collects the result of the checks below. It is read twice: first to decide
            // whether a resend is still allowed, then, once the resends are used up, to fail the
            // transfer.
            bool isRetry = false;
            // The expected reply length for this step is 23 bytes, 0x17. IsGetAllByte uses it to
            // decide whether the whole reply has arrived.
            h1ConfigModel.CurrentStepPageLen = 23;
            // When the reply is still incomplete, this returns without retrying or advancing. The
            // rest of the handler only runs once a full reply is present.
            if (!H1CpsUtil.IsGetAllByte(ref h1ConfigModel, ref buffer))
            {
                return;
            }
            //写完返回值验证...反馈报文
            //如果没有，就是失败，先重试5次，重置标记。
            if (buffer == null || buffer.Length <= 0x17 || ((!bufferPgHead.SequenceEqual(h1ConfigModel.GetNewWriteHeadByte()))))
            {
                // The reply fails here when it is missing, is 23 bytes or shorter (at least 24 are
                // needed), or has a header that differs from GetNewWriteHeadByte(). Because a null
                // buffer is caught here, the byte reads in the else branch only ever see a reply
                // of at least 24 bytes, so indexes 0x0C to 0x0E are always in range.
                isRetry = true;
            }
            else
            {
                // Bytes 0x0C and 0x0D are added together, not combined as a 16-bit value, and the
                // sum must equal the reply length minus 0x11. For example, a 24-byte reply needs
                // byte 0x0C + byte 0x0D = 7.
                if (Convert.ToInt32(buffer[0xc]) + Convert.ToInt32(buffer[0xd]) != buffer.Length - 0x11)
                {
                    isRetry = true;
                }
                else if (Convert.ToInt32(buffer[0xe]) != (int)h1ConfigModel.CurrentStep)
                {
                    // Byte 0x0E must echo the numeric value of CurrentStep. An acknowledgement
                    // that carries another step's code counts as a failed write of this page and
                    // follows the same resend path as a bad header.
                    isRetry = true;
                }
            }
            
            //写入超时判断重试5次
            if (isRetry && h1ConfigModel.FailCount < 5)
            {
                // This short pause gives the radio time before the same page is sent again.
                Task.Delay(50).Wait();
                // FailCount is cleared only after a good reply, so failures add up across
                // consecutive replies. While it is 0 to 4 the page is resent, which allows five
                // resends. The sixth bad reply in a row finds FailCount at 5 and takes the error
                // path below.
                h1ConfigModel.FailCount += 1;
                // The retry resends the current page, not the next one. The page is the 1024-byte
                // slice at CurrentStepPageIndex, so page 2 is bytes 2048 to 3071.
                byte[] dataByte = h1ConfigModel.CurrentStepAllBuffer.Skip(h1ConfigModel.CurrentStepPageIndex * 1024).Take(1024).ToArray();
                // BytebaseData pages go out through the byte-sending path with their own frame
                // builder. Every other step is sent as a string frame. Both the retry and the
                // advance branch must keep this split.
                if (h1ConfigModel.CurrentStep == NewCloneTypeEnum.BytebaseData)
                {
                    serial.DataSendByte(h1ConfigModel.GetNewWirteFontStr1((int)h1ConfigModel.CurrentStep, h1ConfigModel.CurrentStepPageIndex, h1ConfigModel.CurrentStepPageCount, dataByte));
                }
                else
                {
                    serial.DataSend(h1ConfigModel.GetNewWirteStr((int)h1ConfigModel.CurrentStep, h1ConfigModel.CurrentStepPageIndex, h1ConfigModel.CurrentStepPageCount, dataByte));
                }
                
                // Returning here leaves CurrentStepPageIndex, ReadByteNum and the progress counter
                // untouched. When the resent page is acknowledged, it is handled exactly as a
                // first attempt would have been.
                return;
            }

            //重试超过5次，就返回错误
            if (isRetry)
            {
                // This is reached only when FailCount is already 5. The status is set to Error
                // before code 111 goes out, and FailCount is not cleared on this path.
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Error;
                serial.DataSend(h1ConfigModel.GetNewReadStr(111, 0, 0));
                // This method has no catch of its own, so the exception reaches whatever code
                // delivers the replies, and that code has to handle it. Nothing after this line
                // runs for this reply.
                throw new Exception("对讲机异常");
            }

            //正式开始程序
            h1ConfigModel.FailCount = 0;
            // Progress grows by the bytes of the page just confirmed. It is clamped so it never
            // goes past the total.
            serial.packageIndex += h1ConfigModel.ReadByteNum;
            if (serial.packageIndex > serial.totalpackage)
            {
                serial.packageIndex = serial.totalpackage;
            }

            #region 对不同的分页进行判断

            //如果当前页没有复制完
            if (h1ConfigModel.CurrentStepPageIndex != h1ConfigModel.CurrentStepPageCount - 1)
            {
                // Progress was added above with the old ReadByteNum, so ReadByteNum always
                // describes the page just confirmed. For a 2500-byte step, confirming page 0 adds
                // 1024 and confirming page 1 adds another 1024. Moving to page 2 then sets
                // ReadByteNum to 452, and confirming page 2 adds 452, for 2500 in all.
                h1ConfigModel.CurrentStepPageIndex += 1;
                // When moving onto the last page, ReadByteNum becomes the remainder. For example,
                // a 2500-byte step has 3 pages, and the last page carries 2500 − 2048 = 452 bytes.
                if (h1ConfigModel.CurrentStepPageIndex == h1ConfigModel.CurrentStepPageCount - 1)
                {
                    //计算读取的总长度
                    h1ConfigModel.ReadByteNum = h1ConfigModel.CurrentStepAllBuffer.Length - h1ConfigModel.CurrentStepPageIndex * 1024;
                }

                // On the last page, Take(1024) yields only the bytes that remain. A 452-byte
                // remainder is therefore sent as a 452-byte payload rather than a full 1024.
                byte[] currentData = h1ConfigModel.CurrentStepAllBuffer.Skip(h1ConfigModel.CurrentStepPageIndex * 1024)
                    .Take(1024).ToArray();
                if (h1ConfigModel.CurrentStep == NewCloneTypeEnum.BytebaseData)
                {
                    serial.DataSendByte(h1ConfigModel.GetNewWirteFontStr1((int)h1ConfigModel.CurrentStep, h1ConfigModel.CurrentStepPageIndex, h1ConfigModel.CurrentStepPageCount, currentData));
                }
                else
                {
                    serial.DataSend(h1ConfigModel.GetNewWirteStr((int)h1ConfigModel.CurrentStep, h1ConfigModel.CurrentStepPageIndex, h1ConfigModel.CurrentStepPageCount, currentData));
                }
                
                // Returning here keeps the step-advance code from running until the last page of
                // the step has been confirmed.
                return;
            }

            //正常推进目标
            NewCloneTypeEnum nextstep = default;
            // After the last page of a step is confirmed, the transfer moves to the next enum
            // value.
            if (h1ConfigModel.CurrentStepPageIndex == h1ConfigModel.CurrentStepPageCount - 1)
            {
                // This is reached only after the final page of CurrentStep has been acknowledged,
                // because the branch above returned for every earlier page.
                nextstep = ZentaRo.Utils.EnumUtil.GetNextEnum(h1ConfigModel.CurrentStep);
                // ContactBookList is skipped in this chain, so the contact book is never sent as a
                // step here.
                if (nextstep == NewCloneTypeEnum.ContactBookList)
                {
                    nextstep = ZentaRo.Utils.EnumUtil.GetNextEnum(nextstep);
                }

                // The transfer ends successfully in three cases: when the enum has no further
                // value (GetNextEnum returned the same step), when the current step is
                // ContactBookList, or when the next code is 95 or higher. In each case progress is
                // set to complete and the end command (code 111) is sent.
                if (nextstep == h1ConfigModel.CurrentStep 
                    || h1ConfigModel.CurrentStep == NewCloneTypeEnum.ContactBookList 
                    || (int)nextstep >= 95)
                {
                    serial.packageIndex = serial.totalpackage;
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Success;
                    serial.DataSend(h1ConfigModel.GetNewReadStr(111, 0, 0));
                    return;
                }

                if (h1ConfigModel.CurrentStep == nextstep)
                {
                    serial.packageIndex = serial.totalpackage;
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Success;
                    serial.DataSend(h1ConfigModel.GetNewReadStr(111, 0, 0));
                    return;
                }

                // The start offset of a step inside dataArray comes from NewFileAddrReadEnum,
                // matched by the step's name. A step with no matching name keeps offset 0.
                int curStepNum = 0;
                // Enum.Parse throws when NewFileAddrReadEnum has no member with the step's name.
                // The empty catch swallows that, and the step's bytes are then taken from the very
                // start of dataArray.
                try
                {
                    curStepNum =  ((int)System.Enum.Parse(typeof(NewFileAddrReadEnum), nextstep.ToString()))  ;
                }
                catch (Exception)
                {
                }

                // The model switches to the new step before the step's length is looked up and its
                // buffer is cut. The page index returns to 0, so the next reply is checked against
                // page 0 of this step.
                h1ConfigModel.CurrentStep = nextstep;
                h1ConfigModel.CurrentStepPageIndex = 0;
                h1ConfigModel.CurrentStepNum = curStepNum;
                // The byte length of the step comes by reflection from a member named
                // "<step>NewPageLen". The page count is that length divided by 1024 and rounded
                // up, so 257250 bytes gives 252 pages.
                int csc = GetCurrentStepPageCount(ref h1ConfigModel, nextstep.ToString());
                int num = csc / 1024;
                if ((csc % 1024) > 0)
                {
                    num++;
                }

                // The first page is always sent, so an empty step (an empty list) is one empty page.
                h1ConfigModel.CurrentStepPageCount = Math.Max(num, 1);
                // A step shorter than one page sends only its real length on the first page.
                h1ConfigModel.ReadByteNum = csc > 1024 ? 1024 : csc;
                // The step's bytes are cut from the full image at [offset, offset + length). Later
                // pages of this step are sliced from this buffer.
                h1ConfigModel.CurrentStepAllBuffer = dataArray
                    .Skip(h1ConfigModel.CurrentStepNum)
                    .Take(csc).ToArray();
                // The first page of a new step is always built with GetNewWirteStr and sent as a
                // string, whatever the step is.
                serial.DataSend(h1ConfigModel.GetNewWirteStr((int)nextstep, h1ConfigModel.CurrentStepPageIndex,
                    h1ConfigModel.CurrentStepPageCount,
                    h1ConfigModel.CurrentStepAllBuffer.Take(1024).ToArray()));
                // The next complete reply re-enters the method at the top. Its byte 0x0E is then
                // checked against the new step's code.
                return;
            }

            #endregion
        }

        /// <summary>
        /// 通过反射获取对应的参数
        /// </summary>
        /// <param name="h1ConfigModel"></param>
        /// <param name="stepName"></param>
        /// <returns></returns>
        private static int GetCurrentStepPageCount(ref H1CpsModel h1ConfigModel, string stepName)
        {
            // Despite its name, this returns a byte length, not a page count; the caller divides
            // it by 1024. The name "<step>NewPageLen" is tried as a public field, then a public
            // property, then a public method, and the first non-null result wins. Whatever is
            // found must hold a boxed int exactly, because the unboxing casts throw
            // InvalidCastException for any other type. That exception is not caught here and
            // leaves through HandleReciverFeedbackEvent.
            Type h1CpsModelType = typeof(H1CpsModel);
            FieldInfo[] fieldInfos = h1CpsModelType.GetFields();
            PropertyInfo[] propertyInfos = h1CpsModelType.GetProperties();
            // If the field lookup yields null, the property of the same name is tried next.
            object val = CommUtil.GetFieldValueByName(h1ConfigModel, fieldInfos, stepName + "NewPageLen");
            if (val == null)
            {
                val = CommUtil.GetPropertyValueByName(h1ConfigModel, propertyInfos, stepName + "NewPageLen");
            }

            if (val == null)
            {
                // GetMethod with a name only sees public methods. A method with no parameters is
                // called as it stands, and a method with one parameter is called with the value 0.
                // Methods with two or more parameters are never called, so they end in 0.
                object obj = h1CpsModelType.GetMethod(stepName + "NewPageLen");
                if (obj != null)
                {
                    var methodInfo = obj as MethodInfo;
                    var parameterInfos = methodInfo?.GetParameters();
                    if (parameterInfos == null || parameterInfos.Length == 0)
                    {
                        object ret = methodInfo?.Invoke(h1ConfigModel, null);
                        if (ret != null)
                        {
                            return (int)ret;
                        }
                    }
                    else if (parameterInfos.Length == 1)
                    {
                        object ret = methodInfo?.Invoke(h1ConfigModel, new object[] { 0 });
                        if (ret != null)
                        {
                            return (int)ret;
                        }
                    }
                }
                // This is reached when nothing matched, or when a matched method returned null.
                // The step then counts as zero bytes, and the caller still sends one page for it.
                return 0;
            }
            else
            {
                return (int)val;
            }
        }

        /// <summary>
        /// This builds the program image from the settings table, one section at a time. The order
        /// matters: several writers set bits in the same bytes. WriteCommSetOther first copies
        /// whole RADIO bytes, and the writers after it set individual bits inside them. flag is
        /// false if anything escapes the per-section catches.
        /// </summary>
        public static H1NewDataModel.NewProgramData GetAllInfo(this H1NewDataModel.NewProgramData currSetInfo, Hashtable H1_Table, ref H1CpsModel h1ConfigModel, ref bool flag)
        {
            // Each table entry is fetched by key and cast with as, so a missing key, or an object
            // of another type, arrives as null. When the main object of a section is null, its
            // writer returns without touching the image, and that part keeps whatever it held
            // before.
            try
            {
                // flag is set to true before anything runs, so the ref value reports success
                // unless the outer catch runs. Exceptions caught inside the individual writers are
                // only logged and leave flag true.
                flag = true;
                // This runs first because it copies OPTION1 to OPTION6 whole, then sets the band
                // bits in OPTION3 and OPTION4. WriteSetRadio later changes OPTION1 bits, and
                // WritePowerOption changes OPTION2 bits, on top of these copies.
                currSetInfo = WriteSetRedioInfo(currSetInfo, H1_Table["H1_RedioInfo"] as H1_RedioInfo);
                // Whole RADIO1–RADIO14 bytes are copied here. The bit writers that follow must run
                // after this copy, or their bits would be overwritten.
                currSetInfo = WriteCommSetOther(currSetInfo, H1_Table["H1_CommSetOther"] as H1_CommSetOther);
                // WriteSetRadio sets bits in RADIO1, RADIO2, RADIO5, RADIO6 and RADIO12, and in
                // RADIO7 to RADIO11, RADIO13 and RADIO14. All of these were just copied whole by
                // WriteCommSetOther, so this call has to stay after it.
                currSetInfo = WriteSetRadio(currSetInfo, H1_Table["H1_SetRadio"] as H1_SetRadio);
                // Among these writers, only WriteFuncCtrl writes RadioKill, so its place in the
                // chain does not affect any other field.
                currSetInfo = WriteFuncCtrl(currSetInfo, H1_Table["H1_FuncCtrl"] as H1_FuncCtrl);
                // WriteKeyOpt owns RADIO2 bits 1 and 2 and RADIO3 bits 0 to 3. The other RADIO2
                // bits come from WriteSetRadio (bits 0 and 3) and from WritePowerOption (bits 4
                // and 5), so these writers must not be given overlapping ranges.
                currSetInfo = WriteKeyOpt(currSetInfo, H1_Table["H1_KeyOpt"] as H1_KeyOpt);
                // The one-touch entries are written field by field into the existing slots. Slots
                // past the end of the list keep their earlier contents.
                currSetInfo = WriteOneTouchCallList(currSetInfo, H1_Table["H1_OneTouchCall"] as List<H1_OneTouchCall>);
                // WriteMicVox owns RADIO10 bit 2 and RADIO12 bits 0 to 2. Other RADIO12 bits come
                // from WriteSetRadio (bits 3, 6 and 7) and from WritePowerOption (bit 5).
                currSetInfo = WriteMicVox(currSetInfo, H1_Table["H1_MicVox"] as H1_MicVox);
                // WriteSetUI and WriteIndicateUI write only whole-byte fields of RadioInfo, so
                // their position in the chain does not matter for bit packing.
                currSetInfo = WriteSetUI(currSetInfo, H1_Table["H1_SetUI"] as H1_SetUI);
                currSetInfo = WriteIndicateUI(currSetInfo, H1_Table["H1_IndicateUI"] as H1_IndicateUI);

                // The three APRS writers share AprsInfo.SysFlag_1. WriteAprsParam sets bits 1–0
                // and ORs into bits 7–6, WriteAprsDigit sets bits 5–4, and WriteAprsSimulat sets
                // bits 3–2. None of them overwrites another's range.
                currSetInfo = WriteAprsParam(currSetInfo, H1_Table["H1_AprsParams"] as H1_AprsParams);
                // The channel list is passed so each digital APRS report channel can be checked
                // against the channels that exist.
                currSetInfo = WriteAprsDigit(currSetInfo, H1_Table["H1_AprsDigit"] as H1_AprsDigit
                    ,H1_Table["H1_ChannelList"] as List<H1_Channel>);
                currSetInfo = WriteAprsSimulat(currSetInfo, H1_Table["H1_AprsSimulate"] as H1_AprsSimulate);
                // The zone list is passed only so the two power-on zone indices can be
                // bounds-checked.
                currSetInfo = WritePowerOption(currSetInfo, H1_Table["H1_PowerOption"] as H1_PowerOption
                    ,H1_Table["H1_ZoneList"] as List<H1_Zone> );
                // Writing the channels sets ChannelListNewPageLen on the model. The page count for
                // the channel step is later read from that value.
                currSetInfo = WriteChannelInfo(currSetInfo, H1_Table, ref h1ConfigModel);
                // Zones are written after channels, so channels numbered there match here; channel
                // 0 and channel 1 are skipped because those two entries are the VFO A and VFO B
                // settings.
                currSetInfo = WriteZoneList(currSetInfo, H1_Table["H1_ZoneList"] as List<H1_Zone>
                    ,H1_Table["H1_ChannelList"] as List<H1_Channel>);
                // WriteDMRSetting assigns all eight bits of BasicDMR.SystemFlag, so no earlier
                // value of that byte survives this call.
                currSetInfo = WriteDMRSetting(currSetInfo, H1_Table["H1_DMRSetting"] as H1_DMRSetting);
                // Encryption keys are written after the channels. WriteChannelInfo takes the key
                // list straight from the table, so its key checks do not depend on this call
                // having run.
                currSetInfo = WriteEncryptInfo(currSetInfo, H1_Table["H1_EncryptInfoList"] as List<H1_EncryptInfo>);
                // Group members are filtered against the favourite contacts from the table, and
                // the filtered list is written back onto each H1_RxGroups object in that table.
                currSetInfo = WriteRxGroupList(currSetInfo, H1_Table["H1_RxGroupsList"] as List<H1_RxGroups>
                    ,H1_Table["H1_FavoriteContact"] as List<H1_DMRContact> );
                // WriteTalkAlias and WriteRecode share RADIO5 with WriteSetRadio. Bits 1–0 and 5
                // are set by WriteTalkAlias, bit 3 by WriteRecode and bit 7 by WriteSetRadio.
                currSetInfo = WriteTalkAlias(currSetInfo, H1_Table["H1_TalkAlias"] as H1_TalkAlias);
                currSetInfo = WriteRecode(currSetInfo, H1_Table["H1_Recode"] as H1_Recode);
                // The FM writer fills the FM frequency table and the FM receive settings. Its list
                // counts go through H1CpsUtil helpers on GroupNumberInfo.
                currSetInfo = WriteFM(currSetInfo, H1_Table["H1_Radio"] as H1_Radio);
                // A null ID list leaves RadioIDList_SUM and all ID entries as they were.
                currSetInfo = WriteRadioIdList(currSetInfo, H1_Table["H1_RadioIDList"] as List<H1_RadioID>);
                // DTMF systems and DTMF contacts each set their own count field in GroupNumberInfo
                // and fill their own table.
                currSetInfo = WriteDTMFSystemList(currSetInfo, H1_Table["H1_DTMFSystemList"] as List<H1_DTMFSystem>);
                currSetInfo = WriteDTMFContactList(currSetInfo, H1_Table["H1_DTMFContactList"] as List<H1_DTMFContact>);
                // Scan lists get the full channel list, including the two VFO entries. Their
                // member numbers are matched against RealChNum minus one.
                currSetInfo = WriteScanList(currSetInfo, H1_Table["H1_ScanList"] as List<H1_Scan>
                    , H1_Table["H1_ChannelList"] as List<H1_Channel>);
                // The roam list is written as given; its channel numbers are not checked against
                // the channels.
                currSetInfo = WriteRoamList(currSetInfo, H1_Table["H1_RoamList"] as List<H1_Roam>);
                // Lone-worker settings are written into EmergencyInfo here, including the delay
                // and pre-alert bytes.
                currSetInfo = WriteLoneWork(currSetInfo, H1_Table["H1_SingleWorker"] as H1_SingleWorker);
                currSetInfo = WriteManDown(currSetInfo, H1_Table["H1_Invert"] as H1_Invert);
                // Quick texts are stored as fixed 128-byte records, one per list entry.
                currSetInfo = WriteQuickText(currSetInfo, H1_Table["H1_QuickTextList"] as List<H1_QuickText>);
                // Emergency systems get the full channel list so their return channel can be
                // checked. They use the same one-based rule as the scan lists.
                currSetInfo = WriteDigitalSystemList(currSetInfo, H1_Table["H1_DigitalSystemList"] as List<H1_DigitalSystem>
                    , H1_Table["H1_ChannelList"] as List<H1_Channel>);
                // DmrContact_SUM is converted to 16 bits, unlike the byte-wide counts of the other
                // sections, so favourite lists longer than 255 can still be counted.
                currSetInfo = WriteFavoritContactList(currSetInfo, H1_Table["H1_FavoriteContact"] as List<H1_DMRContact>);
                // The totals are recomputed from the section counts gathered above, so this call
                // must stay last.
                h1ConfigModel.NewToalNum(currSetInfo.GroupNumberInfo, false);
            }
            catch (Exception e)
            {
                // Only exceptions that the writers do not catch themselves land here. That
                // includes anything thrown by WriteSetRedioInfo and by NewToalNum.
                flag = false;
                LogsUtil.Error($"H1NewWriteUtil-GetAllInfo报错：{e.Message}");
            }

            // The image is returned even after a failure, holding every section written before the
            // exception. Callers have to check flag to know whether it is complete.
            return currSetInfo;
        }

        /// <summary>
        /// Frequency bands are written only up to the number of FreqRang slots, and any extra bands
        /// are ignored. Frequencies are stored ×100000, so 136.125 becomes 13612500.
        /// </summary>
        private static H1NewDataModel.NewProgramData WriteSetRedioInfo(this H1NewDataModel.NewProgramData currSetInfo, H1_RedioInfo redioInfo)
        {
            // A missing band list skips the whole section, including the OPTION and COMMENT copies
            // that would otherwise happen first.
            if (redioInfo == null || redioInfo.FreqRangList == null)
            {
                return currSetInfo;
            }

            // The six OPTION bytes are copied whole. The loop then changes only the bit of each
            // listed band in OPTION3 and OPTION4, leaving every other bit as copied.
            currSetInfo.RadioType.OPTION1 = redioInfo.Option1;
            currSetInfo.RadioType.OPTION2 = redioInfo.Option2;
            currSetInfo.RadioType.OPTION3 = redioInfo.Option3;
            currSetInfo.RadioType.OPTION4 = redioInfo.Option4;
            currSetInfo.RadioType.OPTION5 = redioInfo.Option5;
            currSetInfo.RadioType.OPTION6 = redioInfo.Option6;
            currSetInfo.RadioType.COMMENT = redioInfo.Comment;

            // Bands past the end of the list keep their previous FreqRang entries and their
            // previous OPTION3 and OPTION4 bits.
            for (int i = 0; i < redioInfo.FreqRangList.Count; i++)
            {
                if (i >= currSetInfo.FreqRang.Length)
                {
                    break;
                }

                var model = redioInfo.FreqRangList[i];
                // A new FreqRangInfo replaces the slot, so any field of the band that is not
                // assigned here goes back to its default.
                H1NewDataModel.FreqRangInfo item = new H1NewDataModel.FreqRangInfo();
                item.RX_LOFREQ = (uint)(model.RXLoFreqRangValue * 100000L);
                item.RX_HIFREQ = (uint)(model.RXHiFreqRangValue * 100000L);
                item.TX_LOFREQ = (uint)(model.TXLoFreqRangValue * 100000L);
                item.TX_HIFREQ = (uint)(model.TXHiFreqRangValue * 100000L);

                item.RX_LOFREQ = (uint)(model.RXLoFreqRangValue * 100000L);

                // This is the inverse mask of band i's bit. A set bit in OPTION3 or OPTION4 means
                // receive or transmit is disabled for that band, so enabling a band clears its
                // bit.
                byte bitSave = (byte)(H1NewDataModel.BitAry[i] ^ 0xff);

                // A null IsRX counts as not enabled, so the band's bit in OPTION3 is set. IsTX
                // follows the same rule for OPTION4 on the next line.
                currSetInfo.RadioType.OPTION3 = (byte)(model.IsRX!=null&&(bool)model.IsRX ? currSetInfo.RadioType.OPTION3 & bitSave : currSetInfo.RadioType.OPTION3 | H1NewDataModel.BitAry[i]);
                currSetInfo.RadioType.OPTION4 = (byte)(model.IsTX != null && (bool)model.IsTX ? currSetInfo.RadioType.OPTION4 & bitSave : currSetInfo.RadioType.OPTION4 | H1NewDataModel.BitAry[i]);
                currSetInfo.FreqRang[i] = item;
            }

            return currSetInfo;
        }

        /// <summary>
        /// This writes the general radio settings. Nullable inputs default to 0 unless a different
        /// default is shown. Any conversion error is logged and leaves the remaining fields
        /// unchanged.
        /// </summary>
        public static H1NewDataModel.NewProgramData WriteSetRadio(this H1NewDataModel.NewProgramData currSetInfo, H1_SetRadio setRadio)
        {
            try
            {
                if (setRadio == null)
                {
                    return currSetInfo;
                }

                // Convert.ToByte throws OverflowException for values outside 0 to 255. The catch
                // at the end then logs it, and every field after the failing line keeps its old
                // value. This holds for every Convert call in this method, so one out-of-range
                // input can leave later settings unwritten.
                currSetInfo.EmergencyInfo.PresetZone[0] = Convert.ToByte(setRadio.Region1 ?? 0);
                currSetInfo.EmergencyInfo.PresetZone[1] = Convert.ToByte(setRadio.Region2 ?? 0);
                currSetInfo.EmergencyInfo.PresetZone[2] = Convert.ToByte(setRadio.Region3 ?? 0);
                currSetInfo.EmergencyInfo.PresetZone[3] = Convert.ToByte(setRadio.Region4 ?? 0);
                // Preset channels are 16-bit values, and a missing channel becomes 0.
                currSetInfo.EmergencyInfo.PresetChannel[0] = (ushort)(setRadio.Channel1 ?? 0);
                currSetInfo.EmergencyInfo.PresetChannel[1] = (ushort)(setRadio.Channel2 ?? 0);
                currSetInfo.EmergencyInfo.PresetChannel[2] = (ushort)(setRadio.Channel3 ?? 0);
                currSetInfo.EmergencyInfo.PresetChannel[3] = (ushort)(setRadio.Channel4 ?? 0);
                currSetInfo.RadioInfo.PowerSaveDelayTime = Convert.ToByte(setRadio.DelayedStartTime);
                currSetInfo.RadioInfo.PowerSave = Convert.ToByte(setRadio.PowerSavingModel ?? 0);
                // RADIO1 collects several flags in this method: display modes in bits 1–0 and 3–2,
                // channel locks in bits 4 and 5, and power saving in bit 7. IsAGC also writes bit
                // 4 here, before the channel lock does.
                currSetInfo.RadioInfo.RADIO1 = (byte)(setRadio.IsAGC
                    ? currSetInfo.RadioInfo.RADIO1 | H1NewDataModel.BIT4
                    : currSetInfo.RadioInfo.RADIO1 & ~H1NewDataModel.BIT4);
                currSetInfo.RadioInfo.RADIO1 = (byte)(setRadio.IsPowerSaving
                    ? currSetInfo.RadioInfo.RADIO1 | H1NewDataModel.BIT7
                    : currSetInfo.RadioInfo.RADIO1 & ~H1NewDataModel.BIT7);

                // The noise threshold is parsed from text. An empty or missing value becomes "",
                // which makes Convert throw, so the rest of this method is skipped.
                currSetInfo.RadioInfo.AGC_NoiseThd = Convert.ToSByte(setRadio.AGC_Noise_HStr ?? "");
                // The default is written back into setRadio, so the caller's object no longer
                // holds null here. The squelch levels and microphone gain are written back the
                // same way.
                setRadio.AGC_ToneUP = setRadio.AGC_ToneUP ?? 0;
                // The stored gain is the UI value plus 28, and negative values are clamped to 0
                // first. For example, UI value 4 is stored as 32.
                currSetInfo.RadioInfo.AGC_Gain = Convert.ToByte((setRadio.AGC_ToneUP < 0 ? 0 : setRadio.AGC_ToneUP) + 28);

                // With no level, the stored tight squelch is 3; level 5 becomes 8.
                setRadio.Intensity_Level = setRadio.Intensity_Level ?? 0;
                // Tight squelch is stored as the UI level plus 3.
                currSetInfo.RadioInfo.SquelchTightLevel = (byte)(setRadio.Intensity_Level + 3);
                setRadio.Normal_Level = setRadio.Normal_Level ?? 0;
                currSetInfo.RadioInfo.SquelchNormalLevel = (byte)setRadio.Normal_Level;

                setRadio.NormallyOpen_Level = setRadio.NormallyOpen_Level ?? 0;
                currSetInfo.RadioInfo.SquelchOpenLevel = (byte)setRadio.NormallyOpen_Level;
                setRadio.Mic_Gain = setRadio.Mic_Gain ?? 0;
                currSetInfo.RadioInfo.MicGain = Convert.ToByte(setRadio.Mic_Gain);
                // The alias is encoded as GB2312 and passed to ConvertBytesArray without a length,
                // so its stored size is whatever that helper produces by default.
                currSetInfo.RadioInfo.RadioAlias =
                    H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(setRadio.Alias ?? ""));
                // Convert.ToUInt32 throws on a negative machine ID, and that ends this method's
                // writes at this point.
                currSetInfo.BasicDMR.RadioID = Convert.ToUInt32(setRadio.MachineID ?? 0);
                currSetInfo.BasicDMR.TxPreambleDuration = (byte)(setRadio.NumericUpDown1 ?? 0);
                currSetInfo.BasicDMR.GroupCallHangTime = (ushort)(setRadio.NumericUpDown2);
                currSetInfo.BasicDMR.PrivateCallHangTime = (ushort)(setRadio.NumericUpDown3);
                currSetInfo.BasicDMR.WakeupRetries = (byte)(setRadio.WakeUpRetrites ?? 0);
                currSetInfo.BasicDMR.WaitAckDelay = (byte)(setRadio.WaitAckDelay ?? 0);

                // DigMoniFlag layout: bits 1–0 hold the switch, bit 2 the colour code, bit 3 the
                // ID and bit 4 the slot hold.
                currSetInfo.CommSetOther.DigMoniFlag = currSetInfo.CommSetOther.DigMoniFlag.SetBits(1, 0, Convert.ToByte(setRadio.DigitalMoniSwitch ?? 0));
                currSetInfo.CommSetOther.DigMoniFlag = currSetInfo.CommSetOther.DigMoniFlag.SetBits(2, 2, Convert.ToByte(setRadio.DigitalMoniColorCode ?? 0));
                currSetInfo.CommSetOther.DigMoniFlag = currSetInfo.CommSetOther.DigMoniFlag.SetBits(3, 3, Convert.ToByte(setRadio.DigitalMoniID ?? 0));
                currSetInfo.CommSetOther.DigMoniFlag = currSetInfo.CommSetOther.DigMoniFlag.SetBits(4, 4, Convert.ToByte(setRadio.DigitalMoniSoltHold));

                // This bit is inverted: it is 1 when "all indicator lights" is off.
                currSetInfo.RadioInfo.RADIO2 = currSetInfo.RadioInfo.RADIO2.SetBits(0, 0, Convert.ToByte(setRadio.AllIndicatorLights ? 0 : 1));


                currSetInfo.RadioInfo.Backlight = Convert.ToByte(setRadio.Backlight ?? 0);

                currSetInfo.RadioInfo.BacklightDimmer = Convert.ToByte(setRadio.BacklightBrightness ?? 0);
                currSetInfo.RadioInfo.BacklightTime = Convert.ToByte(setRadio.BacklightTime);
                // Display A mode uses RADIO1 bits 1–0, and display B mode uses bits 3–2.
                currSetInfo.RadioInfo.RADIO1 = currSetInfo.RadioInfo.RADIO1.SetBits(1, 0, Convert.ToByte(setRadio.DisplayAMode ?? 0));
                currSetInfo.RadioInfo.RADIO1 = currSetInfo.RadioInfo.RADIO1.SetBits(3, 2, Convert.ToByte(setRadio.DisplayBMode ?? 0));

                // RADIO9 bit 6 is the main channel and bit 7 the inverted sub channel. Bits 0 to 3
                // come from WriteCommSetOther.
                currSetInfo.CommSetOther.RADIO9 = currSetInfo.CommSetOther.RADIO9.SetBits(6, 6, Convert.ToByte(setRadio.MainChannel ?? 0));
                // Bit 7 is stored as the inverse of SubChannel.
                currSetInfo.CommSetOther.RADIO9 = currSetInfo.CommSetOther.RADIO9.SetBits(7, 7, Convert.ToByte(!setRadio.SubChannel));

                currSetInfo.CommSetOther.SMS_Alert = Convert.ToByte(setRadio.SMSTips ?? 0);
                currSetInfo.CommSetOther.Call_Alert = Convert.ToByte(setRadio.CallPrompt ?? 0);
                currSetInfo.CommSetOther.RADIO11 = currSetInfo.CommSetOther.RADIO11.SetBits(7, 7, Convert.ToByte(setRadio.KeyPressTone));

                currSetInfo.CommSetOther.CTCSS_TailType = Convert.ToByte(setRadio.EliminationMode ?? 0);
                // RADIO8 is shared: NoSignaling uses bits 3–2, the auto relay B setting from
                // WriteCommSetOther uses bits 1–0, and the received alias mode from WriteTalkAlias
                // uses bits 5–4.
                currSetInfo.CommSetOther.RADIO8 = currSetInfo.CommSetOther.RADIO8.SetBits(3, 2, Convert.ToByte(setRadio.NoSignaling ?? 0));

                // For VOX, the mic-in flag is RADIO14 bit 0 and the enable flag is RADIO6 bit 1. A
                // missing hold time defaults to 1 instead of 0.
                currSetInfo.CommSetOther.RADIO14 = currSetInfo.CommSetOther.RADIO14.SetBits(0, 0, Convert.ToByte(setRadio.IsMicInOpenVox));
                currSetInfo.RadioInfo.IntMicVoxLevel = (byte)(setRadio.VoxLevel);
                currSetInfo.RadioInfo.VoxHoldTime = (byte)(setRadio.VoxHoldTime ?? 1);
                currSetInfo.RadioInfo.RADIO6 = currSetInfo.RadioInfo.RADIO6.SetBits(1, 1, Convert.ToByte(setRadio.IsOpenVox));

                // Both OPTION1 BIT3 and BIT2 follow IsActivate, so after this pair the two bits
                // are always equal.
                currSetInfo.RadioType.OPTION1 = (byte)(setRadio.IsActivate
                    ? currSetInfo.RadioType.OPTION1 | H1NewDataModel.BIT3
                    : currSetInfo.RadioType.OPTION1 & ~H1NewDataModel.BIT3);
                currSetInfo.RadioType.OPTION1 = (byte)(setRadio.IsActivate
                    ? currSetInfo.RadioType.OPTION1 | H1NewDataModel.BIT2
                    : currSetInfo.RadioType.OPTION1 & ~H1NewDataModel.BIT2);
                // Covert mode is RADIO2 bit 3. The step frequency and single-pulse value go into
                // CommSetOther next.
                currSetInfo.RadioInfo.RADIO2 = currSetInfo.RadioInfo.RADIO2.SetBits(3, 3, Convert.ToByte(setRadio.CovertMode));
                currSetInfo.CommSetOther.VFO_STEP = Convert.ToByte(setRadio.StepFrequency ?? 0);
                currSetInfo.CommSetOther.RADIO7 = currSetInfo.CommSetOther.RADIO7.SetBits(3, 2, Convert.ToByte(setRadio.SinglePulse ?? 0));


                // For GPS, the enable flag is RADIO10 bit 4 and the boot test is RADIO5 bit 7. The
                // mode goes into the low two bits of RADIO11, next to the day/night bit 2 and the
                // key tone bit 7.
                currSetInfo.CommSetOther.RADIO10 = currSetInfo.CommSetOther.RADIO10.SetBits(4, 4, Convert.ToByte(setRadio.IsOpen_GPS));
                currSetInfo.RadioInfo.RADIO5 = currSetInfo.RadioInfo.RADIO5.SetBits(7, 7, Convert.ToByte(setRadio.GPS_BootTest));
                currSetInfo.CommSetOther.Time_Zone = Convert.ToByte(setRadio.TimeZone ?? 0);
                // The GPS mode keeps only its low two bits. The other six bits of RADIO11 are
                // preserved.
                currSetInfo.CommSetOther.RADIO11 = (byte)((currSetInfo.CommSetOther.RADIO11 & 0xfc) | ((setRadio.GPSMode ?? 0) & 0x03));
                // The alarm value is ORed into the low nibble without clearing it first, so bits
                // that are already set stay set.
                currSetInfo.CommSetOther.RADIO13 = (byte)(currSetInfo.CommSetOther.RADIO13 | ((setRadio.OverRangeAlarm ?? 0) & 0x0f));
                // The weather channel fills the low nibble and keeps the high one, then the switch
                // sets or clears BIT4. Channel 7 with the switch on leaves the low nibble at 7
                // with BIT4 set. A channel above 15 loses its upper bits to the 0x0F mask.
                currSetInfo.CommSetOther.SelWxChannel = (byte)((currSetInfo.CommSetOther.SelWxChannel & 0xf0) | ((setRadio.WXChannel ?? 0) & 0x0f));

                currSetInfo.CommSetOther.SelWxChannel = (byte)(setRadio.WXSwitch ? (currSetInfo.CommSetOther.SelWxChannel | H1NewDataModel.BIT4) : (currSetInfo.CommSetOther.SelWxChannel & ~H1NewDataModel.BIT4));
                // Only a DayNight value of 1 sets BIT2. A value of 0 or 2, or no value, clears it.
                currSetInfo.CommSetOther.RADIO11 = (byte)((setRadio.DayNight ?? 0) == 1 ? (currSetInfo.CommSetOther.RADIO11 | H1NewDataModel.BIT2) : (currSetInfo.CommSetOther.RADIO11 & ~H1NewDataModel.BIT2));

                currSetInfo.RadioInfo.ApoTime = (byte)(setRadio.ShutDown_Auto ?? 0);
                currSetInfo.RadioInfo.MenuHoldTime = (byte)(setRadio.MenuResetTime ?? 0);
                // The date format sits in bits 5–6: the value is shifted left by 5 and masked with
                // 0x60. Format 2 gives 0x40.
                currSetInfo.CommSetOther.RADIO10 = (byte)((currSetInfo.CommSetOther.RADIO10 & 0x9f) | ((setRadio.DayFormat ?? 0) << 5 & 0x60));

                // TimeFormat 1 sets RADIO10 BIT3, and any other value clears it. The date format
                // shares this byte in bits 5–6.
                currSetInfo.CommSetOther.RADIO10 = (byte)((setRadio.TimeFormat) == 1 ? (currSetInfo.CommSetOther.RADIO10 | H1NewDataModel.BIT3) : (currSetInfo.CommSetOther.RADIO10 & ~H1NewDataModel.BIT3));
                // ChAModeLock writes RADIO1 BIT4, the same bit IsAGC set earlier in this method.
                // This later value is the one kept in the image. ChBModeLock owns BIT5.
                currSetInfo.RadioInfo.RADIO1 = (byte)(setRadio.ChAModeLock ? (currSetInfo.RadioInfo.RADIO1 | H1NewDataModel.BIT4) : (currSetInfo.RadioInfo.RADIO1 & ~H1NewDataModel.BIT4));
                currSetInfo.RadioInfo.RADIO1 = (byte)(setRadio.ChBModeLock ? (currSetInfo.RadioInfo.RADIO1 | H1NewDataModel.BIT5) : (currSetInfo.RadioInfo.RADIO1 & ~H1NewDataModel.BIT5));

                // RADIO12 here gets bit 3 for the end-of-transmit tone, bit 6 for the allowed TX
                // tone, and bit 7 for voice mode 1. Any other voice mode clears bit 7.
                currSetInfo.RadioInfo.RADIO12 = (byte)(setRadio.IsTxEndTone ? (currSetInfo.RadioInfo.RADIO12 | H1NewDataModel.BIT3) : (currSetInfo.RadioInfo.RADIO12 & ~H1NewDataModel.BIT3));
                currSetInfo.RadioInfo.RADIO12 = (byte)(setRadio.AllowTxTone ? (currSetInfo.RadioInfo.RADIO12 | H1NewDataModel.BIT6) : (currSetInfo.RadioInfo.RADIO12 & ~H1NewDataModel.BIT6));
                currSetInfo.RadioInfo.RADIO12 = (byte)(setRadio.VoiceMode == 1 ? (currSetInfo.RadioInfo.RADIO12 | H1NewDataModel.BIT7) : (currSetInfo.RadioInfo.RADIO12 & ~H1NewDataModel.BIT7));

                // In RADIO13, bit 4 is the no-call prompt, bits 5–6 the font and bit 7 the
                // inverted voice switch. Its low nibble holds the over-range alarm ORed in
                // earlier.
                currSetInfo.CommSetOther.RADIO13 = (byte)(setRadio.NoCallPrompt ? (currSetInfo.CommSetOther.RADIO13 | H1NewDataModel.BIT4) : (currSetInfo.CommSetOther.RADIO13 & ~H1NewDataModel.BIT4));
                // Font 1 gives 0x20 and font 3 gives 0x60. Larger values lose their extra bits to
                // the 0x60 mask, so font 4 gives 0.
                currSetInfo.CommSetOther.RADIO13 = (byte)((currSetInfo.CommSetOther.RADIO13 & 0x9f) | ((setRadio.Font ?? 0) << 5 & 0x60));

                // RADIO6 bit 0 is the last-call prompt; bit 1 is the VOX flag set earlier.
                currSetInfo.RadioInfo.RADIO6 = (byte)(setRadio.LastCallPrompt ? (currSetInfo.RadioInfo.RADIO6 | H1NewDataModel.BIT0) : (currSetInfo.RadioInfo.RADIO6 & ~H1NewDataModel.BIT0));
                // This bit is inverted: enabling voice clears BIT7.
                currSetInfo.CommSetOther.RADIO13 = (byte)(setRadio.VoiceSwitch ? currSetInfo.CommSetOther.RADIO13 & ~H1NewDataModel.BIT7 : currSetInfo.CommSetOther.RADIO13 | H1NewDataModel.BIT7);

                currSetInfo.CommSetOther.RADIO14 = (byte)(setRadio.IsScreenLight ? (currSetInfo.CommSetOther.RADIO14 | H1NewDataModel.BIT1) : (currSetInfo.CommSetOther.RADIO14 & ~H1NewDataModel.BIT1));
                // The SMS format goes into RADIO7 bits 4–5, so format 2 gives 0x20. Bits 2–3 hold
                // the single-pulse value and bits 0–1 the auto relay from WriteCommSetOther.
                currSetInfo.CommSetOther.RADIO7 = (byte)((currSetInfo.CommSetOther.RADIO7 & 0xcf) | ((setRadio.SMSFormat ?? 0) << 4 & 0x30));
                
            }
            catch (Exception e)
            {
                // Only the message and stack trace are logged. The image goes back with whatever
                // was set before the failing line.
                LogsUtil.Error($"H1NewWriteUtil_WriteSetRadio_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        /// <summary>
        /// The payload fields are not read. Whenever a FuncCtrl section is present, RadioKill is
        /// set to 0xFF.
        /// </summary>
        public static H1NewDataModel.NewProgramData WriteFuncCtrl(this H1NewDataModel.NewProgramData currSetInfo, H1_FuncCtrl funcCtrl)
        {
            try
            {
                if (funcCtrl == null)
                {
                    return currSetInfo;
                }

                currSetInfo.CommSetOther.RadioKill = 0xff;

            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteFuncCtrl_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteKeyOpt(this H1NewDataModel.NewProgramData currSetInfo, H1_KeyOpt keyOpt)
        {
            try
            {
                if (keyOpt == null)
                {
                    return currSetInfo;
                }

                // The three long-press times default to 5 when they are not set.
                currSetInfo.RadioInfo.LongPressTime = (byte)(keyOpt.NumericLongPressTime ?? 5);
                currSetInfo.RadioInfo.EmergencyOffLongPressTime = (byte)(keyOpt.NumericEmergencyOffLongPressTime ?? 5);
                currSetInfo.RadioInfo.OperationModeSwitchLongPressTime = (byte)(keyOpt.NumericOperationModeSwitchLongPressTime ?? 5);
                // Each key action is one byte, and missing values become 0. The SK1 and SK2 fields
                // take their values from PF1 and PF2.
                currSetInfo.RadioInfo.TOP_Short = Convert.ToByte(keyOpt.TOP_Short ?? 0);
                currSetInfo.RadioInfo.TOP_Long = Convert.ToByte(keyOpt.TOP_Long ?? 0);
                currSetInfo.RadioInfo.SK1_Short = Convert.ToByte(keyOpt.PF1_Short ?? 0);
                currSetInfo.RadioInfo.SK1_Long = Convert.ToByte(keyOpt.PF1_Long ?? 0);
                currSetInfo.RadioInfo.SK2_Short = Convert.ToByte(keyOpt.PF2_Short ?? 0);
                currSetInfo.RadioInfo.SK2_Long = Convert.ToByte(keyOpt.PF2_Long ?? 0);
                currSetInfo.RadioInfo.P1_Short = Convert.ToByte(keyOpt.P1_Short ?? 0);
                currSetInfo.RadioInfo.P1_Long = Convert.ToByte(keyOpt.P1_Long ?? 0);
                currSetInfo.RadioInfo.P2_Short = Convert.ToByte(keyOpt.P2_Short ?? 0);
                currSetInfo.RadioInfo.P2_Long = Convert.ToByte(keyOpt.P2_Long ?? 0);
                currSetInfo.RadioInfo.UP_KEY = Convert.ToByte(keyOpt.UPKey ?? 0);
                currSetInfo.RadioInfo.DOWN_KEY = Convert.ToByte(keyOpt.DownKey ?? 0);
                currSetInfo.RadioInfo.ChannelSwitchType = Convert.ToByte(keyOpt.ChannelSwitchType ?? 0);
                currSetInfo.RadioInfo.ChannelSwitchDialType = Convert.ToByte(keyOpt.ChannelSwitchDialType ?? 0);
                // The low two bits of RADIO3 are cleared before the default numeric-key selection
                // is ORed in. A value above 3 would spill into the manual-dial bits.
                currSetInfo.RadioInfo.RADIO3 = (byte)(currSetInfo.RadioInfo.RADIO3 & 0xfc);
                // The default is written back into keyOpt before it is used, so the caller's
                // object holds 0 afterwards.
                keyOpt.DefaultNumericKeySelection = keyOpt.DefaultNumericKeySelection ?? 0;
                currSetInfo.RadioInfo.RADIO3 =
                    (byte)(currSetInfo.RadioInfo.RADIO3 | (int)keyOpt.DefaultNumericKeySelection);
                
                // IsManualDial drives both BIT2 and BIT3 of RADIO3, so the two bits always match
                // after these lines.
                currSetInfo.RadioInfo.RADIO3 = keyOpt.IsManualDial ? (byte)(currSetInfo.RadioInfo.RADIO3 | H1NewDataModel.BIT2) : (byte)(currSetInfo.RadioInfo.RADIO3 & ~H1NewDataModel.BIT2);
                currSetInfo.RadioInfo.RADIO3 = keyOpt.IsManualDial ? (byte)(currSetInfo.RadioInfo.RADIO3 | H1NewDataModel.BIT3) : (byte)(currSetInfo.RadioInfo.RADIO3 & ~H1NewDataModel.BIT3);

                // OptKeyLockBit layout: bit 0 is the top key, bit 1 P1, bit 2 P2, bit 3 PF1, bit 4
                // PF2, bit 5 the dial and bit 6 PTT. Bit 7 is not touched here.
                currSetInfo.RadioInfo.OptKeyLockBit = currSetInfo.RadioInfo.OptKeyLockBit.SetBits(3, 3, Convert.ToByte(keyOpt.PF1Key));
                currSetInfo.RadioInfo.OptKeyLockBit = currSetInfo.RadioInfo.OptKeyLockBit.SetBits(4, 4, Convert.ToByte(keyOpt.PF2Key));
                currSetInfo.RadioInfo.OptKeyLockBit = currSetInfo.RadioInfo.OptKeyLockBit.SetBits(6, 6, Convert.ToByte(keyOpt.PTTKey));

                currSetInfo.RadioInfo.OptKeyLockBit = currSetInfo.RadioInfo.OptKeyLockBit.SetBits(5, 5, Convert.ToByte(keyOpt.Dial));

                currSetInfo.RadioInfo.OptKeyLockBit = currSetInfo.RadioInfo.OptKeyLockBit.SetBits(0, 0, Convert.ToByte(keyOpt.TopKey));
                currSetInfo.RadioInfo.OptKeyLockBit = currSetInfo.RadioInfo.OptKeyLockBit.SetBits(1, 1, Convert.ToByte(keyOpt.P1key));
                currSetInfo.RadioInfo.OptKeyLockBit = currSetInfo.RadioInfo.OptKeyLockBit.SetBits(2, 2, Convert.ToByte(keyOpt.P2key));


                // This bit is inverted: KeypadLock clears BIT2.
                currSetInfo.RadioInfo.RADIO2 = (byte)(keyOpt.KeypadLock
                    ? (currSetInfo.RadioInfo.RADIO2 & ~H1NewDataModel.BIT2)
                    : (currSetInfo.RadioInfo.RADIO2 | H1NewDataModel.BIT2));
                // Only KeyLockMode 1 sets RADIO2 BIT1; any other value, or no value, clears it.
                currSetInfo.RadioInfo.RADIO2 = (byte)((keyOpt.KeyLockMode ?? 0) == 1
                    ? (currSetInfo.RadioInfo.RADIO2 | H1NewDataModel.BIT1)
                    : (currSetInfo.RadioInfo.RADIO2 & ~H1NewDataModel.BIT1));



            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteKeyOpt_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteOneTouchCallList(this H1NewDataModel.NewProgramData currSetInfo, List<H1_OneTouchCall> oneTouchCallList)
        {
            try
            {
                if (oneTouchCallList == null)
                {
                    return currSetInfo;
                }

                // The count written is the full list length, even though only as many entries as
                // OneTouchCallMenu holds are filled.
                currSetInfo.GroupNumberInfo.OneTouchCall_SUM = Convert.ToByte(oneTouchCallList.Count);
                // A list with more than 255 entries makes the count conversion throw before any
                // entry is written, so every slot keeps its old content.
                for (int i = 0; i < oneTouchCallList.Count; i++)
                {
                    if (currSetInfo.OneTouchCallMenu.Length <= i)
                    {
                        break;
                    }

                    var model = oneTouchCallList[i];
                    // SystemFlag is cleared whenever a call mode is present, whatever that mode's
                    // value. Without a call mode it keeps its previous value.
                    if (model.ColumnCallMode != null)
                    {
                        currSetInfo.OneTouchCallMenu[i].SystemFlag = 0x00;
                    }

                    if (model.CallList != null)
                    {
                        // A CallList value of −1 stores 0xFFFFFF as its little-endian bytes. Any
                        // other value stores its 4-byte little-endian form.
                        if (model.CallList == -1)
                        {
                            currSetInfo.OneTouchCallMenu[i].CallList[0] = Convert.ToByte(0xff);
                            currSetInfo.OneTouchCallMenu[i].CallList[1] = Convert.ToByte(0xff);
                            currSetInfo.OneTouchCallMenu[i].CallList[2] = Convert.ToByte(0xff);
                            // BitConverter.GetBytes(int) returns four bytes, so CallList becomes a
                            // new four-byte array here and on the non −1 path, whatever length it
                            // had. On a little-endian machine, 0xFFFFFF gives FF FF FF 00.
                            currSetInfo.OneTouchCallMenu[i].CallList = BitConverter.GetBytes(0xffffff);
                        }
                    }

                    if (model.CallList != null && model.CallList != -1)
                    {
                        currSetInfo.OneTouchCallMenu[i].CallList = BitConverter.GetBytes((int)model.CallList);
                    }

                    // Each remaining field is written only when it is present. Missing ones keep
                    // the slot's earlier value.
                    if (model.ColumnCallType != null)
                    {
                        currSetInfo.OneTouchCallMenu[i].CallType = Convert.ToByte(model.ColumnCallType ?? 0);
                    }

                    if (model.ColumnQuickText != null)
                    {
                        currSetInfo.OneTouchCallMenu[i].QuickText = Convert.ToByte(model.ColumnQuickText ?? 0);
                    }

                    if (model.CallListType != null)
                    {
                        currSetInfo.OneTouchCallMenu[i].CallListType = Convert.ToByte(model.CallListType ?? 0);
                    }
                }
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteOneTouchCallList_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteMicVox(this H1NewDataModel.NewProgramData currSetInfo, H1_MicVox micVox)
        {
            try
            {
                if (micVox == null)
                {
                    return currSetInfo;
                }

                // The Bluetooth switch goes into bit 2 of RADIO10: the bit is cleared first, then
                // set from the flag.
                int bluetooth = micVox.BluetoothSwitch == true ? 1 : 0;
                currSetInfo.CommSetOther.RADIO10 = (byte)(currSetInfo.CommSetOther.RADIO10 & ~H1NewDataModel.BIT2);
                currSetInfo.CommSetOther.RADIO10 =
                    (byte)(currSetInfo.CommSetOther.RADIO10 | (bluetooth << 2));

                // RADIO12 bits 0 and 1 are the local microphone and speaker, and bit 2 is PTT
                // hold.
                currSetInfo.RadioInfo.RADIO12 =
                    currSetInfo.RadioInfo.RADIO12.SetBits(0, 0, Convert.ToByte(micVox.LocalMIC));
                currSetInfo.RadioInfo.RADIO12 =
                    currSetInfo.RadioInfo.RADIO12.SetBits(1, 1, Convert.ToByte(micVox.LocalSpk));
                // Both branches give 0 for a missing microphone gain. The Bluetooth gains and
                // timers are plain bytes, and missing ones become 0.
                currSetInfo.RadioInfo.BT_MicGain =
                    (micVox.MIC_gain == null) ? (byte)(0) : ((byte)(micVox.MIC_gain ?? 0));
                currSetInfo.RadioInfo.BT_SpkGain = (byte)(micVox.Spk_gain ?? 0);
                currSetInfo.RadioInfo.BT_HOLDTM = (byte)(micVox.LinkHoldingTime ?? 0);
                currSetInfo.RadioInfo.BT_RXDEYTM = (byte)(micVox.LinkLatencyTime ?? 0);
                currSetInfo.RadioInfo.RADIO12 =
                    currSetInfo.RadioInfo.RADIO12.SetBits(2, 2, Convert.ToByte(micVox.PTT_Hold));

            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteMicVox_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        /// <summary>
        /// 菜单参数写入
        /// </summary>
        /// <param name="currSetInfo"></param>
        /// <param name="menuData"></param>
        /// <returns></returns>
        public static H1NewDataModel.NewProgramData WriteMenuData(H1NewDataModel.NewProgramData currSetInfo
            , H1_MenuData menuData)
        {
            try
            {
                if (menuData == null)
                {
                    return currSetInfo;
                }

                //常规菜单
                if (menuData.CommonMenuData != null && menuData.CommonMenuData.Count > 0)
                {
                    // The four menu groups are applied in the order common, setting, digital,
                    // analog. Each MenuUtil.WriteMenuData result becomes the input to the next
                    // call, and a null or empty group is skipped.
                    currSetInfo.MenuCovert = MenuUtil.WriteMenuData(currSetInfo.MenuCovert, menuData.CommonMenuData);
                }

                //设置菜单
                if (menuData.SettingMenuData != null && menuData.SettingMenuData.Count > 0)
                {
                    currSetInfo.MenuCovert = MenuUtil.WriteMenuData(currSetInfo.MenuCovert, menuData.SettingMenuData);
                }

                //数字菜单
                if (menuData.DigitalMenuData != null && menuData.DigitalMenuData.Count > 0)
                {
                    currSetInfo.MenuCovert = MenuUtil.WriteMenuData(currSetInfo.MenuCovert, menuData.DigitalMenuData);
                }

                //模拟菜单
                if (menuData.AnalogMenuData != null && menuData.AnalogMenuData.Count > 0)
                {
                    currSetInfo.MenuCovert = MenuUtil.WriteMenuData(currSetInfo.MenuCovert, menuData.AnalogMenuData);
                }
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteMenuData_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteSetUI(this H1NewDataModel.NewProgramData currSetInfo, H1_SetUI model)
        {
            try
            {
                if (model == null)
                {
                    return currSetInfo;
                }

                // Only the keypad auto-lock delay is taken from H1_SetUI.
                currSetInfo.RadioInfo.KeypadAutoLockDelayTime =
                    Convert.ToByte(model.KeypadAutoLock_DelayedStartTime);


            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteSetUI_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteIndicateUI(this H1NewDataModel.NewProgramData currSetInfo, H1_IndicateUI model)
        {
            try
            {
                if (model == null)
                {
                    return currSetInfo;
                }

                // The stored maximum volume is the UI value plus 5.
                currSetInfo.RadioInfo.MaxVolume = Convert.ToByte((model.MaxVolume ?? 0) + 5);
                // The minimum volume, beep volume, backlight delays and call-sign colour are
                // stored without an offset, unlike the maximum volume.
                currSetInfo.RadioInfo.MinVolume = Convert.ToByte(model.MinVolume);
                currSetInfo.RadioInfo.BeepVolume =
                    Convert.ToByte(model.TipVolume);
                currSetInfo.RadioInfo.TxBacklightTime = Convert.ToByte(model.Transmit_BacklightDelay);
                currSetInfo.RadioInfo.RxBacklightTime = Convert.ToByte(model.Receive_BacklightDelay);
                currSetInfo.RadioInfo.CallSignColor = Convert.ToByte(model.DisplayColor);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteIndicateUI_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteAprsParam(this H1NewDataModel.NewProgramData currSetInfo, H1_AprsParams model)
        {
            // The null check sits outside the try, but the effect is the same as in the other
            // writers: a null model changes nothing.
            if (model == null)
            {
                return currSetInfo;
            }

            try
            {
                // SysFlag_1 bits 1–0 take the APRS mode.
                currSetInfo.AprsInfo.SysFlag_1 =
                    currSetInfo.AprsInfo.SysFlag_1.SetBits(1, 0, Convert.ToByte(model.AprsMode ?? 0));
                // The APRS power is placed in bits 6–7 by an OR without clearing, so bits that are
                // already set stay set.
                currSetInfo.AprsInfo.SysFlag_1 = (byte)((currSetInfo.AprsInfo.SysFlag_1) |
                                                        ((model.AprsPower ?? 0) << 6 & 0xc0));
                // SysFlag_2 layout in this method: bit 0 is the inverted ringer, bit 1 the GPS
                // position flag, bits 3–2 the beacon TX mode, and bits 7–6 the smart beaconing
                // selection.
                currSetInfo.AprsInfo.SysFlag_2 =
                    currSetInfo.AprsInfo.SysFlag_2.SetBits(3, 2, Convert.ToByte(model.BeaconTxMode ?? 0));
                currSetInfo.AprsInfo.TX_DELAY = Convert.ToByte(model.TxDelay ?? 0);
                currSetInfo.AprsInfo.ManualInterval = Convert.ToByte(model.ManualInterval ?? 0);
                currSetInfo.AprsInfo.AutoInterval = Convert.ToByte(model.AutoInterval ?? 0);
                // This bit is inverted: it is 1 when the ringer is off.
                currSetInfo.AprsInfo.SysFlag_2 =
                    currSetInfo.AprsInfo.SysFlag_2.SetBits(0, 0, Convert.ToByte(model.Ringer ? 0 : 1));
                currSetInfo.AprsInfo.ScreenHold = Convert.ToByte(model.AprsScreenHold ?? 0);
                currSetInfo.AprsInfo.SysFlag_2 =
                    currSetInfo.AprsInfo.SysFlag_2.SetBits(1, 1, Convert.ToByte(model.MyPosition_Gps));
                // The latitude and longitude parts are ASCII-encoded. Each array is replaced by
                // one exactly as long as the text, so an empty value gives an empty array.
                // Non-ASCII characters become '?'.
                currSetInfo.AprsInfo.Latitude.N_S = Convert.ToByte(model.MyPosition_FixedLat ?? 0);
                currSetInfo.AprsInfo.Latitude.Degree = System.Text.Encoding.ASCII.GetBytes(model.MyPosition_FixedLatDD ?? "");
                currSetInfo.AprsInfo.Latitude.Minute = System.Text.Encoding.ASCII.GetBytes(model.MyPosition_FixedLatMM1 ?? "");
                currSetInfo.AprsInfo.Latitude.Second = System.Text.Encoding.ASCII.GetBytes(model.MyPosition_FixedLatMM2 ?? "");
                currSetInfo.AprsInfo.Longitude.E_W = Convert.ToByte(model.MyPosition_FixedLon ?? 0);
                currSetInfo.AprsInfo.Longitude.Degree = System.Text.Encoding.ASCII.GetBytes(model.MyPosition_FixedLonDD ?? "");
                currSetInfo.AprsInfo.Longitude.Minute = System.Text.Encoding.ASCII.GetBytes(model.MyPosition_FixedLonMM1 ?? "");
                currSetInfo.AprsInfo.Longitude.Second = System.Text.Encoding.ASCII.GetBytes(model.MyPosition_FixedLonMM2 ?? "");
                // SysFlag_3 layout: bit 0 is position, bit 1 distance, bits 3–2 speed, bit 4
                // altitude, bit 5 temperature and bit 6 rain.
                currSetInfo.AprsInfo.SysFlag_3 =
                    currSetInfo.AprsInfo.SysFlag_3.SetBits(0, 0, Convert.ToByte(model.AprsUnit_Position ?? 0));
                currSetInfo.AprsInfo.SysFlag_3 =
                    currSetInfo.AprsInfo.SysFlag_3.SetBits(1, 1, Convert.ToByte(model.AprsUnit_Distance ?? 0));
                currSetInfo.AprsInfo.SysFlag_3 =
                    currSetInfo.AprsInfo.SysFlag_3.SetBits(3, 2, Convert.ToByte(model.AprsUnit_Speed ?? 0));
                currSetInfo.AprsInfo.SysFlag_3 =
                    currSetInfo.AprsInfo.SysFlag_3.SetBits(4, 4, Convert.ToByte(model.AprsUnit_Altitude ?? 0));
                // The barometer and wind units go into SysFlag_4 bits 5–4 and 7–6.
                currSetInfo.AprsInfo.SysFlag_4 =
                    currSetInfo.AprsInfo.SysFlag_4.SetBits(5, 4, Convert.ToByte(model.AprsUnit_Baro ?? 0));
                currSetInfo.AprsInfo.SysFlag_3 =
                    currSetInfo.AprsInfo.SysFlag_3.SetBits(5, 5, Convert.ToByte(model.AprsUnit_Temp ?? 0));
                currSetInfo.AprsInfo.SysFlag_3 =
                    currSetInfo.AprsInfo.SysFlag_3.SetBits(6, 6, Convert.ToByte(model.AprsUnit_Rain ?? 0));
                currSetInfo.AprsInfo.SysFlag_4 =
                    currSetInfo.AprsInfo.SysFlag_4.SetBits(7, 6, Convert.ToByte(model.AprsUnit_Wind ?? 0));
                currSetInfo.AprsInfo.SysFlag_2 =
                    currSetInfo.AprsInfo.SysFlag_2.SetBits(7, 6, Convert.ToByte(model.SmartBeaconing_Select ?? 0));

                // Three smart beaconing profiles fill slots 0 to 2, each with seven byte fields. A
                // conversion failure in any profile stops the rest of this method.
                currSetInfo.AprsInfo.SmartBeaconing[0].LowSpeed = Convert.ToByte(model.SmartBeaconing1_LowSpeed);
                currSetInfo.AprsInfo.SmartBeaconing[0].HighSpeed = Convert.ToByte(model.SmartBeaconing1_HighSpeed);
                currSetInfo.AprsInfo.SmartBeaconing[0].SlowRate = Convert.ToByte(model.SmartBeaconing1_SlowRate);
                currSetInfo.AprsInfo.SmartBeaconing[0].FastRate = Convert.ToByte(model.SmartBeaconing1_FastRate);
                currSetInfo.AprsInfo.SmartBeaconing[0].TurnAngle = Convert.ToByte(model.SmartBeaconing1_TurnAngle);
                currSetInfo.AprsInfo.SmartBeaconing[0].TurnSlope = Convert.ToByte(model.SmartBeaconing1_TurnSlope);
                currSetInfo.AprsInfo.SmartBeaconing[0].TurnTime = Convert.ToByte(model.SmartBeaconing1_TurnTime);

                currSetInfo.AprsInfo.SmartBeaconing[1].LowSpeed = Convert.ToByte(model.SmartBeaconing2_LowSpeed);
                currSetInfo.AprsInfo.SmartBeaconing[1].HighSpeed = Convert.ToByte(model.SmartBeaconing2_HighSpeed);
                currSetInfo.AprsInfo.SmartBeaconing[1].SlowRate = Convert.ToByte(model.SmartBeaconing2_SlowRate);
                currSetInfo.AprsInfo.SmartBeaconing[1].FastRate = Convert.ToByte(model.SmartBeaconing2_FastRate);
                currSetInfo.AprsInfo.SmartBeaconing[1].TurnAngle = Convert.ToByte(model.SmartBeaconing2_TurnAngle);
                currSetInfo.AprsInfo.SmartBeaconing[1].TurnSlope = Convert.ToByte(model.SmartBeaconing2_TurnSlope);
                currSetInfo.AprsInfo.SmartBeaconing[1].TurnTime = Convert.ToByte(model.SmartBeaconing2_TurnTime);


                currSetInfo.AprsInfo.SmartBeaconing[2].LowSpeed = Convert.ToByte(model.SmartBeaconing3_LowSpeed);
                currSetInfo.AprsInfo.SmartBeaconing[2].HighSpeed = Convert.ToByte(model.SmartBeaconing3_HighSpeed);
                currSetInfo.AprsInfo.SmartBeaconing[2].SlowRate = Convert.ToByte(model.SmartBeaconing3_SlowRate);
                currSetInfo.AprsInfo.SmartBeaconing[2].FastRate = Convert.ToByte(model.SmartBeaconing3_FastRate);
                currSetInfo.AprsInfo.SmartBeaconing[2].TurnAngle = Convert.ToByte(model.SmartBeaconing3_TurnAngle);
                currSetInfo.AprsInfo.SmartBeaconing[2].TurnSlope = Convert.ToByte(model.SmartBeaconing3_TurnSlope);
                currSetInfo.AprsInfo.SmartBeaconing[2].TurnTime = Convert.ToByte(model.SmartBeaconing3_TurnTime);




            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteAprsParam_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteAprsDigit(this H1NewDataModel.NewProgramData currSetInfo, H1_AprsDigit model, List<H1_Channel> channelList)
        {
            if (model == null)
            {
                return currSetInfo;
            }
            try
            {
                // This is inverted: a true DigPttReportType stores 0 in SysFlag_1 bits 5–4, and
                // false stores 1.
                currSetInfo.AprsInfo.SysFlag_1 =
                    currSetInfo.AprsInfo.SysFlag_1.SetBits(5, 4, Convert.ToByte(model.DigPttReportType ? 0 : 1));
                currSetInfo.AprsInfo.DigRptDelay = Convert.ToByte(model.DigRptDelay ?? 0);
              
                // The digital APRS table is rebuilt from scratch. Slots with no entry in the list
                // are copied in as default structs, so old entries are cleared.
                H1NewDataModel.DIG_APRS_t[] digAprsCh = new H1NewDataModel.DIG_APRS_t[currSetInfo.AprsInfo.DIG_APRS_CH.Length];
                // Entries past the table length are dropped. A null or empty list leaves every
                // slot at its default, which the copy then writes over the old table.
                if (model.AprsDigitObjList != null && model.AprsDigitObjList.Count > 0)
                {
                    for (int i = 0; i < model.AprsDigitObjList.Count; i++)
                    {
                        if (i >= digAprsCh.Length)
                        {
                            break;
                        }

                        AprsDigitObj itemModel = model.AprsDigitObjList[i];
                        H1NewDataModel.DIG_APRS_t tempItem = new H1NewDataModel.DIG_APRS_t(1);

                        // A report channel is kept when it is 0 or when it matches an existing
                        // channel. The stored value is 1-based, so channel 5 matches RealChNum 4.
                        // Any other value becomes 0.
                        if (itemModel.ReportChannel != null && (itemModel.ReportChannel == 0 
                            || channelList != null && channelList.Any(l => l.RealChNum.Equals((itemModel.ReportChannel - 1))))
                            )
                        {
                            tempItem.Channel = Convert.ToUInt16(itemModel.ReportChannel);
                        }
                        else
                        {
                            tempItem.Channel = 0;
                        }

                        // The slot and the call type default to 0 when missing.
                        tempItem.Slot = Convert.ToByte(itemModel.ReportSlot??0);

                        // A negative contact ID is replaced by 1.
                        tempItem.ID_Code = Convert.ToUInt32(itemModel.APRSContactID < 0 ? 1 : itemModel.APRSContactID);

                        tempItem.Id_Type = Convert.ToByte(itemModel.CallType ?? 0);
                        digAprsCh[i] = tempItem;
                    }
                }

                // digAprsCh has the same length as DIG_APRS_CH, so every slot is overwritten,
                // including slots with no list entry.
                Array.Copy(digAprsCh, currSetInfo.AprsInfo.DIG_APRS_CH, digAprsCh.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteAprsDigit_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }
            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteAprsSimulat(this H1NewDataModel.NewProgramData currSetInfo, H1_AprsSimulate model)
        {
            if (model == null)
            {
                return currSetInfo;
            }
            try
            {
                // This is inverted like the digital report type: true stores 0 in SysFlag_1 bits
                // 3–2.
                currSetInfo.AprsInfo.SysFlag_1 =
                    currSetInfo.AprsInfo.SysFlag_1.SetBits(3, 2, Convert.ToByte(model.AnaPttReportType ? 0 : 1));
                // The call sign, like every path entry, is converted by
                // AprsUtil.CallSignStrToData, and its SSID is a separate byte.
                currSetInfo.AprsInfo.CallSign.Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.AprsCommon_CallsignCode);
                currSetInfo.AprsInfo.CallSign.Ssid = Convert.ToByte(model.AprsCommon_CallsignSsId ?? 0);
                currSetInfo.AprsInfo.FixSymbol = (ushort)(model.MySymbol ?? 0);
                currSetInfo.AprsInfo.PosCommentType = Convert.ToByte(model.AprsCommon_PositionComment ?? 0);
                // The status and comment texts are converted by AprsUtil.StringToData with a size
                // argument of 64.
                currSetInfo.AprsInfo.BeaconStatusText = ZentaRo.Utils.AprsUtil.StringToData(model.BeaconStatusText, 64);
                currSetInfo.AprsInfo.BeaconCommentText = ZentaRo.Utils.AprsUtil.StringToData(model.CommentText, 64);
                // SysFlag_5 bits 0 to 7 are the MicE, position, weather, object, item, status,
                // NMEA and message filters. The ninth filter, other, goes into SysFlag_6 bit 0.
                currSetInfo.AprsInfo.SysFlag_5 = currSetInfo.AprsInfo.SysFlag_5.SetBits(0, 0, Convert.ToByte(model.AprsFilter_MicE ));
                currSetInfo.AprsInfo.SysFlag_5 = currSetInfo.AprsInfo.SysFlag_5.SetBits(1, 1, Convert.ToByte(model.AprsFilter_Position ));
                currSetInfo.AprsInfo.SysFlag_5 = currSetInfo.AprsInfo.SysFlag_5.SetBits(2, 2, Convert.ToByte(model.AprsFilter_Weather ));
                currSetInfo.AprsInfo.SysFlag_5 = currSetInfo.AprsInfo.SysFlag_5.SetBits(3, 3, Convert.ToByte(model.AprsFilter_Object ));
                currSetInfo.AprsInfo.SysFlag_5 = currSetInfo.AprsInfo.SysFlag_5.SetBits(4, 4, Convert.ToByte(model.AprsFilter_Item ));
                currSetInfo.AprsInfo.SysFlag_5 = currSetInfo.AprsInfo.SysFlag_5.SetBits(5, 5, Convert.ToByte(model.AprsFilter_Status ));
                currSetInfo.AprsInfo.SysFlag_5 = currSetInfo.AprsInfo.SysFlag_5.SetBits(6, 6, Convert.ToByte(model.AprsFilter_NMEA ));
                currSetInfo.AprsInfo.SysFlag_5 = currSetInfo.AprsInfo.SysFlag_5.SetBits(7, 7, Convert.ToByte(model.AprsFilter_Message ));
                currSetInfo.AprsInfo.SysFlag_6 = currSetInfo.AprsInfo.SysFlag_6.SetBits(0, 0, Convert.ToByte(model.AprsFilter_Other ));
                // The digipeater path choice goes into SysFlag_6 bits 7–4.
                currSetInfo.AprsInfo.SysFlag_6 = currSetInfo.AprsInfo.SysFlag_6.SetBits(7, 4, Convert.ToByte(model.DigitalPath));
                // Path call signs: P1 to P4 have two entries each, and F1 and F2 have eight each,
                // 24 in all. The SSID lines use the same layout.
                currSetInfo.AprsInfo.DIGI_PATH_P1[0].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_P1_1);
                currSetInfo.AprsInfo.DIGI_PATH_P1[1].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_P1_2);
                currSetInfo.AprsInfo.DIGI_PATH_P2[0].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_P2_1);
                currSetInfo.AprsInfo.DIGI_PATH_P2[1].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_P2_2);
                currSetInfo.AprsInfo.DIGI_PATH_P3[0].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_P3_1);
                currSetInfo.AprsInfo.DIGI_PATH_P3[1].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_P3_2);
                currSetInfo.AprsInfo.DIGI_PATH_P4[0].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_P4_1);
                currSetInfo.AprsInfo.DIGI_PATH_P4[1].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_P4_2);
                currSetInfo.AprsInfo.DIGI_PATH_F1[0].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_1);
                currSetInfo.AprsInfo.DIGI_PATH_F1[1].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_2);
                currSetInfo.AprsInfo.DIGI_PATH_F1[2].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_3);
                currSetInfo.AprsInfo.DIGI_PATH_F1[3].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_4);
                currSetInfo.AprsInfo.DIGI_PATH_F1[4].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_5);
                currSetInfo.AprsInfo.DIGI_PATH_F1[5].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_6);
                currSetInfo.AprsInfo.DIGI_PATH_F1[6].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_7);
                currSetInfo.AprsInfo.DIGI_PATH_F1[7].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F1_8);
                currSetInfo.AprsInfo.DIGI_PATH_F2[0].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_1);
                currSetInfo.AprsInfo.DIGI_PATH_F2[1].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_2);
                currSetInfo.AprsInfo.DIGI_PATH_F2[2].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_3);
                currSetInfo.AprsInfo.DIGI_PATH_F2[3].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_4);
                currSetInfo.AprsInfo.DIGI_PATH_F2[4].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_5);
                currSetInfo.AprsInfo.DIGI_PATH_F2[5].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_6);
                currSetInfo.AprsInfo.DIGI_PATH_F2[6].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_7);
                currSetInfo.AprsInfo.DIGI_PATH_F2[7].Sign = ZentaRo.Utils.AprsUtil.CallSignStrToData(model.DigitalPathCode_F2_8);
                currSetInfo.AprsInfo.DIGI_PATH_P1[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P1_1 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_P1[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P1_2 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_P2[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P2_1 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_P2[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P2_2 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_P3[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P3_1 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_P3[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P3_2 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_P4[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P4_1 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_P4[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P4_2 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F1[0].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_1 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F1[1].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_2 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F1[2].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_3 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F1[3].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_4 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F1[4].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_5 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F1[5].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_6 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F1[6].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_7 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F1[7].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_8 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F2[0].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_1 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F2[1].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_2 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F2[2].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_3 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F2[3].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_4 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F2[4].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_5 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F2[5].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_6 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F2[6].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_7 ?? 0);
                currSetInfo.AprsInfo.DIGI_PATH_F2[7].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_8 ?? 0);

                // Items are written by index with no upper cap. A list longer than DIG_APRS_Fre
                // throws IndexOutOfRangeException, which the catch logs after the earlier items
                // are stored.
                if (model.AnaChannelList != null)
                {
                    for (int i = 0; i < model.AnaChannelList.Count; i++)
                    {
                        AnaChannelItem itemModel = model.AnaChannelList[i];
                        if (itemModel.ChannelFreq != null)
                        {
                            // The frequency is multiplied by 100000 as a decimal, cut to an int,
                            // and stored as four bytes, so 144.39 becomes 14439000. A null
                            // frequency leaves the previous bytes.
                            currSetInfo.AprsInfo.DIG_APRS_Fre[i].ChannelFre =
                                BitConverter.GetBytes((int)((decimal)itemModel.ChannelFreq * 100000));
                        }

                        // The band is written even when the frequency is missing.
                        currSetInfo.AprsInfo.DIG_APRS_Fre[i].Band = Convert.ToByte(itemModel.Band);
                    }
                }
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteAprsSimulat_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }
            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteCommSetOther(this H1NewDataModel.NewProgramData currSetInfo, H1_CommSetOther model)
        {
            if (model == null)
            {
                return currSetInfo;
            }

            try
            {
                // Raw RADIO bytes are copied wholesale first. Every SetBits call after this,
                // including those in later writers, modifies these copied values.
                currSetInfo.RadioInfo.RADIO1 = model.Radio1;
                currSetInfo.RadioInfo.RADIO2 = model.Radio2;
                currSetInfo.RadioInfo.RADIO3 = model.Radio3;
                currSetInfo.RadioInfo.RADIO4 = model.Radio4;
                currSetInfo.RadioInfo.RADIO5 = model.Radio5;
                currSetInfo.RadioInfo.RADIO6 = model.Radio6;
                currSetInfo.RadioInfo.RADIO12 = model.Radio12;


                // RADIO1 to RADIO6 and RADIO12 live in RadioInfo, while RADIO7 to RADIO11, RADIO13
                // and RADIO14 live in CommSetOther.
                currSetInfo.CommSetOther.RADIO7 = model.Radio7;
                currSetInfo.CommSetOther.RADIO8 = model.Radio8;
                currSetInfo.CommSetOther.RADIO9 = model.Radio9;
                currSetInfo.CommSetOther.RADIO10 = model.Radio10;
                currSetInfo.CommSetOther.RADIO11 = model.Radio11;
                currSetInfo.CommSetOther.RADIO13 = model.Radio13;
                currSetInfo.CommSetOther.RADIO14 = model.Radio14;


                // The auto relay settings for A and B go into bits 1–0 of RADIO7 and RADIO8.
                currSetInfo.CommSetOther.RADIO7 = currSetInfo.CommSetOther.RADIO7.SetBits(1, 0, Convert.ToByte(model.AutoRelay_A ?? 0));
                currSetInfo.CommSetOther.RADIO8 = currSetInfo.CommSetOther.RADIO8.SetBits(1, 0, Convert.ToByte(model.AutoRelay_B ?? 0));
                currSetInfo.CommSetOther.AutoRptUHF = Convert.ToByte(model.AutoRelay_UHF ?? 0);
                currSetInfo.CommSetOther.AutoRptVHF = Convert.ToByte(model.AutoRelay_VHF ?? 0);

                // Timed relay detection is RADIO7 bit 6.
                currSetInfo.CommSetOther.RADIO7 = currSetInfo.CommSetOther.RADIO7.SetBits(6, 6, Convert.ToByte(model.TimedRelayDetection ? 1 : 0));
                currSetInfo.CommSetOther.RptCheck_Interval = Convert.ToByte(model.DetectionTime ?? 0);
                currSetInfo.CommSetOther.RptCheck_Reconnections = Convert.ToByte(model.RelayReconnectionTimes ?? 0);

                // RADIO9 here gets bits 1–0 for the out-of-range tone, bit 2 for auto roaming and
                // bit 3 for the start condition. Bits 6 and 7 come from WriteSetRadio.
                currSetInfo.CommSetOther.RADIO9 = currSetInfo.CommSetOther.RADIO9.SetBits(1, 0, Convert.ToByte(model.RelayOutRangeTone ?? 0));
                currSetInfo.CommSetOther.RptOutOfRang_Reminder = Convert.ToByte(model.HeavyEdgeCount ?? 0);
                currSetInfo.CommSetOther.RADIO9 = currSetInfo.CommSetOther.RADIO9.SetBits(2, 2, Convert.ToByte(model.AutoRoaming));
                currSetInfo.CommSetOther.RADIO9 = currSetInfo.CommSetOther.RADIO9.SetBits(3, 3, Convert.ToByte(model.StartConditions ?? 0));
                currSetInfo.CommSetOther.AutoRoaming_Interval = Convert.ToByte(model.RoamingTiming ?? 0);
                currSetInfo.CommSetOther.RoamingEffectWaitTime = Convert.ToByte(model.EffectiveWaitTime ?? 0);
                currSetInfo.CommSetOther.Roaming_ZoneList = Convert.ToByte(model.RoamingArea ?? 0);

                // Frequency limits are stored ×100000 as uint. For example, 400.0 becomes
                // 40000000.
                currSetInfo.CommSetOther.RptVHF_MinFrequency = (uint)((model.MinVal_VHF) * 100000);
                currSetInfo.CommSetOther.RptVHF_MaxFrequency = (uint)((model.MaxVal_VHF) * 100000);
                currSetInfo.CommSetOther.RptUHF_MinFrequency = (uint)((model.MinVal_UHF) * 100000);
                currSetInfo.CommSetOther.RptUHF_MaxFrequency = (uint)((model.MaxVal_UHF) * 100000);

                // The scanning mode is RADIO10 bits 1–0. The rest of RADIO10 is filled later by
                // WriteSetRadio and WriteMicVox.
                currSetInfo.CommSetOther.RADIO10 = currSetInfo.CommSetOther.RADIO10.SetBits(1, 0, Convert.ToByte(model.ScanningMode ?? 0));
                // The scan band limits use the same ×100000 scaling as the relay limits.
                currSetInfo.CommSetOther.ScanVHF_MinFrequency = (uint)((model.S_Frequency_VHF) * 100000);
                currSetInfo.CommSetOther.ScanVHF_MaxFrequency = (uint)((model.E_Frequency_VHF) * 100000);
                currSetInfo.CommSetOther.ScanUHF_MinFrequency = (uint)((model.S_Frequency_UHF) * 100000);
                currSetInfo.CommSetOther.ScanUHF_MaxFrequency = (uint)((model.E_Frequency_UHF) * 100000);
                currSetInfo.CommSetOther.ScanFreqBandA_Begin = (uint)((model.ScanFreqBandA_Begin) * 100000);
                currSetInfo.CommSetOther.ScanFreqBandA_End = (uint)((model.ScanFreqBandA_End) * 100000);
                currSetInfo.CommSetOther.ScanFreqBandB_Begin = (uint)((model.ScanFreqBandB_Begin) * 100000);
                currSetInfo.CommSetOther.ScanFreqBandB_End = (uint)((model.ScanFreqBandB_End) * 100000);
                currSetInfo.CommSetOther.Call_Tone = Convert.ToByte(model.CallRromptTone ?? 0);
                currSetInfo.CommSetOther.AnalogCallHoldTime = Convert.ToByte(model.HoldingTime ?? 0);
                currSetInfo.CommSetOther.Priority_ZoneA = Convert.ToByte(model.PriorityArea_A ?? 0);
                currSetInfo.CommSetOther.Priority_ZoneB = Convert.ToByte(model.PriorityArea_B ?? 0);
                currSetInfo.CommSetOther.MuteTiming = Convert.ToByte(model.TimedSilence ?? 0);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteCommSetOther_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WritePowerOption(this H1NewDataModel.NewProgramData currSetInfo, H1_PowerOption powerOption
            ,List<H1_Zone> zoneList)
        {
            if (powerOption == null)
            {
                return currSetInfo;
            }
            try
            {
                // This sets the boot interface, boot texts and passwords, power-on zones and
                // display colours. The read and write passwords are padded or cut to 8 bytes.
                currSetInfo.RadioInfo.RADIO4 =
                    currSetInfo.RadioInfo.RADIO4.SetBits(1, 0, Convert.ToByte(powerOption.BootInterface ?? 0));
                // Empty boot texts are skipped, so the earlier bytes stay. The boot password
                // follows the same rule.
                if (!string.IsNullOrEmpty(powerOption.BootCharacter))
                {
                    currSetInfo.CommSetOther.PowerOnDispChar1 =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.BootCharacter));
                }

                if (!string.IsNullOrEmpty(powerOption.BootCharacter2))
                {
                    currSetInfo.CommSetOther.PowerOnDispChar2 =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.BootCharacter2));
                }

                // RADIO4 layout in this method: bits 1–0 are the boot interface, BIT2 the boot
                // password flag, and BIT3 the inverted boot channel flag. Bits 6–4 are the
                // background image and bit 7 the time display.
                currSetInfo.RadioInfo.RADIO4 = H1CpsUtil.GetDataFromCheckboxWithByte(powerOption.IsUseBootPwd,
                    currSetInfo.RadioInfo.RADIO4, H1NewDataModel.BIT2, 0);
                if (!string.IsNullOrEmpty(powerOption.BootPwd))
                {
                    currSetInfo.CommSetOther.PowerOnPassWord =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.BootPwd), 8);
                }

                // The read and write protection flags are OPTION2 BIT5 and BIT6. Unlike the boot
                // password, both of these passwords are always written, even when empty.
                currSetInfo.RadioType.OPTION2 = H1CpsUtil.GetDataFromCheckboxWithByte(powerOption.F_Reading,
                    currSetInfo.RadioType.OPTION2, H1NewDataModel.BIT5, 0);
                currSetInfo.CommSetOther.WritePassWord =
                    H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.F_Writing_Pwd ?? ""), 8);
                currSetInfo.RadioType.OPTION2 = H1CpsUtil.GetDataFromCheckboxWithByte(powerOption.F_Writing,
                    currSetInfo.RadioType.OPTION2, H1NewDataModel.BIT6, 0);
                currSetInfo.CommSetOther.ReadPassWord =
                    H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(powerOption.F_Reading_Pwd ?? ""), 8);

                // This bit is inverted: choosing the default boot channel clears BIT3.
                currSetInfo.RadioInfo.RADIO4 = powerOption.DefaultBootChannel
                    ? (byte)(currSetInfo.RadioInfo.RADIO4 & ~H1NewDataModel.BIT3)
                    : (byte)(currSetInfo.RadioInfo.RADIO4 | H1NewDataModel.BIT3);

                // A boot zone index is kept only when it lies inside the zone list. Otherwise zone
                // 0 is used.
                if (zoneList != null && powerOption.BootArea_A < zoneList.Count)
                {
                    currSetInfo.CommSetOther.MemorZoneA_NUM = Convert.ToByte(powerOption.BootArea_A ?? 0);
                }
                else
                {
                    // This branch is also taken when BootArea_A is null, because a lifted
                    // comparison with null is false, or when there is no zone list. The B index
                    // follows the same rule.
                    currSetInfo.CommSetOther.MemorZoneA_NUM = 0;
                }
                if (zoneList != null && powerOption.BootArea_B < zoneList.Count)
                {
                    currSetInfo.CommSetOther.MemorZoneB_NUM = Convert.ToByte(powerOption.BootArea_B ?? 0);
                }
                else
                {
                    currSetInfo.CommSetOther.MemorZoneB_NUM = 0;
                }

                // RADIO12 bit 5 is intercom silence. The standby text colour and the name colours
                // are plain bytes.
                currSetInfo.RadioInfo.RADIO12 = currSetInfo.RadioInfo.RADIO12.SetBits(5, 5, Convert.ToByte(powerOption.IntercomSilent ?? 0));
                currSetInfo.RadioInfo.StandbyCharColor = Convert.ToByte(powerOption.StandbyTextColor ?? 0);

                currSetInfo.RadioInfo.RADIO4 =
                    currSetInfo.RadioInfo.RADIO4.SetBits(6, 4, Convert.ToByte(powerOption.StandbyBgImg ?? 0));
                currSetInfo.RadioInfo.ChanelANameColor = Convert.ToByte(powerOption.ChannelNameColor_A ?? 0);
                currSetInfo.RadioInfo.ZoneANameColor = Convert.ToByte(powerOption.AreaNameColor_A ?? 0);
                currSetInfo.RadioInfo.ChanelBNameColor = Convert.ToByte(powerOption.ChannelNameColor_B ?? 0);
                currSetInfo.RadioInfo.ZoneBNameColor = Convert.ToByte(powerOption.AreaNameColor_B ?? 0);

                currSetInfo.RadioInfo.RADIO4 = Convert.ToByte(currSetInfo.RadioInfo.RADIO4.SetBits(7, 7,
                    Convert.ToByte(powerOption.TimeDisplay)));

                currSetInfo.CommSetOther.Language = Convert.ToByte(powerOption.Language ?? 0);

                // The battery display goes into bits 4–5 of RADIO2, and the other bits are kept.
                currSetInfo.RadioInfo.RADIO2 = (byte)((currSetInfo.RadioInfo.RADIO2 & 0xcf) | ((powerOption.BatteryDisplay ?? 0) << 4 & 0x30));

            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WritePowerOption_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteZoneList(this H1NewDataModel.NewProgramData currSetInfo, List<H1_Zone> zoneList
            , List<H1_Channel> channelList)
        {
            try
            {
                if (zoneList == null)
                {
                    return currSetInfo;
                }

                // The first two channels are the VFO A and VFO B entries, so zones only refer to
                // channels from index 2 onward.
                List<H1_Channel> channelData = channelList != null && channelList.Count > 2
                    ? channelList.Skip(2).ToList()
                    : new List<H1_Channel>();
                // More than 255 zones make this conversion throw before any zone is built.
                currSetInfo.GroupNumberInfo.Zone_SUM = Convert.ToByte(zoneList.Count);
                // The temporary array is as long as the list, so the final copy needs Zone to hold
                // at least that many slots.
                H1NewDataModel.StZone[] tempDatas = new H1NewDataModel.StZone[zoneList.Count];
                for (int i = 0; i < zoneList.Count; i++)
                {
                    H1NewDataModel.StZone model = new H1NewDataModel.StZone(1);
                    H1_Zone zoneModel = zoneList[i];
                    // The alias is padded or cut to 10 bytes and copied into the array that the
                    // StZone(1) constructor created.
                    H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(zoneModel.ZoneAlias ?? ""), 10).CopyTo(model.ZoneAlias, 0);
                    // A zone without an index takes its position in the list.
                    model.ZoneSN = (ushort)(zoneModel.ZoneSheetIndex ?? i);
                    // A band A or band B channel is kept only when it matches a real channel
                    // number. If band B does not match, both bands fall back to the first valid
                    // member of the zone, or to the first channel when the zone has no valid
                    // members.
                    if (channelData!=null && zoneModel.ZoneBandAChannel != null && channelData.Any(l => l.RealChNum != null && l.RealChNum.Equals(zoneModel.ZoneBandAChannel)))
                    {
                        // Zone channel numbers are compared with RealChNum directly, with no
                        // one-based shift. Band A is only set here, so when band A does not match
                        // but band B does, band A keeps the value the StZone constructor gave it.
                        model.ZoneBandAChanel = (ushort)(zoneModel.ZoneBandAChannel ?? 0);
                    }
                    if (channelData != null && zoneModel.ZoneBandBChannel != null && channelData.Any(l => l.RealChNum != null && l.RealChNum.Equals(zoneModel.ZoneBandBChannel)))
                    {
                        model.ZoneBandBChanel = (ushort)(zoneModel.ZoneBandBChannel ?? 0);
                    }else if (channelData != null && channelData.Count > 0)
                    {
                        if (zoneModel.ZoneChannel == null
                            || !(zoneModel.ZoneChannel.Any(l => channelData.Any(k => k.RealChNum != null && k.RealChNum.Equals(l)))))
                        {
                            // The replacement member list is written back onto the caller's
                            // H1_Zone object.
                            zoneModel.ZoneChannel = new List<int>() { channelData.First().RealChNum ?? 0 };
                        }
                        else
                        {
                            //使用的编号不在对应的列表内
                            zoneModel.ZoneChannel = zoneModel.ZoneChannel.FindAll(l => channelData.Any(k => k.RealChNum.Equals(l)));
                        }
                        // At this point ZoneChannel holds only matching members, so its first
                        // entry is a real channel number. For example, members {7, 40} with only
                        // channel 7 present leave {7}, and both bands become 7.
                        model.ZoneBandAChanel = (ushort)zoneModel.ZoneChannel.First();
                        model.ZoneBandBChanel = (ushort)zoneModel.ZoneChannel.First();
                    }
                    // The member count leaves out the 65535 entries, which are treated as empty
                    // slots.
                    model.ZoneCh_Sum = (ushort)(zoneModel.ZoneChannel?.Count(l => l != 65535) ?? 0);
                    // When the member list exactly fills the slots it replaces the array. A
                    // shorter list fills from the start, and a longer list is cut to the slot
                    // count.
                    if (zoneModel.ZoneChannel != null && zoneModel.ZoneChannel.Count == model.ZoneChanel.Length)
                    {
                        model.ZoneChanel = zoneModel.ZoneChannel.Select(l => (ushort)(l)).ToArray();
                    }
                    else if (zoneModel.ZoneChannel != null && zoneModel.ZoneChannel.Any())
                    {
                        for (int j = 0; j < zoneModel.ZoneChannel.Count; j++)
                        {
                            if (j >= model.ZoneChanel.Length)
                            {
                                break;
                            }

                            model.ZoneChanel[j] = (ushort)zoneModel.ZoneChannel[j];
                        }
                    }

                    tempDatas[i] = model;
                }

                // Only the zones in the list are copied. Zone slots past Zone_SUM keep their
                // earlier contents.
                Array.Copy(tempDatas, currSetInfo.Zone, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1WriteUtil:WriteZoneList 报错信息：{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteChannelInfo(this H1NewDataModel.NewProgramData currSetInfo, Hashtable h1_table, ref H1CpsModel h1ConfigModel)
        {
            try
            {
                // Besides the channels, the lists read here are used only to check each channel's
                // references. None of them is written into the image by this method.
                List<H1_Channel> channelList = h1_table["H1_ChannelList"] as List<H1_Channel>;
                List<H1_Scan> scanList = h1_table["H1_ScanList"] as List<H1_Scan>;
                List<H1_DigitalSystem> digitalSystemList = h1_table["H1_DigitalSystemList"] as List<H1_DigitalSystem>;
                List<H1_DTMFSystem> dtmfSystemList = h1_table["H1_DTMFSystemList"] as List<H1_DTMFSystem>;
                List<H1_DMRContact> favoriteContacts = h1_table["H1_FavoriteContact"] as List<H1_DMRContact>;
                List<H1_DMRContact> DmrContacts = h1_table["H1_DMRContact"] as List<H1_DMRContact>;
                List<H1_RadioID> radioIdList = h1_table["H1_RadioIDList"] as List<H1_RadioID>;
                List<H1_RxGroups> rxGroupList = h1_table["H1_RxGroupsList"] as List<H1_RxGroups>;
                List<H1_EncryptInfo> encryptInfoList = h1_table["H1_EncryptInfoList"] as List<H1_EncryptInfo>;
                // With no channel list at all, nothing is written, not even the VFO entries or
                // their offsets.
                if (channelList == null)
                {
                    return currSetInfo;
                }

                if (channelList.Count > 0)
                {
                    // Entry 0 becomes VFO A. With an empty list, the existing VFO A data stays and
                    // the offset is computed from it.
                    currSetInfo.BandVFO_A_ChInfo = ChannelUtil.GetNewWriteChannelInfo(channelList[0]);
                }

                // The VFO offset stores the size of the difference with a direction flag.
                // 0x40000000 means transmit is above receive and 0x80000000 means it is below. For
                // example, TX 145.600 and RX 145.000 give 60000 | 0x40000000.
                if (currSetInfo.BandVFO_A_ChInfo.TxFrequency > currSetInfo.BandVFO_A_ChInfo.RxFrequency)
                {
                    currSetInfo.CommSetOther.shiftFreqBandA =
                        currSetInfo.BandVFO_A_ChInfo.TxFrequency - currSetInfo.BandVFO_A_ChInfo.RxFrequency;
                    currSetInfo.CommSetOther.shiftFreqBandA |= 0x40000000;
                }
                else if (currSetInfo.BandVFO_A_ChInfo.TxFrequency < currSetInfo.BandVFO_A_ChInfo.RxFrequency)
                {
                    currSetInfo.CommSetOther.shiftFreqBandA =
                        currSetInfo.BandVFO_A_ChInfo.RxFrequency - currSetInfo.BandVFO_A_ChInfo.TxFrequency;
                    currSetInfo.CommSetOther.shiftFreqBandA |= 0x80000000;
                }
                else
                {
                    currSetInfo.CommSetOther.shiftFreqBandA = 0;
                }

                if (channelList.Count > 1)
                {
                    currSetInfo.BandVFO_B_ChInfo = ChannelUtil.GetNewWriteChannelInfo(channelList[1]);
                }
                // VFO B follows the same rule. TX 144.400 below RX 145.000 gives 60000 |
                // 0x80000000.
                if (currSetInfo.BandVFO_B_ChInfo.TxFrequency > currSetInfo.BandVFO_B_ChInfo.RxFrequency)
                {
                    currSetInfo.CommSetOther.shiftFreqBandB =
                        currSetInfo.BandVFO_B_ChInfo.TxFrequency - currSetInfo.BandVFO_B_ChInfo.RxFrequency;
                    currSetInfo.CommSetOther.shiftFreqBandB |= 0x40000000;
                }
                else if (currSetInfo.BandVFO_B_ChInfo.TxFrequency < currSetInfo.BandVFO_B_ChInfo.RxFrequency)
                {
                    currSetInfo.CommSetOther.shiftFreqBandB =
                        currSetInfo.BandVFO_B_ChInfo.RxFrequency - currSetInfo.BandVFO_B_ChInfo.TxFrequency;
                    currSetInfo.CommSetOther.shiftFreqBandB |= 0x80000000;
                }
                else
                {
                    currSetInfo.CommSetOther.shiftFreqBandB = 0;
                }


                // With only the two VFO entries present, no memory channels are written and the
                // channel length is left unchanged.
                if (channelList.Count < 3)
                {
                    return currSetInfo;
                }

                List<H1_Channel> channelData = channelList.Skip(2).ToList();
                // The channel section is always sent at its full fixed length, whatever the number
                // of channels.
                h1ConfigModel.ChannelListNewPageLen = 257250;
                // tempDatas covers the whole channel table, and slots that no channel lands in
                // stay default structs. The final copy therefore clears channels from any earlier
                // image.
                H1NewDataModel.StChanel[] tempDatas = new H1NewDataModel.StChanel[currSetInfo.ChanelInfo.Length];
                for (int i = 0; i < channelData.Count; i++)
                {
                    H1_Channel model = channelData[i];
                    // List references are kept 1-based. A reference past the end of its list, or a
                    // missing one while the list has entries, becomes 1. A missing one with no
                    // list becomes 0.
                    if (model.ScanList != null && scanList != null && scanList.Count > 0 && model.ScanList > scanList.Count)
                    {
                        model.ScanList = 1;
                    }else if (model.ScanList == null && scanList != null && scanList.Count > 0)
                    {
                        model.ScanList = 1;
                    }
                    else if (model.ScanList == null || scanList == null)
                    {
                        // This branch is reached when the reference is missing and there is no
                        // list, or when the list itself is null. A present reference with an empty
                        // but non-null list matches no branch and is kept as it is.
                        model.ScanList = 0;
                    }
                    // EmergencySystem, RXSignalingSystem and RxGroupList follow the same rules as
                    // ScanList, each against its own list.
                    if (model.EmergencySystem != null && digitalSystemList != null && digitalSystemList.Count > 0 && model.EmergencySystem > digitalSystemList.Count)
                    {
                        model.EmergencySystem = 1;
                    }else if (model.EmergencySystem == null && digitalSystemList != null && digitalSystemList.Count > 0)
                    {
                        model.EmergencySystem = 1;
                    }
                    else if (model.EmergencySystem == null || digitalSystemList == null)
                    {
                        model.EmergencySystem = 0;
                    }
                    if (model.RXSignalingSystem != null && dtmfSystemList != null && dtmfSystemList.Count > 0 && model.RXSignalingSystem > dtmfSystemList.Count)
                    {
                        model.RXSignalingSystem = 1;
                    }else if (model.RXSignalingSystem == null && dtmfSystemList != null && dtmfSystemList.Count > 0)
                    {
                        model.RXSignalingSystem = 1;
                    }
                    else if (model.RXSignalingSystem == null || dtmfSystemList == null)
                    {
                        model.RXSignalingSystem = 0;
                    }
                    // The TX contact is checked against the favourite contacts unless the contact
                    // type is 1. For type 1 it is checked against the DMR contact list.
                    if (model.TXContactNameType != 1
                        && model.TXContactName != null && favoriteContacts != null
                        && favoriteContacts.Count > 0 && model.TXContactName > favoriteContacts.Count)
                    {
                        // A TXContactNameType of null counts as not 1, so such references are
                        // checked against the favourite contacts.
                        model.TXContactName = 1;
                    }
                    else if (model.TXContactNameType != 1 && model.TXContactName == null
                        && favoriteContacts != null && favoriteContacts.Count > 0)
                    {
                        model.TXContactName = 1;
                    }
                    else if (model.TXContactNameType != null && model.TXContactNameType == 1 && model.TXContactName != null
                             && DmrContacts != null && DmrContacts.Count > 0
                             && model.TXContactName > DmrContacts.Count)
                    {
                        model.TXContactName = 1;
                    }
                    else if (model.TXContactNameType != null && model.TXContactNameType == 1
                                                             && model.TXContactName == null
                                                             && DmrContacts != null && DmrContacts.Count > 0)
                    {
                        // Unlike the other references, a TX contact is never reset to 0; when no
                        // matching list exists it keeps its value.
                        model.TXContactName = 1;
                    }
                    if (model.RxGroupList != null && rxGroupList != null
                                                  && rxGroupList.Count > 0 && model.RxGroupList > rxGroupList.Count)
                    {
                        model.RxGroupList = 1;
                    }else if (model.RxGroupList == null && rxGroupList != null && rxGroupList.Count > 0)
                    {
                        model.RxGroupList = 1;
                    }
                    else if (model.RxGroupList == null || rxGroupList == null)
                    {
                        model.RxGroupList = 0;
                    }

                    // For encryption type 1, the key is moved to the first key of type 0xFF if the
                    // chosen key is not such a key. If no key of type 0xFF exists at all,
                    // encryption type 0 is used instead.
                    if (model.Encrypt == true)
                    {
                        // For example, take a type-1 channel with key 3 where the 0xFF keys sit at
                        // sheet indices 0 and 4, making keys 1 and 5. Key 3 is not one of them, so
                        // the channel gets key 1.
                        if ((model.EncryptType == 1))
                        {
                            if (model.EncryptKey != null && encryptInfoList != null)
                            {
                                if (encryptInfoList.Any(l => l.EncryptType == 0xff) &&
                                    !encryptInfoList.Any(l => (l.EncryptType == 0xff)
                                                              && (model.EncryptKey ==
                                                                  (l.EncryptInfoDataSheetIndex ?? 0) + 1)))
                                {
                                    model.EncryptKey = (encryptInfoList.First(l => l.EncryptType == 0xff)
                                        .EncryptInfoDataSheetIndex ?? 0) + 1;
                                }
                            }
                        }
                    }

                    // This runs after the key correction, which does nothing when no 0xFF key
                    // exists. Such a channel keeps its key number and only its type changes to 0.
                    if (model.Encrypt == true)
                    {
                        if (model.EncryptType == 1)
                        {
                            if (model.EncryptKey != null && encryptInfoList != null)
                            {
                                if (!encryptInfoList.Any(l => l.EncryptType == 0xff))
                                {
                                    model.EncryptType = 0;
                                }
                            }
                        }
                    }

                    // Encryption type 2 follows the same rule as type 1, using keys of type 0xF0.
                    if (model.Encrypt == true)
                    {
                        if ((model.EncryptType == 2))
                        {
                            if (model.EncryptKey != null && encryptInfoList != null)
                            {
                                if (encryptInfoList.Any(l => l.EncryptType == 0xf0) &&
                                    !encryptInfoList.Any(l => (l.EncryptType == 0xf0)
                                                              && (model.EncryptKey ==
                                                                  (l.EncryptInfoDataSheetIndex ?? 0) + 1)))
                                {
                                    model.EncryptKey = (encryptInfoList.First(l => l.EncryptType == 0xf0)
                                        .EncryptInfoDataSheetIndex ?? 0) + 1;
                                }
                            }
                        }
                    }

                    if (model.Encrypt == true)
                    {
                        if (model.EncryptType == 2)
                        {
                            if (model.EncryptKey != null && encryptInfoList != null)
                            {
                                if (!encryptInfoList.Any(l => l.EncryptType == 0xf0))
                                {
                                    model.EncryptType = 0;
                                }
                            }
                        }
                    }

                    // A channel without a number takes its position in the list. Its slot is its
                    // channel number when that fits inside ChanelInfo, and its list position
                    // otherwise.
                    model.RealChNum = model.RealChNum ?? i;

                    // The channel is converted only after all its references have been corrected,
                    // because the corrected values are stored on the same H1_Channel object.
                    H1NewDataModel.StChanel item = ChannelUtil.GetNewWriteChannelInfo(model);
                    // Channel number 10 goes to slot 10. A number past the table falls back to
                    // list position i, so two channels can land in the same slot, and the one
                    // later in the list wins.
                    if (model.RealChNum < currSetInfo.ChanelInfo.Length)
                    {
                        tempDatas[(int)model.RealChNum] = item;
                    }
                    else
                    {
                        tempDatas[i] = item;
                    }
                }

                // The channel-presence table is rebuilt from the channel numbers of the memory
                // channels.
                currSetInfo.ChanelList =
                    H1CpsUtil.SetChannelNum(currSetInfo.ChanelList, channelData.Select(l => l.RealChNum ?? 0).ToList());
                Array.Copy(tempDatas, currSetInfo.ChanelInfo, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteChannelInfo_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }
            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteDMRSetting(this H1NewDataModel.NewProgramData currSetInfo, H1_DMRSetting model)
        {
            try
            {
                // All eight SystemFlag bits are assigned below, so the byte's previous value has
                // no effect on the result.
                if (model == null)
                {
                    return currSetInfo;
                }

                // CheckBox1 to CheckBox8 map to BasicDMR.SystemFlag bits 7 down to 0, in that
                // order.
                currSetInfo.BasicDMR.SystemFlag = (byte)(model.CheckBox1
                               ? (currSetInfo.BasicDMR.SystemFlag | H1NewDataModel.BIT7)
                               : (currSetInfo.BasicDMR.SystemFlag & ~H1NewDataModel.BIT7));


                currSetInfo.BasicDMR.SystemFlag = (byte)(model.CheckBox2
                    ? (currSetInfo.BasicDMR.SystemFlag | H1NewDataModel.BIT6)
                    : (currSetInfo.BasicDMR.SystemFlag & ~H1NewDataModel.BIT6));



                currSetInfo.BasicDMR.SystemFlag = (byte)(model.CheckBox3
                           ? (currSetInfo.BasicDMR.SystemFlag | H1NewDataModel.BIT5)
                           : (currSetInfo.BasicDMR.SystemFlag & ~H1NewDataModel.BIT5));



                currSetInfo.BasicDMR.SystemFlag = (byte)(model.CheckBox4
                               ? (currSetInfo.BasicDMR.SystemFlag | H1NewDataModel.BIT4)
                               : (currSetInfo.BasicDMR.SystemFlag & ~H1NewDataModel.BIT4));



                currSetInfo.BasicDMR.SystemFlag = Convert.ToByte(model.CheckBox5
                                 ? (currSetInfo.BasicDMR.SystemFlag | H1NewDataModel.BIT3)
                                 : (currSetInfo.BasicDMR.SystemFlag & ~H1NewDataModel.BIT3));

                currSetInfo.BasicDMR.SystemFlag = Convert.ToByte(model.CheckBox6
                           ? (currSetInfo.BasicDMR.SystemFlag | H1NewDataModel.BIT2)
                           : (currSetInfo.BasicDMR.SystemFlag & ~H1NewDataModel.BIT2));

                currSetInfo.BasicDMR.SystemFlag = Convert.ToByte(model.CheckBox7
                               ? (currSetInfo.BasicDMR.SystemFlag | H1NewDataModel.BIT1)
                               : (currSetInfo.BasicDMR.SystemFlag & ~H1NewDataModel.BIT1));

                currSetInfo.BasicDMR.SystemFlag = Convert.ToByte(model.CheckBox8
                               ? (currSetInfo.BasicDMR.SystemFlag | H1NewDataModel.BIT0)
                               : (currSetInfo.BasicDMR.SystemFlag & ~H1NewDataModel.BIT0));
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteDMRSetting_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteEncryptInfo(this H1NewDataModel.NewProgramData currSetInfo, List<H1_EncryptInfo> encryptInfoList)
        {
            try
            {
                if (encryptInfoList == null)
                {
                    return currSetInfo;
                }

                // More than 255 keys make this conversion throw before any key is built.
                currSetInfo.GroupNumberInfo.Encrypt_SUM = Convert.ToByte(encryptInfoList.Count);
                H1NewDataModel.StEncrypt[] tempDatas = new H1NewDataModel.StEncrypt[encryptInfoList.Count];

                for (int i = 0; i < encryptInfoList.Count; i++)
                {
                    H1NewDataModel.StEncrypt model = new H1NewDataModel.StEncrypt(1);
                    H1_EncryptInfo encryptInfoModel = encryptInfoList[i];
                    // The alias of each key is overwritten with "Encrpt n", numbered from 1, and
                    // the change also reaches the input model.
                    encryptInfoModel.EncryptAlias = $"Encrpt {i + 1}";
                    model.EncryptAlias =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(encryptInfoModel.EncryptAlias));

                    // EncryptID is the zero-based list position, while channel references to keys
                    // are one-based against the sheet index.
                    model.EncryptID = (ushort)(i);
                    // The length is given in bytes of the hex key, rounded up. For example, a
                    // 7-character key takes 4 bytes.
                    model.Length = string.IsNullOrEmpty(encryptInfoModel.EncryptPassword)
                        ? (byte)(0)
                        : ((byte)(encryptInfoModel.EncryptPassword.Length % 2 > 0
                            ? encryptInfoModel.EncryptPassword.Length / 2 + 1
                            : encryptInfoModel.EncryptPassword.Length / 2));
                    if (!string.IsNullOrEmpty(encryptInfoModel.EncryptPassword))
                    {
                        // The hex text is converted and copied into EncryptData. If it yields more
                        // bytes than EncryptData holds, Array.Copy throws, and the catch skips the
                        // final copy, so no key from this list reaches the image.
                        byte[] bytes = DataConvertUtil.HexStrTobyte(encryptInfoModel.EncryptPassword);
                        Array.Copy(bytes, model.EncryptData, bytes.Length);
                    }

                    // A key with no type is stored as 0xFF.
                    model.EncryptType = (byte)(encryptInfoModel.EncryptType ?? 0xff);

                    tempDatas[i] = model;
                }

                // Only as many slots as there are keys are replaced; later slots keep their
                // earlier contents.
                Array.Copy(tempDatas, currSetInfo.Encrypt, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteEncryptInfo_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteRxGroupList(this H1NewDataModel.NewProgramData currSetInfo, List<H1_RxGroups> rxGroupList
            , List<H1_DMRContact> favoriteContacts)
        {
            try
            {
                if (rxGroupList == null)
                {
                    return currSetInfo;
                }

                // More than 255 groups make this conversion throw before any group is built.
                currSetInfo.GroupNumberInfo.RxGroupsCall_SUM = Convert.ToByte(rxGroupList.Count);

                H1NewDataModel.StRxGroupList[] tempDatas = new H1NewDataModel.StRxGroupList[rxGroupList.Count];
                for (int i = 0; i < rxGroupList.Count; i++)
                {
                    H1NewDataModel.StRxGroupList model = new H1NewDataModel.StRxGroupList(1);
                    H1_RxGroups rxGroups = rxGroupList[i];
                    model.RxGroupListAlias =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(rxGroups.Alias ?? ""));
                    // Group members are kept only when they refer to a favourite contact whose
                    // call type is 0. Members are 1-based against DataSheetIndex. With no members
                    // given, the first such contact is used. With no such contacts, the list is
                    // empty.
                    if (rxGroups.RXPeopleList != null && favoriteContacts!=null)
                    {
                        // Take favourites with DataSheetIndex 0 (type 0), 1 (type 1) and 2 (type
                        // 0), and members {1, 2, 3}. Member 2 points at a type-1 contact and is
                        // dropped, leaving {1, 3}.
                        if (favoriteContacts.Any(l => (l.CallType != null && (int)l.CallType == 0)))
                        {
                            List<H1_DMRContact> dmrFavoriteContacts = favoriteContacts.FindAll(l => (l.CallType != null && (int)l.CallType == 0));
                            List<int> rxPeopleList = new List<int>();
                            foreach (var rx in rxGroups.RXPeopleList)
                            {
                                if (dmrFavoriteContacts.Any(l => (l.DataSheetIndex.Equals(rx - 1))))
                                {
                                    rxPeopleList.Add(rx);
                                }
                            }

                            // The filtered list and its count are written back onto the caller's
                            // H1_RxGroups object.
                            rxGroups.RXPeopleList = rxPeopleList;
                            rxGroups.RXPeopleCount = rxGroups.RXPeopleList.Count;
                        }
                        else
                        {
                            rxGroups.RXPeopleList = new List<int>();
                            rxGroups.RXPeopleCount = 0;
                        }
                    }
                    else if (favoriteContacts != null)
                    {
                        if (favoriteContacts.Any(l => (l.CallType != null && (int) l.CallType == 0)))
                        {
                            List<H1_DMRContact> dmrFavoriteContacts = favoriteContacts.FindAll(l => (l.CallType != null && (int)l.CallType == 0));
                            rxGroups.RXPeopleList = new List<int> { dmrFavoriteContacts.First().DataSheetIndex };
                            rxGroups.RXPeopleCount = rxGroups.RXPeopleList.Count;
                        }
                        else
                        {
                            rxGroups.RXPeopleList = new List<int>();    
                            rxGroups.RXPeopleCount = 0;
                        }
                    }
                    else
                    {
                        // With no favourite list at all, the group is stored empty.
                        rxGroups.RXPeopleList = new List<int>();
                        rxGroups.RXPeopleCount = 0;
                    }

                    // The stored count is the count after filtering, not the count that was given.
                    model.RxGroupCall_Num = (ushort)(rxGroups.RXPeopleCount);
                    // This uses the same fill rule as zones. A list of exactly the slot count
                    // replaces ContactList, a shorter list fills from the start, and a longer list
                    // is cut.
                    if (rxGroups.RXPeopleList != null && rxGroups.RXPeopleList.Count == model.ContactList.Length)
                    {
                        model.ContactList = rxGroups.RXPeopleList != null && rxGroups.RXPeopleList.Any()
                            ? rxGroups.RXPeopleList.Select(l => (uint)(l)).ToArray()
                            : Array.Empty<uint>();
                    }
                    else if (rxGroups.RXPeopleList != null && rxGroups.RXPeopleList.Any())
                    {
                        for (int j = 0; j < rxGroups.RXPeopleList.Count; j++)
                        {
                            if (j >= model.ContactList.Length)
                            {
                                break;
                            }

                            model.ContactList[j] = (uint)rxGroups.RXPeopleList[j];
                        }
                    }

                    tempDatas[i] = model;
                }

                Array.Copy(tempDatas, currSetInfo.RxGroupList, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteRxGroupList_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteTalkAlias(this H1NewDataModel.NewProgramData currSetInfo, H1_TalkAlias model)
        {
            try
            {
                if (model == null)
                {
                    return currSetInfo;
                }

                // RADIO5 bit 5 is the talk alias switch and bits 1–0 hold its format. The receive
                // alias mode goes into RADIO8 bits 5–4.
                currSetInfo.RadioInfo.RADIO5 =
                    currSetInfo.RadioInfo.RADIO5.SetBits(5, 5, Convert.ToByte(model.TalkAlias));
                currSetInfo.CommSetOther.RADIO8 =
                    currSetInfo.CommSetOther.RADIO8.SetBits(5, 4, Convert.ToByte(model.RxAlias ?? 0));
                currSetInfo.RadioInfo.RADIO5 =
                    currSetInfo.RadioInfo.RADIO5.SetBits(1, 0, Convert.ToByte(model.AliasFomat ?? 0));

            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteTalkAlias_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteRecode(this H1NewDataModel.NewProgramData currSetInfo, H1_Recode model)
        {
            if (model == null)
            {
                return currSetInfo;
            }
            try
            {
                // Recording is RADIO5 bit 3.
                currSetInfo.RadioInfo.RADIO5 =
                    currSetInfo.RadioInfo.RADIO5.SetBits(3, 3, Convert.ToByte(model.RecodeFunc));
                // The delay is stored in units of 20 ms. For example, 1.5 s is stored as 75.
                currSetInfo.RadioInfo.RecodeDelayTime =
                    Convert.ToByte(model.RecodeDelay * 100 / 2);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteRecode_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteFM(this H1NewDataModel.NewProgramData currSetInfo, H1_Radio fmModel)
        {
            if (fmModel == null)
            {
                return currSetInfo;
            }
            try
            {
                if (fmModel.FMFreqList != null)
                {
                    // Both helpers get the full list: the count, and each entry's ScanAdd flag.
                    // The count is not capped at the 100 frequency slots.
                    currSetInfo.GroupNumberInfo.FmChanelList =
                        H1CpsUtil.SetRealCount(currSetInfo.GroupNumberInfo.FmChanelList, fmModel.FMFreqList.Count);
                    currSetInfo.GroupNumberInfo.FmChanelScanAdd = H1CpsUtil.SetScanAddCount(
                        currSetInfo.GroupNumberInfo.FmChanelScanAdd, fmModel.FMFreqList.Select(l => l.ScanAdd).ToList());
                    // The FM memory frequencies fill at most 100 slots, stored ×100000. For
                    // example, 98.5 becomes 9850000. Unused slots are 0.
                    uint[] tempData = new uint[100];
                    for (int i = 0; i < fmModel.FMFreqList.Count; i++)
                    {
                        if (i >= tempData.Length)
                        {
                            break;
                        }

                        tempData[i] = Convert.ToUInt32((fmModel.FMFreqList[i].Frequency ?? 0.0) * 100000);
                    }

                    currSetInfo.FmChFrequency = tempData;
                }

                // The VFO frequency uses the same ×100000 scaling, and a missing one is 0.
                currSetInfo.RadioReceive.VfoFrequency = Convert.ToUInt32((fmModel.VFOChannel ?? 0.0) * 100000);
                currSetInfo.RadioReceive.RadioVFO_MR = Convert.ToByte(fmModel.RadioChannel ?? 0);
                // A memory channel of 0 or none is stored as 1.
                currSetInfo.RadioReceive.RadioChanel =
                    Convert.ToByte((fmModel.RadioMemoryChannel ?? 0) == 0 ? 1 : fmModel.RadioMemoryChannel);
                currSetInfo.RadioReceive.RadioMoni = Convert.ToByte(fmModel.Radiomonitor);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteFM_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        /// <summary>
        /// DTMC 系统列表
        /// </summary>
        /// <param name="currSetInfo"></param>
        /// <param name="DTMFSystemList"></param>
        /// <returns></returns>
        public static H1NewDataModel.NewProgramData WriteDTMFSystemList(this H1NewDataModel.NewProgramData currSetInfo, List<H1_DTMFSystem> DTMFSystemList)
        {
            try
            {
                if (DTMFSystemList == null)
                {
                    return currSetInfo;
                }

                // More than 255 systems make this conversion throw before any system is built.
                currSetInfo.GroupNumberInfo.DtmfSys_SUM = Convert.ToByte(DTMFSystemList.Count);
                H1NewDataModel.StDtmfSystem[] tempDatas = new H1NewDataModel.StDtmfSystem[DTMFSystemList.Count];
                for (int i = 0; i < DTMFSystemList.Count; i++)
                {
                    H1NewDataModel.StDtmfSystem item = new H1NewDataModel.StDtmfSystem(1);
                    H1_DTMFSystem model = DTMFSystemList[i];

                    item.SystemAlias =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.Alias ?? ""));
                    if (model.DigitSpeed != null)
                    {
                        // The speed, first-digit time and delay are stored scaled: speed as
                        // (n+1)×5, first-digit time as (n+1)×10, delay as n×10. Speed index 2 is
                        // stored as 15.
                        item.DigitSpeed = Convert.ToByte((model.DigitSpeed + 1) * 5);
                    }
                    if (model.FirstDigitDelayTime != null)
                    {
                        // A delay of 3 is stored as 30. Values above 25 overflow the byte, and the
                        // exception ends this writer before the final copy, so no DTMF system
                        // reaches the image.
                        item.FirstDigitDelayTime = Convert.ToByte(model.FirstDigitDelayTime * 10);
                    }

                    if (model.FirstDigitTime != null)
                    {
                        item.FirstDigitTime = Convert.ToByte((model.FirstDigitTime + 1) * 10);
                    }

                    if (model.ToneE_F_Time != null)
                    {
                        item.ToneE_F_Time = Convert.ToByte(model.ToneE_F_Time);
                    }

                    if (model.DCodeAssignment != null)
                    {
                        item.DCodeAssignment = Convert.ToByte(model.DCodeAssignment);
                    }

                    // SystemFlag bit 7 is the sidetone. Bit 6, set further on, is the signalling
                    // flag when one is given.
                    item.SystemFlag = model.IsSidetone
                              ? Convert.ToByte(item.SystemFlag | H1NewDataModel.BIT7)
                              : Convert.ToByte(item.SystemFlag & ~H1NewDataModel.BIT7);

                    if (model.GroupCode != null)
                    {
                        item.GroupCode = Convert.ToByte(model.GroupCode);
                    }

                    if (model.MiddleCode != null)
                    {
                        item.MiddleCode = Convert.ToByte(model.MiddleCode);
                    }

                    if (model.DTMFsignalling != null)
                    {
                        item.SystemFlag = item.SystemFlag.SetBits(6, 6, Convert.ToByte(model.DTMFsignalling));
                    }

                    if (model.TranspondTime != null)
                    {
                        item.TranspondTime = Convert.ToByte(model.TranspondTime);
                    }

                    // Each code's length is its character count, set before the code bytes are
                    // packed.
                    item.PttId_BOT.Length = !string.IsNullOrEmpty(model.PttIdBOTStr)
                        ? Convert.ToByte(model.PttIdBOTStr.Length)
                        : Convert.ToByte(0);
                    // GetNewDTMF_Byte receives the struct with its Length already set and returns
                    // the filled struct, which replaces PttId_BOT. The other three codes use the
                    // same pattern.
                    item.PttId_BOT = DTMFUtil.GetNewDTMF_Byte(model.PttIdBOTStr, item.PttId_BOT);
                    item.PttId_EOT.Length = !string.IsNullOrEmpty(model.PttIdEOTStr)
                        ? Convert.ToByte(model.PttIdEOTStr.Length)
                        : Convert.ToByte(0);
                    item.PttId_EOT = DTMFUtil.GetNewDTMF_Byte(model.PttIdEOTStr, item.PttId_EOT);
                    item.STUN_CODE.Length = !string.IsNullOrEmpty(model.StunCodeStr)
                        ? Convert.ToByte(model.StunCodeStr.Length)
                        : Convert.ToByte(0);
                    item.STUN_CODE = DTMFUtil.GetNewDTMF_Byte(model.StunCodeStr, item.STUN_CODE);
                    item.DEAD_CODE.Length = !string.IsNullOrEmpty(model.DeadCodeStr)
                        ? Convert.ToByte(model.DeadCodeStr.Length)
                        : Convert.ToByte(0);
                    item.DEAD_CODE = DTMFUtil.GetNewDTMF_Byte(model.DeadCodeStr, item.DEAD_CODE);

                    tempDatas[i] = item;
                }

                Array.Copy(tempDatas, currSetInfo.DtmfSystem, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteDTMFSystemList_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteDTMFContactList(this H1NewDataModel.NewProgramData currSetInfo, List<H1_DTMFContact> DTMFSystemList)
        {
            try
            {
                if (DTMFSystemList == null)
                {
                    return currSetInfo;
                }

                // More than 255 contacts make this conversion throw before any contact is built.
                currSetInfo.GroupNumberInfo.DtmfContact_SUM = Convert.ToByte(DTMFSystemList.Count);
                H1NewDataModel.StDtmfContact[] tempDatas = new H1NewDataModel.StDtmfContact[DTMFSystemList.Count];
                for (int i = 0; i < DTMFSystemList.Count; i++)
                {
                    H1NewDataModel.StDtmfContact model = new H1NewDataModel.StDtmfContact(1);
                    H1_DTMFContact dtmfContact = DTMFSystemList[i];
                    model.CallAlias =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(dtmfContact.DTMFContactAlias ?? ""));
                    if (dtmfContact.DtmfSystem != null)
                    {
                        model.DtmfSystem = Convert.ToByte(dtmfContact.DtmfSystem);
                    }

                    // The code length is its character count, and an empty code has length 0.
                    model.Length = !string.IsNullOrEmpty(dtmfContact.DTMFContactCode)
                        ? Convert.ToByte(dtmfContact.DTMFContactCode.Length)
                        : Convert.ToByte(0);
                    model.Code = DTMFUtil.GetDTMF_Byte(dtmfContact.DTMFContactCode);

                    tempDatas[i] = model;
                }

                // Slots past the end of the list keep their earlier contents.
                Array.Copy(tempDatas, currSetInfo.DtmfContact, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1WriteUtil:WriteZoneList 报错信息：{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteScanList(this H1NewDataModel.NewProgramData currSetInfo, List<H1_Scan> scanList
            , List<H1_Channel> channelList)
        {
            try
            {
                if (scanList == null)
                {
                    return currSetInfo;
                }

                // More than 255 scan lists make this conversion throw before any list is built.
                currSetInfo.GroupNumberInfo.ScanList_SUM = Convert.ToByte(scanList.Count);
                H1NewDataModel.StSCAN[] tempDatas = new H1NewDataModel.StSCAN[scanList.Count];
                for (int i = 0; i < scanList.Count; i++)
                {
                    H1NewDataModel.StSCAN model = new H1NewDataModel.StSCAN(1);
                    H1_Scan scanModel = scanList[i];
                    model.ScanListAlias =
                        H1CpsUtil.ConvertBytesArray(
                            CommUtil.GetBytesByGB2312En(scanModel.ScanListAlias ?? ""));
                    if (scanModel.PriorityCHMode != null)
                    {
                        model.ScanMode = (byte)scanModel.PriorityCHMode;
                    }

                    if (scanModel.LookBackTimeA != null)
                    {
                        // The look-back times are stored as the UI value plus 5. The dropout and
                        // dwell times are stored as the UI value plus 1.
                        model.LookBackTimeA = Convert.ToByte((scanModel.LookBackTimeA + 5));
                    }

                    if (scanModel.LookBackTimeB != null)
                    {
                        model.LookBackTimeB = Convert.ToByte((scanModel.LookBackTimeB + 5));
                    }

                    if (scanModel.DropoutDelayTime != null)
                    {
                        // A dropout delay of 0 is stored as 1, and a dwell time of 4 as 5.
                        model.DropoutDelayTime = Convert.ToByte((scanModel.DropoutDelayTime + 1));
                    }

                    if (scanModel.TXDwellTime != null)
                    {
                        model.DwellTime = Convert.ToByte((scanModel.TXDwellTime + 1));
                    }

                    // A priority channel is kept when it is 0 or when it matches an existing
                    // channel (1-based). Otherwise it becomes 65535. The revert channel also keeps
                    // 65535, and falls back to 0 otherwise.
                    if ((channelList != null && scanModel.PriorityOne != null
                                             && scanModel.PriorityOne > 0
                                             && channelList.Any(l => l.RealChNum.Equals(scanModel.PriorityOne - 1)))
                        || (scanModel.PriorityOne != null && scanModel.PriorityOne == 0))
                    {
                        // For example, PriorityOne 5 is kept only if some channel in the full
                        // list, VFO entries included, has RealChNum 4. The value 0 is always kept.
                        model.PriorityChannel1 = (ushort)(scanModel.PriorityOne ?? 65535);
                    }
                    else
                    {
                        model.PriorityChannel1 = 65535;
                    }
                    if ((channelList != null && scanModel.PriorityTwo != null
                                             && scanModel.PriorityTwo > 0
                                             && channelList.Any(l => l.RealChNum.Equals(scanModel.PriorityTwo - 1)))
                        || (scanModel.PriorityTwo != null && scanModel.PriorityTwo == 0))
                    {
                        model.PriorityChannel2 = (ushort)(scanModel.PriorityTwo ?? 65535);
                    }
                    else
                    {
                        model.PriorityChannel2 = 65535;
                    }
                    // 65535 is accepted as it stands for the revert channel. Any other value that
                    // fails the check becomes 0 rather than 65535.
                    if ((channelList != null && scanModel.BackPriority != null
                                             && scanModel.BackPriority > 0 && scanModel.BackPriority < 65535
                                             && channelList.Any(l => l.RealChNum.Equals(scanModel.BackPriority - 1)))
                        || (scanModel.BackPriority != null && scanModel.BackPriority == 0) || scanModel.BackPriority == 65535)
                    {
                        model.RevertChanel = (ushort)(scanModel.BackPriority ?? 65535);
                    }
                    else
                    {
                        model.RevertChanel = 0;
                    }

                    // Only scan members that match existing channels (1-based) are kept. The list
                    // always starts with 0: if none are valid it is just {0}, and otherwise 0 is
                    // put in front unless it is already there.
                    List<int> oldScanChannelList = channelList == null || !scanModel.ScanChannelList.Any(l =>
                        channelList.Any(k => l!=0 && k.RealChNum.Equals(l - 1)))
                        ? new List<int> { 0 }
                        : scanModel.ScanChannelList.FindAll(l =>
                            channelList.Any(k => l != 0 && k.RealChNum.Equals(l - 1)));
                    // Members {3, 7, 9} with channels 2 and 8 present keep {3, 9}; 0 is not among
                    // them, so the list becomes {0, 3, 9}. When channelList is present but
                    // ScanChannelList is null, the Any call throws, and no scan list is copied.
                    scanModel.ScanChannelList = new List<int>();

                    if (oldScanChannelList != null && oldScanChannelList.Count > 0)
                    {
                        if (oldScanChannelList.Any(l => l == 0))
                        {
                            scanModel.ScanChannelList = oldScanChannelList;
                        }
                    }

                    if (oldScanChannelList != null && oldScanChannelList.Count > 0)
                    {
                        if (!oldScanChannelList.Any(l => l == 0))
                        {

                            scanModel.ScanChannelList.Add(0);
                            scanModel.ScanChannelList.AddRange(oldScanChannelList);
                        }
                    }
                    else
                    {
                        scanModel.ScanChannelList = new List<int> { 0 };
                    }

                    // The stored member count leaves out the 65535 entries, and it is only written
                    // when a count was given.
                    if (scanModel.ScanChannelCount != null)
                    {
                        model.ScanListCh_Num = Convert.ToByte(scanModel.ScanChannelList?.Count(l => l != 65535) ?? 0);
                    }

                    // ScanMember uses the same fill rule as the zone channel slots.
                    if (scanModel.ScanChannelList != null &&
                             scanModel.ScanChannelList.Count == model.ScanMember.Length)
                    {
                        model.ScanMember = scanModel.ScanChannelList != null && scanModel.ScanChannelList.Any()
                            ? scanModel.ScanChannelList.Select(l => (ushort)(l)).ToArray()
                            : Array.Empty<ushort>();
                    }
                    else if (scanModel.ScanChannelList != null &&
                             scanModel.ScanChannelList.Any())
                    {
                        for (int j = 0; j < scanModel.ScanChannelList.Count; j++)
                        {
                            if (j >= model.ScanMember.Length)
                            {
                                break;
                            }

                            model.ScanMember[j] = (ushort)scanModel.ScanChannelList[j];
                        }
                    }

                    tempDatas[i] = model;
                }

                Array.Copy(tempDatas, currSetInfo.ScanList, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteScanList_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteRoamList(this H1NewDataModel.NewProgramData currSetInfo, List<H1_Roam> roamList)
        {
            if (roamList == null)
            {
                return currSetInfo;
            }
            try
            {
                // More than 255 roam lists make this conversion throw before any list is built.
                currSetInfo.GroupNumberInfo.RoamList_SUM = Convert.ToByte(roamList.Count);
                H1NewDataModel.StRoam[] tempDatas = new H1NewDataModel.StRoam[roamList.Count];
                for (int i = 0; i < roamList.Count; i++)
                {
                    H1NewDataModel.StRoam model = new H1NewDataModel.StRoam(1);
                    H1_Roam roam = roamList[i];
                    model.RoamListAlias =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(roam.RoamListAlias ?? ""));
                    // The stored channel count comes from RoamCHCount, not from the length of
                    // RoadChList.
                    model.RoamCh_Num = Convert.ToByte(roam.RoamCHCount);
                    model.RssiThreshold = (sbyte)(roam.RSSIThreshold);
                    // RoamFlag bits 0 to 2 are active site roam, return to the selected channel,
                    // and follow the master site configuration.
                    model.RoamFlag = roam.ActiveSiteRoam ? (byte)(model.RoamFlag | H1NewDataModel.BIT0) : (byte)(model.RoamFlag & ~H1NewDataModel.BIT0);
                    model.RoamFlag = roam.ReturnToSelectedCH ? (byte)(model.RoamFlag | H1NewDataModel.BIT1) : (byte)(model.RoamFlag & ~H1NewDataModel.BIT1);
                    model.RoamFlag = roam.FollowAllMasterSiteConfig ? (byte)(model.RoamFlag | H1NewDataModel.BIT2) : (byte)(model.RoamFlag & ~H1NewDataModel.BIT2);
                    // Roam channels are cut to the RoamChanel slot count.
                    for (int j = 0; j < roam.RoadChList.Count; j++)
                    {
                        if (j >= model.RoamChanel.Length)
                        {
                            break;
                        }

                        model.RoamChanel[j] = (ushort)roam.RoadChList[j];
                    }

                    tempDatas[i] = model;
                }

                Array.Copy(tempDatas, currSetInfo.RoamInfo, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteRoamList_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteLoneWork(this H1NewDataModel.NewProgramData currSetInfo, H1_SingleWorker singleWorker)
        {
            try
            {
                if (singleWorker == null)
                {
                    return currSetInfo;
                }

                // The response time is stored as the UI value plus 1.
                currSetInfo.EmergencyInfo.LoneWorkerResponseTime = Convert.ToByte(singleWorker.ResponseTime + 1);
                currSetInfo.EmergencyInfo.LoneWorkerReminderTime = Convert.ToByte(singleWorker.RemindTime);
                // Only ResponseOperation 1 sets bit 0; IsInvert owns bit 5.
                currSetInfo.EmergencyInfo.SystemFlag =
                              (singleWorker.ResponseOperation == 1 ? Convert.ToByte(currSetInfo.EmergencyInfo.SystemFlag | H1NewDataModel.BIT0) : Convert.ToByte(currSetInfo.EmergencyInfo.SystemFlag & ~H1NewDataModel.BIT0));
                currSetInfo.EmergencyInfo.SystemFlag =
                    singleWorker.IsInvert ? Convert.ToByte(currSetInfo.EmergencyInfo.SystemFlag | H1NewDataModel.BIT5) : Convert.ToByte(currSetInfo.EmergencyInfo.SystemFlag & ~H1NewDataModel.BIT5);
                // The entry delay, the exit delay and the pre-alert time are plain bytes.
                currSetInfo.EmergencyInfo.TrigEntryDelayTime = Convert.ToByte(singleWorker.EnterSecond);
                currSetInfo.EmergencyInfo.TrigExitDelayTime = Convert.ToByte(singleWorker.ExitSecond);
                currSetInfo.EmergencyInfo.ManDownPreAlertTime = Convert.ToByte(singleWorker.InvertPreSecond);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteLoneWork_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteManDown(this H1NewDataModel.NewProgramData currSetInfo, H1_Invert invert)
        {
            try
            {
                return currSetInfo;
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteManDown_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteQuickText(this H1NewDataModel.NewProgramData currSetInfo, List<H1_QuickText> quickTextList)
        {
            try
            {
                if (quickTextList == null)
                {
                    return currSetInfo;
                }
                // More than 255 texts make this conversion throw before any text is built.
                currSetInfo.GroupNumberInfo.QuickText_SUM = Convert.ToByte(quickTextList.Count);
                H1NewDataModel.StQuickText[] tempDatas = new H1NewDataModel.StQuickText[quickTextList.Count];
                for (int i = 0; i < quickTextList.Count; i++)
                {
                    // Each quick text is padded or cut to 128 bytes.
                    tempDatas[i] = new H1NewDataModel.StQuickText();
                    tempDatas[i].TextData = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(quickTextList[i].QuickText ?? ""), 128);
                }
                // Only the listed texts are replaced; later slots keep their earlier contents.
                Array.Copy(tempDatas, currSetInfo.QuickText, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteQuickText_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }
            return currSetInfo;
        }

        public static H1NewDataModel.NewProgramData WriteFavoritContactList(this H1NewDataModel.NewProgramData currSetInfo, List<H1_DMRContact> dmrContactList)
        {
            try
            {
                if (dmrContactList == null)
                {
                    return currSetInfo;
                }
                currSetInfo.GroupNumberInfo.DmrContact_SUM = Convert.ToUInt16(dmrContactList.Count);
                H1NewDataModel.StContactDMR[] tempDatas = new H1NewDataModel.StContactDMR[dmrContactList.Count];
                for (int i = 0; i < dmrContactList.Count; i++)
                {
                    // Each entry starts from a default StContactDMR, so text fields left empty
                    // here stay at that default.
                    H1NewDataModel.StContactDMR item = new H1NewDataModel.StContactDMR();
                    H1_DMRContact contactModel = dmrContactList[i];
                    item.CallAlias =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.CallAlias ?? ""));
                    if (contactModel.CallType != null)
                    {
                        item.CallType = Convert.ToByte(contactModel.CallType);
                    }

                    if (contactModel.ContactID != null)
                    {
                        // A negative contact ID is replaced by 1.
                        item.ContactID = Convert.ToUInt32((contactModel.ContactID < 0) ? 1 : contactModel.ContactID);
                    }

                    if (!string.IsNullOrEmpty(contactModel.CityAlias))
                    {
                        item.CityAlias =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.CityAlias));
                    }
                    if (!string.IsNullOrEmpty(contactModel.CallSign))
                    {
                        item.CallSign =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.CallSign));
                    }

                    if (!string.IsNullOrEmpty(contactModel.CallSign))
                    {
                        item.CallSign =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.CallSign));
                    }

                    if (!string.IsNullOrEmpty(contactModel.ProvStateAlias))
                    {
                        item.ProvStateAlias =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.ProvStateAlias));
                    }
                    if (!string.IsNullOrEmpty(contactModel.CountryAlias))
                    {
                        item.CountryAlias =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.CountryAlias));
                    }

                    if (!string.IsNullOrEmpty(contactModel.Remarks))
                    {
                        item.Remarks =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.Remarks));
                    }

                    tempDatas[i] = item;
                }

                // Slots past the end of the list keep their earlier contents.
                Array.Copy(tempDatas, currSetInfo.FavoriteContact, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteFavoritContactList_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }

        /// <summary>
        /// This fills the separate contact book. A null list stores a count of 0 and leaves the
        /// entries alone.
        /// </summary>
        public static H1NewDataModel.ContactBookData WriteContactList(this H1NewDataModel.ContactBookData contactBookData, List<H1_DMRContact> dmrContactList)
        {
            try
            {
                if (dmrContactList == null)
                {
                    // A null list still resets the count to 0, unlike the other writers, which
                    // leave their counts alone when the list is null.
                    contactBookData.Contact_Num = 0;
                    return contactBookData;
                }
                contactBookData.Contact_Num =(uint)dmrContactList.Count;
                H1NewDataModel.StContactDMR[] tempDatas = new H1NewDataModel.StContactDMR[dmrContactList.Count];
                for (int i = 0; i < dmrContactList.Count; i++)
                {
                    // Each entry is built the same way as in WriteFavoritContactList.
                    H1NewDataModel.StContactDMR item = new H1NewDataModel.StContactDMR();
                    H1_DMRContact contactModel = dmrContactList[i];
                    item.CallAlias =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.CallAlias ?? ""));
                    if (contactModel.CallType != null)
                    {
                        item.CallType = Convert.ToByte(contactModel.CallType);
                    }

                    if (contactModel.ContactID != null)
                    {
                        // A negative contact ID is replaced by 1.
                        item.ContactID = Convert.ToUInt32((contactModel.ContactID < 0) ? 1 : contactModel.ContactID);
                    }

                    if (!string.IsNullOrEmpty(contactModel.CityAlias))
                    {
                        item.CityAlias =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.CityAlias));
                    }
                    if (!string.IsNullOrEmpty(contactModel.CallSign))
                    {
                        item.CallSign =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.CallSign));
                    }

                    if (!string.IsNullOrEmpty(contactModel.CallSign))
                    {
                        item.CallSign =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.CallSign));
                    }

                    if (!string.IsNullOrEmpty(contactModel.ProvStateAlias))
                    {
                        item.ProvStateAlias =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.ProvStateAlias));
                    }
                    if (!string.IsNullOrEmpty(contactModel.CountryAlias))
                    {
                        item.CountryAlias =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.CountryAlias));
                    }

                    if (!string.IsNullOrEmpty(contactModel.Remarks))
                    {
                        item.Remarks =
                            H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(contactModel.Remarks));
                    }

                    tempDatas[i] = item;
                }

                // The entries go into ContactInfoList, which is separate from FavoriteContact.
                Array.Copy(tempDatas, contactBookData.ContactInfoList, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteContactList_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return contactBookData;
        }

        public static H1NewDataModel.NewProgramData WriteRadioIdList(this H1NewDataModel.NewProgramData currSetInfo, List<H1_RadioID> radioIdList)
        {
            try
            {
                // A null list leaves RadioIDList_SUM and every ID entry unchanged.
                if (radioIdList != null)
                {
                    currSetInfo.GroupNumberInfo.RadioIDList_SUM = Convert.ToByte(radioIdList.Count);
                    H1NewDataModel.StRadioID[] tempDatas = new H1NewDataModel.StRadioID[radioIdList.Count];
                    for (int i = 0; i < radioIdList.Count; i++)
                    {
                        H1NewDataModel.StRadioID item = new H1NewDataModel.StRadioID(1);
                        H1_RadioID id = radioIdList[i];
                        // An empty alias keeps the alias that the StRadioID(1) constructor set.
                        if (!string.IsNullOrEmpty(id.Alias))
                        {
                            item.RadioIDAlias = H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(id.Alias));
                        }

                        // A missing ID is stored as 0.
                        item.RadioID_Code = (uint)(id.Id ?? 0);

                        tempDatas[i] = item;
                    }

                    Array.Copy(tempDatas, currSetInfo.RadioID, tempDatas.Length);
                }
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1NewWriteUtil_WriteRadioIdList_Msg:{e.Message}  StackTrace:{e.StackTrace}");
            }

            return currSetInfo;
        }



        public static H1NewDataModel.NewProgramData WriteDigitalSystemList(this H1NewDataModel.NewProgramData currSetInfo, List<H1_DigitalSystem> digitalSystemList
                , List<H1_Channel> channelList)
        {
            try
            {
                if (digitalSystemList == null)
                {
                    return currSetInfo;
                }

                // More than 255 systems make this conversion throw before any system is built.
                currSetInfo.GroupNumberInfo.EmgSys_SUM = Convert.ToByte(digitalSystemList.Count);
                H1NewDataModel.StDigitEmergency[] tempDatas = new H1NewDataModel.StDigitEmergency[digitalSystemList.Count];
                for (int i = 0; i < digitalSystemList.Count; i++)
                {
                    H1NewDataModel.StDigitEmergency item = new H1NewDataModel.StDigitEmergency(1);
                    H1_DigitalSystem model = digitalSystemList[i];

                    item.EmergencySystemAlias =
                        H1CpsUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.AlarmSystemAlias ?? ""));
                    // With both values present, all eight bits are set here, so type 2 and mode 1
                    // give 0x12.
                    if (model.AlarmType != null)
                    {
                        // The alarm type is in the low nibble of the flag and the alarm mode is in
                        // the high nibble.
                        item.SystemFlag = item.SystemFlag.SetBits(3, 0, Convert.ToByte(model.AlarmType));
                    }
                    if (model.AlarmMode != null)
                    {
                        item.SystemFlag = item.SystemFlag.SetBits(7, 4, Convert.ToByte(model.AlarmMode));
                    }
                    // The return channel is kept when it is 0 or when it matches an existing
                    // channel (1-based). Otherwise it becomes 0.
                    if (model.AlarmChannel != null 
                        && ((model.AlarmChannel == 0 || ((channelList != null 
                        && channelList.Any(l => l.RealChNum != null && l.RealChNum.Equals(model.AlarmChannel - 1)))))))
                    {
                        item.RevertChannel = Convert.ToUInt32(model.AlarmChannel);
                    }
                    else
                    {
                        item.RevertChannel = 0;
                    }

                    // The cycles and the duration default to 0. The other optional fields keep the
                    // constructor's value when missing.
                    item.EmergCycles = (byte)(model.EmergCycles ?? 0);

                    if (model.ImpoliteLaunchNumber != null)
                    {
                        item.ImpoliteRetries = Convert.ToByte(model.ImpoliteLaunchNumber);
                    }

                    if (model.PoliteLaunchNumber != null)
                    {
                        item.PoliteRetries = Convert.ToByte(model.PoliteLaunchNumber);
                    }

                    item.AlarmDuration = (byte)(model.AlarmDuration ?? 0);

                    if (model.CallNumber != null)
                    {
                        item.VoiceCycles = Convert.ToByte(model.CallNumber);
                    }

                    if (model.HotMicroSecond != null)
                    {
                        item.HotMicDuration = Convert.ToByte(model.HotMicroSecond);
                    }

                    if (model.RecSecond != null)
                    {
                        item.TxIntervalDuration = Convert.ToByte(model.RecSecond);
                    }

                    tempDatas[i] = item;
                }

                // The entries go into AnalogEmergency, and slots past the end of the list keep
                // their earlier contents.
                Array.Copy(tempDatas, currSetInfo.AnalogEmergency, tempDatas.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"H1WriteUtil:WriteDigitalSystemList 报错信息：{e.StackTrace}");
            }

            return currSetInfo;
        }

    }
}
