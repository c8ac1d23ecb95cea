/*
 * Builds one shared list of device model settings in a static field initializer, so the list
 * exists once per application domain and every reader gets the same SpecModel instances. Each
 * entry sets only the flags that differ from SpecModel's property defaults. Anything left out
 * keeps that default: STX stays 1, and IsCRC16LittleEndian, GenerateBinFileNeedSelTest,
 * IsSelfDeveloped and IsSupportFirmwareUpdate stay true unless the entry says otherwise. Every
 * entry sets IsSupportNewCps to true and sets IsNeedPwd explicitly. No entry sets PwdLen or
 * SaveFileName, so those stay null for all of them.
 */
using ZentaRo.Model.Spec;

namespace ZentaRo.Model
{
    /// <summary>
    /// SpecList is a public, non-readonly field holding a mutable List, so code elsewhere can add,
    /// remove or replace entries. Changing a property on an entry changes it for every caller
    /// holding that entry. Each Id in the list differs from every other. Some Name strings hold two
    /// names joined by a slash. Every entry that sets STX to 2 also sets IsCRC16LittleEndian to
    /// false; one entry sets only the CRC flag to false and so keeps STX at 1.
    /// </summary>
    public static class SpecData
    {
        /// <summary>
        /// 支持的型号列表
        /// </summary>
        public static List<SpecModel> SpecList = new List<SpecModel>()
        {
            new SpecModel()
            {
                // Worked example for this first entry: it sets IsNeedPwd, IsSupportNewCps and
                // IsRereshInfo to true, STX to 2 and IsCRC16LittleEndian to false. It leaves out
                // GenerateBinFileNeedSelTest, IsSelfDeveloped and IsSupportFirmwareUpdate, so all
                // three come out true from SpecModel's defaults. An entry that also writes
                // IsSelfDeveloped=false and IsSupportFirmwareUpdate=false flips only those two
                // flags; the rest follow the same default rules. When adding a model, copy an
                // entry whose differences match, since any omitted flag falls back to the
                // SpecModel default rather than to a neighbouring entry's value.
                Name="Mivazo HA2",
                Id="HA2",
                IsNeedPwd=true,
                IsSupportNewCps=true,
                IsRereshInfo=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="Mivazo HD2",
                Id="HD2",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=false,
                IsRereshInfo=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="SyveNex 2S",
                Id="RA88",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=false
            },
            new SpecModel()
            {
                Name="SyveNex 4S/SyveNex 64S",
                Id="SYVENEX",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=true,
                IsRereshInfo=true
            },
            new SpecModel()
            {
                Name="SyveNex 5/SyveNex 65",
                Id="SYVENEX5",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=true,
                IsRereshInfo=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="H1",
                Id="H1",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=false,
                IsRereshInfo=true
            },
            new SpecModel()
            {
                Name="HA1G",
                Id="HA1G",
                IsNeedPwd=true,
                IsSupportNewCps=true,
                IsRereshInfo=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="HA1UV",
                Id="HA1UV",
                IsNeedPwd=true,
                IsSupportNewCps=true,
                IsRereshInfo=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="MateTalk B5/B65",
                Id="B5",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=true,
                IsRereshInfo=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="MateTalk C3/C63",
                Id="C3",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=true,
                IsRereshInfo=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="NR30",
                Id="NR30",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="NR30S",
                Id="NR30S",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="NR40",
                Id="NR40",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=false
            },
            new SpecModel()
            {
                Name="NR630",
                Id="NR630",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="NR630S",
                Id="NR630S",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="RB26H",
                Id="RB26H",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="PR33",
                Id="PR33",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=true,
                IsRereshInfo=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="RA89",
                Id="RA89",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="RB48",
                Id="RB48",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false,
                IsRereshInfo=true
            },
            new SpecModel()
            {
                Name="RB48A",
                Id="RB48A",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="RB48D",
                Id="RB48D",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=true,
                IsRereshInfo=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="RB48 Plus",
                Id="RB48Plus",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="RB48 Pro",
                Id="RB48Pro",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },

            new SpecModel()
            {
                Name="RB58/RB658",
                Id="RB58",
                IsNeedPwd=true,
                IsSupportNewCps=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="RB58F/RB658P",
                Id="RB58F",
                IsNeedPwd=true,
                IsSupportNewCps=true,
                STX=2,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="RB626H",
                Id="RB626H",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },

            new SpecModel()
            {
                Name="RB648",
                Id="RB648",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="RB648A",
                Id="RB648A",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },

            new SpecModel()
            {
                Name="RB648 Plus",
                Id="RB648Plus",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="RB648 Pro",
                Id="RB648Pro",
                IsNeedPwd=true,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },

            new SpecModel()
            {
                Name="RM15",
                Id="RM15",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                GenerateBinFileNeedSelTest=true,
                IsCRC16LittleEndian=false
            },
            new SpecModel()
            {
                Name="RT21H FRS",
                Id="RT21H",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            new SpecModel()
            {
                Name="RT21H PMR",
                Id="RT21HPMR",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false
            },
            
            new SpecModel()
            {
                Name="RT668",
                Id="RT668",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false,
                IsRereshInfo=true
            },
            new SpecModel()
            {
                Name="RT68",
                Id="RT68",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false,
                IsRereshInfo=true
            },
            
            new SpecModel()
            {
                Name="RT97",
                Id="RT97",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false,
                IsRereshInfo=true
            },
            new SpecModel()
            {
                Name="RT97P",
                Id="RT97P",
                IsNeedPwd=false,
                IsSupportNewCps=true,

                IsSelfDeveloped=false,
                GenerateBinFileNeedSelTest=false,
                IsSupportFirmwareUpdate=false,
                IsRereshInfo=true
            }
        };
    }
}
