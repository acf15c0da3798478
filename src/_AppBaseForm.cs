/*
 * Base form that gives derived dialogs their window icon from resources. Its constructor, and so
 * its own layout, runs before a derived form's InitializeComponent, whose settings then take
 * effect.
 */
using System.Windows.Forms;

namespace TELSALIA {
    public class _AppBaseForm : Form {
        public _AppBaseForm() {
            InitializeComponent();

            Icon = Properties.Resources.logo1;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // _BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "_AppBaseForm";
            this.Text = "_BaseForm";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
    }
}
