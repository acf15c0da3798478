using System.Windows.Forms;

namespace TELSALIA {
    class AboutForm : Form {
        private System.Windows.Forms.Label lbProductName;
        private System.Windows.Forms.Label lbCopyright;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel ctlGoWeb;
        private System.Windows.Forms.LinkLabel ctlGoMail;
        private System.ComponentModel.IContainer components = null;

        public AboutForm() {
            // This must come first, because the labels written below are only created here.
            InitializeComponent();

            this.Text = string.Format("关于 {0}", Tools.GetProduct());
            lbProductName.Text = string.Format("{0} {1}", Tools.GetProduct(), Tools.GetVersion(2));
            lbCopyright.Text = Tools.GetCopyright();
        }

        private void ctlGoWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                // Any failure to start the shell for the link is swallowed, so a click can do
                // nothing visible.
                System.Diagnostics.Process.Start(Constants.HOME_PAGE);
            } catch {
            }
        }

        private void ctlGoMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                System.Diagnostics.Process.Start("mailto:cp@cp.example");
            } catch {
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lbProductName = new System.Windows.Forms.Label();
            this.lbCopyright = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.ctlGoWeb = new System.Windows.Forms.LinkLabel();
            this.ctlGoMail = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lbProductName
            // 
            this.lbProductName.AutoSize = true;
            this.lbProductName.Location = new System.Drawing.Point(104, 24);
            this.lbProductName.MaximumSize = new System.Drawing.Size(0, 16);
            this.lbProductName.Name = "lbProductName";
            this.lbProductName.Size = new System.Drawing.Size(29, 12);
            this.lbProductName.TabIndex = 19;
            this.lbProductName.Text = "产品";
            // 
            // lbCopyright
            // 
            this.lbCopyright.AutoSize = true;
            this.lbCopyright.Location = new System.Drawing.Point(104, 48);
            this.lbCopyright.MaximumSize = new System.Drawing.Size(0, 16);
            this.lbCopyright.Name = "lbCopyright";
            this.lbCopyright.Size = new System.Drawing.Size(29, 12);
            this.lbCopyright.TabIndex = 21;
            this.lbCopyright.Text = "版权";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(224, 128);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 35;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Image = global::TELSALIA.Properties.Resources.logo;
            this.label3.Location = new System.Drawing.Point(16, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 72);
            this.label3.TabIndex = 38;
            // 
            // ctlGoWeb
            // 
            this.ctlGoWeb.AutoSize = true;
            this.ctlGoWeb.LinkArea = new System.Windows.Forms.LinkArea(3, 25);
            this.ctlGoWeb.Location = new System.Drawing.Point(104, 72);
            this.ctlGoWeb.Name = "ctlGoWeb";
            this.ctlGoWeb.Size = new System.Drawing.Size(196, 19);
            this.ctlGoWeb.TabIndex = 39;
            this.ctlGoWeb.TabStop = true;
            this.ctlGoWeb.Text = "网站：http://cp.example";
            this.ctlGoWeb.UseCompatibleTextRendering = true;
            this.ctlGoWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ctlGoWeb_LinkClicked);
            // 
            // ctlGoMail
            // 
            this.ctlGoMail.AutoSize = true;
            this.ctlGoMail.LinkArea = new System.Windows.Forms.LinkArea(3, 25);
            this.ctlGoMail.Location = new System.Drawing.Point(104, 96);
            this.ctlGoMail.Name = "ctlGoMail";
            this.ctlGoMail.Size = new System.Drawing.Size(153, 19);
            this.ctlGoMail.TabIndex = 39;
            this.ctlGoMail.TabStop = true;
            this.ctlGoMail.Text = "电邮：cp@cp.example";
            this.ctlGoMail.UseCompatibleTextRendering = true;
            this.ctlGoMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ctlGoMail_LinkClicked);
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 168);
            this.Controls.Add(this.ctlGoMail);
            this.Controls.Add(this.ctlGoWeb);
            this.Controls.Add(this.lbProductName);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbCopyright);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.Padding = new System.Windows.Forms.Padding(9, 8, 9, 8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "关于";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
