/*
 * Models the RB48D radio on top of HD2Cps: the handshake passes this model name to the shared
 * radio handshake, and factory data is loaded from a JSON file under the application's FactoryData
 * folder into the shared RDTP_RRCP_ReadAndWrite table.
 */
using CpsHelper.Comm;
using CpsHelper.Spec.HD2;
using System;
using System.Collections;
using System.Threading.Tasks;

namespace CpsHelper.Spec
{
    /// <summary>
    /// RB48D的码片
    /// </summary>
    public class RB48DCps : HD2Cps
    {
        public RB48DCps() 
        {
            CurrentRadioType = "RB48D";
        }

        /// <summary>
        /// 开始握手
        /// </summary>
        /// <returns>返回验证支持识别的机型</returns>
        public async override Task<bool> StartHandshake(string pwd)
        {
            // 强制读一遍 避免缓存错误
            CurrentPageByte = null;
            return await StartHandshakeByRadio(pwd, "RB48D");
        }

        public override void InitFactoryDataByNewCps()
        {
            // The loaded table replaces whatever the shared table held. RadioType is then set to
            // the current type, whether or not the file already carried one.
            RDTP_RRCP_ReadAndWrite.hashTable = GetRB48DFactoryData();
            if (!RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey("RadioType"))
            {
                RDTP_RRCP_ReadAndWrite.hashTable.Add("RadioType", CurrentRadioType);
            }
            else
            {
                RDTP_RRCP_ReadAndWrite.hashTable["RadioType"] = CurrentRadioType;
            }
        }

        private Hashtable GetRB48DFactoryData()
        {
            var basePath = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/RB48D_出厂设置参数.json";
            return HD2ReadUtil.ReadJsonFile_HD2Cps(basePath);
        }

        /// <summary>
        /// The argument is ignored, so every spec maps to this one model name.
        /// </summary>
        public override string GetSpecName(string Spec)
        {
            return "RB48D";
        }
    }
}
