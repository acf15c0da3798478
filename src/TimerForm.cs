/*
 * Hosts a Windows Forms timer that calls the given OnTimer delegate every 1000 ms on the thread
 * that built the form. The timer is enabled in the constructor. It belongs to components, so
 * disposing the form also disposes the timer and ends the calls.
 */
using System;
using System.Windows.Forms;

namespace TELSALIA {
    public class TimerForm : Form {
        private System.Windows.Forms.Timer timer;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // TimerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(104, 71);
            this.Name = "TimerForm";
            this.Text = "TimerForm";
            this.ResumeLayout(false);

        }

        private const int TIMER_INTERVAL = 1000;
        private System.ComponentModel.IContainer components = null;
        private OnTimer onTimer = null;

        public TimerForm(OnTimer onTimer) {
            InitializeComponent();
            this.onTimer = onTimer;
            this.timer.Interval = TIMER_INTERVAL;
            this.timer.Enabled = true;
        }

        private void timer_Tick(object sender, EventArgs e) {
            onTimer();
        }
    }
}
