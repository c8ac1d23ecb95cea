using System.Runtime.InteropServices;
using CpsHelper.Spec.H1.Enum;
using ZentaRo.Utils;

namespace CpsHelper.Spec.H1.Model;

/// <summary>
/// One block of image data, placed at Addr. The flash frames are the same as NR40's (the same
/// "0223ebf0" bootloader), so this is NR40's block under the H1 name.
/// </summary>
[Serializable]
public class DataStructure : CpsHelper.Spec.NR40.Model.DataStructure
{
}

/// <summary>
/// State of one H1 exchange on top of the H1 commands, as NR40CpsModel is for NR40.
/// </summary>
public class H1CpsModel : H1ReadAndWriteModel
{
    //拷频附属功能
    public GetInfoStepEnum CurrentGetInfoStep { get; set; }
    public NewCloneTypeEnum CurrentStep { get; set; }
    public int CurrentStepPageCount { get; set; }
    /// <summary>
    /// Advanced once per frame sent and compared with CurrentStepPageCount to decide when to end
    /// programming.
    /// </summary>
    public int CurrentStepPageIndex { get; set; }
    /// <summary>
    /// Slot (bit) inside the channel bitmap byte at CurrentStepPageIndex (old protocol).
    /// </summary>
    public int CurrentStepPageIndexJ { get; set; }
    public int CurrentStepPageLen { get; set; }
    public int CurrentStepNum { get; set; }
    public byte[] CurrentStepBuffer { get; set; }
    public byte[] CurrentStepAllBuffer { get; set; }
    /// <summary>
    /// Bytes carried by the current page.
    /// </summary>
    public int ReadByteNum { get; set; }
    /// <summary>
    /// Resends of the current page after a bad acknowledgement.
    /// </summary>
    public int FailCount { get; set; }

    /// <summary>
    /// Baud rate value held on the model, 115200 by default.
    /// </summary>
    public int NewBaudRate = 115200;
    /// <summary>
    /// The old protocol's rate, the MV families' 9600.
    /// </summary>
    public int BaudRate = 9600;

    /// <summary>
    /// The old protocol opens with the radio type query.
    /// </summary>
    public string HandShakeStr => ReadRadioTypeStr;

    /// <summary>
    /// RDTP handshake: payload 00 00 00 00 01 00, "H1" in 32 bytes, then the password (at most 9
    /// bytes: 00 read / 01 write and 8 characters).
    /// </summary>
    public string GetNewHandShakeStr(string pwd)
    {
        string payload = "000000000100" + ZentaRo.Utils.DataConvertUtil.ASCIItoHEX("H1").PadRight(64, '0')
            + (!string.IsNullOrEmpty(pwd) && pwd.Length > 18 ? pwd.Substring(0, 18) : pwd);
        string head = H1CommModel.NewheadStr + CommUtil.GetPackageNum(payload.Length / 2, 2) + payload;
        return head + CRCUtil.CalculateCRC16(head, (short)(head.Length / 2), 2) + "FF";
    }

    /// <summary>
    /// The contact book is its entry count (4 bytes) and count contacts.
    /// </summary>
    public void SetConBookListLen(int count)
    {
        ContactBookListNewPageLen = 4 + count * Marshal.SizeOf<H1NewDataModel.StContactDMR>();
    }

    public void NewToalNum(H1NewDataModel.StGroupNumberInfo stGroupNumberInfo, bool IsRead)
    {
        NewTotalNumInfo = stGroupNumberInfo;
    }
}
