using CpsHelper.Comm;
using CpsHelper.Spec.NR40;
using CpsHelper.Spec.NR40.Enum;
using CpsHelper.Spec.NR40.Model;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using static CpsHelper.Spec.NR40.Model.NR40NewDataModel;
using static ZentaRo.Utils.SerialOperationStreamUtil;

namespace CpsHelper.Spec
{
    /// <summary>
    /// NR40 on the RDTP item protocol, the H1 programming flow: items ModeInfo to OneTouchCall
    /// (NR40 NewCloneTypeEnum) are read into a NewProgramData image at their NewFileAddrReadEnum
    /// address and decoded by NR40NewReadUtil into the static NR40_Table the NR40 pages edit. A
    /// write packs NR40_Table with NR40NewWriteUtil and sends the version item first, then the
    /// following items in enum order, each cut from the image at its address for its NewPageLen.
    /// </summary>
    public class NR40Cps : RDTP_RRCP_ReadAndWrite
    {
        /// <summary>
        /// Shared by every instance and every NR40 page; Save writes it and Open loads it.
        /// </summary>
        public static Hashtable NR40_Table = new Hashtable();

        public static NewProgramData NewCurrSetInfo = new NewProgramData();

        public static NR40CpsModel NR40ConfigModel = new NR40CpsModel();

        private byte[] DataByteArray;

        public NR40Cps()
        {
            CurrentRadioType = "NR40";
        }

        public override async Task Read(string com)
        {
            if (serial.SerialOpen(com))
            {
                try
                {
                    DataByteArray = new byte[Marshal.SizeOf(new NewProgramData())];
                    // The items before the picture, audio and factory blocks (id 95 and up); the
                    // common head is the frame head and is not an item of its own.
                    var list = Enum.GetValues(typeof(NewCloneTypeEnum)).Cast<NewCloneTypeEnum>()
                        .Where(l => l > NewCloneTypeEnum.CommHead && (int)l < 95).ToList();
                    AllStepsLen = NR40CpsUtil.GetNewDataLen(NR40ConfigModel);
                    ReadOrWriteErrorHandle = SendFinishHandle;
                    ReadOrWriteCurrentTypeHandle = ReadCurrentTypeHandle;
                    ReadOrWriteFinishHandle = SendFinishHandle;
                    await ReadAllBytes(list);
                    ClosePort();
                }
                catch (Exception e)
                {
                    LogsUtil.Error("NR40_Read:" + e.ToString());
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
            }
        }

        public override async Task Write(string com)
        {
            if (serial.SerialOpen(com))
            {
                try
                {
                    serial.packageIndex = 0;
                    if (GetAllInfor())
                    {
                        var dataArray = CommUtil.StructureToByteArray(NewCurrSetInfo);
                        // The version item goes first so the radio takes the frequency table that
                        // follows with the right version; the later items follow in enum order.
                        var steps = Enum.GetValues(typeof(NewCloneTypeEnum)).Cast<NewCloneTypeEnum>()
                            .Where(l => l >= NewCloneTypeEnum.VerInfo && (int)l < 95);
                        MemoryDictionary = new Dictionary<int, Memory<byte>>();
                        foreach (var step in steps)
                        {
                            var len = NR40NewWriteUtil.GetCurrentStepPageCount(ref NR40ConfigModel, step.ToString());
                            if (len <= 0) continue;
                            var addr = (int)Enum.Parse(typeof(NewFileAddrReadEnum), step.ToString());
                            MemoryDictionary.Add((int)step, dataArray.Skip(addr).Take(len).ToArray());
                        }
                        AllStepsLen = MemoryDictionary.Sum(l => l.Value.Length);
                        ReadOrWriteErrorHandle = SendFinishHandle;
                        await WriteDataByOperationType(MemoryDictionary, 1024);
                        await SendFinishHandle();
                    }
                    else
                    {
                        UpdateProgress?.Invoke("Fail", 1, 1);
                    }
                }
                catch (Exception e)
                {
                    LogsUtil.Error("NR40_Write:" + e.ToString());
                    UpdateProgress?.Invoke("Fail", 0, 0);
                }
                finally
                {
                    ClosePort();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
            }
        }

        /// <summary>
        /// Each item read is copied into the image at its NewFileAddrReadEnum address.
        /// </summary>
        public async Task ReadCurrentTypeHandle(int type, string typeName, byte[] bytes)
        {
            CopyItemToImage(typeof(NewFileAddrReadEnum), typeName, bytes, DataByteArray);
        }

        public async Task SendFinishHandle()
        {
            serial.DataSend(GetStepReadStr(111, 0, 0));
            Task.Delay(100).Wait();
        }

        public override async Task HandleReciverEvent()
        {
            try
            {
                NewCurrSetInfo = CommUtil.ByteArrayToStruct<NewProgramData>(DataByteArray, 0);
                DataByteArray = null;
                var table = new Hashtable();
                NR40NewReadUtil.GetDataByByteAry(ref NewCurrSetInfo, ref table);
                NR40ConfigModel.NewToalNum(NewCurrSetInfo.GroupNumberInfo, true);
                NR40_Table = table;
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
            }
        }

        public override async Task HandleReciverFeedbackEvent(byte[] e)
        {
            try
            {
                await StepHandleReciverFeedbackEvent(e);
            }
            catch (Exception ex)
            {
                serial.IsFinish = true;
                serial.serialStatus = SerialStatus.NONE;
                UpdateProgress?.Invoke("Fail", 0, 0);
                LogsUtil.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Packs NR40_Table into NewCurrSetInfo; the totals end up in NR40ConfigModel.
        /// </summary>
        public bool GetAllInfor()
        {
            if (NR40_Table == null || !NR40_Table.ContainsKey("NR40_ChannelList"))
            {
                return false;
            }
            NewCurrSetInfo = NewCurrSetInfo.GetAllInfo(NR40_Table, ref NR40ConfigModel);
            return true;
        }

        public override bool Save(string filePath)
        {
            try
            {
                if (!string.IsNullOrEmpty(filePath) && NR40_Table != null)
                {
                    if (!NR40_Table.ContainsKey("RadioType"))
                        NR40_Table.Add("RadioType", "NR40");
                    File.WriteAllText(filePath, JsonUtil.ToJson(NR40_Table, false));
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                return false;
            }
        }

        public override Task<bool> Open(string filePath)
        {
            try
            {
                var table = NR40CpsUtil.ReadJsonFile_NR40Cps(filePath);
                if (table == null)
                    return Task.FromResult(false);
                NR40_Table = table;
                NewCurrSetInfo = new NewProgramData(1);
                // The totals saved with the file size the list items of the next write.
                NR40ConfigModel.NewTotalNumInfo = NR40_Table["NR40_NewTotalNumInfo"] is StGroupNumberInfo info ? info : new StGroupNumberInfo(1);
                NewCurrSetInfo.GroupNumberInfo = NR40ConfigModel.NewTotalNumInfo;
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                return Task.FromResult(false);
            }
        }

        public override bool GenerateBinFile(string filePath)
        {
            try
            {
                if (GetAllInfor())
                {
                    byte[] bytes = CommUtil.StructureToByteArray(NewCurrSetInfo);
                    using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                        fs.Close();
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                return false;
            }
        }

        public override void InitFactoryDataByNewCps()
        {
            var factoryDataPath = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/NR40_出厂设置参数.json";
            if (File.Exists(factoryDataPath))
            {
                Open(factoryDataPath);
            }
        }

        /// <summary>
        /// Removes the item from the list stored under key in NR40_Table. True when the stored
        /// list no longer holds the item (or there is no stored list), so the caller may drop it
        /// from its own view.
        /// </summary>
        public static Task<bool> TryDeleteAsync<T>(string key, T item)
        {
            lock (NR40_Table.SyncRoot)
            {
                if (NR40_Table[key] is List<T> list)
                {
                    list.Remove(item);
                    return Task.FromResult(!list.Contains(item));
                }
                return Task.FromResult(true);
            }
        }
    }
}
