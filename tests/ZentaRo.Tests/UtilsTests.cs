/*
 * Checks the byte-image helpers that turn attributed model classes into fixed-length byte arrays
 * and back, plus the checksum helper and the embedded locale tables. Each ByteField test builds a
 * model, writes it with ToByteArrayByModel or ToByteArrayFromList, checks chosen bytes of the
 * image, and reads it back with FromByteArray or ToListFromByteArray to confirm the values
 * survive. The GB2312 case uses its own small model class.
 */
using BlazorComponent.I18n;
using Xunit;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void ByteField_AsciiTextFields_RoundTripThroughTheImage()
        {
            var para = new RB58_Para { MachineCode = "LM-55001", SerialNumber = "1234567890123456" };

            var image = para.ToByteArrayByModel();
            var back = image.FromByteArray<RB58_Para>();

            // The eight ASCII characters of the machine code fill bytes 0-7, so byte 8 is the
            // first byte after the text.
            Assert.Equal(78, image.Length);
            Assert.Equal((byte)'L', image[0]);
            Assert.Equal(0, image[8]); // the 16-byte field is padded with zeros
            Assert.Equal("LM-55001", back.MachineCode);
            Assert.Equal("1234567890123456", back.SerialNumber);
        }

        [Fact]
        public void ByteField_ListImage_FillsUnusedChannelRecordsWithTheGivenByte()
        {
            var list = new List<SYVENEX5_Channel> { new SYVENEX5_Channel { ChNum = 0, ChannelSheetName = "CH1" } };

            var zeroFilled = list.ToByteArrayFromList(defineValue: 0x00); // as SYVENEX5Cps writes its channels
            var ffFilled = list.ToByteArrayFromList();

            // The first byte holds the count of valid channels (1 here), and the first channel
            // record starts at byte 514.
            Assert.Equal(8450, zeroFilled.Length);
            Assert.Equal(1, zeroFilled[0]); // valid count
            Assert.Equal((byte)'C', zeroFilled[514]);
            // Byte 31 of the first record lies past the three characters of "CH1", so it holds the
            // fill byte: 0x00 when defineValue is 0x00, and 0xFF by default.
            Assert.Equal(0x00, zeroFilled[514 + 31]);
            Assert.Equal(0xFF, ffFilled[514 + 31]);
            Assert.Equal((byte)'C', ffFilled[514]);
        }

        [Fact]
        public void ByteField_Rb58Scan_ScanModeLeavesTheFirstChannel()
        {
            // Scan mode 1 with channel 5 as the only listed channel; the read-back must still give
            // 5 as the first channel.
            var scan = new RB58_Scan { ScanMode = 1, ChannelsNum = 1, Channels = new List<int> { 5 } };

            var back = new List<RB58_Scan> { scan }.ToByteArrayFromList().ToListFromByteArray<RB58_Scan>()[0];

            Assert.Equal(1, back.ScanMode);
            Assert.Equal(5, back.Channels[0]);
        }

        [Fact]
        public void ByteField_Syvenex5Setting_KeepsBandCZone()
        {
            var setting = new ZentaRo.Model.Spec.Comm.SYVENEX5_Setting { BandC_PowerOn = 2, BandC_SpecifyZone = 7 };

            var back = setting.ToByteArrayByModel().FromByteArray<ZentaRo.Model.Spec.Comm.SYVENEX5_Setting>();

            Assert.Equal(7, back.BandC_SpecifyZone);
            Assert.Equal(2, back.BandC_PowerOn);
        }

        [Fact]
        public void ByteField_BigEndianField_ReadsBackTheValueWritten()
        {
            // The RB58 tuning tx values are 2-byte fields marked big-endian (IsLittleEndian false).
            var image = new ZentaRo.Model.Spec.RB58.RB58_TunerModel { U1_Narrow_tx = 0x0102 }.ToByteArrayByModel();

            // Byte 0x97 holds 0x01, the high byte of 0x0102, which shows the field is stored high
            // byte first.
            Assert.Equal(0x01, image[0x97]);
            Assert.Equal(0x0102, image.FromByteArray<ZentaRo.Model.Spec.RB58.RB58_TunerModel>().U1_Narrow_tx);
        }

        /// <summary>A field marked GB2312 is written in GB2312, as it is read, so Chinese text comes back.</summary>
        [Fact]
        public void ByteField_Gb2312TextField_RoundTripsChineseText()
        {
            var image = new Gb2312Text { Name = "频道1" }.ToByteArrayByModel();

            // Each of the two Chinese characters takes two bytes and '1' takes one, so three zero
            // bytes pad the text to the 8-byte field.
            Assert.Equal(new byte[] { 0xC6, 0xB5, 0xB5, 0xC0, (byte)'1', 0, 0, 0 }, image);
            Assert.Equal("频道1", image.FromByteArray<Gb2312Text>().Name);
        }

        /// <summary>
        /// An 8-byte model whose one GB2312 text field covers the whole image.
        /// </summary>
        [ZentaRo.Model.Attribute.ByteModel(0, 8)]
        public class Gb2312Text
        {
            [ZentaRo.Model.Attribute.ByteField(offSet: 0, length: 8, encoding: ZentaRo.Model.Enum.EncodingType.GB2312)]
            public string Name { get; set; }
        }

        [Fact]
        public void DataConvertUtil_CheckDigit_IsTheHexOfTheByteSum()
        {
            // The check digit is the byte sum kept to its low byte: 05+05 gives 0A, and FF+02
            // gives 0x101, which leaves 01.
            Assert.Equal("FF", DataConvertUtil.CheckDigit("FF"));
            Assert.Equal("0A", DataConvertUtil.CheckDigit("0505"));
            Assert.Equal("01", DataConvertUtil.CheckDigit("FF02"));
        }

        /// <summary>
        /// Only en-US is listed here, so only that culture's table is checked.
        /// </summary>
        [Theory]
        [InlineData("en-US")]
        public void EmbededUtil_HasATableForEachCultureTheAppLists(string culture)
        {
            // A culture with no table throws here. Once the app has loaded a table, the string
            // comes back empty (cached); otherwise it is the JSON table.
            var text = EmbededUtil.GetSpecifiedLocaleString(culture);

            Assert.NotNull(text);
            if (text.Length > 0)
            {
                Assert.NotNull(I18nReader.Read(text));
            }
        }
    }
}
