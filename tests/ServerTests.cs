/*
 * Starts a local server as the add-in's HTTP proxy for a test class and checks the add-in's online
 * features against it. These are template search, install and version updates, the notice,
 * template download, and the update check. Replies arrive on the UI thread, so tests pump messages
 * through wait while they poll.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace TELSALIA.Tests {
    /// <summary>The server stand-in, reached as the add-in's HTTP proxy.</summary>
    public class ServerFixture : IDisposable {
        private HttpListener server;

        public ServerFixture() {
            // Binding port 0 and then stopping yields a free port number to hand to the server.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = CpServer.Program.Start(port, Path.Combine(Tools.GetAssemblyDir(), "data"));
            // Setting http_proxy routes the add-in's requests to this server; Dispose clears it
            // again.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        }

        public void Dispose() {
            Environment.SetEnvironmentVariable("http_proxy", null);
            server.Close();
        }
    }

    public class ServerTests : IClassFixture<ServerFixture> {
        /// <summary>Pumps the UI thread, where the web replies arrive, until done or ten seconds.</summary>
        internal static void wait(Func<bool> done) {
            for (int i = 0; i < 200 && !done(); i++) {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            // Checking once more after the loop fails the test if ten seconds pass without done
            // becoming true.
            Assert.True(done());
        }

        [Fact]
        public void OnlineTemplatesAreFoundInstalledAndKeptAgainstOlderVersions() {
            var dir = Tools.GetAssemblyDir();
            // Deleting templates.dat and the templates folder gives Initialize an empty starting
            // state.
            File.Delete(Path.Combine(dir, "templates.dat"));
            if (Directory.Exists(Path.Combine(dir, "templates"))) Directory.Delete(Path.Combine(dir, "templates"), true);
            Template.Initialize();
            var form = new TemplatesForm();
            form.Show();
            form.Find<TabControl>("tabControl1").SelectedIndex = 1;
            var online = form.Find<ListBox>("ctlOnlineList");

            var key = form.Find<TextBox>("ctlKeyForSearch");
            key.Text = "示例大学";
            key.ForeColor = System.Drawing.SystemColors.WindowText;
            Dialogs.Expect(Dialogs.Answer);
            // OnKeyUp is protected, so reflection raises the Return key-up that starts the search.
            // The message box the search shows was queued for Answer just above.
            typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(key, new object[] { new KeyEventArgs(Keys.Return) });
            wait(() => online.Items.Count != 0);
            Assert.Equal(new[] { 101, 102 }, online.Items.Cast<Template>().Select(t => t.Id));

            online.SelectedIndex = 1;
            Dialogs.Expect(Dialogs.Answer);
            form.Press("ctlInstall");
            // Right after the download the entry exists but is not yet installed; a fresh
            // Initialize then reports it installed with its file present.
            wait(() => Template.GetItem(102) != null);
            Assert.False(Template.GetItem(102).Installed);
            form.Close();

            Template.Initialize();
            var installed = Template.GetItem(102);
            Assert.True(installed.Installed);
            Assert.True(File.Exists(installed.GetFilePath()));

            Template.UpdateIfNeeded(new Template { Id = 102, Ver = 1, Title = "旧", Filename = "old.dotx" }, new byte[1]);
            // After the version-1 call with bytes and the version-2 call with null bytes, the
            // entry has version 2 and the new title. It stays installed at the same file path.
            Template.UpdateIfNeeded(new Template { Id = 102, Ver = 2, Title = "新名称", Filename = "old.dotx" }, null);
            Template.Initialize();
            Assert.Equal(new object[] { 2, "新名称", true, installed.GetFilePath() },
                new object[] { Template.GetItem(102).Ver, Template.GetItem(102).Title, Template.GetItem(102).Installed, Template.GetItem(102).GetFilePath() });
        }

        [Fact]
        public void NoticeArrivesAndAnUnknownTemplateDownloadsAsNull() {
            Notice notice = null;
            WebCommand.OnGetNotice = n => notice = n;
            WebCommand.AsyncDo_GetNotice(1.0f);
            wait(() => notice != null);
            Assert.Equal("查看详情", notice.LinkText);

            bool called = false;
            // Starting with a non-null array means the Null check proves the callback delivered
            // null for the unknown id 999.
            byte[] bytes = new byte[0];
            WebCommand.OnTmplDown = b => { called = true; bytes = b; };
            WebCommand.AsyncDo_TmplDown(999);
            wait(() => called);
            Assert.Null(bytes);
        }

        [Fact]
        public void UpdaterReportsANewerVersionAndItsUrl() {
            // The update check runs in the background: it reports nothing at first, then a newer
            // version once the reply has arrived.
            Assert.False(Updater.GetUpdateExists());
            wait(() => Updater.GetUpdateExists());
            Assert.Equal("http://cp.example/cp/download/CitePro-1.1.msi", Updater.GetUpdateUrl());
        }
    }
}
