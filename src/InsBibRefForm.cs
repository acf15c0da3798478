/*
 * Dialog for choosing bibliography entries to cite. It lists a DocBibLib's entries in a checked
 * list, searches them by keyword, asks a caller-supplied delegate whether an entry is already
 * cited, and offers affix and style options. It closes with OK in two cases: after OK with at
 * least one entry checked, when Ids holds their ids, or after the library button, when ShowBibLib
 * is true and Ids stays null. The caller reads these properties once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace TELSALIA {
    public class InsBibRefForm : _AppBaseForm {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ctlFindByWords;
        private System.Windows.Forms.CheckedListBox ctlBibList;
        private System.Windows.Forms.CheckBox ctlStyle;
        private System.Windows.Forms.CheckBox ctlAffix;
        private System.Windows.Forms.Button ctlShowBibLib;
        private System.Windows.Forms.Button btnTestRef;
        private System.Windows.Forms.Button ctlCancel;
        private System.Windows.Forms.Button ctlOk;
        private System.Windows.Forms.Button ctlHelp;


        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.ctlFindByWords = new System.Windows.Forms.TextBox();
            this.ctlBibList = new System.Windows.Forms.CheckedListBox();
            this.ctlStyle = new System.Windows.Forms.CheckBox();
            this.ctlAffix = new System.Windows.Forms.CheckBox();
            this.ctlShowBibLib = new System.Windows.Forms.Button();
            this.btnTestRef = new System.Windows.Forms.Button();
            this.ctlCancel = new System.Windows.Forms.Button();
            this.ctlOk = new System.Windows.Forms.Button();
            this.ctlHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 49;
            this.label1.Text = "查找：";
            // 
            // ctlFindByWords
            // 
            this.ctlFindByWords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlFindByWords.Location = new System.Drawing.Point(64, 16);
            this.ctlFindByWords.Name = "ctlFindByWords";
            this.ctlFindByWords.Size = new System.Drawing.Size(208, 21);
            this.ctlFindByWords.TabIndex = 48;
            this.ctlFindByWords.Enter += new System.EventHandler(this.ctlFindByWords_Enter);
            this.ctlFindByWords.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ctlFindByWords_KeyUp);
            this.ctlFindByWords.Leave += new System.EventHandler(this.ctlFindByWords_Leave);
            // 
            // ctlBibList
            // 
            this.ctlBibList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlBibList.FormattingEnabled = true;
            this.ctlBibList.Location = new System.Drawing.Point(16, 48);
            this.ctlBibList.Name = "ctlBibList";
            this.ctlBibList.Size = new System.Drawing.Size(448, 116);
            this.ctlBibList.TabIndex = 45;
            // 
            // ctlStyle
            // 
            this.ctlStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlStyle.AutoSize = true;
            this.ctlStyle.Checked = true;
            this.ctlStyle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ctlStyle.Location = new System.Drawing.Point(80, 184);
            this.ctlStyle.Name = "ctlStyle";
            this.ctlStyle.Size = new System.Drawing.Size(72, 16);
            this.ctlStyle.TabIndex = 47;
            this.ctlStyle.Tag = "";
            this.ctlStyle.Text = "应用样式";
            this.ctlStyle.UseVisualStyleBackColor = true;
            // 
            // ctlAffix
            // 
            this.ctlAffix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlAffix.AutoSize = true;
            this.ctlAffix.Checked = true;
            this.ctlAffix.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ctlAffix.Location = new System.Drawing.Point(16, 184);
            this.ctlAffix.Name = "ctlAffix";
            this.ctlAffix.Size = new System.Drawing.Size(60, 16);
            this.ctlAffix.TabIndex = 46;
            this.ctlAffix.Tag = "";
            this.ctlAffix.Text = "前后饰";
            this.ctlAffix.UseVisualStyleBackColor = true;
            // 
            // ctlShowBibLib
            // 
            this.ctlShowBibLib.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlShowBibLib.Location = new System.Drawing.Point(392, 16);
            this.ctlShowBibLib.Name = "ctlShowBibLib";
            this.ctlShowBibLib.Size = new System.Drawing.Size(75, 23);
            this.ctlShowBibLib.TabIndex = 43;
            this.ctlShowBibLib.Text = "文献库...";
            this.ctlShowBibLib.UseVisualStyleBackColor = true;
            this.ctlShowBibLib.Click += new System.EventHandler(this.ctlShowBibLib_Click);
            // 
            // btnTestRef
            // 
            this.btnTestRef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestRef.Location = new System.Drawing.Point(304, 16);
            this.btnTestRef.Name = "btnTestRef";
            this.btnTestRef.Size = new System.Drawing.Size(75, 23);
            this.btnTestRef.TabIndex = 44;
            this.btnTestRef.Text = "检查引用";
            this.btnTestRef.UseVisualStyleBackColor = true;
            this.btnTestRef.Click += new System.EventHandler(this.btnTestRef_Click);
            // 
            // ctlCancel
            // 
            this.ctlCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctlCancel.Location = new System.Drawing.Point(304, 184);
            this.ctlCancel.Name = "ctlCancel";
            this.ctlCancel.Size = new System.Drawing.Size(75, 23);
            this.ctlCancel.TabIndex = 41;
            this.ctlCancel.Text = "取消";
            this.ctlCancel.UseVisualStyleBackColor = true;
            // 
            // ctlOk
            // 
            this.ctlOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctlOk.Location = new System.Drawing.Point(216, 184);
            this.ctlOk.Name = "ctlOk";
            this.ctlOk.Size = new System.Drawing.Size(75, 23);
            this.ctlOk.TabIndex = 40;
            this.ctlOk.Text = "确定";
            this.ctlOk.UseVisualStyleBackColor = true;
            this.ctlOk.Click += new System.EventHandler(this.ctlOk_Click);
            // 
            // ctlHelp
            // 
            this.ctlHelp.Location = new System.Drawing.Point(392, 184);
            this.ctlHelp.Name = "ctlHelp";
            this.ctlHelp.Size = new System.Drawing.Size(75, 23);
            this.ctlHelp.TabIndex = 50;
            this.ctlHelp.Text = "帮助";
            this.ctlHelp.UseVisualStyleBackColor = true;
            this.ctlHelp.Click += new System.EventHandler(this.ctlHelp_Click);
            // 
            // InsBibRefForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 224);
            this.Controls.Add(this.ctlHelp);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ctlFindByWords);
            this.Controls.Add(this.ctlBibList);
            this.Controls.Add(this.ctlStyle);
            this.Controls.Add(this.ctlAffix);
            this.Controls.Add(this.ctlShowBibLib);
            this.Controls.Add(this.btnTestRef);
            this.Controls.Add(this.ctlCancel);
            this.Controls.Add(this.ctlOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(488, 251);
            this.Name = "InsBibRefForm";
            this.Padding = new System.Windows.Forms.Padding(9, 8, 9, 8);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "插入文献引用";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stays null until OK succeeds; it then holds the ids of the checked entries in list
        /// order.
        /// </summary>
        private string[] ids = null;
        public string[] Ids {
            get { return ids; }
        }

        private bool showBibLib = false;
        public bool ShowBibLib {
            get { return showBibLib; }
        }

        private DocBibLib bibLib = null;
        private TestBibRefHandler testBibRef = null;

        public InsBibRefForm(DocBibLib bibLib, TestBibRefHandler testBibRef) {
            InitializeComponent();
            showFindingHintsIfNeeded();

            // The list holds the Bib objects themselves, and the search and test handlers cast
            // items back to Bib.
            this.ctlBibList.Items.AddRange(bibLib.Bibs);

            this.bibLib = bibLib;
            this.testBibRef = testBibRef;
        }

        /// <summary>
        /// A gray foreground is the only marker of hint mode. clearFindingHintsIfNeeded checks the
        /// colour, not the text, so a typed string equal to the hint is kept.
        /// </summary>
        private void showFindingHintsIfNeeded() {
            if (ctlFindByWords.Text.Trim() == string.Empty) {
                ctlFindByWords.ForeColor = Color.Gray;
                ctlFindByWords.Text = "输入关键字，以回车键确认";
            }
        }

        private void clearFindingHintsIfNeeded() {
            if (ctlFindByWords.ForeColor == Color.Gray) {
                ctlFindByWords.ForeColor = SystemColors.WindowText;
                ctlFindByWords.Text = string.Empty;
            }
        }

        private void ctlFindByWords_Enter(object sender, EventArgs e) {
            clearFindingHintsIfNeeded();
        }

        private void ctlFindByWords_Leave(object sender, EventArgs e) {
            showFindingHintsIfNeeded();
        }

        /// <summary>
        /// On Enter, searches forward from the item after the current selection for the first entry
        /// whose Content contains the trimmed keyword. With no selection the search starts at 0.
        /// For example, with 5 items and index 4 selected, start is 5, which wraps to 0.
        /// </summary>
        private void ctlFindByWords_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                string keyword = ctlFindByWords.Text.Trim();
                if (keyword == string.Empty) return;

                int count = ctlBibList.Items.Count;
                int start = ctlBibList.SelectedIndex + 1;
                if (start == count) start = 0;
                for (int i = start; i < count; i++) {
                    Bib bib = ctlBibList.Items[i] as Bib;
                    if (bib.Content.Contains(keyword)) {
                        ctlBibList.SelectedIndex = i;
                        break;
                    }
                    // Reaching the last item without a match asks whether to restart. Yes sets i
                    // to -1, so the loop's increment resumes at 0. No ends the search with the
                    // selection unchanged. Each pass that ends without a match asks again.
                    if (i == count - 1) {
                        if (DialogResult.Yes == MessageBox.Show("已到达末尾，是否从头开始查找？", Tools.GetProduct(), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                            i = -1;
                    }
                }
            }
        }

        private void btnTestRef_Click(object sender, EventArgs e) {
            int i = ctlBibList.SelectedIndex;
            if (i == -1) return;

            Bib bib = ctlBibList.Items[i] as Bib;

            this.Cursor = Cursors.WaitCursor;
            // The delegate gets a one-element array holding the selected entry's id, and its
            // answer picks the message. The wait cursor covers only this call.
            string msg = testBibRef(new string[] { bib.Id }) ? "此文献已被引用" : "此文献未被引用";
            this.Cursor = null;

            MessageBox.Show(msg, Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ctlShowBibLib_Click(object sender, EventArgs e) {
            showBibLib = true;
            // Setting DialogResult closes the modal dialog at once without ctlOk_Click running, so
            // ids stays null.
            this.DialogResult = DialogResult.OK;
        }

        private void ctlOk_Click(object sender, EventArgs e) {
            if (!showBibLib) {
                int n = ctlBibList.CheckedItems.Count;
                if (n == 0) {
                    MessageBox.Show("没有选中的文献", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Resetting to None cancels the close that the button's OK DialogResult would
                    // otherwise cause, so the dialog stays open.
                    this.DialogResult = DialogResult.None;
                    return;
                }

                List<string> docIds = new List<string>();
                foreach (Object item in ctlBibList.CheckedItems) {
                    Bib cur = item as Bib;
                    docIds.Add(cur.Id);
                }

                ids = docIds.ToArray();
            }

        }

        private void ctlHelp_Click(object sender, EventArgs e) {
            // Opens the help file at a topic anchor inside it.
            Help.ShowHelp(null, Tools.GetHelpFileName(), "cp.htm#crbj");
        }

        public bool MarkAffixed {
            get { return ctlAffix.Checked; }
        }
        public bool MarkStyled {
            get { return ctlStyle.Checked; }
        }
    }
}
