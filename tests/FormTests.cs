/*
 * Checks that the encoding form decodes its bytes with the encoding whose radio button was checked
 * last, and splits the text into entries at blank lines.
 */
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace TELSALIA.Tests {
    public class FormTests {
        [Fact]
        public void EncodingFormDecodesWithTheChosenEncoding() {
            var gbk = new DocBibTextFromEncodingForm(Encoding.GetEncoding("GBK").GetBytes("张三. 论文写作\r\n\r\n李四. 引文"));
            gbk.Find<RadioButton>("ctlEncodingGBK").Checked = true;
            Assert.Equal(new[] { "张三. 论文写作", "李四. 引文" }, gbk.Contents);

            var unicode = new DocBibTextFromEncodingForm(Encoding.Unicode.GetBytes("王五"));
            // GBK is checked first, so the result shows that the later Unicode choice wins.
            unicode.Find<RadioButton>("ctlEncodingGBK").Checked = true;
            unicode.Find<RadioButton>("ctlEncodingUnicode").Checked = true;
            Assert.Equal(new[] { "王五" }, unicode.Contents);
        }
    }
}
