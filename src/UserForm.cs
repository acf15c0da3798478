/*
 * Shows the user dialog, which has a services tab and a notice tab. The constructor builds the
 * controls and wires the two service links to fixed message pages. When a notice with text is
 * passed, it switches to the notice tab and shows the notice text followed by a link. Failed
 * launches from any link are ignored.
 */
namespace TELSALIA {
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    public class UserForm: _AppBaseForm {
        private System.ComponentModel.IContainer components;
        private Label label5;
        private LinkLabel ctlGoSndUserMsg;
        private TabControl ctlTab;
        private TabPage ctlPageNotice;
        private TabPage ctlPageServices;
        private Button ctlOk;
        private Label label6;
        private LinkLabel ctlSysMsg;
        private Label label2;
        private LinkLabel ctlGoUserMsg;
        private Button ctlHelp;
        private Panel panel1;

        public UserForm(Notice notice) {
            InitializeComponent();

            ctlGoSndUserMsg.LinkClicked += (sender, e) => {
                try {
                    Process.Start(Constants.SEND_MESSAGE_PAGE);
                }
                catch {
                }
            };

            ctlGoUserMsg.LinkClicked += (sender, e) => {
                try {
                    Process.Start(Constants.MESSAGES_PAGE);
                }
                catch {
                }
            };

            // Without a notice or its text, the services tab stays selected and the placeholder
            // text remains.
            if (notice != null && notice.Text != null) {
                ctlTab.SelectedTab = ctlPageNotice;
                ctlSysMsg.Text = notice.Text + notice.LinkText;
                // Only the appended link text is clickable: Text "abc" with LinkText "xy" gives
                // "abcxy", with the link starting at 3 and running for 2 characters.
                ctlSysMsg.LinkArea = new LinkArea(notice.Text.Length, notice.LinkText.Length);
                ctlSysMsg.LinkClicked += (sender, e) => {
                    try {
                        Uri uri;
                        // The link opens only if it parses as an absolute http, https or mailto
                        // URI; anything else is ignored.
                        if (Uri.TryCreate(notice.Link, UriKind.Absolute, out uri)
                            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto))
                            Process.Start(uri.AbsoluteUri);
                    }
                    catch {
                    }
                };
            }
        }

        private void ctlHelp_Click(object sender, EventArgs e) {
            Help.ShowHelp(null, Tools.GetHelpFileName(), "cp.htm#yh");
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.label5 = new System.Windows.Forms.Label();
            this.ctlGoSndUserMsg = new System.Windows.Forms.LinkLabel();
            this.ctlTab = new System.Windows.Forms.TabControl();
            this.ctlPageServices = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.ctlGoUserMsg = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.ctlPageNotice = new System.Windows.Forms.TabPage();
            this.ctlSysMsg = new System.Windows.Forms.LinkLabel();
            this.ctlOk = new System.Windows.Forms.Button();
            this.ctlHelp = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ctlTab.SuspendLayout();
            this.ctlPageServices.SuspendLayout();
            this.ctlPageNotice.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(16, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "预约参考资料";
            // 
            // ctlGoSndUserMsg
            // 
            this.ctlGoSndUserMsg.AutoSize = true;
            this.ctlGoSndUserMsg.LinkArea = new System.Windows.Forms.LinkArea(0, 4);
            this.ctlGoSndUserMsg.Location = new System.Drawing.Point(232, 40);
            this.ctlGoSndUserMsg.Name = "ctlGoSndUserMsg";
            this.ctlGoSndUserMsg.Size = new System.Drawing.Size(53, 12);
            this.ctlGoSndUserMsg.TabIndex = 2;
            this.ctlGoSndUserMsg.TabStop = true;
            this.ctlGoSndUserMsg.Text = "点击进入";
            // 
            // ctlTab
            // 
            this.ctlTab.Controls.Add(this.ctlPageServices);
            this.ctlTab.Controls.Add(this.ctlPageNotice);
            this.ctlTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctlTab.Location = new System.Drawing.Point(0, 0);
            this.ctlTab.Name = "ctlTab";
            this.ctlTab.SelectedIndex = 0;
            this.ctlTab.Size = new System.Drawing.Size(424, 208);
            this.ctlTab.TabIndex = 4;
            // 
            // ctlPageServices
            // 
            this.ctlPageServices.Controls.Add(this.label5);
            this.ctlPageServices.Controls.Add(this.label2);
            this.ctlPageServices.Controls.Add(this.ctlGoUserMsg);
            this.ctlPageServices.Controls.Add(this.label6);
            this.ctlPageServices.Controls.Add(this.ctlGoSndUserMsg);
            this.ctlPageServices.Location = new System.Drawing.Point(4, 22);
            this.ctlPageServices.Name = "ctlPageServices";
            this.ctlPageServices.Padding = new System.Windows.Forms.Padding(3);
            this.ctlPageServices.Size = new System.Drawing.Size(416, 182);
            this.ctlPageServices.TabIndex = 1;
            this.ctlPageServices.Text = "服务";
            this.ctlPageServices.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(16, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "用户消息";
            // 
            // ctlGoUserMsg
            // 
            this.ctlGoUserMsg.AutoSize = true;
            this.ctlGoUserMsg.LinkArea = new System.Windows.Forms.LinkArea(0, 4);
            this.ctlGoUserMsg.Location = new System.Drawing.Point(16, 96);
            this.ctlGoUserMsg.Name = "ctlGoUserMsg";
            this.ctlGoUserMsg.Size = new System.Drawing.Size(53, 12);
            this.ctlGoUserMsg.TabIndex = 2;
            this.ctlGoUserMsg.TabStop = true;
            this.ctlGoUserMsg.Text = "点击进入";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(209, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "提供您的论文题目，以接收参考资料。";
            // 
            // ctlPageNotice
            // 
            this.ctlPageNotice.Controls.Add(this.panel1);
            this.ctlPageNotice.Location = new System.Drawing.Point(4, 22);
            this.ctlPageNotice.Name = "ctlPageNotice";
            this.ctlPageNotice.Padding = new System.Windows.Forms.Padding(3);
            this.ctlPageNotice.Size = new System.Drawing.Size(416, 182);
            this.ctlPageNotice.TabIndex = 0;
            this.ctlPageNotice.Text = "通知";
            this.ctlPageNotice.UseVisualStyleBackColor = true;
            // 
            // ctlSysMsg
            // 
            this.ctlSysMsg.LinkArea = new System.Windows.Forms.LinkArea(3, 0);
            this.ctlSysMsg.Location = new System.Drawing.Point(8, 8);
            this.ctlSysMsg.Name = "ctlSysMsg";
            this.ctlSysMsg.Size = new System.Drawing.Size(368, 136);
            this.ctlSysMsg.TabIndex = 2;
            this.ctlSysMsg.Text = "（无）";
            this.ctlSysMsg.UseCompatibleTextRendering = true;
            // 
            // ctlOk
            // 
            this.ctlOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctlOk.Location = new System.Drawing.Point(248, 224);
            this.ctlOk.Name = "ctlOk";
            this.ctlOk.Size = new System.Drawing.Size(75, 23);
            this.ctlOk.TabIndex = 5;
            this.ctlOk.Text = "关闭";
            this.ctlOk.UseVisualStyleBackColor = true;
            // 
            // ctlHelp
            // 
            this.ctlHelp.Location = new System.Drawing.Point(336, 224);
            this.ctlHelp.Name = "ctlHelp";
            this.ctlHelp.Size = new System.Drawing.Size(75, 23);
            this.ctlHelp.TabIndex = 6;
            this.ctlHelp.Text = "帮助";
            this.ctlHelp.UseVisualStyleBackColor = true;
            this.ctlHelp.Click += new System.EventHandler(this.ctlHelp_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.ctlSysMsg);
            this.panel1.Location = new System.Drawing.Point(16, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 152);
            this.panel1.TabIndex = 7;
            // 
            // UserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 264);
            this.Controls.Add(this.ctlHelp);
            this.Controls.Add(this.ctlOk);
            this.Controls.Add(this.ctlTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用户";
            this.ctlTab.ResumeLayout(false);
            this.ctlPageServices.ResumeLayout(false);
            this.ctlPageServices.PerformLayout();
            this.ctlPageNotice.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
