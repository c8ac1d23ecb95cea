using CpsHelper.Abstract;
using CpsHelper.Spec;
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
            // LEN is the data length plus 6, e.g. 38 for the 32-byte model name below.
            var head = DataConvertUtil.ASCIItoHEX("RDTP") + "0100000000000000" + CommUtil.GetPackageNum(data.Length + 6, 2)
                + type.ToString("X2") + code.ToString("X2") + CommUtil.GetPackageNum(pageIndex, 2) + CommUtil.GetPackageNum(pageCount, 2)
                + DataConvertUtil.ByteToHexStr(data).Replace(" ", "");
            // head is hex text, so head.Length / 2 is its byte count; the CRC covers everything
            // before it, and FF ends the frame.
            return DataConvertUtil.HexStrTobyte(head + CRCUtil.CalculateCRC16(head, (short)(head.Length / 2), 2) + "FF");
        }

        [Fact]
        public async Task HandshakeReply_InPieces_AcceptsTheModelOrItsOtherName()
        {
            var cps = new B5Cps();
            cps.InitSerialOperationStream();
            // The model name is padded with NULs to 32 bytes.
            var reply = Reply(0x00, 0x01, 0, 0, System.Text.Encoding.ASCII.GetBytes("MateTalk B65".PadRight(32, '\0')));

            cps.serial.serialFeedbackStatus = SerialFeedbackStatus.Handshake;
            // Only the first 10 bytes arrive here, so the status must stay Handshake until the
            // rest comes.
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

            // A reply of 01 00 00 00 counts as a wrong password.
            await cps.HandleReciverFeedbackEvent(Reply(0x00, 0x01, 0, 0, new byte[] { 0x01, 0, 0, 0 }));
            Assert.Equal(SerialFeedbackStatus.Fail, cps.serial.serialFeedbackStatus);
            Assert.True(cps.IsErrorPwd);

            // Reset so the next check shows that a reply naming another model fails without
            // setting IsErrorPwd.
            cps.IsErrorPwd = false;
            await cps.HandleReciverFeedbackEvent(Reply(0x00, 0x01, 0, 0, System.Text.Encoding.ASCII.GetBytes("RB48D")));
            Assert.Equal(SerialFeedbackStatus.Fail, cps.serial.serialFeedbackStatus);
            Assert.False(cps.IsErrorPwd);
        }

        [Fact]
        public void Handshake_PortThatDoesNotOpen_Fails()
        {
            // RT22T talks the MVN protocol (MivaVik_ReadAndWrite_New).
            Assert.False(ZentaRo.Core.CpsService.HandShake("/tmp/no-such-radio-port", "RT22T").Success);
        }

        [Theory]
        [InlineData("HD2")]
        public void CpsClass_IsCreatedByItsSpecName(string id)
        {
            // The type is found by name in the CpsHelper assembly: the spec id with "Cps" added,
            // e.g. HD2Cps.
            var type = Type.GetType("CpsHelper.Spec." + id + "Cps,CpsHelper");

            Assert.NotNull(type);
            Assert.IsAssignableFrom<ICps>(Activator.CreateInstance(type));
        }
    }
}
