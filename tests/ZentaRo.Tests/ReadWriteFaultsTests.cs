using CpsHelper.Comm;
using CpsHelper.Spec;
using CpsHelper.Spec.H1;
using CpsHelper.Spec.H1.Model;
using Newtonsoft.Json;
using Xunit;
using ZentaRo.Core;
using ZentaRo.Model.Spec;

namespace ZentaRo.Tests
{
    /// <summary>
    /// Faults seen reading and writing radios from the program's start: a Read of a blank (0xFF)
    /// H1 (the log is checked in StartTests), a Write after New for RB58, an RM15 zone that holds
    /// channels. The round trips on a radio of zeros are in RadioFamiliesTests.
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class ReadWriteFaultsTests
    {
        [Fact]
        public async Task H1_ReadOfBlankRadioLoads()
        {
            H1Cps.H1_Table.Clear();
            var (radio, link) = await ShellJobsTests.StartRadio("H1");
            try
            {
                await RadioFamiliesTests.Job(link, "H1", read: true);
                Assert.NotNull(H1Cps.H1_Table["H1_SetRadio"]);
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        /// <summary>New loads the factory file; its channels are written and read back as they are.</summary>
        [Fact]
        public Task RB58_NewThenWriteAndRead() => ShellJobsTests.OnRadio("RB58", async link =>
        {
            CpsService.InitFactoryDataByNewCps("RB58");
            var factory = JsonConvert.SerializeObject(RB58Cps.RB58_Table["RB58_ChannelData"]);
            await RadioFamiliesTests.Job(link, "RB58", read: false);
            await RadioFamiliesTests.Job(link, "RB58", read: true);
            Assert.Equal(factory, JsonConvert.SerializeObject(RB58Cps.RB58_Table["RB58_ChannelData"]));
        });

        /// <summary>After New, an edit on the VFO page counts both VFO rows, none in use; the image is still made.</summary>
        [Fact]
        public void RB58_NewWithBothVfoRowsCountedBuildsTheImage()
        {
            CpsService.InitFactoryDataByNewCps("RB58");
            (RB58Cps.RB58_Table["RB58_VFOChannelData"] as RB58_ChannelList)!.ChannelSheetCount = 2;
            Assert.True(new RB58Cps().GetAllInfor());
        }

        /// <summary>An RM15 channel's scramble (not companding) comes back from the image made for it.</summary>
        [Fact]
        public async Task RM15_ScrambleComesBackAsScramble()
        {
            CpsService.InitFactoryDataByNewCps("RM15");
            (RM15Cps.RM15_Table["RM15_ChannelData"] as List<RM15_Channel>)!.Add(new RM15_Channel { ChNum = 0, ReciverFre = 156.05M, LaunchFre = 156.05M, Scramble = true });
            var cps = new RM15Cps();
            Assert.True(cps.GetAllInfor());
            await cps.HandleReciverEvent();
            var channel = (RM15Cps.RM15_Table["RM15_ChannelData"] as List<RM15_Channel>)!.Single();
            Assert.Equal((false, true), (channel.Companding, channel.Scramble));
        }

        /// <summary>A channel in the USA zone (shorter than the zone's 220 slots) is written with its alias.</summary>
        [Fact]
        public Task RM15_ZoneWithAChannelIsWritten() => ShellJobsTests.OnRadio("RM15", async link =>
        {
            await RadioFamiliesTests.Job(link, "RM15", read: true);
            (RM15Cps.RM15_Table["RM15_ChannelData"] as List<RM15_Channel>)!.Add(new RM15_Channel { ChNum = 0, ReciverFre = 156.05M, LaunchFre = 156.05M });
            (RM15Cps.RM15_Table["RM15_USAChannelData"] as List<RM15_CHGroup>)!.Add(new RM15_CHGroup { ChNum = 0, Alias = "1001", Status = true });
            await RadioFamiliesTests.Job(link, "RM15", read: false);
            await RadioFamiliesTests.Job(link, "RM15", read: true);
            Assert.Equal("1001", (RM15Cps.RM15_Table["RM15_USAChannelData"] as List<RM15_CHGroup>)!.Single(c => c.Status).Alias);
        });

        /// <summary>
        /// The old-protocol H1 communication settings: timed relay detection goes to its own bit and
        /// keeps storage B and auto relay B; the repeater frequencies are written whole and the
        /// settings after them still are.
        /// </summary>
        [Fact]
        public void H1_OldCommSettingsKeepRadio2AndFrequencies()
        {
            var written = CpsHelper.Spec.H1.H1WriteUtil.WriteCommSetOther(new CpsHelper.Spec.H1.Model.H1DataModel.ProgramData(),
                new H1_CommSetOther { Storage_B = 1, AutoRelay_B = 2, TimedRelayDetection = true, CallRromptTone = 3 }).CommSetOther;
            Assert.Equal((0b1000_0010, 0b0100_0000), (written.RADIO2, written.RADIO1 & 0b0100_0000));
            Assert.Equal((13600000u, (byte)3), (written.RptVHF_MinFrequency, written.Call_Tone));
        }

        /// <summary>An old-protocol H1 FM memory frequency is stored ×100000, as the read takes it.</summary>
        [Fact]
        public void H1_OldFmFrequencyIsStoredAsRead()
        {
            var written = CpsHelper.Spec.H1.H1WriteUtil.WriteFM(new CpsHelper.Spec.H1.Model.H1DataModel.ProgramData(),
                new H1_Radio { FMFreqList = new List<H1_FMFreq> { new H1_FMFreq { Frequency = 98.1 } } });
            Assert.Equal(9810000u, written.FmChFrequency[0]);
        }

        /// <summary>
        /// The old-protocol H1 DTMF system flags: an unchecked box clears only its own bit, and
        /// signalling 0 leaves the other bits (key lock 5, signalling 6, sidetone 7, auto coding 3).
        /// </summary>
        [Theory]
        [InlineData(true, true, false, 1, 0b1110_0000)]
        [InlineData(true, false, true, 0, 0b0010_1000)]
        public void H1_OldDtmfSystemFlagsKeepEachOther(bool keyLock, bool sidetone, bool autoCoding, int signalling, int flag)
        {
            var written = CpsHelper.Spec.H1.H1WriteUtil.WriteDTMFSystemList(new CpsHelper.Spec.H1.Model.H1DataModel.ProgramData(),
                new List<ZentaRo.Model.Spec.H1.List.H1_DTMFSystem> { new ZentaRo.Model.Spec.H1.List.H1_DTMFSystem { IsDTMFKeyLock = keyLock, IsSidetone = sidetone, IsAutomaticCoding = autoCoding, DTMFsignalling = signalling } });
            Assert.Equal(flag, written.DtmfSystem[0].SystemFlag);
        }

        /// <summary>
        /// The H1 old-protocol write puts each value in its own field: the backlight beside the
        /// RADIO2 flags, the local microphone off, a DTMF code's own length, an alarm type and mode
        /// together, the analog emergency count beside the digital one, a DMR ID above 255 and a
        /// 256th contact.
        /// </summary>
        [Fact]
        public void H1_OldProtocolWriteKeepsEachValueInItsField()
        {
            CpsService.InitFactoryDataByNewCps("H1");
            var setRadio = (H1_SetRadio)H1Cps.H1_Table["H1_SetRadio"];
            setRadio.Backlight = 5;
            var data = new H1DataModel.ProgramData();
            data.RadioInfo.RADIO2 = 0x02;
            data.RadioInfo.RADIO12 = 0x01;
            data = data.WriteSetRadio(setRadio).WriteMicVox(new H1_MicVox { LocalMIC = false })
                .WriteDTMFContactList([new ZentaRo.Model.Spec.H1.List.H1_DTMFContact { DTMFContactCode = "123" }])
                .WriteDigitalSystemList([new H1_DigitalSystem { AlarmType = 2, AlarmMode = 1 }]).WriteAnaEmgSysList([new(), new()]);
            var contacts = new List<H1DataModel.StContactDMR>();
            data = data.WriteDMRContactList(ref contacts, Enumerable.Range(1, 256).Select(i => new ZentaRo.Model.Spec.H1.List.H1_DMRContact { ContactID = 1234567, SerialNumber = i }).ToList());
            Assert.Equal((0x02, 5, 0), (data.RadioInfo.RADIO2 & 0x02, (int)data.RadioInfo.Backlight, data.RadioInfo.RADIO12 & 0x01));
            Assert.Equal((3, 0x12), (data.DtmfContact[0].Length, data.DigitEmergency[0].SystemFlag & 0x37));
            Assert.Equal((1, 2, 1234567u), (data.GroupNumberInfo.DigEmgSys_SUM, data.GroupNumberInfo.AnaEmgSys_SUM, contacts[0].ContactID));
            Assert.Equal((256, 256u), ((int)data.GroupNumberInfo.DmrContact_SUM, contacts[255].SerialNumber));
        }

        /// <summary>An NR40 DTMF system with sidetone unchecked is written with bit 7 clear.</summary>
        [Fact]
        public void NR40_DtmfSystemSidetoneOffIsWritten()
        {
            var written = CpsHelper.Spec.NR40.NR40NewWriteUtil.WriteDTMFSystemList(new CpsHelper.Spec.NR40.Model.NR40NewDataModel.NewProgramData(1),
                new List<ZentaRo.Model.Spec.NR40.List.NR40_DTMFSystem> { new ZentaRo.Model.Spec.NR40.List.NR40_DTMFSystem { IsSidetone = false } });
            Assert.Equal(0, written.dtmfSystemData.DtmfSystem[0].SystemFlag & 0x80);
        }

        /// <summary>An RB48 channel list shorter than the radio's 22 channels is not written.</summary>
        [Fact]
        public void RB48_ShortChannelListIsNotWritten()
        {
            CpsService.InitFactoryDataByNewCps("RB48");
            MivaVik_ReadAndWrite.hashTable["RB48Plus_ChannelData"] = (MivaVik_ReadAndWrite.hashTable["RB48Plus_ChannelData"] as List<RB48Plus_Channel>)!.Take(3).ToList();
            Assert.False(new RB48Cps().GetAllInfo());
        }

        /// <summary>
        /// A password longer than its six-digit field keeps its first six digits and leaves the
        /// third channel's receive frequency as it was.
        /// </summary>
        [Theory]
        [InlineData("RB48")]
        [InlineData("RB48A")]
        [InlineData("RB48Plus")]
        public void RB48_LongPasswordLeavesChannel3(string spec)
        {
            CpsService.InitFactoryDataByNewCps(spec);
            var cps = (MivaVik_ReadAndWrite)Activator.CreateInstance(Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper")!)!;
            (MivaVik_ReadAndWrite.hashTable["RB48Plus_ChannelData"] as List<RB48Plus_Channel>)![2].ReciverFre = 462.5625;
            (MivaVik_ReadAndWrite.hashTable["RB48Plus_SettingData"] as RB48Plus_Setting)!.Password_ReadAndWrite = "12345678";
            MivaVik_ReadAndWrite.Allbytes = new byte[cps.DataByteLen + 100];
            Assert.True(cps.GetAllInfo());
            cps.HandleReciverEvent();
            Assert.Equal(462.5625, (MivaVik_ReadAndWrite.hashTable["RB48Plus_ChannelData"] as List<RB48Plus_Channel>)![2].ReciverFre);
            Assert.Equal("123456", (MivaVik_ReadAndWrite.hashTable["RB48Plus_SettingData"] as RB48Plus_Setting)!.Password_ReadAndWrite);
        }

        /// <summary>RB58's scan list comes back from its image with channel 255 and without its unused slots.</summary>
        [Fact]
        public void RB58_ScanListKeepsChannel255()
        {
            CpsService.InitFactoryDataByNewCps("RB58");
            var channels = (RB58Cps.RB58_Table["RB58_ChannelData"] as RB58_ChannelList)!.ChannelSheetList;
            foreach (var i in new[] { 0, 255 })
                channels[i] = new RB58_Channel { ChannelStatus = true, ChannelSheetIndex = i, ChannelSheetName = "CH" + i, ReciverFre = 462.5625, LaunchFre = 462.5625, ReciverValueIndexValue = "0", LaunchValueIndexValue = "0" };
            (RB58Cps.RB58_Table["RB58_ScanData"] as RB58_Scan)!.Channels = new List<int> { 0, 255 };
            var cps = new RB58Cps();
            var image = RB58Cps.Allbytes.ToArray();
            try
            {
                Assert.True(cps.GetAllInfor());
                cps.HandleReciverEvent();
                Assert.Equal(new[] { 0, 255 }, (RB58Cps.RB58_Table["RB58_ScanData"] as RB58_Scan)!.Channels);
            }
            finally
            {
                // The image is shared: the next job starts from the one it had.
                RB58Cps.Allbytes = image;
            }
        }

        /// <summary>NR40 work mode, GPS switch and priority zone B come back as written, and work mode 0 clears 1.</summary>
        [Fact]
        public void NR40_CommSetOtherComesBack()
        {
            var data = new CpsHelper.Spec.NR40.Model.NR40NewDataModel.NewProgramData(1);
            var read = CpsHelper.Spec.NR40.NR40NewReadUtil.GetCommSetOther(CpsHelper.Spec.NR40.NR40NewWriteUtil.WriteCommSetOther(data, new NR40_CommSetOther { WorkMode = 1, IsOpen_GPS = true, PriorityArea_A = 1, PriorityArea_B = 2 }));
            Assert.Equal((1, true, 2), (read.WorkMode, read.IsOpen_GPS, read.PriorityArea_B));
            read.WorkMode = 0;
            Assert.Equal(0, CpsHelper.Spec.NR40.NR40NewReadUtil.GetCommSetOther(CpsHelper.Spec.NR40.NR40NewWriteUtil.WriteCommSetOther(data, read)).WorkMode);
        }
    }
}
