using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CpsHelper.Spec.H1.Enum;
using CpsHelper.Spec.H1.Model;
using ZentaRo.Utils;

namespace CpsHelper.Spec.H1.Util;

/// <summary>
/// Receive side of the old H1 protocol and of the flash download. The old blocks follow the
/// naming H1ReadAndWriteModel uses for each step "Read&lt;Block&gt;": Read&lt;Block&gt;Len (record) or
/// Read&lt;Block&gt;Count (whole block), Read&lt;Block&gt;OffsetIndex (data offset in the reply),
/// Read&lt;Block&gt;FileAddrNum (address in the image), Read&lt;Block&gt;PageCount and the request builder
/// Read&lt;Block&gt;Str; H1WriteUtil.ReciverAndSend walks the "Write" steps the same way.
/// </summary>
public static class H1ReadUtil
{
    /// <summary>
    /// One reply of the old protocol. Write steps go to H1WriteUtil; a read step stores the reply
    /// data at the block's address (plus page * record length) and asks for the next page or the
    /// next block; after the last block the read ends with the over command and status 写频完成.
    /// </summary>
    public static void HandleReciverFeedbackEvent(byte[] buffer, ref H1CpsModel model, ref SerialOperationStreamUtil serial,
        ref byte[] dataByteArray, ref List<H1DataModel.StContactDMR> contactDmrList, ref byte[] writeDataByteArray,
        ref List<H1DataModel.StContactDMR> bookContactDataList)
    {
        string step = model.CurrentGetInfoStep.ToString();
        if (step.StartsWith("Write"))
        {
            if (model.CurrentGetInfoStep == GetInfoStepEnum.WriteChannelInfo)
                H1WriteUtil.WriteChannelInfo(serial, writeDataByteArray, buffer, ref model);
            else
                H1WriteUtil.ReciverAndSend(serial, writeDataByteArray, buffer, ref model);
            return;
        }
        if (!H1CpsUtil.IsGetAllByte(ref model, ref buffer))
            return;

        string block = step.Substring("Read".Length);
        int recordLen = Value(model, $"Read{block}Len") ?? Value(model, $"Read{block}Count") ?? 0;
        int offset = Value(model, $"Read{block}OffsetIndex") ?? 0x0e;
        int addr = Value(model, $"Read{block}FileAddrNum") ?? 0;
        int pageCount = Value(model, $"Read{block}PageCount") ?? 0;
        int dataLen = Math.Min(recordLen, buffer.Length - offset);
        int target = addr + model.CurrentStepPageIndex * recordLen;
        if (dataLen > 0 && target >= 0 && target + dataLen <= dataByteArray.Length)
            Array.Copy(buffer, offset, dataByteArray, target, dataLen);
        serial.packageIndex++;

        if (model.CurrentStepPageIndex + 1 < pageCount)
        {
            model.CurrentStepPageIndex++;
            serial.DataSend(Request(model, block, recordLen));
            return;
        }
        var next = model.CurrentGetInfoStep.GetNextEnum("Read");
        if (next.Equals(model.CurrentGetInfoStep) || next == GetInfoStepEnum.ReadOverComand)
        {
            model.CurrentGetInfoStep = GetInfoStepEnum.ReadOverComand;
            model.CurrentStepPageLen = model.ReadOverComandLen;
            serial.DataSend(model.ReadOverComandStr);
            serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频完成;
            return;
        }
        model.CurrentGetInfoStep = next;
        model.CurrentStepPageIndex = 0;
        string nextBlock = next.ToString().Substring("Read".Length);
        int nextLen = Value(model, $"Read{nextBlock}Len") ?? Value(model, $"Read{nextBlock}Count") ?? 0;
        model.CurrentStepPageLen = nextLen + (Value(model, $"Read{nextBlock}OffsetIndex") ?? 0x0e);
        serial.DataSend(Request(model, nextBlock, nextLen));
    }

    /// <summary>
    /// The request of the current page: Read&lt;Block&gt;Str(page, len) for paged blocks,
    /// Read&lt;Block&gt;Str(len) for whole blocks, or the Read&lt;Block&gt;Str field.
    /// </summary>
    private static string Request(H1CpsModel model, string block, int len)
    {
        string name = $"Read{block}Str";
        MethodInfo method = typeof(H1CpsModel).GetMethod(name);
        object request;
        if (method == null)
            request = typeof(H1CpsModel).GetField(name)?.GetValue(model) ?? typeof(H1CpsModel).GetProperty(name)?.GetValue(model);
        else if (method.GetParameters().Length == 2)
            request = method.Invoke(model, new object[] { (uint)model.CurrentStepPageIndex, len });
        else
            request = method.Invoke(model, new object[] { len });
        return (request?.ToString() ?? "").Replace(" ", "");
    }

    private static int? Value(H1CpsModel model, string name)
    {
        object value = typeof(H1CpsModel).GetField(name)?.GetValue(model) ?? typeof(H1CpsModel).GetProperty(name)?.GetValue(model);
        return value == null ? null : Convert.ToInt32(value);
    }

    /// <summary>
    /// The old-protocol image into the table. The old ProgramData keeps the new layout's blocks
    /// under the same names, so it is carried over into a NewProgramData (an old band gives both
    /// the receive and the transmit range) and H1NewReadUtil decodes it; the contacts, which the
    /// old protocol keeps outside the image, go through the new contact decoder.
    /// </summary>
    public static void GetDataByByteAry(H1CpsModel model, List<H1DataModel.StContactDMR> contactDmrList,
        ref H1DataModel.ProgramData currSetInfo, ref Hashtable h1Table)
    {
        var data = (H1NewDataModel.NewProgramData)H1CpsUtil.CopyFieldsByName(new H1NewDataModel.NewProgramData(), currSetInfo);
        for (int i = 0; i < data.FreqRang.Length && i < currSetInfo.FreqRang.Length; i++)
        {
            data.FreqRang[i].RX_LOFREQ = data.FreqRang[i].TX_LOFREQ = currSetInfo.FreqRang[i].LoFreqRang;
            data.FreqRang[i].RX_HIFREQ = data.FreqRang[i].TX_HIFREQ = currSetInfo.FreqRang[i].HiFreqRang;
        }
        // The old model flags and the old CommSetOther.RADIO1..5 hold what the new layout keeps in
        // RadioType.OPTION1..4 and CommSetOther.RADIO7..11.
        data.RadioType.OPTION1 = currSetInfo.ModeInfo.Option1_FLAG;
        data.RadioType.OPTION2 = currSetInfo.ModeInfo.Option2_FLAG;
        data.RadioType.OPTION3 = currSetInfo.ModeInfo.Option3_FLAG;
        data.RadioType.OPTION4 = currSetInfo.ModeInfo.Option4_FLAG;
        data.CommSetOther.RADIO7 = currSetInfo.CommSetOther.RADIO1;
        data.CommSetOther.RADIO8 = currSetInfo.CommSetOther.RADIO2;
        data.CommSetOther.RADIO9 = currSetInfo.CommSetOther.RADIO3;
        data.CommSetOther.RADIO10 = currSetInfo.CommSetOther.RADIO4;
        data.CommSetOther.RADIO11 = currSetInfo.CommSetOther.RADIO5;
        foreach (DictionaryEntry entry in H1NewReadUtil.GetDataByByteAry(data))
            h1Table[entry.Key] = entry.Value;
        var contacts = contactDmrList ?? new List<H1DataModel.StContactDMR>();
        h1Table["H1_DMRContact"] = H1NewReadUtil.GetContactList(new H1NewDataModel.ContactBookData
        {
            ContactInfoList = contacts.Select(c => (H1NewDataModel.StContactDMR)H1CpsUtil.CopyFieldsByName(new H1NewDataModel.StContactDMR(1), c)).ToArray(),
            Contact_Num = (uint)contacts.Count
        });
    }

    /// <summary>
    /// Flash download, one reply per step: the radio type info is followed by the erase command,
    /// the erase reply by the first data frame, each frame's reply by the next frame; after the
    /// last frame, and on the program-end reply, the status becomes 写频成功 (DownFirmware then
    /// sends the program end, and waits for it). CurrentStepPageIndex counts the frames sent.
    /// </summary>
    public static void FlashFirmware(byte[] buffer, ref H1CpsModel model, ref SerialOperationStreamUtil serial)
    {
        if (!H1CpsUtil.IsGetAllByte(ref model, ref buffer))
            return;
        switch (model.CurrentGetInfoStep)
        {
            case GetInfoStepEnum.FlashRadioTypeInfo:
                Array.Copy(buffer, 0, model.FirmWareVersion, 0, Math.Min(buffer.Length, model.FirmWareVersion.Length));
                model.CurrentGetInfoStep = GetInfoStepEnum.FlashDownLoad_EarseCommand;
                model.CurrentStepPageLen = model.FlashDownLoad_EarseCommandLen;
                serial.DataSend(model.FlashDownLoad_EarseCommandStr);
                break;
            case GetInfoStepEnum.FlashDownLoad_EarseCommand:
                model.CurrentGetInfoStep = GetInfoStepEnum.FlashDownLoad_WriteDataFrame;
                model.CurrentStepPageLen = model.FlashDownLoad_WriteDataFrameLen;
                model.CurrentStepPageIndex = 0;
                model.CurrentStepPageCount = model.HexDataList?.Count ?? 0;
                SendFrame(model, serial);
                break;
            case GetInfoStepEnum.FlashDownLoad_WriteDataFrame:
                model.CurrentStepPageIndex++;
                SendFrame(model, serial);
                break;
            case GetInfoStepEnum.FlashDownLoad_ProgramEnd:
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频成功;
                break;
        }
    }

    private static void SendFrame(H1CpsModel model, SerialOperationStreamUtil serial)
    {
        if (model.CurrentStepPageIndex < model.CurrentStepPageCount)
        {
            serial.DataSend(model.FlashDownLoad_WriteDataFrameStr(model.FlashDownLoad_AddrWidth, model.FlashDownLoad_McuPageNum,
                model.HexDataList[model.CurrentStepPageIndex]).Replace(" ", ""));
        }
        else
        {
            serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频成功;
        }
    }
}
