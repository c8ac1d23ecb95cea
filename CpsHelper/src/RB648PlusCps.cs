/*
 * Adapts the RB48Plus radio profile for the RB648Plus, with its own handshake string and factory
 * defaults loaded from a JSON asset.
 */
using System;

namespace CpsHelper.Spec;

public class RB648PlusCps : RB48PlusCps
{
    public RB648PlusCps()
    {
        RadioType = "RB648Plus";
    }
    public override string GetShakeHandStr()
    {
        return "50484f47525851";
    }
    public override void InitFactoryDataByNewCps()
    {
        string directoryName = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/RB648Plus_出厂设置参数.json";
        // Replaces the static hashTable on Comm.MivaVik_ReadAndWrite with the parsed file
        // contents.
        Comm.MivaVik_ReadAndWrite.hashTable = ReadJsonFile_Cps(directoryName);
    }
}
