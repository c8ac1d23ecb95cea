/*
 * Programs an HA1G radio over a serial link and converts its memory image to and from a table of
 * models read from JSON files. StartHandshake sends the opening frame. Read then fills Allbytes,
 * and HandleReciverEvent picks one of three parsers from version bytes 82–87. Write picks one of
 * three structure layouts from the stored software version, fills it with factory defaults
 * (InitFactoryData) and user data (GetAllInfor), and sends it as enum-ordered steps followed by a
 * finish sequence, with SendFailHandle registered as the error handler. Open and
 * InitFactoryDataByNewCps replace the static hashTable as a whole, ReadJsonFile adds a
 * commissioning model to it, and GenerateBinFile combines both into a fixed-size file image. The
 * IsReadRadioVer flag and the serial status together decide which handler each received frame
 * reaches.
 */
using CpsHelper.Comm;
using CpsHelper.Spec.HA1G;
using CpsHelper.Spec.HA1G.Enum;
using CpsHelper.Spec.HA1G.Model;
using Newtonsoft.Json;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using static CpsHelper.Spec.HA1G.Model.HA1GDataModel;

namespace CpsHelper.Spec
{
    /// <summary>
    /// Members not declared here, such as serial, hashTable, Allbytes, PageLength and
    /// UpdateProgress, come from outside this class. It supplies the HA1G frames, the three write
    /// layouts and the choice of read parser. Paging and step transfer are left to the methods it
    /// awaits, which are declared elsewhere.
    /// </summary>
    public class HA1GCps : RDTP_RRCP_ReadAndWrite
    {
        /// <summary>
        /// Expression-bodied, so each access reads hashTable as it is at that moment. After Read,
        /// Open or InitFactoryDataByNewCps assigns a new table, this returns the new one. Entries
        /// added through it, such as the commissioning model, therefore go into the current table
        /// and are gone once that table is replaced.
        /// </summary>
        public static Hashtable HA1G_Table => hashTable;
        /// <summary>
        /// This flag is true only while ReadRadioVer runs. HandleReciverEvent and
        /// HandleReciverFeedbackEvent check it so that a version-only read is not parsed as a full
        /// memory image.
        /// </summary>
        private bool IsReadRadioVer = false;
        /// <summary>
        /// The base constructor runs first. This one then overrides the page size and sets the
        /// radio type that StartHandshake writes into its payload, so the type is in place before
        /// any handshake can be built.
        /// </summary>
        public HA1GCps() : base()
        {
            // This is the page size used for handshake-time exchanges. Read and Write switch to
            // 1024-byte pages themselves.
            this.PageLength = 255;
            CurrentRadioType = "HA1G";

        }

        /// <summary>
        /// ReadCurrentTypeHandle copies into this array at enum-derived offsets. Nothing in this
        /// class allocates it, so a caller must assign an array of sufficient length before that
        /// method runs.
        /// </summary>
        public byte[] DataByteArray { get; set; } 

        /// <summary>
        /// Builds one handshake frame from CurrentRadioType and pwd, sends it, then awaits
        /// HandShakeDone. The method returns true only when HandShakeDone does, and false
        /// otherwise.
        /// </summary>
        public override async Task<bool> StartHandshake(string pwd)
        {
            // Clearing the cached page reply first keeps a leftover frame from an earlier session
            // from being taken as this handshake's answer.
            CurrentPageByte = null;
            //获取对讲机握手指令
            string pwdStr = "000000000100" + DataConvertUtil.ASCIItoHEX(CurrentRadioType + " ").PadRight(64, '0');

            //密码赋值
            if (!string.IsNullOrEmpty(pwd) && pwd.Length > 18)
                pwdStr += pwd.Substring(0, 18);
            else
            {
                // A password of up to 18 characters is appended whole, and a null pwd appends
                // nothing because string concatenation treats null as empty. pwd goes in as given,
                // without the ASCII-to-hex step used for the type, so each of its characters
                // counts as one hex digit in the length computed next.
                pwdStr += pwd;
            }
            // The frame is "RDTP" in hex, a fixed 8-byte field, a 2-byte payload length, then the
            // payload. The payload is "000000000100", the radio type plus a space padded to 64 hex
            // characters, and the password cut to at most 18 characters. The length counts hex
            // pairs: with an 18-character password it is (12 + 64 + 18) / 2 = 47 bytes. An odd
            // character count is rounded down by the integer division.
            string handshakeStr = DataConvertUtil.ASCIItoHEX("RDTP") + "0100000000000000" + CommUtil.GetPackageNum(pwdStr.Length / 2, 2) + pwdStr;
            // The status is set before sending so the first reply is routed to handshake handling
            // rather than to read or write handling.
            serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Write;
            serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.Handshake;
            // The CRC16 covers every byte of the frame built so far, with the byte count as half
            // the hex length. "FF" is added after the CRC and is not part of the checked data.
            string checkCRC = handshakeStr + CRCUtil.CalculateCRC16(handshakeStr, (short)(handshakeStr.Length / 2), 2) + "FF";
            // The logged text is exactly the frame passed to DataSend, CRC and trailing FF
            // included.
            LogsUtil.Info("HA1G握手指令：" + checkCRC);
            serial.DataSend(checkCRC);
            // HandShakeDone is awaited only after the frame has been handed to DataSend. Its
            // result alone decides the return value.
            if (await HandShakeDone())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 读取本地文件
        /// </summary>
        public override void InitFactoryDataByNewCps()
        {
            // Replaces the whole table with the factory defaults file. Any data read from a radio
            // or opened from a file is discarded, along with a commissioning model. This method
            // has no catch, so an exception from the reader reaches the caller.
            hashTable = GetHA1GFactoryData();
        }

        /// <summary>
        /// 获取出厂设置的数据
        /// </summary>
        /// <returns></returns>
        private Hashtable GetHA1GFactoryData()
        {
            // The path joins the application base directory to a fixed relative path whose file
            // name contains Chinese text, so the file must be deployed under exactly that name.
            // Each InitFactoryData overload also calls this method.
            string path = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/HA1G_出厂设置参数.json";
            // This is the same reader Open uses, so the factory file and a user file share one
            // format and one set of table keys, such as HA1G_ChannelData and HA1G_ZoneData.
            return HA1GReader.ReadJsonFile_HA1GCps(path);
        }

        /// <summary>
        /// 读取对讲机数据
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public override async Task Read(string com)
        {
            //读取对讲机对讲机数据
            if (serial.SerialOpen(com))
            {
                // Read follows one fixed path: switch to 1024-byte pages, allocate the image
                // buffer, await ReadAllBytes, then close the port. A failed open or an exception
                // reports "Fail" with zero progress and still closes the port.
                try
                {
                    //获取全数据
                    PageLength = 1024;
                    // This buffer size must match the full readable image. HandleReciverEvent
                    // slices the version bytes at offset 82 from it and passes the whole array to
                    // the layout parsers.
                    Allbytes = new byte[55572];
                    // No parsing happens here. HandleReciverEvent reads Allbytes and chooses the
                    // parser, so the buffer has to keep this size until then.
                    await ReadAllBytes();
                    ClosePort();
                }
                catch (System.Exception e)
                {
                    // The failure reaches the caller only through the "Fail" progress event with
                    // zero counts. Read itself does not rethrow.
                    UpdateProgress?.Invoke("Fail", 0,0);
                    ClosePort();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
            }
        }

        /// <summary>
        /// 校频写频流程
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public override async Task Write(string com)
        {
            // Write opens the port, picks one of three layouts from the stored software version,
            // builds that structure and sends it step by step. Unlike Read, it leaves PageLength
            // as it is and passes 1024 straight to WriteByOperationType.
            if (serial.SerialOpen(com))
            {
                try
                {
                    // The package counter is reset and the stream put into Handshake state before
                    // anything else, so every write counts its packages from 0.
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Handshake;
                    // The layout starts as 2, the newest. It stays 2 when the parameter data is
                    // missing, the version text does not start with "V", or it has fewer than four
                    // numeric parts.
                    int isNew = 2;
                    // The version comes from the parameter model stored in hashTable, whatever was
                    // last read or opened. The connected radio is not queried again here.
                    if (hashTable.ContainsKey("HA1G_ParaData"))
                    {
                        // If the entry exists but is not an HA1G_Para, the as-cast gives null. The
                        // SoftwareVersion access then throws, and the catch below reports "Fail".
                        var paraData = hashTable["HA1G_ParaData"] as HA1G_Para;
                        if (!string.IsNullOrEmpty(paraData.SoftwareVersion)
                            && paraData.SoftwareVersion.Length > 1
                            && paraData.SoftwareVersion.StartsWith("V"))
                        {
                            // Substring(1) drops the leading "V" before splitting on dots. Parts
                            // after the fourth are ignored, and a non-numeric part among the first
                            // four keeps isNew at 2.
                            string[] ss = paraData.SoftwareVersion.Substring(1).Split('.');
                            if (ss.Length >= 4
                                && int.TryParse(ss[0], out int x1)
                                && int.TryParse(ss[1], out int x2)
                                && int.TryParse(ss[2], out int x3)
                                && int.TryParse(ss[3], out int x4))
                            {
                                if (x1 == 1 && x2 == 1 && x3 <= 10 && x4 <= 10)
                                {
                                    isNew = 0;
                                }
                                else if (x1 == 1 && x2 == 1 && x3 < 13)
                                {
                                    isNew = 1;
                                }
                            }
                        }
                    }

                    // The three branches run the same sequence on different structures: progress
                    // size, factory defaults, user data, error handler, write steps, finish
                    // sequence, close. A change to one branch usually calls for the same change in
                    // the other two.
                    if (isNew == 0)
                    {
                        // ProgramData is used only for versions 1.1.x.y with x and y both at most
                        // 10.
                        var programData = new ProgramData();
                        // The reserved tail is subtracted so progress counts only the bytes that
                        // are actually sent.
                        AllStepsLen = Marshal.SizeOf(programData) - (programData).Reserved.Length;
                        // Factory defaults are filled in before the user data. GetAllInfor then
                        // overwrites the live sections, while outFactoryData keeps the defaults.
                        InitFactoryData(ref programData);
                        // False means a required table key was missing or encoding threw. In that
                        // case nothing is sent, neither the finish nor the fail sequence goes out,
                        // and progress reports "Fail" with 1 of 1.
                        if (GetAllInfor(ref programData))
                        {
                            // The fail handler is set before writing starts so an error raised
                            // during the steps sends the abort sequence to the radio.
                            ReadOrWriteErrorHandle = SendFailHandle;

                            // The first member of NewCloneTypeEnum is skipped. Every later member
                            // becomes one write step, in declaration order.
                            var operations =
                                Enum.GetValues(typeof(NewCloneTypeEnum))
                                .Cast<NewCloneTypeEnum>()
                                .Skip(1)
                                .ToList();
                            // The step list and the structure are passed together, and the generic
                            // arguments name this branch's structure type. 1024 is the page
                            // length, the same one Read uses.
                            await this.WriteByOperationType<NewCloneTypeEnum, ProgramData>(operations, programData, 1024);
                            // The finish sequence runs only after every step has been awaited.
                            // Sending it earlier would end the session with data still unsent.
                            await SendFinishHandle();
                            // The port is closed only after SendFinishHandle returns. That method
                            // blocks through its own delays, so its last command has been given
                            // time to go out.
                            ClosePort();
                        }
                        else
                        {
                            UpdateProgress?.Invoke("Fail", 1, 1);
                            ClosePort();
                        }
                    }
                    else if (isNew == 2)
                    {
                        // This branch is the newest layout and the default. CreateBinFile also
                        // always uses ProgramData_2, whatever the radio version is.
                        var programData = new ProgramData_2();
                        // Progress for the newest layout counts its own struct size less its
                        // reserved tail, so the total differs from the other branches.
                        AllStepsLen = Marshal.SizeOf(programData) - (programData).Reserved.Length;
                        InitFactoryData(ref programData);
                        if (GetAllInfor(ref programData))
                        {
                            ReadOrWriteErrorHandle = SendFailHandle;

                            var operations =
                                Enum.GetValues(typeof(NewCloneTypeEnum))
                                .Cast<NewCloneTypeEnum>()
                                .Skip(1)
                                .ToList();
                            // This is the same NewCloneTypeEnum step list as the other two
                            // branches. Only the structure type passed with it differs.
                            await this.WriteByOperationType<NewCloneTypeEnum, ProgramData_2>(operations, programData, 1024);
                            await SendFinishHandle();
                            ClosePort();
                        }
                        else
                        {
                            UpdateProgress?.Invoke("Fail", 1, 1);
                            ClosePort();
                        }
                    }
                    else
                    {
                        // isNew == 1 falls here: the middle layout with VFO scan data.
                        var programData = new ProgramData_1();
                        AllStepsLen = Marshal.SizeOf(programData) - (programData).Reserved.Length;
                        InitFactoryData(ref programData);
                        if (GetAllInfor(ref programData))
                        {
                            ReadOrWriteErrorHandle = SendFailHandle;

                            var operations =
                               Enum.GetValues(typeof(NewCloneTypeEnum))
                               .Cast<NewCloneTypeEnum>()
                               .Skip(1)
                               .ToList();
                            await this.WriteByOperationType<NewCloneTypeEnum, ProgramData_1>(operations, programData, 1024);
                            await SendFinishHandle();
                            ClosePort();
                        }
                        else
                        {
                            UpdateProgress?.Invoke("Fail", 1, 1);
                            ClosePort();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception from the version check or a layout build ends here. The port
                    // is closed, but this catch does not send the fail sequence itself.
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
            }
        }

        /// <summary>
        /// 读取软件版本
        /// </summary>
        /// <returns></returns>
        public async Task<int> ReadRadioVer()
        {
            int irdataNotModelNum = 0;
            // Exceptions from the read are logged and not rethrown, so a caller cannot tell a
            // failed version read from a good one by the return value.
            try
            {
                IsReadRadioVer = true;
                // Only one item is read here. IsReadRadioVer stays true for the whole call so
                // feedback goes to the step handler. The returned count is always 0.
                await ReadItemBytes((int)NewCloneTypeEnum.radioVer, 1);


            }
            catch (System.Exception e)
            {
                LogsUtil.Error($"ReadRadioVer:{e.ToString()} ");
            }
            // The flag is reset outside the try so a failed read does not leave later full reads
            // stuck in version mode.
            IsReadRadioVer = false;
            return irdataNotModelNum;
        }

        /// <summary>
        /// 写入模式读取当前类型对应值
        /// </summary>
        /// <param name="type"></param>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public async Task ReadCurrentTypeHandle(int type, string typeName, byte[] bytes)
        {
            // Places bytes into DataByteArray at the offset named by typeName. The method awaits
            // nothing, so it runs to completion synchronously and the task it returns is already
            // finished.
            int address = 0;
            // Enum.Parse is case-sensitive here. It also accepts a numeric string, which is then
            // taken directly as the offset.
            try
            {
                // The enum member's numeric value is used as the byte offset into DataByteArray.
                // If the name is unknown, the address stays 0 and the bytes are copied to the
                // start of the array.
                address = (int)Enum.Parse(typeof(NewFileAddrReadEnum), typeName);
            }
            catch (Exception e)
            {
                // The message includes typeName, so the unmatched name can be found in the log.
                // Execution continues with address 0.
                LogsUtil.Error(@$"C3-NewHandleReciverFeedbackEvent下NewFileAddrReadEnum枚举值不包含{typeName} ");
            }

            // DataByteArray must already be allocated and large enough for address plus
            // bytes.Length, or Array.Copy throws.
            System.Array.Copy(bytes, 0, DataByteArray, address, bytes.Length);
           

        }


        /// <summary>
        /// Write registers this as ReadOrWriteErrorHandle. It awaits nothing and blocks the calling
        /// thread with Wait for about 130 ms in all, so the task it returns is already complete.
        /// </summary>
        public async Task SendFailHandle()
        {
            // The fail and finish sequences differ only in the second argument of the first
            // command (0 here, 1 in SendFinishHandle). Both end with command 111.
            serial.DataSend(GetStepReadStr(109, 0, 0));
            // The blocking delays give the radio time to take each command before the next one is
            // sent.
            Task.Delay(30).Wait();
            // In both sequences command 111 follows command 109 after 30 ms. The trailing 100 ms
            // wait holds the caller before control returns.
            serial.DataSend(GetStepReadStr(111, 0, 0));
            Task.Delay(100).Wait();
        }

        /// <summary>
        /// Write awaits this after the last step and only then closes the port. Of the two frames
        /// sent, only GetStepReadStr(109, 1, 0) differs from SendFailHandle.
        /// </summary>
        public async Task SendFinishHandle()
        {
            // Same two commands as SendFailHandle, but the argument 1 marks a completed write.
            serial.DataSend(GetStepReadStr(109, 1, 0));
            Task.Delay(30).Wait();
            serial.DataSend(GetStepReadStr(111, 0, 0));
            Task.Delay(100).Wait();
        }

        /// <summary>
        /// 读取bin文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public override async Task<bool> Open(string filePath)
        {
            // Loads a user file into the shared table. A null or empty path returns false and
            // keeps the current data, and any reader exception is logged and also returns false.
            try
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    // The previous table is replaced as a whole, including any commissioning model
                    // added by ReadJsonFile. True is returned whenever the reader returns without
                    // throwing.
                    hashTable = HA1GReader.ReadJsonFile_HA1GCps(filePath);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Builds the image with CreateBinFile and writes all of Allbytes to filePath. If the build
        /// fails, nothing is written and false is returned. A file-system exception is logged and
        /// also gives false.
        /// </summary>
        public override bool GenerateBinFile(string filePath)
        {
            try
            {
                if (CreateBinFile())
                {
                    using (var stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        // Allbytes at this point is the 65466-byte image CreateBinFile has just
                        // built, written from the start of the file.
                        stream.Write(Allbytes, 0, Allbytes.Length);
                        stream.Close();
                    }
                    return true;
                }
                else { return false; }
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Loads the commissioning model from filePath and stores it in the current table under
        /// HA1G_CommissioningData, where CreateBinFile later reads it.
        /// </summary>
        public override bool ReadJsonFile(string filePath)
        {
            try
            {
                // A null model leaves any earlier commissioning data in place.
                var model = HA1GReader.GetHA1GFile(filePath);
                if (model == null)
                {
                    return false;
                }
                // Remove does nothing when the key is absent, so the pair always leaves exactly
                // one commissioning entry. HA1G_Table is static, so the entry is shared by every
                // instance.
                HA1G_Table.Remove("HA1G_CommissioningData");
                HA1G_Table.Add("HA1G_CommissioningData", model);
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 生成bin文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool CreateBinFile()
        {

            // Builds the file image in Allbytes: the newest program layout first, then the
            // commissioning block in the last 2048 bytes. GenerateBinFile writes the result. A
            // false return leaves Allbytes as it was before the call.
            try
            {
                // The bin file is always built in the newest layout, whatever the radio version.
                var data = new ProgramData_2();
                // The order matches Write: factory defaults first, then the user data. GetAllInfor
                // fails when the table lacks a required key, and nothing is built then.
                InitFactoryData(ref data);
                if (GetAllInfor(ref data))
                {
                    // The struct bytes go in at offset 0, and the rest of the new array is zero.
                    // Anything this image puts at or past offset 63418 is carried into the block
                    // below and partly overwritten by the block's own fields.
                    byte[] bytes = CommUtil.StructureToByteArray(data);
                    // 65466 = 63418 + 2048. The program image sits at offset 0 and the 2048-byte
                    // commissioning block fills the tail.
                    Allbytes = new byte[65466];
                    bytes.CopyTo(Allbytes, 0);
                    // 2048 is the block length. 63418 + 2048 equals the array length, so Skip and
                    // Take yield exactly 2048 bytes.
                    int count = 2048;
                    // The block is edited on a copy and copied back at the end. All indexes below
                    // are relative to offset 63418.
                    byte[] c = Allbytes.Skip(63418).Take(count).ToArray();
                    // This needs ReadJsonFile to have run first. If no commissioning model is
                    // stored, x is null, the first field access throws, and the method returns
                    // false.
                    HA1G_TunerModel x = HA1G_Table["HA1G_CommissioningData"] as HA1G_TunerModel;
                    // Each CopyModifyToTotal call gets the previous block, a source array, a byte
                    // count and an offset. Its result is the block the following lines write to,
                    // through to total10, which is copied back at the end.
                    byte[] w = Encoding.ASCII.GetBytes("ABCD");
                    // The block begins with marker "ABCD" at bytes 0–3. Each later section also
                    // starts with its own 4-byte ASCII marker.
                    var total = DataConvertUtil.CopyModifyToTotal(c, w, 4, 0);  //ABCD
                    // Bytes 4–48 hold three power tables of 15 one-byte entries each: V1 at 4–18,
                    // V2 at 19–33, U1 at 34–48. Each value is cast to byte, so only its low 8 bits
                    // are kept.
                    total[4] = (byte)x.Power_V1_Power1;
                    total[5] = (byte)x.Power_V1_Power2;
                    total[6] = (byte)x.Power_V1_Power3;
                    total[7] = (byte)x.Power_V1_Power4;
                    total[8] = (byte)x.Power_V1_Power5;
                    total[9] = (byte)x.Power_V1_Power6;
                    total[10] = (byte)x.Power_V1_Power7;
                    total[11] = (byte)x.Power_V1_Power8;
                    total[12] = (byte)x.Power_V1_Power9;
                    total[13] = (byte)x.Power_V1_Power10;
                    total[14] = (byte)x.Power_V1_Power11;
                    total[15] = (byte)x.Power_V1_Power12;
                    total[16] = (byte)x.Power_V1_Power13;
                    total[17] = (byte)x.Power_V1_Power14;
                    total[18] = (byte)x.Power_V1_Power15;

                    total[19] = (byte)x.Power_V2_Power1;
                    total[20] = (byte)x.Power_V2_Power2;
                    total[21] = (byte)x.Power_V2_Power3;
                    total[22] = (byte)x.Power_V2_Power4;
                    total[23] = (byte)x.Power_V2_Power5;
                    total[24] = (byte)x.Power_V2_Power6;
                    total[25] = (byte)x.Power_V2_Power7;
                    total[26] = (byte)x.Power_V2_Power8;
                    total[27] = (byte)x.Power_V2_Power9;
                    total[28] = (byte)x.Power_V2_Power10;
                    total[29] = (byte)x.Power_V2_Power11;
                    total[30] = (byte)x.Power_V2_Power12;
                    total[31] = (byte)x.Power_V2_Power13;
                    total[32] = (byte)x.Power_V2_Power14;
                    total[33] = (byte)x.Power_V2_Power15;

                    total[34] = (byte)x.Power_U1_Power1;
                    total[35] = (byte)x.Power_U1_Power2;
                    total[36] = (byte)x.Power_U1_Power3;
                    total[37] = (byte)x.Power_U1_Power4;
                    total[38] = (byte)x.Power_U1_Power5;
                    total[39] = (byte)x.Power_U1_Power6;
                    total[40] = (byte)x.Power_U1_Power7;
                    total[41] = (byte)x.Power_U1_Power8;
                    total[42] = (byte)x.Power_U1_Power9;
                    total[43] = (byte)x.Power_U1_Power10;
                    total[44] = (byte)x.Power_U1_Power11;
                    total[45] = (byte)x.Power_U1_Power12;
                    total[46] = (byte)x.Power_U1_Power13;
                    total[47] = (byte)x.Power_U1_Power14;
                    total[48] = (byte)x.Power_U1_Power15;


                    byte[] w1 = Encoding.ASCII.GetBytes("EFGH");

                    // Marker "EFGH" takes bytes 49–52 and the level byte is 53.
                    var total1 = DataConvertUtil.CopyModifyToTotal(total, w1, 4, 49);  //EFGH
                    // The level takes one byte, so values above 255 keep only their low 8 bits:
                    // 260 is stored as 4.
                    total1[53] = (byte)x.Level;

                    // From byte 54, each frequency point takes 4 bytes in the order narrow-on,
                    // wide-on, narrow-off, wide-off. 18 points × 4 = 72 bytes, ending at 125.
                    total1[54] = (byte)x.NarrowOn_V1_136000000;
                    // Bytes 54–89 hold nine V1 points named 136000000 to 174000000. They step by
                    // 5000000 except for the last, which steps by 3000000.
                    total1[55] = (byte)x.WideOn_V1_136000000;
                    total1[56] = (byte)x.NarrowOff_V1_136000000;
                    total1[57] = (byte)x.WideOff_V1_136000000;

                    total1[58] = (byte)x.NarrowOn_V1_141000000;
                    total1[59] = (byte)x.WideOn_V1_141000000;
                    total1[60] = (byte)x.NarrowOff_V1_141000000;
                    total1[61] = (byte)x.WideOff_V1_141000000;

                    total1[62] = (byte)x.NarrowOn_V1_146000000;
                    total1[63] = (byte)x.WideOn_V1_146000000;
                    total1[64] = (byte)x.NarrowOff_V1_146000000;
                    total1[65] = (byte)x.WideOff_V1_146000000;

                    total1[66] = (byte)x.NarrowOn_V1_151000000;
                    total1[67] = (byte)x.WideOn_V1_151000000;
                    total1[68] = (byte)x.NarrowOff_V1_151000000;
                    total1[69] = (byte)x.WideOff_V1_151000000;

                    total1[70] = (byte)x.NarrowOn_V1_156000000;
                    total1[71] = (byte)x.WideOn_V1_156000000;
                    total1[72] = (byte)x.NarrowOff_V1_156000000;
                    total1[73] = (byte)x.WideOff_V1_156000000;

                    total1[74] = (byte)x.NarrowOn_V1_161000000;
                    total1[75] = (byte)x.WideOn_V1_161000000;
                    total1[76] = (byte)x.NarrowOff_V1_161000000;
                    total1[77] = (byte)x.WideOff_V1_161000000;

                    total1[78] = (byte)x.NarrowOn_V1_166000000;
                    total1[79] = (byte)x.WideOn_V1_166000000;
                    total1[80] = (byte)x.NarrowOff_V1_166000000;
                    total1[81] = (byte)x.WideOff_V1_166000000;

                    total1[82] = (byte)x.NarrowOn_V1_171000000;
                    total1[83] = (byte)x.WideOn_V1_171000000;
                    total1[84] = (byte)x.NarrowOff_V1_171000000;
                    total1[85] = (byte)x.WideOff_V1_171000000;

                    total1[86] = (byte)x.NarrowOn_V1_174000000;
                    total1[87] = (byte)x.WideOn_V1_174000000;
                    total1[88] = (byte)x.NarrowOff_V1_174000000;
                    total1[89] = (byte)x.WideOff_V1_174000000;

                    // The single V2 point takes bytes 90–93, between the V1 points and the eight
                    // U1 points that fill bytes 94–125.
                    total1[90] = (byte)x.NarrowOn_V2_223500000;
                    total1[91] = (byte)x.WideOn_V2_223500000;
                    total1[92] = (byte)x.NarrowOff_V2_223500000;
                    total1[93] = (byte)x.WideOff_V2_223500000;

                    // U1 points run from 400000000 to 470000000 in steps of 10000000, four bytes
                    // each.
                    total1[94] = (byte)x.NarrowOn_U1_400000000;
                    total1[95] = (byte)x.WideOn_U1_400000000;
                    total1[96] = (byte)x.NarrowOff_U1_400000000;
                    total1[97] = (byte)x.WideOff_U1_400000000;

                    total1[98] = (byte)x.NarrowOn_U1_410000000;
                    total1[99] = (byte)x.WideOn_U1_410000000;
                    total1[100] = (byte)x.NarrowOff_U1_410000000;
                    total1[101] = (byte)x.WideOff_U1_410000000;

                    total1[102] = (byte)x.NarrowOn_U1_420000000;
                    total1[103] = (byte)x.WideOn_U1_420000000;
                    total1[104] = (byte)x.NarrowOff_U1_420000000;
                    total1[105] = (byte)x.WideOff_U1_420000000;

                    total1[106] = (byte)x.NarrowOn_U1_430000000;
                    total1[107] = (byte)x.WideOn_U1_430000000;
                    total1[108] = (byte)x.NarrowOff_U1_430000000;
                    total1[109] = (byte)x.WideOff_U1_430000000;

                    total1[110] = (byte)x.NarrowOn_U1_440000000;
                    total1[111] = (byte)x.WideOn_U1_440000000;
                    total1[112] = (byte)x.NarrowOff_U1_440000000;
                    total1[113] = (byte)x.WideOff_U1_440000000;

                    total1[114] = (byte)x.NarrowOn_U1_450000000;
                    total1[115] = (byte)x.WideOn_U1_450000000;
                    total1[116] = (byte)x.NarrowOff_U1_450000000;
                    total1[117] = (byte)x.WideOff_U1_450000000;

                    total1[118] = (byte)x.NarrowOn_U1_460000000;
                    total1[119] = (byte)x.WideOn_U1_460000000;
                    total1[120] = (byte)x.NarrowOff_U1_460000000;
                    total1[121] = (byte)x.WideOff_U1_460000000;

                    total1[122] = (byte)x.NarrowOn_U1_470000000;
                    total1[123] = (byte)x.WideOn_U1_470000000;
                    total1[124] = (byte)x.NarrowOff_U1_470000000;
                    total1[125] = (byte)x.WideOff_U1_470000000;

                    byte[] w2 = Encoding.ASCII.GetBytes("IJKL");
                    // Marker "IJKL" takes bytes 126–129. Six 5-byte groups follow (V1, V2, U1;
                    // narrow then wide). Each group holds MIC, a 2-byte tx value, CTC and CDC: V1
                    // narrow is 130, 131–132, 133, 134.
                    var total2 = DataConvertUtil.CopyModifyToTotal(total1, w2, 4, 126); //IJKL

                    total2[130] = (byte)x.V1_Narrow_MIC;
                    // NumToDoubleBytes turns the tx value into the two bytes placed at 131–132.
                    // The same false argument is passed for all six tx values, so they share one
                    // byte order.
                    var total2_1 = DataConvertUtil.NumToDoubleBytes(x.V1_Narrow_tx, false);
                    var total3 = DataConvertUtil.CopyModifyToTotal(total2, total2_1, 2, 131);
                    total3[133] = (byte)x.V1_Narrow_CTC;
                    total3[134] = (byte)x.V1_Narrow_CDC;

                    // V1 wide follows at 135–139 in the same five-byte pattern. Each later group
                    // starts five bytes after the one before it.
                    total3[135] = (byte)x.V1_Wide_MIC;
                    var total3_1 = DataConvertUtil.NumToDoubleBytes(x.V1_Wide_tx, false);
                    var total4 = DataConvertUtil.CopyModifyToTotal(total3, total3_1, 2, 136);
                    total4[138] = (byte)x.V1_Wide_CTC;
                    total4[139] = (byte)x.V1_Wide_CDC;

                    total4[140] = (byte)x.V2_Narrow_MIC;
                    var total4_1 = DataConvertUtil.NumToDoubleBytes(x.V2_Narrow_tx, false);
                    var total5 = DataConvertUtil.CopyModifyToTotal(total4, total4_1, 2, 141);
                    total5[143] = (byte)x.V2_Narrow_CTC;
                    total5[144] = (byte)x.V2_Narrow_CDC;

                    total5[145] = (byte)x.V2_Wide_MIC;
                    var total5_1 = DataConvertUtil.NumToDoubleBytes(x.V2_Wide_tx, false);
                    var total6 = DataConvertUtil.CopyModifyToTotal(total5, total5_1, 2, 146);
                    total6[148] = (byte)x.V2_Wide_CTC;
                    total6[149] = (byte)x.V2_Wide_CDC;

                    // U1 narrow at 150–154 and U1 wide at 155–159 complete this section just
                    // before the next marker at 160.
                    total6[150] = (byte)x.U1_Narrow_MIC;
                    var total6_1 = DataConvertUtil.NumToDoubleBytes(x.U1_Narrow_tx, false);
                    var total7 = DataConvertUtil.CopyModifyToTotal(total6, total6_1, 2, 151);
                    total7[153] = (byte)x.U1_Narrow_CTC;
                    total7[154] = (byte)x.U1_Narrow_CDC;

                    total7[155] = (byte)x.U1_Wide_MIC;
                    var total7_1 = DataConvertUtil.NumToDoubleBytes(x.U1_Wide_tx, false);
                    var total8 = DataConvertUtil.CopyModifyToTotal(total7, total7_1, 2, 156);
                    total8[158] = (byte)x.U1_Wide_CTC;
                    total8[159] = (byte)x.U1_Wide_CDC;

                    byte[] w3 = Encoding.ASCII.GetBytes("MNOP");
                    // Marker "MNOP" takes bytes 160–163.
                    var total9 = DataConvertUtil.CopyModifyToTotal(total8, w3, 4, 160);

                    // The voltage is written as 16-bit binary text, low byte first at 164 and high
                    // byte at 165. 300 gives "0000000100101100", so byte 164 is 0x2C and byte 165
                    // is 0x01.
                    string voltageInt2 = DataConvertUtil.Int10ToInt2(x.Voltage, 16);
                    total9[164] = Convert.ToByte(Convert.ToInt32(voltageInt2.Substring(8), 2));
                    total9[165] = Convert.ToByte(Convert.ToInt32(voltageInt2.Substring(0, 8), 2));

                    byte[] w4 = Encoding.ASCII.GetBytes("QRST");
                    // Marker "QRST" takes bytes 166–169. The VOX threshold follows at 170–171, low
                    // byte first, the same way as the voltage.
                    var total10 = DataConvertUtil.CopyModifyToTotal(total9, w4, 4, 166);

                    // This uses the same split as the voltage: 1000 gives "0000001111101000", so
                    // byte 170 is 0xE8 and byte 171 is 0x03.
                    string VOX_ThresholdInt2 = DataConvertUtil.Int10ToInt2(x.VOX_Threshold, 16);
                    total10[170] = Convert.ToByte(Convert.ToInt32(VOX_ThresholdInt2.Substring(8), 2));
                    total10[171] = Convert.ToByte(Convert.ToInt32(VOX_ThresholdInt2.Substring(0, 8), 2));


                    // Only the edited 2048-byte block is copied back. The program image before
                    // offset 63418 is unchanged.
                    total10.CopyTo(Allbytes, 63418);  //将表头写入字节数组中
                    // Bytes 172–2047 of the block are not set here. They keep what was copied from
                    // Allbytes at the start.
                    return true;
                }
                // Reached when GetAllInfor returns false. Allbytes has not been replaced at that
                // point.
                return false;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 初始化出厂设置数据
        /// </summary>
        /// <param name="data"></param>
        private void InitFactoryData(ref ProgramData data)
        {
            // Fills only data.outFactoryData from the factory JSON and leaves the live sections to
            // GetAllInfor. This overload is for ProgramData, whose factory section uses the
            // original scan encoder and has no VFO scan entry.
            try
            {
                // The factory JSON is reloaded from disk on every call, independent of the user's
                // hashTable.
                var hashTable = GetHA1GFactoryData();
                // A null factory table skips the whole section and leaves data.outFactoryData
                // unchanged. So does an exception from the reader, which the catch logs.
                if (hashTable != null)
                {
                    // The section is built locally and assigned to data only at the end. Any key
                    // missing from the factory file leaves that part as a new OutFactoryData holds
                    // it.
                    var factoryData = new OutFactoryData();

                    // These empty lists are what the zone, settings, scan and alarm encoders
                    // receive when the factory file has no zone or channel key. If the key exists
                    // but holds another type, the as-cast sets the list to null, and that null is
                    // passed on.
                    var channelList = new List<HA1G_Channel>();
                    var zoneList = new List<HA1G_Zone>();
                    if (hashTable.ContainsKey("HA1G_ChannelData"))
                    {
                        channelList = hashTable["HA1G_ChannelData"] as List<HA1G_Channel>;
                        if (channelList != null)
                        {
                            // chNum stores the full list count, cast to byte, while only as many
                            // slots as channelInfo holds are filled. A list of 256 channels wraps
                            // chNum to 0.
                            factoryData.chNum = (byte)channelList.Count;
                            // Factory channels are taken in file order with no ChannelStatus
                            // filter and no VFO-C insertion, unlike the live channel list in
                            // GetAllInfor.
                            for (int i = 0; i < channelList.Count; ++i)
                            {
                                if (i < data.outFactoryData.channelInfo.Length)
                                {
                                    // Each factory channel goes through the same encoder
                                    // GetAllInfor uses for live channels.
                                    factoryData.channelInfo[i] = HA1GReader.GetChDataBytesByModel(channelList[i]);
                                }
                            }
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_ZoneData"))
                    {
                        zoneList = hashTable["HA1G_ZoneData"] as List<HA1G_Zone>;
                        if (zoneList != null)
                        {
                            // zoneNum also keeps the full list count cast to byte, while only
                            // zones within the capacity of zoneInfo are encoded.
                            factoryData.zoneNum = (byte)zoneList.Count;
                            for (int i = 0; i < zoneList.Count; ++i)
                            {
                                if (i < data.outFactoryData.zoneInfo.Length)
                                {
                                    // Zones are encoded against the full factory channel list
                                    // gathered above.
                                    factoryData.zoneInfo[i] = HA1GReader.GetZoneDataBytesByModel(zoneList[i], channelList);
                                }
                            }
                        }
                    }

                    if (hashTable.ContainsKey("HA1G_SettingsData"))
                    {
                        var setting = hashTable["HA1G_SettingsData"] as HA1G_Settings;
                        if (setting != null)
                        {
                            // Settings take the factory zone and channel lists as context, in the
                            // same argument order as in GetAllInfor.
                            factoryData.settingData = HA1GReader.GetSettingBytesByModel(setting, zoneList, channelList);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_ScanData"))
                    {
                        var scanList = hashTable["HA1G_ScanData"] as List<HA1G_Scan>;
                        if (scanList != null && scanList.Count > 0)
                        {
                            // Only the first scan, alarm and DTMF entry of the factory data goes
                            // into the factory section.
                            factoryData.scanInfo = HA1GReader.GetScanDataBytesByModel(scanList[0], channelList);
                        }
                    }

                    if (hashTable.ContainsKey("HA1G_EmerData"))
                    {
                        var alarmList = hashTable["HA1G_EmerData"] as List<HA1G_Emer>;
                        if (alarmList != null && alarmList.Count > 0)
                        {
                            factoryData.alarmInfo = HA1GReader.GetAlarmDataBytesByModel(alarmList[0], channelList);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_DTMFComm"))
                    {
                        var comm = hashTable["HA1G_DTMFComm"] as HA1G_DTMFComm;
                        if (comm != null)
                        {
                            // The DTMF common block is a single object, not a list, so it is
                            // encoded whole.
                            factoryData.dtmfComm = HA1GReader.GetDTMFCommDataBytesByModel(comm);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_DTMFData"))
                    {
                        var dtmfList = hashTable["HA1G_DTMFData"] as List<HA1G_DTMF>;
                        if (dtmfList != null && dtmfList.Count > 0)
                        {
                            factoryData.dtmfConfig = HA1GReader.GetDTMFDataBytesByModel(dtmfList[0]);
                        }
                    }
                    data.outFactoryData = factoryData;
                }
            }
            catch (Exception e)
            {
                // Errors are only logged. The data keeps whatever factory section it had, and the
                // caller goes on to GetAllInfor.
                LogsUtil.Info(e.ToString());
            }
        }

        /// <summary>
        /// ProgramData_1 variant with the same steps. It builds a NewOutFactoryData, encodes the
        /// first factory scan with the new scan encoder, and adds the first factory VFO scan entry.
        /// </summary>
        private void InitFactoryData(ref ProgramData_1 data)
        {
            try
            {
                var hashTable = GetHA1GFactoryData();
                if (hashTable != null)
                {
                    var factoryData = new NewOutFactoryData();

                    var channelList = new List<HA1G_Channel>();
                    var zoneList = new List<HA1G_Zone>();

                    if (hashTable.ContainsKey("HA1G_ChannelData"))
                    {
                        channelList = hashTable["HA1G_ChannelData"] as List<HA1G_Channel>;
                        if (channelList != null)
                        {
                            factoryData.chNum = (byte)channelList.Count;
                            for (int i = 0; i < channelList.Count; ++i)
                            {
                                if (i < data.outFactoryData.channelInfo.Length)
                                {
                                    factoryData.channelInfo[i] = HA1GReader.GetChDataBytesByModel(channelList[i]);
                                }
                            }
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_ZoneData"))
                    {
                        zoneList = hashTable["HA1G_ZoneData"] as List<HA1G_Zone>;
                        if (zoneList != null)
                        {
                            factoryData.zoneNum = (byte)zoneList.Count;
                            for (int i = 0; i < zoneList.Count; ++i)
                            {
                                if (i < data.outFactoryData.zoneInfo.Length)
                                {
                                    factoryData.zoneInfo[i] = HA1GReader.GetZoneDataBytesByModel(zoneList[i], channelList);
                                }
                            }
                        }
                    }

                    if (hashTable.ContainsKey("HA1G_SettingsData"))
                    {
                        var setting = hashTable["HA1G_SettingsData"] as HA1G_Settings;
                        if (setting != null)
                        {
                            factoryData.settingData = HA1GReader.GetSettingBytesByModel(setting, zoneList, channelList);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_ScanData"))
                    {
                        var scanList = hashTable["HA1G_ScanData"] as List<HA1G_Scan>;
                        if (scanList != null && scanList.Count > 0)
                        {
                            // GetNewScanDataBytesByModel is also the encoder GetAllInfor uses for
                            // scans in this layout.
                            factoryData.scanInfo = HA1GReader.GetNewScanDataBytesByModel(scanList[0], channelList);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_VFOScanData"))
                    {
                        var vfoScanList = hashTable["HA1G_VFOScanData"] as List<HA1G_VFOScan>;
                        if (vfoScanList != null && vfoScanList.Count > 0)
                        {
                            // Only the first VFO scan entry is used. An empty or wrong-typed list
                            // leaves vFOScanInfo as the new section holds it.
                            factoryData.vFOScanInfo = HA1GReader.GetVFOScanDataByModel(vfoScanList[0]);
                        }
                    }

                    if (hashTable.ContainsKey("HA1G_EmerData"))
                    {
                        var alarmList = hashTable["HA1G_EmerData"] as List<HA1G_Emer>;
                        if (alarmList != null && alarmList.Count > 0)
                        {
                            factoryData.alarmInfo = HA1GReader.GetAlarmDataBytesByModel(alarmList[0], channelList);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_DTMFComm"))
                    {
                        var comm = hashTable["HA1G_DTMFComm"] as HA1G_DTMFComm;
                        if (comm != null)
                        {
                            factoryData.dtmfComm = HA1GReader.GetDTMFCommDataBytesByModel(comm);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_DTMFData"))
                    {
                        var dtmfList = hashTable["HA1G_DTMFData"] as List<HA1G_DTMF>;
                        if (dtmfList != null && dtmfList.Count > 0)
                        {
                            factoryData.dtmfConfig = HA1GReader.GetDTMFDataBytesByModel(dtmfList[0]);
                        }
                    }
                    data.outFactoryData = factoryData;
                }
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }

        /// <summary>
        /// ProgramData_2 variant. It matches the ProgramData_1 overload except for the section type
        /// NewOutFactoryData_1 and the _2 zone encoder.
        /// </summary>
        private void InitFactoryData(ref ProgramData_2 data)
        {
            try
            {
                var hashTable = GetHA1GFactoryData();
                if (hashTable != null)
                {
                    var factoryData = new NewOutFactoryData_1();

                    var channelList = new List<HA1G_Channel>();
                    var zoneList = new List<HA1G_Zone>();

                    if (hashTable.ContainsKey("HA1G_ChannelData"))
                    {
                        channelList = hashTable["HA1G_ChannelData"] as List<HA1G_Channel>;
                        if (channelList != null)
                        {
                            factoryData.chNum = (byte)channelList.Count;
                            for (int i = 0; i < channelList.Count; ++i)
                            {
                                if (i < data.outFactoryData.channelInfo.Length)
                                {
                                    factoryData.channelInfo[i] = HA1GReader.GetChDataBytesByModel(channelList[i]);
                                }
                            }
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_ZoneData"))
                    {
                        zoneList = hashTable["HA1G_ZoneData"] as List<HA1G_Zone>;
                        if (zoneList != null)
                        {
                            factoryData.zoneNum = (byte)zoneList.Count;
                            for (int i = 0; i < zoneList.Count; ++i)
                            {
                                if (i < data.outFactoryData.zoneInfo.Length)
                                {
                                    // The newest layout uses the _2 zone encoder here and in
                                    // GetAllInfor for ProgramData_2. The other layouts use the
                                    // plain one.
                                    factoryData.zoneInfo[i] = HA1GReader.GetZoneDataBytesByModel_2(zoneList[i], channelList);
                                }
                            }
                        }
                    }

                    if (hashTable.ContainsKey("HA1G_SettingsData"))
                    {
                        var setting = hashTable["HA1G_SettingsData"] as HA1G_Settings;
                        if (setting != null)
                        {
                            factoryData.settingData = HA1GReader.GetSettingBytesByModel(setting, zoneList, channelList);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_ScanData"))
                    {
                        var scanList = hashTable["HA1G_ScanData"] as List<HA1G_Scan>;
                        if (scanList != null && scanList.Count > 0)
                        {
                            factoryData.scanInfo = HA1GReader.GetNewScanDataBytesByModel(scanList[0], channelList);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_VFOScanData"))
                    {
                        var vfoScanList = hashTable["HA1G_VFOScanData"] as List<HA1G_VFOScan>;
                        if (vfoScanList != null && vfoScanList.Count > 0)
                        {
                            factoryData.vFOScanInfo = HA1GReader.GetVFOScanDataByModel(vfoScanList[0]);
                        }
                    }

                    if (hashTable.ContainsKey("HA1G_EmerData"))
                    {
                        var alarmList = hashTable["HA1G_EmerData"] as List<HA1G_Emer>;
                        if (alarmList != null && alarmList.Count > 0)
                        {
                            factoryData.alarmInfo = HA1GReader.GetAlarmDataBytesByModel(alarmList[0], channelList);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_DTMFComm"))
                    {
                        var comm = hashTable["HA1G_DTMFComm"] as HA1G_DTMFComm;
                        if (comm != null)
                        {
                            factoryData.dtmfComm = HA1GReader.GetDTMFCommDataBytesByModel(comm);
                        }
                    }
                    if (hashTable.ContainsKey("HA1G_DTMFData"))
                    {
                        var dtmfList = hashTable["HA1G_DTMFData"] as List<HA1G_DTMF>;
                        if (dtmfList != null && dtmfList.Count > 0)
                        {
                            factoryData.dtmfConfig = HA1GReader.GetDTMFDataBytesByModel(dtmfList[0]);
                        }
                    }
                    data.outFactoryData = factoryData;
                }
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }

        /// <summary>
        /// Runs after a read and turns Allbytes into a new hashTable, choosing one of three parsers
        /// from the version bytes. During ReadRadioVer it leaves hashTable alone, so a version-only
        /// read does not replace the stored data.
        /// </summary>
        public override async Task HandleReciverEvent()
        {
            try
            {
                // Version reads never reach the parsers, so hashTable changes only after a full
                // read.
                if (!IsReadRadioVer)
                {
                    // Bytes 82–87 of the read image hold six version bytes. Which of them is
                    // checked decides which parser reads the image.
                    byte[] radioVerByte = Allbytes.Skip(82).Take(6).ToArray();
                    // The old layout is chosen when byte 0 is 0 and byte 1 is below 2, or when
                    // bytes 1–5 are at most 1, 1, 1, 10, 10. Bytes 0..5 = 0,1,x,x,x,x or
                    // y,1,1,1,10,10 are parsed as old.
                    if (radioVerByte != null && radioVerByte.Length == 6
                        && ((radioVerByte[0] == 0 && radioVerByte[1] < 2)
                            || (radioVerByte[1] < 2 && radioVerByte[2] <= 1 && radioVerByte[3] <= 1 && radioVerByte[4] <= 10 && radioVerByte[5] <= 10)))
                    {
                        //老机型
                        hashTable = HA1GReadUtil.GetProgramData(Allbytes);
                    }
                    else if (radioVerByte != null && radioVerByte.Length == 6
                        && ((radioVerByte[0] == 0 && radioVerByte[1] == 2)
                            || (radioVerByte[1] <= 2 && radioVerByte[2] <= 1 && radioVerByte[3] <= 1 && radioVerByte[4] < 13)))
                    {
                        // Middle layout. Bytes 1, 2, 1, 1, 12, 0 fail the old test because byte 1
                        // is 2, then pass here because 2 <= 2, 1 <= 1, 1 <= 1 and 12 < 13. Bytes
                        // starting 0, 2 also land here.
                        hashTable = HA1GReadUtil.GetNewProgramData(Allbytes);
                    }
                    else
                    {
                        // Newest layout, the fallback. Bytes 0, 3, 0, 0, 0, 0 fail both tests
                        // because byte 1 is above 2.
                        hashTable = HA1GReadUtil.GetNewProgramData_2(Allbytes);
                    }
                }
            }
            catch (Exception e)
            {
                // A parser exception is only logged. hashTable keeps the table it had before the
                // read.
                LogsUtil.Info(e.ToString());
            }
        }

        /// <summary>
        /// Routes each received frame. During a full read it goes to the base handler. In every
        /// other case, including writes, the handshake (whose status is Write) and the version
        /// read, it goes to StepHandleReciverFeedbackEvent.
        /// </summary>
        public override async Task HandleReciverFeedbackEvent(byte[] e)
        {
            try
            {
                // Only a full read goes to the base page handler. Writes and the version read go
                // through the step handler.
                if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.Read && !IsReadRadioVer)
                {
                    // The return keeps a read frame from also reaching the step handler below.
                    await base.HandleReciverFeedbackEvent(e);
                    return;
                }
                //写入模式
                await StepHandleReciverFeedbackEvent(e);
            }
            catch (Exception ex)
            {
                // On any handler error, the serial state is reset to Idle and marked finished so
                // the caller's wait ends.
                serial.IsFinish = true;
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Idle;
                UpdateProgress?.Invoke("Fail", 0, 0);
                LogsUtil.Info(ex.ToString());

            }
        }
        /// <summary>
        /// Fills every live section of a ProgramData from hashTable: header, radio info, settings,
        /// zones, channels, scans, alarms and DTMF. It returns false when a key is missing or any
        /// step throws. When a step throws, data may already be partly filled.
        /// </summary>
        public bool GetAllInfor(ref ProgramData data)
        {
            try
            {
                // All nine sections must be present, VFO scan included, even though this layout
                // does not write VFO scan data. A file without any of them is rejected before
                // anything is encoded.
                if (hashTable == null || !hashTable.ContainsKey("HA1G_ParaData") || !hashTable.ContainsKey("HA1G_SettingsData") || !hashTable.ContainsKey("HA1G_ZoneData") || !hashTable.ContainsKey("HA1G_ChannelData") || !hashTable.ContainsKey("HA1G_ScanData") || !hashTable.ContainsKey("HA1G_EmerData") || !hashTable.ContainsKey("HA1G_DTMFComm") || !hashTable.ContainsKey("HA1G_DTMFData") || !hashTable.ContainsKey("HA1G_VFOScanData"))
                {
                    // Returning false here leaves data untouched.
                    return false;
                }

                // Take(4) keeps Magic at exactly four bytes.
                var head = Encoding.ASCII.GetBytes("RCDB");
                // The image header magic is the ASCII text "RCDB".
                data.radioHead.Magic = head.Take(4).ToArray();

                // A wrong-typed parameter entry gives null. Radio info then stays as it was, and
                // SpreadSpectrumMode below is written as 0.
                var para = hashTable["HA1G_ParaData"] as HA1G_Para;
                if (para != null)
                {
                    // The current radioInfo goes in, and the returned value replaces it.
                    data.radioInfo = HA1GReader.GetParaInfo(para, data.radioInfo);
                }

                // Only the channels switched on are written (ChannelStatus: "是否上传", true when in use).
                var channelList = (hashTable["HA1G_ChannelData"] as List<HA1G_Channel>)?.FindAll(l => l.ChannelStatus);
                // Like the channel list, these as-casts give null for a wrong-typed entry. A null
                // list skips its section below, and for channels it counts as having no scan,
                // alarm or DTMF lists.
                var scanList = hashTable["HA1G_ScanData"] as List<HA1G_Scan>;
                var alarmList = hashTable["HA1G_EmerData"] as List<HA1G_Emer>;
                var dtmfList = hashTable["HA1G_DTMFData"] as List<HA1G_DTMF>;
                var zoneList = hashTable["HA1G_ZoneData"] as List<HA1G_Zone>;

                var settings = hashTable["HA1G_SettingsData"] as HA1G_Settings;
                if (settings != null)
                {
                    // Settings are encoded before the VFO-C entry is inserted below, so the
                    // settings encoder sees only the filtered channels.
                    data.settingData = HA1GReader.GetSettingBytesByModel(settings, zoneList, channelList);
                    // The spread-spectrum flag comes from the parameter data, not the settings
                    // model. It is 0 when the parameter data is missing.
                    data.settingData.SpreadSpectrumMode = (byte)(para != null && para.SpreadSpectrumMode ? 1 : 0);
                }

                // Zones are also encoded before the VFO-C insertion, against the filtered channel
                // list. Scans and alarms further down see the list with VFO-C.
                if (zoneList != null)
                {
                    // The stored count is capped at the table capacity. Entries past the capacity
                    // are skipped, not written.
                    data.zoneData.ZoneNum = (ushort)(zoneList.Count > data.zoneData.ZoneList.Length ? data.zoneData.ZoneList.Length : zoneList.Count);
                    // ZoneList takes the sheet index and zoneInfo the encoded zone, and each array
                    // has its own bound check.
                    for (int i = 0; i < zoneList.Count; i++)
                    {
                        var zone = zoneList[i];
                        if (i < data.zoneData.ZoneList.Length)
                        {
                            // AreaSheetIndex.Value throws when it is null. The catch then makes
                            // the whole build return false.
                            data.zoneData.ZoneList[i] = (ushort)zone.AreaSheetIndex.Value;
                        }
                        if (i < data.zoneData.zoneInfo.Length)
                        {
                            data.zoneData.zoneInfo[i] = HA1GReader.GetZoneDataBytesByModel(zone, channelList);
                        }
                    }
                }

                // A null channel list skips channel encoding entirely, so ChNum and channelInfo
                // keep their initial values.
                if (channelList != null)
                {
                    //添加VFO-C
                    if (!channelList.Any(l => l.ChNum == 2))
                    {
                        // The insert changes only the copy returned by FindAll, not hashTable's
                        // list. Index 2 needs at least two filtered channels; with fewer, Insert
                        // throws and the catch returns false. Channels with ChNum 0, 1 and 3
                        // become 0, 1, VFO-C, 3.
                        channelList.Insert(2, new HA1G_Channel()
                        {
                            ChannelSheetName = "VF0-C",
                            ChNum = 2
                        });
                    }
                    // The count is capped at the ChList capacity and, in this layout, stored as a
                    // byte.
                    data.channelData.ChNum = (byte)(channelList.Count > data.channelData.ChList.Length ? data.channelData.ChList.Length : channelList.Count);
                    for (int i = 0; i < channelList.Count; i++)
                    {
                        var channel = channelList[i];
                        if (i < data.channelData.ChList.Length)
                        {
                            // ChList holds list positions, not ChNum values. The inserted VFO-C
                            // entry is therefore always slot 2.
                            data.channelData.ChList[i] = (ushort)i;
                        }
                        if (i < data.channelData.channelInfo.Length)
                        {
                            // 127 means "no scan" for a channel. It is used when the channel has
                            // none or no scan lists exist. An index past the end of the list is
                            // reset to 0, while 127 is kept. These changes are written back into
                            // the channel objects in hashTable.
                            if (channel.Scan_System == null || scanList == null || scanList.Count == 0)
                            {
                                // Worked case with three scan lists: Scan_System 5 becomes 0, 2
                                // stays 2, and 127 stays 127. With no scan lists at all, every
                                // channel gets 127.
                                channel.Scan_System = 127;
                            }
                            else
                            {
                                if (channel.Scan_System >= scanList.Count && channel.Scan_System != 127) { channel.Scan_System = 0; }
                            }
                            // For alarms, 255 means "none". Out-of-range indexes are reset to 0.
                            if (channel.Emer_System == null || alarmList == null || alarmList.Count == 0)
                            {
                                channel.Emer_System = 255;
                            }
                            else
                            {
                                if (channel.Emer_System >= alarmList.Count && channel.Emer_System != 255) { channel.Emer_System = 0; }
                            }
                            // For DTMF, 15 means "none". Out-of-range indexes are reset to 0.
                            if (channel.DTMF_System == null || dtmfList == null || dtmfList.Count == 0)
                            {
                                channel.DTMF_System = 15;
                            }
                            else
                            {
                                if (channel.DTMF_System >= dtmfList.Count && channel.DTMF_System != 15) { channel.DTMF_System = 0; }
                            }
                            // The encoder runs after the three indexes are adjusted, so it sees
                            // the corrected values. The inserted VFO-C channel goes through the
                            // same adjustments.
                            data.channelData.channelInfo[i] = HA1GReader.GetChDataBytesByModel(channel);
                        }
                    }
                }

                if (scanList != null)
                {
                    // In this layout ScanNum is a byte, and the capped count is cast to it.
                    data.scanData.ScanNum = (byte)(scanList.Count > data.scanData.ScanList.Length ? data.scanData.ScanList.Length : scanList.Count);
                    for (int i = 0; i < scanList.Count; i++)
                    {
                        var scan = scanList[i];
                        if (i < data.scanData.ScanList.Length)
                        {
                            // ScanSheetIndex.Value throws when the index is null, and the catch
                            // then makes the whole build return false, as with zones.
                            data.scanData.ScanList[i] = (ushort)scan.ScanSheetIndex.Value;
                        }
                        if (i < data.scanData.scanInfo.Length)
                        {
                            // Scans are encoded against the channel list that now includes VFO-C.
                            data.scanData.scanInfo[i] = HA1GReader.GetScanDataBytesByModel(scan, channelList);
                        }
                    }
                }

                if (alarmList != null)
                {
                    // AlarmNum is also the capped count stored as a byte.
                    data.alarmData.AlarmNum = (byte)(alarmList.Count > data.alarmData.AlarmList.Length ? data.alarmData.AlarmList.Length : alarmList.Count);
                    for (int i = 0; i < alarmList.Count; i++)
                    {
                        var emer = alarmList[i];
                        if (i < data.alarmData.AlarmList.Length)
                        {
                            // AlarmSheetIndex.Value follows the same null rule as the zone and
                            // scan indexes.
                            data.alarmData.AlarmList[i] = (ushort)emer.AlarmSheetIndex.Value;
                        }
                        if (i < data.alarmData.alarmInfo.Length)
                        {
                            data.alarmData.alarmInfo[i] = HA1GReader.GetAlarmDataBytesByModel(emer, channelList);
                        }
                    }
                }

                // The key was checked at the start, so only a wrong-typed entry skips the DTMF
                // common block.
                if (hashTable.ContainsKey("HA1G_DTMFComm"))
                {
                    var comm = hashTable["HA1G_DTMFComm"] as HA1G_DTMFComm;
                    if (comm != null)
                    {
                        data.dTMFData.dtmfComm = HA1GReader.GetDTMFCommDataBytesByModel(comm);
                    }
                }
                if (dtmfList != null)
                {
                    // The DTMF count is capped the same way and stored as a byte in this layout.
                    data.dTMFData.DTMFNum = (byte)(dtmfList.Count > data.dTMFData.DTMFList.Length ? data.dTMFData.DTMFList.Length : dtmfList.Count);
                    for (int i = 0; i < dtmfList.Count; i++)
                    {
                        var dtmf = dtmfList[i];
                        if (i < data.dTMFData.DTMFList.Length)
                        {
                            // DTMFSheetIndex is cast without .Value, unlike the zone, scan and
                            // alarm indexes.
                            data.dTMFData.DTMFList[i] = (ushort)dtmf.DTMFSheetIndex;
                        }
                        if (i < data.dTMFData.DTMFInfo.Length)
                        {
                            data.dTMFData.DTMFInfo[i] = HA1GReader.GetDTMFDataBytesByModel(dtmf);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
            // True is returned even when a wrong-typed entry caused a section to be skipped. Only
            // missing keys and exceptions give false.
            return true;
        }

        /// <summary>
        /// ProgramData_1 version of the build, with the same steps and rules as the ProgramData
        /// overload. It uses ushort counts, the new scan encoder and a VFO scan table, and sets
        /// DataVer[1] to 2.
        /// </summary>
        public bool GetAllInfor(ref ProgramData_1 data)
        {
            try
            {
                if (hashTable == null || !hashTable.ContainsKey("HA1G_ParaData") || !hashTable.ContainsKey("HA1G_SettingsData") || !hashTable.ContainsKey("HA1G_ZoneData") || !hashTable.ContainsKey("HA1G_ChannelData") || !hashTable.ContainsKey("HA1G_ScanData") || !hashTable.ContainsKey("HA1G_EmerData") || !hashTable.ContainsKey("HA1G_DTMFComm") || !hashTable.ContainsKey("HA1G_DTMFData") || !hashTable.ContainsKey("HA1G_VFOScanData"))
                {
                    return false;
                }

                var head = Encoding.ASCII.GetBytes("RCDB");
                data.radioHead.Magic = head.Take(4).ToArray();
                var para = hashTable["HA1G_ParaData"] as HA1G_Para;
                if (para != null)
                {
                    data.radioInfo = HA1GReader.GetParaInfo(para, data.radioInfo);
                    // DataVer[1] = 2 marks the image as the middle layout. It is set only when the
                    // parameter data is present.
                    data.radioVer.DataVer[1] = 2;

                }
                // Only the channels switched on are written (ChannelStatus: "是否上传", true when in use).
                var channelList = (hashTable["HA1G_ChannelData"] as List<HA1G_Channel>)?.FindAll(l => l.ChannelStatus);
                var scanList = hashTable["HA1G_ScanData"] as List<HA1G_Scan>;
                var alarmList = hashTable["HA1G_EmerData"] as List<HA1G_Emer>;
                var dtmfList = hashTable["HA1G_DTMFData"] as List<HA1G_DTMF>;
                var zoneList = hashTable["HA1G_ZoneData"] as List<HA1G_Zone>;

                var settings = hashTable["HA1G_SettingsData"] as HA1G_Settings;
                if (settings != null)
                {
                    // As in the other overloads, settings and zones are encoded before VFO-C is
                    // inserted.
                    data.settingData = HA1GReader.GetSettingBytesByModel(settings, zoneList, channelList);
                    data.settingData.SpreadSpectrumMode = (byte)(para != null && para.SpreadSpectrumMode ? 1 : 0);
                }

                if (zoneList != null)
                {
                    data.zoneData.ZoneNum = (ushort)(zoneList.Count > data.zoneData.ZoneList.Length ? data.zoneData.ZoneList.Length : zoneList.Count);
                    for (int i = 0; i < zoneList.Count; i++)
                    {
                        var zone = zoneList[i];
                        if (i < data.zoneData.ZoneList.Length)
                        {
                            data.zoneData.ZoneList[i] = (ushort)zone.AreaSheetIndex.Value;
                        }
                        if (i < data.zoneData.zoneInfo.Length)
                        {
                            data.zoneData.zoneInfo[i] = HA1GReader.GetZoneDataBytesByModel(zone, channelList);
                        }
                    }
                }

                if (channelList != null)
                {
                    //添加VFO-C
                    if (!channelList.Any(l => l.ChNum == 2))
                    {
                        // The insertion rule is the same as for ProgramData: at least two filtered
                        // channels are needed, and only the copy from FindAll is changed, not
                        // hashTable's list.
                        channelList.Insert(2, new HA1G_Channel()
                        {
                            ChannelSheetName = "VF0-C",
                            ChNum = 2
                        });
                    }
                    // The counts in this layout are ushort, so list sizes above 255 are kept
                    // instead of wrapping.
                    data.channelData.ChNum = (ushort)(channelList.Count > data.channelData.ChList.Length ? data.channelData.ChList.Length : channelList.Count);
                    for (int i = 0; i < channelList.Count; i++)
                    {
                        var channel = channelList[i];
                        if (i < data.channelData.ChList.Length)
                        {
                            data.channelData.ChList[i] = (ushort)i;
                        }
                        if (i < data.channelData.channelInfo.Length)
                        {
                            if (channel.Scan_System == null || scanList == null || scanList.Count == 0)
                            {
                                channel.Scan_System = 127;
                            }
                            else
                            {
                                if (channel.Scan_System >= scanList.Count && channel.Scan_System != 127) { channel.Scan_System = 0; }
                            }
                            if (channel.Emer_System == null || alarmList == null || alarmList.Count == 0)
                            {
                                channel.Emer_System = 255;
                            }
                            else
                            {
                                if (channel.Emer_System >= alarmList.Count && channel.Emer_System != 255) { channel.Emer_System = 0; }
                            }
                            if (channel.DTMF_System == null || dtmfList == null || dtmfList.Count == 0)
                            {
                                channel.DTMF_System = 15;
                            }
                            else
                            {
                                if (channel.DTMF_System >= dtmfList.Count && channel.DTMF_System != 15) { channel.DTMF_System = 0; }
                            }
                            data.channelData.channelInfo[i] = HA1GReader.GetChDataBytesByModel(channel);
                        }
                    }
                }

                if (scanList != null)
                {
                    data.scanData.ScanNum = (ushort)(scanList.Count > data.scanData.ScanList.Length ? data.scanData.ScanList.Length : scanList.Count);
                    for (int i = 0; i < scanList.Count; i++)
                    {
                        var scan = scanList[i];
                        if (i < data.scanData.ScanList.Length)
                        {
                            data.scanData.ScanList[i] = (ushort)scan.ScanSheetIndex.Value;
                        }
                        if (i < data.scanData.scanInfo.Length)
                        {
                            // This layout uses the new scan encoder, as InitFactoryData for
                            // ProgramData_1 does.
                            data.scanData.scanInfo[i] = HA1GReader.GetNewScanDataBytesByModel(scan, channelList);
                        }
                    }
                }
                // VFO scan entries are indexed by list position, the same way as channels.
                var vfoScanList = hashTable["HA1G_VFOScanData"] as List<HA1G_VFOScan>;
                if (vfoScanList != null)
                {
                    // The VFO scan count is capped at the VFOScanList capacity, as for the other
                    // tables. No sheet index is read, because list positions are used.
                    data.vfoScanData.VFOScanNum = (ushort)(vfoScanList.Count > data.vfoScanData.VFOScanList.Length ? data.vfoScanData.VFOScanList.Length : vfoScanList.Count);
                    for (int i = 0; i < vfoScanList.Count; i++)
                    {
                        var vfoScan = vfoScanList[i];
                        if (i < data.vfoScanData.VFOScanList.Length)
                        {
                            data.vfoScanData.VFOScanList[i] = (ushort)i;
                        }
                        if (i < data.vfoScanData.vfoScanInfo.Length)
                        {
                            // VFO scan entries are encoded without the channel list.
                            data.vfoScanData.vfoScanInfo[i] = HA1GReader.GetVFOScanDataByModel(vfoScan);
                        }
                    }
                }
                if (alarmList != null)
                {
                    data.alarmData.AlarmNum = (ushort)(alarmList.Count > data.alarmData.AlarmList.Length ? data.alarmData.AlarmList.Length : alarmList.Count);
                    for (int i = 0; i < alarmList.Count; i++)
                    {
                        var emer = alarmList[i];
                        if (i < data.alarmData.AlarmList.Length)
                        {
                            data.alarmData.AlarmList[i] = (ushort)emer.AlarmSheetIndex.Value;
                        }
                        if (i < data.alarmData.alarmInfo.Length)
                        {
                            data.alarmData.alarmInfo[i] = HA1GReader.GetAlarmDataBytesByModel(emer, channelList);
                        }
                    }
                }

                if (hashTable.ContainsKey("HA1G_DTMFComm"))
                {
                    var comm = hashTable["HA1G_DTMFComm"] as HA1G_DTMFComm;
                    if (comm != null)
                    {
                        data.dTMFData.dtmfComm = HA1GReader.GetDTMFCommDataBytesByModel(comm);
                    }
                }
                if (dtmfList != null)
                {
                    data.dTMFData.DTMFNum = (ushort)(dtmfList.Count > data.dTMFData.DTMFList.Length ? data.dTMFData.DTMFList.Length : dtmfList.Count);
                    for (int i = 0; i < dtmfList.Count; i++)
                    {
                        var dtmf = dtmfList[i];
                        if (i < data.dTMFData.DTMFList.Length)
                        {
                            data.dTMFData.DTMFList[i] = (ushort)dtmf.DTMFSheetIndex;
                        }
                        if (i < data.dTMFData.DTMFInfo.Length)
                        {
                            data.dTMFData.DTMFInfo[i] = HA1GReader.GetDTMFDataBytesByModel(dtmf);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// ProgramData_2 version of the build, used by the default write branch and by
        /// CreateBinFile. It matches the ProgramData_1 overload except for the struct type,
        /// DataVer[1] set to 3, and the _2 zone encoder.
        /// </summary>
        public bool GetAllInfor(ref ProgramData_2 data)
        {
            try
            {
                if (hashTable == null || !hashTable.ContainsKey("HA1G_ParaData") || !hashTable.ContainsKey("HA1G_SettingsData") || !hashTable.ContainsKey("HA1G_ZoneData") || !hashTable.ContainsKey("HA1G_ChannelData") || !hashTable.ContainsKey("HA1G_ScanData") || !hashTable.ContainsKey("HA1G_EmerData") || !hashTable.ContainsKey("HA1G_DTMFComm") || !hashTable.ContainsKey("HA1G_DTMFData") || !hashTable.ContainsKey("HA1G_VFOScanData"))
                {
                    return false;
                }

                var head = Encoding.ASCII.GetBytes("RCDB");
                data.radioHead.Magic = head.Take(4).ToArray();
                var para = hashTable["HA1G_ParaData"] as HA1G_Para;
                if (para != null)
                {
                    data.radioInfo = HA1GReader.GetParaInfo(para, data.radioInfo);
                    // DataVer[1] = 3 marks the image as the newest layout. It is set only when the
                    // parameter data is present.
                    data.radioVer.DataVer[1] = 3;
                }
                // Only the channels switched on are written (ChannelStatus: "是否上传", true when in use).
                var channelList = (hashTable["HA1G_ChannelData"] as List<HA1G_Channel>)?.FindAll(l => l.ChannelStatus);
                var scanList = hashTable["HA1G_ScanData"] as List<HA1G_Scan>;
                var alarmList = hashTable["HA1G_EmerData"] as List<HA1G_Emer>;
                var dtmfList = hashTable["HA1G_DTMFData"] as List<HA1G_DTMF>;
                var zoneList = hashTable["HA1G_ZoneData"] as List<HA1G_Zone>;

                var settings = hashTable["HA1G_SettingsData"] as HA1G_Settings;
                if (settings != null)
                {
                    data.settingData = HA1GReader.GetSettingBytesByModel(settings, zoneList, channelList);
                    data.settingData.SpreadSpectrumMode = (byte)(para != null && para.SpreadSpectrumMode ? 1 : 0);
                }

                if (zoneList != null)
                {
                    data.zoneData.ZoneNum = (ushort)(zoneList.Count > data.zoneData.ZoneList.Length ? data.zoneData.ZoneList.Length : zoneList.Count);
                    for (int i = 0; i < zoneList.Count; i++)
                    {
                        var zone = zoneList[i];
                        if (i < data.zoneData.ZoneList.Length)
                        {
                            data.zoneData.ZoneList[i] = (ushort)zone.AreaSheetIndex.Value;
                        }
                        if (i < data.zoneData.zoneInfo.Length)
                        {
                            // The _2 zone encoder is used here, as in InitFactoryData for
                            // ProgramData_2. It still sees the channel list before VFO-C is added.
                            data.zoneData.zoneInfo[i] = HA1GReader.GetZoneDataBytesByModel_2(zone, channelList);
                        }
                    }
                }

                if (channelList != null)
                {
                    //添加VFO-C
                    if (!channelList.Any(l => l.ChNum == 2))
                    {
                        // The VFO-C insertion rule is the same as in the other overloads.
                        channelList.Insert(2, new HA1G_Channel()
                        {
                            ChannelSheetName = "VF0-C",
                            ChNum = 2
                        });
                    }
                    // ChNum is a ushort here, as in ProgramData_1. Only ProgramData stores it as a
                    // byte.
                    data.channelData.ChNum = (ushort)(channelList.Count > data.channelData.ChList.Length ? data.channelData.ChList.Length : channelList.Count);
                    for (int i = 0; i < channelList.Count; i++)
                    {
                        var channel = channelList[i];
                        if (i < data.channelData.ChList.Length)
                        {
                            data.channelData.ChList[i] = (ushort)i;
                        }
                        if (i < data.channelData.channelInfo.Length)
                        {
                            if (channel.Scan_System == null || scanList == null || scanList.Count == 0)
                            {
                                channel.Scan_System = 127;
                            }
                            else
                            {
                                if (channel.Scan_System >= scanList.Count && channel.Scan_System != 127) { channel.Scan_System = 0; }
                            }
                            if (channel.Emer_System == null || alarmList == null || alarmList.Count == 0)
                            {
                                channel.Emer_System = 255;
                            }
                            else
                            {
                                if (channel.Emer_System >= alarmList.Count && channel.Emer_System != 255) { channel.Emer_System = 0; }
                            }
                            if (channel.DTMF_System == null || dtmfList == null || dtmfList.Count == 0)
                            {
                                channel.DTMF_System = 15;
                            }
                            else
                            {
                                if (channel.DTMF_System >= dtmfList.Count && channel.DTMF_System != 15) { channel.DTMF_System = 0; }
                            }
                            data.channelData.channelInfo[i] = HA1GReader.GetChDataBytesByModel(channel);
                        }
                    }
                }

                if (scanList != null)
                {
                    data.scanData.ScanNum = (ushort)(scanList.Count > data.scanData.ScanList.Length ? data.scanData.ScanList.Length : scanList.Count);
                    for (int i = 0; i < scanList.Count; i++)
                    {
                        var scan = scanList[i];
                        if (i < data.scanData.ScanList.Length)
                        {
                            data.scanData.ScanList[i] = (ushort)scan.ScanSheetIndex.Value;
                        }
                        if (i < data.scanData.scanInfo.Length)
                        {
                            // Scans here are encoded against the channel list that includes VFO-C,
                            // using the new scan encoder.
                            data.scanData.scanInfo[i] = HA1GReader.GetNewScanDataBytesByModel(scan, channelList);
                        }
                    }
                }
                var vfoScanList = hashTable["HA1G_VFOScanData"] as List<HA1G_VFOScan>;
                if (vfoScanList != null)
                {
                    data.vfoScanData.VFOScanNum = (ushort)(vfoScanList.Count > data.vfoScanData.VFOScanList.Length ? data.vfoScanData.VFOScanList.Length : vfoScanList.Count);
                    for (int i = 0; i < vfoScanList.Count; i++)
                    {
                        var vfoScan = vfoScanList[i];
                        if (i < data.vfoScanData.VFOScanList.Length)
                        {
                            data.vfoScanData.VFOScanList[i] = (ushort)i;
                        }
                        if (i < data.vfoScanData.vfoScanInfo.Length)
                        {
                            data.vfoScanData.vfoScanInfo[i] = HA1GReader.GetVFOScanDataByModel(vfoScan);
                        }
                    }
                }
                if (alarmList != null)
                {
                    data.alarmData.AlarmNum = (ushort)(alarmList.Count > data.alarmData.AlarmList.Length ? data.alarmData.AlarmList.Length : alarmList.Count);
                    for (int i = 0; i < alarmList.Count; i++)
                    {
                        var emer = alarmList[i];
                        if (i < data.alarmData.AlarmList.Length)
                        {
                            data.alarmData.AlarmList[i] = (ushort)emer.AlarmSheetIndex.Value;
                        }
                        if (i < data.alarmData.alarmInfo.Length)
                        {
                            data.alarmData.alarmInfo[i] = HA1GReader.GetAlarmDataBytesByModel(emer, channelList);
                        }
                    }
                }

                if (hashTable.ContainsKey("HA1G_DTMFComm"))
                {
                    var comm = hashTable["HA1G_DTMFComm"] as HA1G_DTMFComm;
                    if (comm != null)
                    {
                        data.dTMFData.dtmfComm = HA1GReader.GetDTMFCommDataBytesByModel(comm);
                    }
                }
                if (dtmfList != null)
                {
                    data.dTMFData.DTMFNum = (ushort)(dtmfList.Count > data.dTMFData.DTMFList.Length ? data.dTMFData.DTMFList.Length : dtmfList.Count);
                    for (int i = 0; i < dtmfList.Count; i++)
                    {
                        var dtmf = dtmfList[i];
                        if (i < data.dTMFData.DTMFList.Length)
                        {
                            data.dTMFData.DTMFList[i] = (ushort)dtmf.DTMFSheetIndex;
                        }
                        if (i < data.dTMFData.DTMFInfo.Length)
                        {
                            data.dTMFData.DTMFInfo[i] = HA1GReader.GetDTMFDataBytesByModel(dtmf);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
            // As in the other overloads, true means every key existed and nothing threw.
            return true;
        }

    }
}
