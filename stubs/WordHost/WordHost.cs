// Stand-in for Word's window: Word can't be had here. It does Word's part for the add-in and no
// more: opens the document named on its command line, connects TELSALIA.CitePro, shows its ribbon
// buttons and context-menu items, the active document's text with the selection, the status bar
// and the document map, and pastes copies of a field as Word does (Ctrl+C on a field, Ctrl+V at the
// caret). The text itself is read-only. Ribbon images are not asked for: Mono can't make the OLE
// pictures that GetImage returns.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost {
    class RibbonControl : IRibbonControl {
        public string Id { get; set; }
    }

    class HostForm : Form, IRibbonUI {
        private Word.Application app;
        private TELSALIA.CitePro addin = new TELSALIA.CitePro();
        private Dictionary<Control, string> labels = new Dictionary<Control, string>();
        private TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, HideSelection = false };
        private ListBox map = new ListBox { Dock = DockStyle.Left, Width = 180 };
        private Label status = new Label { Dock = DockStyle.Bottom, Height = 20 };
        private Word.Document shownDoc;
        private string shownText;
        private int selStart = -1, selEnd = -1;
        private Word.Field copied;

        public HostForm(Word.Application app) {
            this.app = app;
            Text = "Word";
            ClientSize = new Size(900, 600);
            var ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            Controls.Add(text);
            Controls.Add(map);
            Controls.Add(ribbon);
            Controls.Add(status);

            Array custom = new object[0];
            addin.OnConnection(app, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            addin.OnStartupComplete(ref custom);

            // One button a ribbon control, its label from the XML or from the add-in's getLabel.
            var ui = XDocument.Parse(addin.GetCustomUI("Microsoft.Word.Document"));
            foreach (var e in ui.Descendants().Where(x => x.Attribute("id") != null && x.Name.LocalName != "group")) {
                string id = (string)e.Attribute("id");
                Control c;
                if (e.Name.LocalName == "tab") {
                    c = new Label { AutoSize = true, Font = new Font(Font, FontStyle.Bold), Padding = new Padding(0, 8, 8, 0) };
                } else {
                    c = new Button { AutoSize = true };
                    c.Click += (s, ev) => { sync(); addin.OnAction(new RibbonControl { Id = id }); sync(); };
                }
                if (e.Attribute("getLabel") != null) labels[c] = id;
                c.Text = (string)e.Attribute("label");
                ribbon.Controls.Add(c);
            }
            if (ui.Root.Attribute("onLoad") != null) addin.OnLoad(this);
            ((IRibbonUI)this).Invalidate();

            // Right click shows the add-in's items of Word's Text menu, or of its Fields menu inside
            // a field.
            text.ContextMenu = null;
            text.ContextMenuStrip = new ContextMenuStrip();
            text.ContextMenuStrip.Opening += (s, ev) => {
                sync();
                var menu = text.ContextMenuStrip.Items;
                menu.Clear();
                foreach (CommandBarButton b in app.CommandBars[app.Selection.Fields.Count > 0 ? "Fields" : "Text"].Controls) {
                    if (b.BeginGroup && menu.Count > 0) menu.Add(new ToolStripSeparator());
                    var button = b;
                    menu.Add(b.Caption, null, (s2, ev2) => { button.Execute(); sync(); });
                }
                ev.Cancel = menu.Count == 0;
            };
            text.KeyDown += onKeyDown;
            Shown += (s, ev) => app.RaiseDocumentChange();
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, ev) => sync();
            timer.Start();
        }

        /// <summary>Refreshes the labels that the add-in gives through getLabel.</summary>
        void IRibbonUI.Invalidate() {
            foreach (var l in labels) l.Key.Text = addin.GetLabel(new RibbonControl { Id = l.Value });
        }

        private void onKeyDown(object sender, KeyEventArgs e) {
            if (!e.Control || (e.KeyCode != Keys.C && e.KeyCode != Keys.V)) return;
            sync();
            var doc = app.ActiveDocument;
            if (e.KeyCode == Keys.C) {
                if (app.Selection.Fields.Count == 0) return;
                copied = app.Selection.Fields[1];
            } else if (copied != null) {
                // A copy keeps the field's code and data, and its result as it stands.
                object type = Word.WdFieldType.wdFieldEmpty, result = copied.Result.Text, missing = Type.Missing;
                var field = doc.Fields.Add(app.Selection.Range, ref type, ref result, ref missing);
                field.Code.Text = copied.Code.Text;
                field.Data = copied.Data;
                object end = Word.WdCollapseDirection.wdCollapseEnd;
                app.Selection.Collapse(ref end);
                sync();
            }
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Keeps the window in step with the document: its text, the selection (whichever side
        /// moved last), the status bar and the document map.
        /// </summary>
        private void sync() {
            var doc = app.ActiveDocument;
            var content = doc.Content.Text.Replace('\r', '\n');
            var sel = app.Selection;
            if (doc != shownDoc || content != shownText) {
                shownDoc = doc;
                text.Text = shownText = content;
                selStart = -1;
            }
            if (sel.Start != selStart || sel.End != selEnd) {
                text.Select(sel.Start, sel.End - sel.Start);
            } else if (text.SelectionStart != selStart || text.SelectionStart + text.SelectionLength != selEnd) {
                sel.Start = text.SelectionStart;
                sel.End = text.SelectionStart + text.SelectionLength;
            }
            selStart = sel.Start;
            selEnd = sel.End;
            status.Text = app.StatusBar;

            map.Visible = app.ActiveWindow.DocumentMap;
            var headings = doc.Content.Paragraphs.Cast<Word.Paragraph>()
                .Where(p => p.OutlineLevel != Word.WdOutlineLevel.wdOutlineLevelBodyText)
                .Select(p => new string(' ', 2 * ((int)p.OutlineLevel - 1)) + p.Range.Text.Trim()).ToArray();
            if (!headings.SequenceEqual(map.Items.Cast<string>())) {
                map.Items.Clear();
                map.Items.AddRange(headings);
            }
        }

        [STAThread]
        static void Main(string[] args) {
            var app = new Word.Application();
            object path = args.Length > 0 ? (object)Path.GetFullPath(args[0]) : Type.Missing, missing = Type.Missing;
            app.Documents.Add(ref path, ref missing, ref missing, ref missing);
            Application.Run(new HostForm(app));
        }
    }
}
