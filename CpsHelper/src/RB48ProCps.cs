/*
 * Turns the base class into its Pro variant: the "RB48Pro" radio type switches the shared encode
 * and decode code to the 32-channel, 960-byte layout, with its own factory file and handshake
 * string.
 */
using System;

namespace CpsHelper.Spec
{
    public class RB48ProCps : RB48PlusCps
    {
        public RB48ProCps()
        {
            RadioType = "RB48Pro";
            DataByteLen = 960;
        }

        // 初始化为出厂设置参数
        public override void InitFactoryDataByNewCps()
        {
            string factoryDataPath = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/RB48Pro_出厂设置参数.json";
            hashTable = ReadJsonFile_Cps(factoryDataPath);

        }

        public override string GetShakeHandStr()
        {
            return "50484f47525119";
        }
    }
}
