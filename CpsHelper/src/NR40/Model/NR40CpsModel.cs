/*
 * Holds the state that drives the multi-step serial clone and flash-download exchanges, kept in
 * NR40CpsModel on top of NR40ReadAndWriteModel. DataStructure pairs a start address and declared
 * length with its payload bytes, one per flash frame.
 */
using System.Runtime.InteropServices;
using CpsHelper.Spec.NR40.Enum;

namespace CpsHelper.Spec.NR40.Model;

[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class DataStructure
{
    public uint Addr { get; set; }
    public uint DataLenght { get; set; }
    public byte[] Data { get; set; }
}

public class NR40CpsModel : NR40ReadAndWriteModel
{
    //拷频附属功能
    public GetInfoStepEnum CurrentGetInfoStep { get; set; }
    public NewCloneTypeEnum CurrentStep { get; set; }
    public int CurrentStepPageCount { get; set; }
    /// <summary>
    /// FlashDownLoad_WriteDataFrame adds one for each frame it sends and compares the result with
    /// CurrentStepPageCount.
    /// </summary>
    public int CurrentStepPageIndex { get; set; }
    public int CurrentStepPageLen { get; set; }
    public int CurrentStepNum { get; set; }
    public byte[] CurrentStepBuffer { get; set; }
    public byte[] CurrentStepAllBuffer { get; set; }

    public int NewBaudRate = 115200;

    public void NewToalNum(NR40NewDataModel.StGroupNumberInfo stGroupNumberInfo, bool IsRead)
    {
        // Only the group info is stored; IsRead does not affect the assignment.
        NewTotalNumInfo = stGroupNumberInfo;
    }
}
