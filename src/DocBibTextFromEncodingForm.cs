/*
 * Lets the user pick how a byte array is decoded into text, shows the result in an editable box
 * and exposes the box's lines afterwards. Every change of radio button decodes the same bytes
 * again from scratch, so edits made in the box are lost when the encoding is switched.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace TELSALIA {
    public class DocBibTextFromEncodingForm : _AppBaseForm {
        private System.Windows.Forms.Button ctlOk;
        private System.Windows.Forms.Button ctlCancel;
        private System.Windows.Forms.TextBox ctlText;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton ctlEncodingDefault;
        private System.Windows.Forms.RadioButton ctlEncodingUTF8;
        private System.Windows.Forms.RadioButton ctlEncodingGBK;
        private System.Windows.Forms.RadioButton ctlEncodingUnicode;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ctlOk = new System.Windows.Forms.Button();
            this.ctlCancel = new System.Windows.Forms.Button();
            this.ctlText = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ctlEncodingDefault = new System.Windows.Forms.RadioButton();
            this.ctlEncodingUTF8 = new System.Windows.Forms.RadioButton();
            this.ctlEncodingUnicode = new System.Windows.Forms.RadioButton();
            this.ctlEncodingGBK = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctlOk
            // 
            this.ctlOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctlOk.Location = new System.Drawing.Point(304, 240);
            this.ctlOk.Name = "ctlOk";
            this.ctlOk.Size = new System.Drawing.Size(75, 23);
            this.ctlOk.TabIndex = 0;
            this.ctlOk.Text = "确定";
            this.ctlOk.UseVisualStyleBackColor = true;
            // 
            // ctlCancel
            // 
            this.ctlCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctlCancel.Location = new System.Drawing.Point(392, 240);
            this.ctlCancel.Name = "ctlCancel";
            this.ctlCancel.Size = new System.Drawing.Size(75, 23);
            this.ctlCancel.TabIndex = 0;
            this.ctlCancel.Text = "取消";
            this.ctlCancel.UseVisualStyleBackColor = true;
            // 
            // ctlText
            // 
            this.ctlText.Location = new System.Drawing.Point(16, 16);
            this.ctlText.Multiline = true;
            this.ctlText.Name = "ctlText";
            this.ctlText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.ctlText.Size = new System.Drawing.Size(448, 176);
            this.ctlText.TabIndex = 1;
            this.ctlText.WordWrap = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ctlEncodingDefault);
            this.groupBox1.Controls.Add(this.ctlEncodingUTF8);
            this.groupBox1.Controls.Add(this.ctlEncodingGBK);
            this.groupBox1.Controls.Add(this.ctlEncodingUnicode);
            this.groupBox1.Location = new System.Drawing.Point(16, 208);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(272, 56);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "编码";
            // 
            // ctlEncodingDefault
            // 
            this.ctlEncodingDefault.AutoSize = true;
            this.ctlEncodingDefault.Location = new System.Drawing.Point(16, 24);
            this.ctlEncodingDefault.Name = "ctlEncodingDefault";
            this.ctlEncodingDefault.Size = new System.Drawing.Size(47, 16);
            this.ctlEncodingDefault.TabIndex = 3;
            this.ctlEncodingDefault.Text = "默认";
            this.ctlEncodingDefault.UseVisualStyleBackColor = true;
            this.ctlEncodingDefault.CheckedChanged += new System.EventHandler(this.ctlEncoding_CheckedChanged);
            // 
            // ctlEncodingUTF8
            // 
            this.ctlEncodingUTF8.AutoSize = true;
            this.ctlEncodingUTF8.Location = new System.Drawing.Point(128, 24);
            this.ctlEncodingUTF8.Name = "ctlEncodingUTF8";
            this.ctlEncodingUTF8.Size = new System.Drawing.Size(53, 16);
            this.ctlEncodingUTF8.TabIndex = 3;
            this.ctlEncodingUTF8.Text = "UTF-8";
            this.ctlEncodingUTF8.UseVisualStyleBackColor = true;
            this.ctlEncodingUTF8.CheckedChanged += new System.EventHandler(this.ctlEncoding_CheckedChanged);
            // 
            // ctlEncodingUnicode
            // 
            this.ctlEncodingUnicode.AutoSize = true;
            this.ctlEncodingUnicode.Location = new System.Drawing.Point(192, 24);
            this.ctlEncodingUnicode.Name = "ctlEncodingUnicode";
            this.ctlEncodingUnicode.Size = new System.Drawing.Size(65, 16);
            this.ctlEncodingUnicode.TabIndex = 3;
            this.ctlEncodingUnicode.TabStop = true;
            this.ctlEncodingUnicode.Text = "Unicode";
            this.ctlEncodingUnicode.UseVisualStyleBackColor = true;
            this.ctlEncodingUnicode.CheckedChanged += new System.EventHandler(this.ctlEncoding_CheckedChanged);
            // 
            // ctlEncodingGBK
            // 
            this.ctlEncodingGBK.AutoSize = true;
            this.ctlEncodingGBK.Location = new System.Drawing.Point(72, 24);
            this.ctlEncodingGBK.Name = "ctlEncodingGBK";
            this.ctlEncodingGBK.Size = new System.Drawing.Size(41, 16);
            this.ctlEncodingGBK.TabIndex = 3;
            this.ctlEncodingGBK.Text = "GBK";
            this.ctlEncodingGBK.UseVisualStyleBackColor = true;
            this.ctlEncodingGBK.CheckedChanged += new System.EventHandler(this.ctlEncoding_CheckedChanged);
            // 
            // DocBibChooseEncodingForm
            // 
            this.AcceptButton = this.ctlOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ctlCancel;
            this.ClientSize = new System.Drawing.Size(480, 280);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ctlText);
            this.Controls.Add(this.ctlCancel);
            this.Controls.Add(this.ctlOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocBibChooseEncodingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择编码";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private byte[] bytes = null;

        public DocBibTextFromEncodingForm(byte[] bytes) {
            InitializeComponent();

            // The bytes must be stored before the default button is checked, because that check
            // raises CheckedChanged, which decodes them and fills the box.
            this.bytes = bytes;
            ctlEncodingDefault.Checked = true;
        }

        /// <summary>
        /// This fires both for the button being unchecked and for the one being checked. Each call
        /// takes the encoding from whichever button is checked now, falling back to
        /// Encoding.Default. A failed decode keeps the previous text.
        /// </summary>
        private void ctlEncoding_CheckedChanged(object sender, EventArgs e) {
            Encoding encoding = Encoding.Default;
            if (ctlEncodingGBK.Checked) encoding = Encoding.GetEncoding("GBK");
            else if (ctlEncodingUTF8.Checked) encoding = Encoding.UTF8;
            else if (ctlEncodingUnicode.Checked) encoding = Encoding.Unicode;

            try {
                ctlText.Text = encoding.GetString(bytes);
            } catch {
            }
        }

        public string[] Contents {
            // Splits on either line-break character and drops empty pieces, so "a\r\n\r\nb" yields
            // just "a" and "b". Blank lines never appear in the result.
            get { return ctlText.Text.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries); }
        }
    }
}
