/*
 * Checks that the help file and the request template are installed beside the add-in: the help
 * file, read as ASCII, contains a page path, and the template opens in Word with its expected
 * text.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace TELSALIA.Tests {
    public class HelpTests {
        [Fact]
        public void HelpFileAndRequestTemplateShipBesideTheAddIn() {
            var help = File.ReadAllBytes(Tools.GetHelpFileName());
            Assert.Contains("/cp.htm", Encoding.ASCII.GetString(help));

            object path = Path.Combine(Tools.GetAssemblyDir(), Constants.APPLY_IMPROVE_TEMPLATE), missing = Type.Missing;
            var doc = new Microsoft.Office.Interop.Word.Application().Documents.Add(ref path, ref missing, ref missing, ref missing);
            Assert.Contains("学校或机构名称", doc.Content.Text);
        }
    }
}
