/*
 * A modal dialog that manages document templates: it lists the templates installed on this
 * machine, searches an online service by title, and installs, updates or removes templates. It
 * also hands a chosen file path back to the caller. Each network request goes through a WebCommand
 * async method, with its callback assigned just before the call. While a request is pending, the
 * content panel is disabled and a wait cursor is shown; the callback restores both. The dialog
 * closes with OK (setting TemplateFilePath) through the new-document button or either link label,
 * and with Cancel through the close button.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

namespace TELSALIA {
    public class TemplatesForm : _AppBaseForm {
        
        #region 界面设计

        private TabControl tabControl1;
        private TabPage ctlPageLocal;
        private TabPage ctlOnlineSearch;
        private Button ctlNewDoc;
        private Button ctlUpdate;
        private Button ctlRemove;
        private ListBox ctlLocalList;
        private Label label1;
        private TextBox ctlKeyForSearch;
        private Button ctlInstall;
        private ListBox ctlOnlineList;
        private Label label4;
        private TextBox ctlLocalDetails;
        private Label label3;
        private TextBox ctlOnlineDetails;
        private Button ctlClose;
        /// <summary>
        /// Disposed in Dispose, but InitializeComponent never assigns it, so it stays null here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel ctlContentPanel;
        private Label label2;
        private LinkLabel ctlApplyTemplate;
        private Button ctlHelp;
        private LinkLabel ctlImproveTemplate;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ctlNewDoc carries DialogResult.OK, so clicking it closes the dialog unless its handler
        /// resets DialogResult to None. ctlClose carries Cancel. Both link labels share one
        /// LinkClicked handler. Each LinkArea makes only a six-character span of the label text
        /// clickable.
        /// </summary>
        private void InitializeComponent() {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.ctlPageLocal = new System.Windows.Forms.TabPage();
            this.ctlImproveTemplate = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.ctlLocalDetails = new System.Windows.Forms.TextBox();
            this.ctlNewDoc = new System.Windows.Forms.Button();
            this.ctlUpdate = new System.Windows.Forms.Button();
            this.ctlRemove = new System.Windows.Forms.Button();
            this.ctlLocalList = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ctlOnlineSearch = new System.Windows.Forms.TabPage();
            this.ctlApplyTemplate = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ctlOnlineDetails = new System.Windows.Forms.TextBox();
            this.ctlKeyForSearch = new System.Windows.Forms.TextBox();
            this.ctlInstall = new System.Windows.Forms.Button();
            this.ctlOnlineList = new System.Windows.Forms.ListBox();
            this.ctlClose = new System.Windows.Forms.Button();
            this.ctlContentPanel = new System.Windows.Forms.Panel();
            this.ctlHelp = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.ctlPageLocal.SuspendLayout();
            this.ctlOnlineSearch.SuspendLayout();
            this.ctlContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.ctlPageLocal);
            this.tabControl1.Controls.Add(this.ctlOnlineSearch);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(401, 312);
            this.tabControl1.TabIndex = 0;
            // 
            // ctlPageLocal
            // 
            this.ctlPageLocal.Controls.Add(this.ctlImproveTemplate);
            this.ctlPageLocal.Controls.Add(this.label4);
            this.ctlPageLocal.Controls.Add(this.ctlLocalDetails);
            this.ctlPageLocal.Controls.Add(this.ctlNewDoc);
            this.ctlPageLocal.Controls.Add(this.ctlUpdate);
            this.ctlPageLocal.Controls.Add(this.ctlRemove);
            this.ctlPageLocal.Controls.Add(this.ctlLocalList);
            this.ctlPageLocal.Controls.Add(this.label1);
            this.ctlPageLocal.Location = new System.Drawing.Point(4, 22);
            this.ctlPageLocal.Name = "ctlPageLocal";
            this.ctlPageLocal.Padding = new System.Windows.Forms.Padding(3);
            this.ctlPageLocal.Size = new System.Drawing.Size(393, 286);
            this.ctlPageLocal.TabIndex = 0;
            this.ctlPageLocal.Text = "本机";
            this.ctlPageLocal.UseVisualStyleBackColor = true;
            // 
            // ctlImproveTemplate
            // 
            this.ctlImproveTemplate.AutoSize = true;
            this.ctlImproveTemplate.LinkArea = new System.Windows.Forms.LinkArea(11, 6);
            this.ctlImproveTemplate.Location = new System.Drawing.Point(16, 256);
            this.ctlImproveTemplate.Name = "ctlImproveTemplate";
            this.ctlImproveTemplate.Size = new System.Drawing.Size(215, 19);
            this.ctlImproveTemplate.TabIndex = 6;
            this.ctlImproveTemplate.TabStop = true;
            this.ctlImproveTemplate.Text = "此模板有误或有待改进，提供改进建议";
            this.ctlImproveTemplate.UseCompatibleTextRendering = true;
            this.ctlImproveTemplate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ctlApplyImproveTemplate_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 140);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 15;
            this.label4.Text = "详细：";
            // 
            // ctlLocalDetails
            // 
            this.ctlLocalDetails.Location = new System.Drawing.Point(16, 160);
            this.ctlLocalDetails.Multiline = true;
            this.ctlLocalDetails.Name = "ctlLocalDetails";
            this.ctlLocalDetails.ReadOnly = true;
            this.ctlLocalDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.ctlLocalDetails.ShortcutsEnabled = false;
            this.ctlLocalDetails.Size = new System.Drawing.Size(360, 88);
            this.ctlLocalDetails.TabIndex = 14;
            this.ctlLocalDetails.WordWrap = false;
            // 
            // ctlNewDoc
            // 
            this.ctlNewDoc.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctlNewDoc.Image = global::TELSALIA.Properties.Resources.fileNew;
            this.ctlNewDoc.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ctlNewDoc.Location = new System.Drawing.Point(280, 32);
            this.ctlNewDoc.Name = "ctlNewDoc";
            this.ctlNewDoc.Size = new System.Drawing.Size(96, 72);
            this.ctlNewDoc.TabIndex = 4;
            this.ctlNewDoc.Text = "新建文档\r\n ";
            this.ctlNewDoc.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ctlNewDoc.UseVisualStyleBackColor = true;
            this.ctlNewDoc.Click += new System.EventHandler(this.ctlNewDoc_Click);
            // 
            // ctlUpdate
            // 
            this.ctlUpdate.Location = new System.Drawing.Point(280, 112);
            this.ctlUpdate.Name = "ctlUpdate";
            this.ctlUpdate.Size = new System.Drawing.Size(48, 23);
            this.ctlUpdate.TabIndex = 4;
            this.ctlUpdate.Text = "更新";
            this.ctlUpdate.UseVisualStyleBackColor = true;
            this.ctlUpdate.Click += new System.EventHandler(this.ctlUpdate_Click);
            // 
            // ctlRemove
            // 
            this.ctlRemove.Location = new System.Drawing.Point(328, 112);
            this.ctlRemove.Name = "ctlRemove";
            this.ctlRemove.Size = new System.Drawing.Size(48, 23);
            this.ctlRemove.TabIndex = 4;
            this.ctlRemove.Text = "移除";
            this.ctlRemove.UseVisualStyleBackColor = true;
            this.ctlRemove.Click += new System.EventHandler(this.ctlRemove_Click);
            // 
            // ctlLocalList
            // 
            this.ctlLocalList.FormattingEnabled = true;
            this.ctlLocalList.ItemHeight = 12;
            this.ctlLocalList.Location = new System.Drawing.Point(16, 32);
            this.ctlLocalList.Name = "ctlLocalList";
            this.ctlLocalList.Size = new System.Drawing.Size(256, 88);
            this.ctlLocalList.TabIndex = 3;
            this.ctlLocalList.SelectedIndexChanged += new System.EventHandler(this.ctlLocalList_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "已安装的模板：";
            // 
            // ctlOnlineSearch
            // 
            this.ctlOnlineSearch.Controls.Add(this.ctlApplyTemplate);
            this.ctlOnlineSearch.Controls.Add(this.label2);
            this.ctlOnlineSearch.Controls.Add(this.label3);
            this.ctlOnlineSearch.Controls.Add(this.ctlOnlineDetails);
            this.ctlOnlineSearch.Controls.Add(this.ctlKeyForSearch);
            this.ctlOnlineSearch.Controls.Add(this.ctlInstall);
            this.ctlOnlineSearch.Controls.Add(this.ctlOnlineList);
            this.ctlOnlineSearch.Location = new System.Drawing.Point(4, 22);
            this.ctlOnlineSearch.Name = "ctlOnlineSearch";
            this.ctlOnlineSearch.Padding = new System.Windows.Forms.Padding(3);
            this.ctlOnlineSearch.Size = new System.Drawing.Size(393, 286);
            this.ctlOnlineSearch.TabIndex = 1;
            this.ctlOnlineSearch.Text = "联机";
            this.ctlOnlineSearch.UseVisualStyleBackColor = true;
            // 
            // ctlApplyTemplate
            // 
            this.ctlApplyTemplate.AutoSize = true;
            this.ctlApplyTemplate.LinkArea = new System.Windows.Forms.LinkArea(21, 6);
            this.ctlApplyTemplate.Location = new System.Drawing.Point(16, 256);
            this.ctlApplyTemplate.Name = "ctlApplyTemplate";
            this.ctlApplyTemplate.Size = new System.Drawing.Size(338, 19);
            this.ctlApplyTemplate.TabIndex = 15;
            this.ctlApplyTemplate.TabStop = true;
            this.ctlApplyTemplate.Text = "没有找到合适的模板？提供您掌握的格式信息，申请一个模板";
            this.ctlApplyTemplate.UseCompatibleTextRendering = true;
            this.ctlApplyTemplate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ctlApplyImproveTemplate_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "搜索：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 148);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 13;
            this.label3.Text = "详细：";
            // 
            // ctlOnlineDetails
            // 
            this.ctlOnlineDetails.Location = new System.Drawing.Point(16, 168);
            this.ctlOnlineDetails.Multiline = true;
            this.ctlOnlineDetails.Name = "ctlOnlineDetails";
            this.ctlOnlineDetails.ReadOnly = true;
            this.ctlOnlineDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.ctlOnlineDetails.ShortcutsEnabled = false;
            this.ctlOnlineDetails.Size = new System.Drawing.Size(360, 80);
            this.ctlOnlineDetails.TabIndex = 12;
            this.ctlOnlineDetails.WordWrap = false;
            // 
            // ctlKeyForSearch
            // 
            this.ctlKeyForSearch.Location = new System.Drawing.Point(64, 16);
            this.ctlKeyForSearch.Name = "ctlKeyForSearch";
            this.ctlKeyForSearch.Size = new System.Drawing.Size(208, 21);
            this.ctlKeyForSearch.TabIndex = 11;
            this.ctlKeyForSearch.Enter += new System.EventHandler(this.ctlKeyForSearch_Enter);
            this.ctlKeyForSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ctlKeyForSearch_KeyUp);
            this.ctlKeyForSearch.Leave += new System.EventHandler(this.ctlKeyForSearch_Leave);
            // 
            // ctlInstall
            // 
            this.ctlInstall.Image = global::TELSALIA.Properties.Resources.install;
            this.ctlInstall.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ctlInstall.Location = new System.Drawing.Point(280, 48);
            this.ctlInstall.Name = "ctlInstall";
            this.ctlInstall.Size = new System.Drawing.Size(96, 72);
            this.ctlInstall.TabIndex = 10;
            this.ctlInstall.Text = "安装到本机\r\n ";
            this.ctlInstall.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ctlInstall.UseVisualStyleBackColor = true;
            this.ctlInstall.Click += new System.EventHandler(this.ctlInstall_Click);
            // 
            // ctlOnlineList
            // 
            this.ctlOnlineList.FormattingEnabled = true;
            this.ctlOnlineList.ItemHeight = 12;
            this.ctlOnlineList.Location = new System.Drawing.Point(16, 48);
            this.ctlOnlineList.Name = "ctlOnlineList";
            this.ctlOnlineList.Size = new System.Drawing.Size(256, 76);
            this.ctlOnlineList.TabIndex = 7;
            this.ctlOnlineList.SelectedIndexChanged += new System.EventHandler(this.ctlOnlineList_SelectedIndexChanged);
            // 
            // ctlClose
            // 
            this.ctlClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctlClose.Location = new System.Drawing.Point(216, 328);
            this.ctlClose.Name = "ctlClose";
            this.ctlClose.Size = new System.Drawing.Size(80, 23);
            this.ctlClose.TabIndex = 4;
            this.ctlClose.Text = "关闭";
            this.ctlClose.UseVisualStyleBackColor = true;
            // 
            // ctlContentPanel
            // 
            this.ctlContentPanel.Controls.Add(this.ctlHelp);
            this.ctlContentPanel.Controls.Add(this.ctlClose);
            this.ctlContentPanel.Controls.Add(this.tabControl1);
            this.ctlContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlContentPanel.Location = new System.Drawing.Point(0, 0);
            this.ctlContentPanel.Name = "ctlContentPanel";
            this.ctlContentPanel.Size = new System.Drawing.Size(401, 369);
            this.ctlContentPanel.TabIndex = 5;
            // 
            // ctlHelp
            // 
            this.ctlHelp.Location = new System.Drawing.Point(312, 328);
            this.ctlHelp.Name = "ctlHelp";
            this.ctlHelp.Size = new System.Drawing.Size(75, 23);
            this.ctlHelp.TabIndex = 5;
            this.ctlHelp.Text = "帮助";
            this.ctlHelp.UseVisualStyleBackColor = true;
            this.ctlHelp.Click += new System.EventHandler(this.ctlHelp_Click);
            // 
            // TemplatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 369);
            this.Controls.Add(this.ctlContentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplatesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "模板";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TemplatesForm_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.ctlPageLocal.ResumeLayout(false);
            this.ctlPageLocal.PerformLayout();
            this.ctlOnlineSearch.ResumeLayout(false);
            this.ctlOnlineSearch.PerformLayout();
            this.ctlContentPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region 属性成员

        /// <summary>
        /// Holds the template between starting a download and onTmplDown receiving its bytes. The
        /// panel stays disabled in between, so no second install can replace it first.
        /// </summary>
        private Template tmplToInstall = null;

        /// <summary>
        /// The result read by the caller. It stays null unless a link is clicked or the
        /// new-document button is used on an installed template.
        /// </summary>
        public string TemplateFilePath = null;

        #endregion

        #region 实现方法

        public TemplatesForm() {
            // The controls must exist before the local list is filled and the hint text is placed
            // in the search box.
            InitializeComponent();
            refreshLocalTemplates();
            showFindingHintsIfNeeded();
        }

        private void TemplatesForm_FormClosing(object sender, FormClosingEventArgs e) {
            // The panel is disabled only while a request awaits its callback, so the dialog cannot
            // close until that callback re-enables it.
            if (!ctlContentPanel.Enabled) e.Cancel = true;
        }

        private void showFindingHintsIfNeeded() {
            if (ctlKeyForSearch.Text.Trim() == string.Empty) {
                // Gray text marks the box content as a hint rather than a user key;
                // clearFindingHintsIfNeeded relies on this color.
                ctlKeyForSearch.ForeColor = System.Drawing.Color.Gray;
                ctlKeyForSearch.Text = "输入学校或机构名称，以回车键确认";
            }
        }

        private void clearFindingHintsIfNeeded() {
            // Only gray hint text is cleared, so text the user typed survives focus changes.
            if (ctlKeyForSearch.ForeColor == System.Drawing.Color.Gray) {
                ctlKeyForSearch.ForeColor = System.Drawing.SystemColors.WindowText;
                ctlKeyForSearch.Text = string.Empty;
            }
        }

        private void ctlKeyForSearch_Enter(object sender, EventArgs e) {
            clearFindingHintsIfNeeded();
        }

        private void ctlKeyForSearch_Leave(object sender, EventArgs e) {
            showFindingHintsIfNeeded();
        }

        /// <summary>
        /// Callback for a title search; a null list means the request failed.
        /// </summary>
        private void onGetTmplsByTitle(List<Template> tmplList) {
            ctlContentPanel.Enabled = true;
            this.Cursor = null;
            if (tmplList == null) {
                MessageBox.Show("网络连接失败", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } else {
                int cnt = tmplList.Count;

                #region 筛选出有效的模板
                // Iterating backwards keeps RemoveAt from shifting entries not yet visited. For
                // example, with three templates where index 1 is not Effect: i=2 is kept, i=1 is
                // removed, i=0 is kept, so cnt becomes 2.
                for (int i = cnt - 1; i > -1; i--) if (!tmplList[i].Effect) tmplList.RemoveAt(i);
                cnt = tmplList.Count;
                #endregion

                // When nothing is found, the previous results stay listed while the message
                // reports 0.
                if (cnt != 0) {
                    ctlOnlineList.Items.Clear();
                    ctlOnlineList.Items.AddRange(tmplList.ToArray());
                    ctlOnlineList.SelectedIndex = 0;
                }
                string msg = string.Format("找到 {0} 项", cnt);
                MessageBox.Show(msg, Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void ctlKeyForSearch_KeyUp(object sender, KeyEventArgs e) {
            // Entering the box clears the hint, so the text read here is what the user typed. The
            // callback is assigned before the request starts so that the result reaches this form.
            if (e.KeyCode == Keys.Return) {
                string title = ctlKeyForSearch.Text.Trim();
                if (title == string.Empty) return;
                WebCommand.OnGetTmplsByTitle = onGetTmplsByTitle;
                WebCommand.AsyncDo_GetTmplsByTitle(title);
                this.Cursor = Cursors.WaitCursor;
                ctlContentPanel.Enabled = false;
            }
        }

        private void ctlOnlineList_SelectedIndexChanged(object sender, EventArgs e) {
            Template tmpl = ctlOnlineList.SelectedItem as Template;
            if (tmpl == null) {
                ctlOnlineDetails.Clear();
            } else {
                // The template itself fills {1}, so its string form supplies the name.
                ctlOnlineDetails.Text = string.Format("版本号：{0}\r\n名称：{1}\r\n提供者：{2}\r\n", tmpl.Ver, tmpl, tmpl.Providers);
            }
        }

        /// <summary>
        /// Callback for a download; null bytes mean failure. Otherwise the bytes are stored for
        /// tmplToInstall and the local list is reloaded.
        /// </summary>
        private void onTmplDown(byte[] bytes) {
            ctlContentPanel.Enabled = true;
            this.Cursor = null;
            if (bytes == null) {
                MessageBox.Show("网络连接失败", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } else {
                Template.UpdateIfNeeded(tmplToInstall, bytes);
                refreshLocalTemplates();
                MessageBox.Show("安装完毕", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void ctlInstall_Click(object sender, EventArgs e) {
            Template selectedTmpl = ctlOnlineList.SelectedItem as Template;
            if (selectedTmpl == null) {
                MessageBox.Show("没有选中任何模板", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                Template existTmpl = Template.GetItem(selectedTmpl.Id);
                // A local copy with the same Id and an equal or newer version needs no download.
                // With a local Ver of 3, an online Ver of 3 takes this branch, while Ver 4 starts
                // a download.
                if (existTmpl != null && existTmpl.Ver >= selectedTmpl.Ver) {
                    Template.UpdateIfNeeded(selectedTmpl, null);
                    refreshLocalTemplates();
                    MessageBox.Show("更新完毕", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                } else {
                    tmplToInstall = selectedTmpl;
                    WebCommand.OnTmplDown = onTmplDown;
                    WebCommand.AsyncDo_TmplDown(selectedTmpl.Id);

                    this.Cursor = Cursors.WaitCursor;
                    ctlContentPanel.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Clearing the details first leaves them empty when no template exists. Selecting index 0
        /// raises SelectedIndexChanged, which refills the details.
        /// </summary>
        private void refreshLocalTemplates() {
            ctlLocalList.Items.Clear();
            ctlLocalDetails.Text = null;

            Template[] tmplList = Template.GetAll();
            // Array.Sort orders the templates by Template's own comparison.
            System.Array.Sort(tmplList);
            ctlLocalList.Items.AddRange(tmplList);

            if (ctlLocalList.Items.Count != 0) ctlLocalList.SelectedIndex = 0;
        }

        private void ctlLocalList_SelectedIndexChanged(object sender, EventArgs e) {
            Template tmpl = ctlLocalList.SelectedItem as Template;
            if (tmpl == null) {
                ctlLocalDetails.Text = null;
            } else {
                // Installed tells whether the template is already in effect or only takes effect
                // after Word restarts.
                string status = tmpl.Installed ? "已安装，已生效" : "已安装，未生效（重启Word程序后生效）";
                ctlLocalDetails.Text = string.Format("版本号：{0}\r\n名称：{1}\r\n状态：{2}\r\n提供者：{3}\r\n", tmpl.Ver, tmpl, status, tmpl.Providers);
            }
        }

        /// <summary>
        /// Callback for an update check by Id. A template whose Effect is false is reported as
        /// updated, with no change made.
        /// </summary>
        private void onGetTmplById(Template tmpl) {
            ctlContentPanel.Enabled = true;
            this.Cursor = null;

            if (tmpl == null) {
                MessageBox.Show("网络连接失败", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } else if (!tmpl.Effect) {
                MessageBox.Show("更新完毕", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                // The local selection is read when the callback runs. The panel was disabled
                // during the wait, so the selection is the one the update started from.
                Template selectedTmpl = ctlLocalList.SelectedItem as Template;
                // The same version rule as installing applies: a download happens only when the
                // server's version is higher than the local one.
                if (selectedTmpl.Ver >= tmpl.Ver) {
                    Template.UpdateIfNeeded(tmpl, null);
                    refreshLocalTemplates();
                    MessageBox.Show("更新完毕", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                } else {
                    tmplToInstall = tmpl;
                    WebCommand.OnTmplDown = onTmplDown;
                    WebCommand.AsyncDo_TmplDown(tmpl.Id);

                    this.Cursor = Cursors.WaitCursor;
                    ctlContentPanel.Enabled = false;
                }
            }
        }

        private void ctlUpdate_Click(object sender, EventArgs e) {
            Template selectedTmpl = ctlLocalList.SelectedItem as Template;
            if (selectedTmpl == null) {
                MessageBox.Show("没有选中任何模板", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                // The reply goes to onGetTmplById, which decides between a local refresh and a
                // download.
                WebCommand.OnGetTmplById = onGetTmplById;
                WebCommand.AsyncDo_GetTmplById(selectedTmpl.Id);

                this.Cursor = Cursors.WaitCursor;
                ctlContentPanel.Enabled = false;
            }
        }

        private void ctlRemove_Click(object sender, EventArgs e) {
            Template selectedTmpl = ctlLocalList.SelectedItem as Template;
            if (selectedTmpl == null) {
                MessageBox.Show("没有选中任何模板", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                // The template is removed only after the user confirms, and the list is then
                // reloaded.
                if (DialogResult.Yes == MessageBox.Show("确实要移除此模板吗", Tools.GetProduct(), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)) {
                    Template.Remove(selectedTmpl.Id);
                    refreshLocalTemplates();
                }
            }
        }

        private void ctlNewDoc_Click(object sender, EventArgs e) {
            Template selectedTmpl = ctlLocalList.SelectedItem as Template;
            if (selectedTmpl == null) {
                MessageBox.Show("没有选中任何模板", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Setting None overrides the button's OK result so the dialog stays open after the
                // warning.
                this.DialogResult = DialogResult.None;
            } else if (!selectedTmpl.Installed) {
                MessageBox.Show("此模板尚未生效，请重启Word程序", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.DialogResult = DialogResult.None;
            } else TemplateFilePath = selectedTmpl.GetFilePath();
        }

        private void ctlApplyImproveTemplate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Points the result at a file in the assembly directory and closes with OK, so the
            // caller opens it the same way it opens a template.
            TemplateFilePath = Path.Combine(Tools.GetAssemblyDir(), Constants.APPLY_IMPROVE_TEMPLATE);
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void ctlHelp_Click(object sender, EventArgs e) {
            // Opens the help file at the topic anchor for this dialog.
            Help.ShowHelp(null, Tools.GetHelpFileName(), "cp.htm#mb");
        }

        #endregion
    }
}
