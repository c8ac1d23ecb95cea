using CpsHelper.Abstract;
using CpsHelper.Spec;
using CpsHelper.Spec.HA1G.Model;
using Xunit;
using ZentaRo.Utils;
using static ZentaRo.Utils.SerialOperationStreamUtil;

namespace ZentaRo.Tests
{
    public class CpsProtocolTests
    {
        /// <summary>
        /// A radio reply: "RDTP" 01 00×7, LEN, type, code, page index, page count, data, CRC, FF.
        /// </summary>
        private static byte[] Reply(int type, int code, int pageIndex, int pageCount, byte[] data)
        {
            var head = DataConvertUtil.ASCIItoHEX("RDTP") + "0100000000000000" + CommUtil.GetPackageNum(data.Length + 6, 2)
                + type.ToString("X2") + code.ToString("X2") + CommUtil.GetPackageNum(pageIndex, 2) + CommUtil.GetPackageNum(pageCount, 2)
                + DataConvertUtil.ByteToHexStr(data).Replace(" ", "");
            return DataConvertUtil.HexStrTobyte(head + CRCUtil.CalculateCRC16(head, (short)(head.Length / 2), 2) + "FF");
        }

        [Theory]
        [InlineData(258, "0201")]
        [InlineData(1030, "0604")]
        [InlineData(0, "0000")]
        public void PackageNum_IsLowByteFirst(int value, string expected)
        {
            Assert.Equal(expected, CommUtil.GetPackageNum(value, 2));
        }

        [Fact]
        public void RequestFrame_CarriesLengthTypeCodeAndAValidCrc()
        {
            var frame = DataConvertUtil.HexStrTobyte(new CpsHelper.Comm.RDTP_RRCP_ReadAndWrite().GetStepReadStr(0x6F, 3, 2));

            Assert.Equal(25, frame.Length);
            Assert.Equal("RDTP", System.Text.Encoding.ASCII.GetString(frame, 0, 4));
            Assert.Equal(8, frame[12]);
            Assert.Equal(0x6F, frame[14]);
            Assert.Equal(2, frame[15]);
            Assert.Equal(3, frame[20]);
            Assert.True(CommUtil.RDTP_PageDataCrc16Ver(frame, 0xFF));
        }

        [Fact]
        public void FrameCheck_RejectsPartialOrCorruptFrames()
        {
            var frame = Reply(0x08, 3, 0, 2, new byte[] { 1, 2, 3, 4, 5 });

            Assert.True(CommUtil.RDTP_PageDataCrc16Ver(frame, 0xFF));
            Assert.False(CommUtil.RDTP_PageDataCrc16Ver(frame.Take(frame.Length - 1).ToArray(), 0xFF));
            var corrupt = frame.ToArray();
            corrupt[21] ^= 0x40;
            Assert.False(CommUtil.RDTP_PageDataCrc16Ver(corrupt, 0xFF));
            var badEnd = frame.ToArray();
            badEnd[^1] = 0x00;
            Assert.False(CommUtil.RDTP_PageDataCrc16Ver(badEnd, 0xFF));
        }

        [Fact]
        public void StructBytes_RoundTrip()
        {
            var ver = new HA1GDataModel.RadioVer();
            ver.DataVer = new byte[] { 1, 2 };
            ver.SoftVer = new byte[] { 1, 1, 12, 3 };
            ver.Reserved = new byte[] { 9, 9, 9, 9 };

            var bytes = CommUtil.StructureToByteArray(ver);
            var back = CommUtil.ByteArrayToStruct<HA1GDataModel.RadioVer>(bytes.Concat(new byte[] { 7 }).ToArray(), 0);

            Assert.Equal(new byte[] { 1, 2, 1, 1, 12, 3, 9, 9, 9, 9 }, bytes);
            Assert.Equal(ver.SoftVer, back.SoftVer);
            Assert.Equal(ver.Reserved, back.Reserved);
        }

        [Fact]
        public async Task HandshakeReply_InPieces_AcceptsTheModelOrItsOtherName()
        {
            var cps = new B5Cps();
            cps.InitSerialOperationStream();
            var reply = Reply(0x00, 0x01, 0, 0, System.Text.Encoding.ASCII.GetBytes("MateTalk B65".PadRight(32, '\0')));

            cps.serial.serialFeedbackStatus = SerialFeedbackStatus.Handshake;
            await cps.HandleReciverFeedbackEvent(reply.Take(10).ToArray());
            Assert.Equal(SerialFeedbackStatus.Handshake, cps.serial.serialFeedbackStatus);
            await cps.HandleReciverFeedbackEvent(reply.Skip(10).ToArray());

            Assert.Equal(SerialFeedbackStatus.Success, cps.serial.serialFeedbackStatus);
            Assert.True(await cps.HandShakeDone());
        }

        [Fact]
        public async Task HandshakeReply_WrongPasswordOrOtherModel_Fails()
        {
            var cps = new HD2Cps();
            cps.InitSerialOperationStream();

            await cps.HandleReciverFeedbackEvent(Reply(0x00, 0x01, 0, 0, new byte[] { 0x01, 0, 0, 0 }));
            Assert.Equal(SerialFeedbackStatus.Fail, cps.serial.serialFeedbackStatus);
            Assert.True(cps.IsErrorPwd);

            cps.IsErrorPwd = false;
            await cps.HandleReciverFeedbackEvent(Reply(0x00, 0x01, 0, 0, System.Text.Encoding.ASCII.GetBytes("RB48D")));
            Assert.Equal(SerialFeedbackStatus.Fail, cps.serial.serialFeedbackStatus);
            Assert.False(cps.IsErrorPwd);
        }

        [Fact]
        public void SumChecksum_IsTheByteSumModulo256()
        {
            Assert.Equal((byte)0x2C, new byte[] { 0xFF, 0x2D }.CalculateSumChecksumByte());
            Assert.Equal("2C", CRCUtil.CalculateSumChecksum(new byte[] { 0xFF, 0x2D }));
        }

        [Theory]
        [InlineData("HD2")]
        [InlineData("RA88")]
        [InlineData("SYVENEX")]
        [InlineData("HA1G")]
        [InlineData("HA1UV")]
        [InlineData("B5")]
        [InlineData("NR30")]
        [InlineData("NR30S")]
        [InlineData("NR630")]
        [InlineData("NR630S")]
        [InlineData("RB26H")]
        [InlineData("RB48")]
        [InlineData("RB48A")]
        [InlineData("RB48D")]
        [InlineData("RB48Plus")]
        [InlineData("RB48Pro")]
        [InlineData("RB58")]
        [InlineData("RB58F")]
        [InlineData("RB626H")]
        [InlineData("RB648")]
        [InlineData("RB648A")]
        [InlineData("RB648Plus")]
        [InlineData("RB648Pro")]
        [InlineData("RM15")]
        [InlineData("RT21H")]
        [InlineData("RT21HPMR")]
        [InlineData("RT97")]
        [InlineData("RT97P")]
        [InlineData("RT22T")]
        [InlineData("RT81S")]
        [InlineData("HA2")]
        [InlineData("SYVENEX5")]
        [InlineData("C3")]
        [InlineData("PR33")]
        [InlineData("RT668")]
        [InlineData("RT68")]
        [InlineData("H1")]
        [InlineData("NR40")]
        [InlineData("RA89")]
        public void CpsClass_IsCreatedByItsSpecName(string id)
        {
            var type = Type.GetType("CpsHelper.Spec." + id + "Cps,CpsHelper");

            Assert.NotNull(type);
            Assert.IsAssignableFrom<ICps>(Activator.CreateInstance(type));
        }
    }
}
