using System;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace TELSALIA.Tests {
    public class MarkTests {
        [Fact]
        public void Smoke() {
            var doc = new Document();
            doc.Content.Text = "abc\rdef";
            var r = doc.Content;
            object s = WdCollapseDirection.wdCollapseStart;
            r.Collapse(ref s);
            new Mark(MarkType.T1, new[] { "a" }, true).Insert(r, true);
            MarkUpdater.DoUpdate(doc, MarkType.All);
            Assert.Equal("1abc\rdef\r", doc.Content.Text);
            Assert.NotNull(Properties.Resources.logo1);
            Assert.Contains("cp_about", Properties.Resources.ui);
        }
    }
}
