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

            Assert.Equal(78, image.Length);
            Assert.Equal((byte)'L', image[0]);
            Assert.Equal(0, image[8]); // the 16-byte field is padded with zeros
            Assert.Equal("LM-55001", back.MachineCode);
            Assert.Equal("1234567890123456", back.SerialNumber);
        }

        [Theory]
        [InlineData("zh-CN")]
        [InlineData("en-US")]
        [InlineData("zh-TW")]
        [InlineData("it-IT")]
        [InlineData("ru-RU")]
        [InlineData("fr-FR")]
        [InlineData("es-ES")]
        [InlineData("ja-JP")]
        [InlineData("pt-PT")]
        [InlineData("de-DE")]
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
