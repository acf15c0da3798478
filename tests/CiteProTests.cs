/*
 * Exercises the add-in end to end inside a Word automation session. Each test builds documents
 * with Docs, connects the add-in with connect(), and then drives it in one of two ways: through
 * press(), which calls OnAction with a control Id, or through the command bar buttons the add-in
 * installs. Dialogs are modal and block inside OnAction, so each test queues its Dialogs.Expect
 * steps before pressing the command that opens them. The server fixture sets http_proxy for the
 * whole class, so web requests reach the local server.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace TELSALIA.Tests {
    /// <summary>
    /// The add-in connected to the Word stand-in as Word connects it, its commands run from the
    /// ribbon or the context menu on the active document; the server stand-in answers its notice.
    /// </summary>
    public class CiteProTests : IClassFixture<ServerFixture> {
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test gets its own Word
        /// application, add-in and recording ribbon.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application app = new Microsoft.Office.Interop.Word.Application();
        private CitePro addin = new CitePro();
        private RibbonControl ribbon = new RibbonControl();

        /// <summary>
        /// Connects after the test's documents exist, so that only the test that waits for it
        /// starts the add-in's timer (a document change starts it).
        /// </summary>
        private void connect() {
            Array custom = new object[0];
            // Calls run in the order Word uses: OnConnection, then OnStartupComplete, then the
            // ribbon's OnLoad. OnLoad hands over the recording ribbon whose Invalidated count
            // later tests poll.
            addin.OnConnection(app, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            addin.OnStartupComplete(ref custom);
            addin.OnLoad(ribbon);
        }

        private void press(string id) {
            addin.OnAction(new RibbonControl { Id = id });
        }

        [Fact]
        public void RibbonCommandsActOnTheActiveDocument() {
            // The document added last becomes Word's active one, so the commands below must act on
            // the second document, not this one.
            Docs.New(app, "旧文档");
            var doc = Docs.New(app, "绪论\r正文\r");
            // The stale result "*" shows that the update rewrote the field, here to "1" for the
            // first T1 title.
            Docs.Mark(doc, "绪论", MarkType.T1, "t1").Result.Text = "*";
            Docs.At(doc, "正文").Select();

            connect();
            press("cp_updateAllMarks");
            press("cp_formatNormal");
            press("cp_showDocMap");

            Assert.Equal("1绪论\r正文\r", doc.Content.Text);
            Assert.Equal(Constants.STYLE_MAIN, ((Style)Docs.At(doc, "正文").get_Style()).NameLocal);
            Assert.Equal(WdOutlineLevel.wdOutlineLevel1, Docs.At(doc, "绪论").Paragraphs[1].OutlineLevel);
            Assert.True(app.ActiveWindow.DocumentMap);
        }

        [Fact]
        public void InsertMarkNumbersTheNewMarkAndLeavesTheCaretAfterIt() {
            var doc = Docs.New(app, "图甲\r图乙\r");
            Docs.Mark(doc, "图乙", MarkType.Fig, "f");
            Docs.At(doc, "图甲").Select();

            connect();
            // Steps are queued before press because the insert dialog is modal and OnAction does
            // not return until it closes.
            Dialogs.Expect(f => {
                f.Find<RadioButton>("rdFig").Checked = true;
                f.Press("btnOk");
            });
            press("cp_insertMark");

            Assert.Equal("图1图甲\r图2图乙\r", doc.Content.Text);
            // The new figure mark takes number 1 and pushes the existing mark to 2. Its result
            // "图1" is two characters long, so the caret lands at offset 2.
            Assert.Equal(2, app.Selection.Start);
        }

        [Fact]
        public void BibliographyIsEditedCitedAndKeptInTheDocument() {
            var doc = Docs.New(app, "引文\r");
            var lib = new DocBibLib();
            lib.Bibs = new[] { new Bib { Id = "a", Content = "Book A" }, new Bib { Id = "b", Content = "Book B" } };
            lib.ToDocVar(doc);
            Docs.At(doc, "引文").Select();

            connect();
            Dialogs.Expect(f => {
                // Item 1 is Book B, so B is cited first and numbered [1] even though it comes
                // second in the library.
                f.Find<CheckedListBox>("ctlBibList").SetItemChecked(1, true);
                f.Press("ctlOk");
            });
            press("cp_insertBibRef");
            Assert.Equal("[1]引文\r", doc.Content.Text);

            Dialogs.Expect(f => {
                f.Find<TextBox>("ctlContent").Text = "Book C";
                f.Press("ctlAdd");
                f.Find<ListBox>("ctlBibList").SelectedIndex = 1;
                f.Press("ctlRemove");
                f.Press("ctlOk");
            }, Dialogs.Answer, Dialogs.Answer);
            press("cp_docBibLib");

            Assert.Equal(new[] { "Book A", "Book B", "Book C" }, DocBibLib.FromDocVar(doc).Bibs.Select(b => b.Content));
        }

        [Fact]
        public void MarkPropertiesFindTheNextCopyOfTheMark() {
            var doc = Docs.New(app, "绪论\r正文\r见");
            var title = Docs.Mark(doc, "绪论", MarkType.T1, "t1");
            var copy = Docs.Copy(doc, title, "见");
            title.Result.Select();

            connect();
            int found = -1;
            Dialogs.Expect(f => {
                f.Press("ctlNext");
                found = app.Selection.Start;
                f.Press("ctlNext");
                f.Press("ctlClose");
            }, Dialogs.Answer);
            press("cp_markProp");

            Assert.Equal(copy.Result.Start, found);
        }

        [Fact]
        public void MarkSettingPresetRenumbersTheMarks() {
            var doc = Docs.New(app, "绪论\r图甲\r");
            Docs.Mark(doc, "绪论", MarkType.T1, "t1");
            Docs.Mark(doc, "图甲", MarkType.Fig, "f1");

            connect();
            Dialogs.Expect(f => {
                // Preset 3 gives chapter-style numbering, the same results MarkSetting.CnBook
                // produces in MarkUpdaterTests.
                f.Find<ComboBox>("ctlPreset").SelectedIndex = 3;
                f.Press("ctlOk");
            });
            press("cp_markSetting");

            Assert.Equal(new[] { "第1章", "图1-1" }, Docs.Results(doc));
        }

        [Fact]
        public void ContextMenuItemsAppearAfterTheFirstTickAndRunTheirCommands() {
            // Connecting before any document exists lets the new document and its mark start the
            // add-in's timer. The timer's first tick installs the context menu items.
            connect();
            var doc = Docs.New(app, "绪论\r");
            Docs.Mark(doc, "绪论", MarkType.T1, "t1").Result.Text = "*";

            var text = app.CommandBars["Text"];
            // Pumps messages for up to 100 × 50 ms, which is five seconds, until the Text bar has
            // buttons and the ribbon has been invalidated.
            for (int i = 0; i < 100 && (text.Controls.Count == 0 || ribbon.Invalidated == 0); i++) {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            // Buttons are identified by their Tag, which holds the same command Id that press
            // uses. The Fields menu gets only the mark properties command.
            Assert.Equal(new[] { "cp_insertMark", "cp_insertBibRef", "cp_updateAllMarks", "cp_showDocMap", "cp_formatNormal" },
                text.Controls.Cast<Microsoft.Office.Core.CommandBarButton>().Select(b => b.Tag));
            Assert.Equal("cp_markProp", app.CommandBars["Fields"].Controls.Cast<Microsoft.Office.Core.CommandBarButton>().Single().Tag);

            text.Controls.Cast<Microsoft.Office.Core.CommandBarButton>().First(b => b.Tag == "cp_updateAllMarks").Execute();
            Assert.Equal("1绪论\r", doc.Content.Text);
        }

        [Fact]
        public void UserShowsTheFetchedNoticeOnceThenCountsItRead() {
            connect();
            Docs.New(app, "");
            // Pumps messages until the add-in has invalidated the ribbon; only then does the first
            // user dialog open on the fetched notice.
            ServerTests.wait(() => ribbon.Invalidated != 0);

            var shown = new string[4];
            Dialogs.Expect(f => {
                shown[0] = f.Find<TabControl>("ctlTab").SelectedTab.Text;
                shown[1] = f.Find<LinkLabel>("ctlSysMsg").Text;
                f.Press("ctlOk");
            });
            press("cp_user");
            // The second opening shows the service tab and no message, because the notice now
            // counts as read.
            Dialogs.Expect(f => {
                shown[2] = f.Find<TabControl>("ctlTab").SelectedTab.Text;
                shown[3] = f.Find<LinkLabel>("ctlSysMsg").Text;
                f.Press("ctlOk");
            });
            press("cp_user");

            Assert.Equal(new[] { "通知", "论文助手模板库新增示例大学的学位论文模板。查看详情", "服务", "（无）" }, shown);
        }

        [Fact]
        public void NoticeRequestCarriesTheVersionWithAPointUnderACommaCulture() {
            // Port 0 lets the OS pick a free port. This listener only reads raw requests and never
            // replies.
            var proxy = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            proxy.Start();
            var server = Environment.GetEnvironmentVariable("http_proxy");
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // Points the add-in at this listener instead of the fixture's server; the finally
            // block restores both the proxy value and the culture.
            Environment.SetEnvironmentVariable("http_proxy", "http://" + proxy.LocalEndpoint);
            // German culture writes 1.5 as "1,5", so the expected "1.5" shows the version is
            // formatted with a point.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            Func<string> request = () => {
                ServerTests.wait(() => proxy.Pending());
                using (var client = proxy.AcceptTcpClient())
                    return new System.IO.StreamReader(client.GetStream()).ReadLine();
            };
            try {
                connect();
                Docs.New(app, "");
                // This is the timer's own request, started by the new document, and it carries
                // version 1.
                var fromTick = request();
                WebCommand.AsyncDo_GetNotice(1.5f);
                Assert.Equal(new[] { "GET http://server.example/Command.aspx?_cmds=GetNotice%00-%001 HTTP/1.1",
                    "GET http://server.example/Command.aspx?_cmds=GetNotice%00-%001.5 HTTP/1.1" }, new[] { fromTick, request() });
            } finally {
                System.Globalization.CultureInfo.CurrentCulture = culture;
                Environment.SetEnvironmentVariable("http_proxy", server);
                proxy.Stop();
            }
        }

        [Fact]
        public void AboutShowsProductVersionAndCopyright() {
            Docs.New(app, "");
            connect();
            var shown = new string[2];
            Dialogs.Expect(f => {
                shown[0] = f.Find<Label>("lbProductName").Text;
                shown[1] = f.Find<Label>("lbCopyright").Text;
                f.Press("btnOk");
            });
            press("cp_about");

            Assert.Equal(new[] { "CitePro 1.0", "Copyright © TELSALIA" }, shown);
        }
    }
}
