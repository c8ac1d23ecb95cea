/*
 * Specializes the HD2 read and write logic for the RT81S model. The constructor sets the radio
 * type. A handshake first resets the current page buffer, then hands off with the fixed model
 * name. Setting up a new document loads factory defaults from a JSON file into the shared static
 * table of RDTP_RRCP_ReadAndWrite and forces that table's RadioType entry to this model.
 */
using System;
using CpsHelper.Comm;
using CpsHelper.Spec.HD2;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System.Collections;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace CpsHelper.Spec
{
    /// <summary>
    /// RT81S读写对讲机
    /// </summary>
    public class RT81SCps : HD2Cps
    {
        public RT81SCps() : base()
        {
            CurrentRadioType = "RT81S";
        }

        public async override Task<bool> StartHandshake(string pwd)
        {
            // Reset before every handshake, so no page bytes from an earlier exchange remain in
            // CurrentPageByte.
            this.CurrentPageByte = null;
            return await StartHandshakeByRadio(pwd, "RT81S");
        }

        public override void InitFactoryDataByNewCps()
        {
            RDTP_RRCP_ReadAndWrite.hashTable = GetRT81SFactoryData();
            // The entry is set whether or not the JSON supplied one, so the table ends up naming
            // this model either way.
            if (!RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey("RadioType"))
            {
                RDTP_RRCP_ReadAndWrite.hashTable.Add("RadioType", this.CurrentRadioType);
            }
            else
            {
                RDTP_RRCP_ReadAndWrite.hashTable["RadioType"] = this.CurrentRadioType;
            }
        }

        /// <summary>
        /// 读取RT81S出厂时的设置
        /// </summary>
        /// <returns></returns>
        private Hashtable GetRT81SFactoryData()
        {
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/RT81S_出厂设置参数.json";
            return HD2ReadUtil.ReadJsonFile_HD2Cps(filePath);
        }


        public override string GetSpecName(string Spec)
        {
            return "RT81S";
        }
    }
}
