using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

namespace TELSALIA {
    /// <summary>
    /// 标记属性：显示光标处标记的类型、标识与前后饰，文献引用另列出所引文献；可查找同一标记的上一处、下一处。
    /// </summary>
    public class MarkPropForm : _AppBaseForm {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label ctlType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ctlId;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label ctlAffixed;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox ctlBibList;
        private System.Windows.Forms.Button ctlPrev;
        private System.Windows.Forms.Button ctlNext;
        private System.Windows.Forms.Button ctlClose;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.ctlType = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ctlId = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ctlAffixed = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ctlBibList = new System.Windows.Forms.ListBox();
            this.ctlPrev = new System.Windows.Forms.Button();
            this.ctlNext = new System.Windows.Forms.Button();
            this.ctlClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Text = "类型：";
            // 
            // ctlType
            // 
            this.ctlType.AutoSize = true;
            this.ctlType.Location = new System.Drawing.Point(80, 16);
            this.ctlType.Name = "ctlType";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 44);
            this.label2.Name = "label2";
            this.label2.Text = "标识：";
            // 
            // ctlId
            // 
            this.ctlId.Location = new System.Drawing.Point(80, 40);
            this.ctlId.Name = "ctlId";
            this.ctlId.ReadOnly = true;
            this.ctlId.Size = new System.Drawing.Size(296, 21);
            this.ctlId.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 72);
            this.label3.Name = "label3";
            this.label3.Text = "前后饰：";
            // 
            // ctlAffixed
            // 
            this.ctlAffixed.AutoSize = true;
            this.ctlAffixed.Location = new System.Drawing.Point(80, 72);
            this.ctlAffixed.Name = "ctlAffixed";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 100);
            this.label4.Name = "label4";
            this.label4.Text = "引用文献：";
            // 
            // ctlBibList
            // 
            this.ctlBibList.FormattingEnabled = true;
            this.ctlBibList.ItemHeight = 12;
            this.ctlBibList.Location = new System.Drawing.Point(80, 100);
            this.ctlBibList.Name = "ctlBibList";
            this.ctlBibList.Size = new System.Drawing.Size(296, 88);
            this.ctlBibList.TabIndex = 2;
            // 
            // ctlPrev
            // 
            this.ctlPrev.Location = new System.Drawing.Point(128, 204);
            this.ctlPrev.Name = "ctlPrev";
            this.ctlPrev.Size = new System.Drawing.Size(75, 23);
            this.ctlPrev.TabIndex = 3;
            this.ctlPrev.Text = "上一处";
            this.ctlPrev.UseVisualStyleBackColor = true;
            this.ctlPrev.Click += new System.EventHandler(this.ctlPrev_Click);
            // 
            // ctlNext
            // 
            this.ctlNext.Location = new System.Drawing.Point(216, 204);
            this.ctlNext.Name = "ctlNext";
            this.ctlNext.Size = new System.Drawing.Size(75, 23);
            this.ctlNext.TabIndex = 4;
            this.ctlNext.Text = "下一处";
            this.ctlNext.UseVisualStyleBackColor = true;
            this.ctlNext.Click += new System.EventHandler(this.ctlNext_Click);
            // 
            // ctlClose
            // 
            this.ctlClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctlClose.Location = new System.Drawing.Point(304, 204);
            this.ctlClose.Name = "ctlClose";
            this.ctlClose.Size = new System.Drawing.Size(75, 23);
            this.ctlClose.TabIndex = 5;
            this.ctlClose.Text = "关闭";
            this.ctlClose.UseVisualStyleBackColor = true;
            // 
            // MarkPropForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ctlClose;
            this.ClientSize = new System.Drawing.Size(392, 240);
            this.Controls.Add(this.ctlClose);
            this.Controls.Add(this.ctlNext);
            this.Controls.Add(this.ctlPrev);
            this.Controls.Add(this.ctlBibList);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ctlAffixed);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ctlId);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ctlType);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MarkPropForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "标记属性";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private Mark mark = null;
        private NaviMarkHandler naviMark = null;

        public MarkPropForm(Document doc, Mark mark, NaviMarkHandler naviMark) {
            InitializeComponent();

            this.mark = mark;
            this.naviMark = naviMark;

            // The type reads as on the radio buttons of the insert dialog.
            switch (mark.MarkType) {
                case MarkType.T1: ctlType.Text = "标题 1"; break;
                case MarkType.T2: ctlType.Text = "标题 2"; break;
                case MarkType.T3: ctlType.Text = "标题 3"; break;
                case MarkType.Fig: ctlType.Text = "图"; break;
                case MarkType.Tab: ctlType.Text = "表"; break;
                case MarkType.Equ: ctlType.Text = "公式"; break;
                case MarkType.Def: ctlType.Text = "定理"; break;
                case MarkType.Outline: ctlType.Text = "目录"; break;
                case MarkType.RefBibList: ctlType.Text = "参考文献"; break;
                case MarkType.BibRef: ctlType.Text = "文献引用"; break;
            }
            ctlId.Text = string.Join(",", mark.Ids);
            ctlAffixed.Text = mark.Affixed ? "是" : "否";

            // Only a citation lists entries; an entry missing from the library shows as "*".
            if (mark.MarkType == MarkType.BibRef) {
                foreach (Bib bib in DocBibLib.FromDocVar(doc).GetBibs(mark.Ids))
                    ctlBibList.Items.Add(bib != null ? bib.Content : Constants.BIB_MISSING);
            }
            ctlBibList.Enabled = ctlBibList.Items.Count != 0;
        }

        /// <summary>
        /// A citation looks for its selected entry, any other mark for its own id.
        /// </summary>
        private void navigate(bool next) {
            int i = ctlBibList.SelectedIndex;
            string id = i != -1 ? mark.Ids[i] : mark.Ids[0];
            Mark found;
            if (naviMark(id, next, out found) == -1)
                MessageBox.Show(next ? "已到达末尾，没有下一处" : "已到达开头，没有上一处", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ctlPrev_Click(object sender, EventArgs e) {
            navigate(false);
        }

        private void ctlNext_Click(object sender, EventArgs e) {
            navigate(true);
        }
    }
}
