/*
 * Runs MarkUpdater.DoUpdate directly on documents built with Docs and checks the field results. It
 * covers title and figure numbering, citation numbering with the bibliography list, and the
 * outline with its depth setting.
 */
using System.Linq;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace TELSALIA.Tests {
    public class MarkUpdaterTests {
        [Fact]
        public void TitlesAndFiguresAreNumberedInOrderAndCopiesKeepTheFirstNumber() {
            var doc = Docs.New(new Application(), "绪论\r背景\r细节\r图甲\r方法\r实验\r图乙\r见");
            Docs.Mark(doc, "绪论", MarkType.T1, "t1");
            var background = Docs.Mark(doc, "背景", MarkType.T2, "t2");
            Docs.Mark(doc, "细节", MarkType.T3, "t3");
            Docs.Mark(doc, "图甲", MarkType.Fig, "f1");
            Docs.Mark(doc, "方法", MarkType.T1, "t4");
            Docs.Mark(doc, "实验", MarkType.T2, "t5");
            Docs.Mark(doc, "图乙", MarkType.Fig, "f2");
            // The copy of the T2 mark keeps "1.1" instead of getting a number of its own.
            Docs.Copy(doc, background, "见");

            MarkUpdater.DoUpdate(doc, MarkType.All);
            // With default numbering, T1 counts 1 and 2, and T2 restarts under each T1 (2.1).
            // Figures count through the whole document as 图1 and 图2.
            Assert.Equal(new[] { "1", "1.1", "1.1.1", "图1", "2", "2.1", "图2", "1.1" }, Docs.Results(doc));

            MarkSetting.CnBook.ToDocVar(doc);
            MarkUpdater.DoUpdate(doc, MarkType.All);
            // Under CnBook, chapter titles read 第n章 and figures restart in each chapter, so the
            // second chapter's figure is 图2-1.
            Assert.Equal(new[] { "第1章", "1.1", "1.1.1", "图1-1", "第2章", "2.1", "图2-1", "1.1" }, Docs.Results(doc));
            Assert.Equal(Constants.STYLE_T1, ((Style)Docs.At(doc, "绪论").get_Style()).NameLocal);
        }

        [Fact]
        public void CitationsNumberByFirstCitationAndTheListMarksUnknownEntries() {
            var doc = Docs.New(new Application(), "甲\r乙\r丙\r丁\r文献\r后");
            var lib = new DocBibLib();
            lib.Bibs = "abcde".Select(c => new Bib { Id = c.ToString(), Content = "Book " + c }).ToArray();
            lib.ToDocVar(doc);
            Docs.Mark(doc, "甲", MarkType.BibRef, "a", "b", "c");
            Docs.Mark(doc, "乙", MarkType.BibRef, "d");
            Docs.Mark(doc, "丙", MarkType.BibRef, "c", "e", "a", "b");
            Docs.Mark(doc, "丁", MarkType.BibRef, "x");
            Docs.Mark(doc, "文献", MarkType.RefBibList, "list");
            Docs.Mark(doc, "后", MarkType.BibRef, "a");

            MarkUpdater.DoUpdate(doc, MarkType.All);
            var results = Docs.Results(doc);
            // Numbers follow the order of first citation: a, b and c get 1–3, and d gets 4. Then
            // c, e, a, b become 3, 5, 1, 2, which are sorted and collapsed into [1-3,5]. The
            // unknown x gets 6.
            Assert.Equal(new[] { "[1-3]", "[4]", "[1-3,5]", "[6]" }, results.Take(4));
            Assert.Equal("[1]\tBook a\r[2]\tBook b\r[3]\tBook c\r[4]\tBook d\r[5]\tBook e\r[6]\t*\r", results[4]);
            // The citation placed after the list is left as "*", unnumbered.
            Assert.Equal("*", results[5]);
            Assert.Equal(Constants.STYLE_BIB_REF, ((Style)doc.Fields[1].Result.get_Style()).NameLocal);
        }

        [Fact]
        public void OutlineIndentsByLevelWithPageNumbers() {
            var doc = Docs.New(new Application(), "目录\r绪论\r正文\f\r背景\r细节\r");
            Docs.Mark(doc, "目录", MarkType.Outline, "o");
            Docs.Mark(doc, "绪论", MarkType.T1, "t1");
            Docs.Mark(doc, "背景", MarkType.T2, "t2");
            Docs.Mark(doc, "细节", MarkType.T3, "t3");

            MarkUpdater.DoUpdate(doc, MarkType.All);
            // The \f puts 背景 and 细节 on page 2. Each level below 1 indents by two more spaces, and
            // a tab separates the page number.
            Assert.Equal("1绪论\t1\r  1.1背景\t2\r    1.1.1细节\t2\r", doc.Fields[1].Result.Text);

            var setting = MarkSetting.Default;
            setting.MaxOutlineLevel = 2;
            setting.ToDocVar(doc);
            // Updating only outline marks with MaxOutlineLevel 2 drops the level-3 entry.
            MarkUpdater.DoUpdate(doc, MarkType.Outline);
            Assert.Equal("1绪论\t1\r  1.1背景\t2\r", doc.Fields[1].Result.Text);
        }
    }
}
