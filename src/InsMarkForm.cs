/*
 * Shows a modal dialog for picking the type of mark to insert, and exposes the choice through
 * read-only properties that the caller reads after the dialog closes. Picking a radio button
 * resets the affix and style check boxes to fit that type. On OK, the two delegates passed to the
 * constructor are consulted, so a second outline or reference list is refused. Picking the
 * citation option closes the dialog at once and sets BibRefSel.
 */
using System.Windows.Forms;  // MessageBox

namespace TELSALIA {
  
  /// <summary>
  /// 插入标记。
  /// </summary>
  internal class InsMarkForm : _AppBaseForm {
		private RadioButton rdEqu;
		private RadioButton rdTab;
		private RadioButton rdFig;
		private Button btnCancel;
		private Button btnOk;
		private System.ComponentModel.IContainer components = null;
  	private RadioButton rdT1;
  	private RadioButton rdT3;
  	private RadioButton rdT2;
  	private GroupBox groupBox1;
  	private CheckBox chkStyle;
  	private CheckBox chkAffix;
		/// <summary>
		/// Only ever set to true, by rd_CheckedChanged when the citation button is picked; nothing
		/// in this class resets it.
		/// </summary>
		private bool bibRefSel    = false;
  	private RadioButton rdDef;
  	private Label label1;
  	private RadioButton rdBibRef;
		private RadioButton rdRefBibList;
		private RadioButton rdOutline;
		private GroupBox groupBox2;
		private Button ctlHelp;
		/// <summary>
		/// Called with no arguments from btnOk_Click; a true result makes the dialog refuse the
		/// insertion and stay open.
		/// </summary>
		private TestOutlineHandler testOutline;
		private TestRefBibListHandler testRefBibList;

    /// <summary>
  	/// 构造函数。
  	/// </summary>
  	/// <param name="testOutline">判断目录标记已存在的委托函数。</param>
  	/// <param name="testRefBibList">判断参考文献标记已存在的委托函数。</param>
  	public InsMarkForm(TestOutlineHandler testOutline,
  		TestRefBibListHandler testRefBibList) {
  		//
  		// Windows 窗体设计器支持所必需的
  		//
  		InitializeComponent();
			this.testOutline = testOutline;
			this.testRefBibList = testRefBibList;
  	}

    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
  	protected override void Dispose(bool disposing) {
  		if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
    #region Windows 窗体设计器生成的代码
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent() {
			this.rdEqu = new System.Windows.Forms.RadioButton();
			this.rdTab = new System.Windows.Forms.RadioButton();
			this.rdFig = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.rdT1 = new System.Windows.Forms.RadioButton();
			this.rdT2 = new System.Windows.Forms.RadioButton();
			this.rdT3 = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdDef = new System.Windows.Forms.RadioButton();
			this.rdRefBibList = new System.Windows.Forms.RadioButton();
			this.rdOutline = new System.Windows.Forms.RadioButton();
			this.rdBibRef = new System.Windows.Forms.RadioButton();
			this.chkStyle = new System.Windows.Forms.CheckBox();
			this.chkAffix = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ctlHelp = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			//
			// rdEqu
			//
			this.rdEqu.AutoSize = true;
			this.rdEqu.Location = new System.Drawing.Point(144, 56);
			this.rdEqu.Name = "rdEqu";
			this.rdEqu.Size = new System.Drawing.Size(47, 16);
			this.rdEqu.TabIndex = 0;
			this.rdEqu.Text = "公式";
			this.rdEqu.UseVisualStyleBackColor = true;
			this.rdEqu.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
			//
			// rdTab
			//
			this.rdTab.AutoSize = true;
			this.rdTab.Location = new System.Drawing.Point(80, 56);
			this.rdTab.Name = "rdTab";
			this.rdTab.Size = new System.Drawing.Size(47, 16);
			this.rdTab.TabIndex = 0;
			this.rdTab.Text = "表  ";
			this.rdTab.UseVisualStyleBackColor = true;
			this.rdTab.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
			//
			// rdFig
			//
			this.rdFig.AutoSize = true;
			this.rdFig.Location = new System.Drawing.Point(16, 56);
			this.rdFig.Name = "rdFig";
			this.rdFig.Size = new System.Drawing.Size(47, 16);
			this.rdFig.TabIndex = 0;
			this.rdFig.Text = "图  ";
			this.rdFig.UseVisualStyleBackColor = true;
			this.rdFig.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(256, 224);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 26;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			// btnOk
			//
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(168, 224);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 25;
			this.btnOk.Text = "确定";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			//
			// rdT1
			//
			this.rdT1.AutoSize = true;
			this.rdT1.Checked = true;
			this.rdT1.Location = new System.Drawing.Point(16, 24);
			this.rdT1.Name = "rdT1";
			this.rdT1.Size = new System.Drawing.Size(59, 16);
			this.rdT1.TabIndex = 0;
			this.rdT1.TabStop = true;
			this.rdT1.Text = "标题 1";
			this.rdT1.UseVisualStyleBackColor = true;
			this.rdT1.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
			//
			// rdT2
			//
			this.rdT2.AutoSize = true;
			this.rdT2.Location = new System.Drawing.Point(96, 24);
			this.rdT2.Name = "rdT2";
			this.rdT2.Size = new System.Drawing.Size(59, 16);
			this.rdT2.TabIndex = 0;
			this.rdT2.Text = "标题 2";
			this.rdT2.UseVisualStyleBackColor = true;
			this.rdT2.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
			//
			// rdT3
			//
			this.rdT3.AutoSize = true;
			this.rdT3.Location = new System.Drawing.Point(176, 24);
			this.rdT3.Name = "rdT3";
			this.rdT3.Size = new System.Drawing.Size(59, 16);
			this.rdT3.TabIndex = 0;
			this.rdT3.Text = "标题 3";
			this.rdT3.UseVisualStyleBackColor = true;
			this.rdT3.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.rdDef);
			this.groupBox1.Controls.Add(this.rdEqu);
			this.groupBox1.Controls.Add(this.rdTab);
			this.groupBox1.Controls.Add(this.rdRefBibList);
			this.groupBox1.Controls.Add(this.rdOutline);
			this.groupBox1.Controls.Add(this.rdBibRef);
			this.groupBox1.Controls.Add(this.rdT3);
			this.groupBox1.Controls.Add(this.rdFig);
			this.groupBox1.Controls.Add(this.rdT1);
			this.groupBox1.Controls.Add(this.rdT2);
			this.groupBox1.Location = new System.Drawing.Point(16, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(400, 120);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "标记类型";
			//
			// rdDef
			//
			this.rdDef.AutoSize = true;
			this.rdDef.Location = new System.Drawing.Point(216, 56);
			this.rdDef.Name = "rdDef";
			this.rdDef.Size = new System.Drawing.Size(47, 16);
			this.rdDef.TabIndex = 0;
			this.rdDef.Text = "定理";
			this.rdDef.UseVisualStyleBackColor = true;
			this.rdDef.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
			//
			// rdRefBibList
			//
			this.rdRefBibList.AutoSize = true;
			this.rdRefBibList.Location = new System.Drawing.Point(88, 88);
			this.rdRefBibList.Name = "rdRefBibList";
			this.rdRefBibList.Size = new System.Drawing.Size(71, 16);
			this.rdRefBibList.TabIndex = 0;
			this.rdRefBibList.Text = "参考文献";
			this.rdRefBibList.UseVisualStyleBackColor = true;
			this.rdRefBibList.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
			//
			// rdOutline
			//
			this.rdOutline.AutoSize = true;
			this.rdOutline.Location = new System.Drawing.Point(16, 88);
			this.rdOutline.Name = "rdOutline";
			this.rdOutline.Size = new System.Drawing.Size(47, 16);
			this.rdOutline.TabIndex = 0;
			this.rdOutline.Text = "目录";
			this.rdOutline.UseVisualStyleBackColor = true;
			this.rdOutline.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
			//
			// rdBibRef
			//
			this.rdBibRef.AutoSize = true;
			this.rdBibRef.Location = new System.Drawing.Point(184, 88);
			this.rdBibRef.Name = "rdBibRef";
			this.rdBibRef.Size = new System.Drawing.Size(89, 16);
			this.rdBibRef.TabIndex = 0;
			this.rdBibRef.Text = "文献引用...";
			this.rdBibRef.UseVisualStyleBackColor = true;
			this.rdBibRef.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
			//
			// chkStyle
			//
			this.chkStyle.AutoSize = true;
			this.chkStyle.Checked = true;
			this.chkStyle.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkStyle.Location = new System.Drawing.Point(80, 224);
			this.chkStyle.Name = "chkStyle";
			this.chkStyle.Size = new System.Drawing.Size(72, 16);
			this.chkStyle.TabIndex = 27;
			this.chkStyle.Tag = "";
			this.chkStyle.Text = "应用样式";
			this.chkStyle.UseVisualStyleBackColor = true;
			//
			// chkAffix
			//
			this.chkAffix.AutoSize = true;
			this.chkAffix.Checked = true;
			this.chkAffix.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAffix.Location = new System.Drawing.Point(16, 224);
			this.chkAffix.Name = "chkAffix";
			this.chkAffix.Size = new System.Drawing.Size(60, 16);
			this.chkAffix.TabIndex = 27;
			this.chkAffix.Tag = "";
			this.chkAffix.Text = "前后饰";
			this.chkAffix.UseVisualStyleBackColor = true;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 32);
			this.label1.TabIndex = 29;
			this.label1.Text = "此对话框用来插入一个新标记。如要在文档中多处放置同样的标记，只要复制先前插入的标记并粘贴即可。";
			//
			// groupBox2
			//
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(16, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(400, 64);
			this.groupBox2.TabIndex = 37;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "提示";
			//
			// ctlHelp
			//
			this.ctlHelp.Location = new System.Drawing.Point(344, 224);
			this.ctlHelp.Name = "ctlHelp";
			this.ctlHelp.Size = new System.Drawing.Size(75, 23);
			this.ctlHelp.TabIndex = 38;
			this.ctlHelp.Text = "帮助";
			this.ctlHelp.UseVisualStyleBackColor = true;
			this.ctlHelp.Click += new System.EventHandler(this.ctlHelp_Click);
			//
			// InsMarkForm
			//
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(432, 264);
			this.Controls.Add(this.ctlHelp);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.chkAffix);
			this.Controls.Add(this.chkStyle);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InsMarkForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "插入标记";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
  	#endregion
  	
  	private void rd_CheckedChanged(object sender, System.EventArgs e) {
  		RadioButton rd = sender as RadioButton;  // System.Windows.Forms.RadioButton
  		// CheckedChanged fires for the button being cleared as well as the one being set, so the
  		// cleared one is ignored and each switch is handled once.
  		if (!rd.Checked) return;
  		if (rd == rdT1 || rd == rdT2 || rd == rdT3) {
			chkAffix.Enabled = chkAffix.Checked = true;
			chkStyle.Enabled = chkStyle.Checked = true;
		} else if (rd == rdFig || rd == rdTab || rd == rdEqu || rd == rdDef) {
			chkAffix.Enabled = chkAffix.Checked = true;
			// The style box is disabled but keeps its previous Checked value, so MarkStyled still
			// reports whatever it held before.
			chkStyle.Enabled = false;
		} else if (rd == rdRefBibList || rd == rdOutline) {
			// Outline and reference list take no affixes, so the box is unticked as well as
			// disabled.
			chkAffix.Enabled = chkAffix.Checked = false;
			chkStyle.Enabled = chkStyle.Checked = true;
		} else if (rd == rdBibRef) {
			bibRefSel = true;
			// Setting DialogResult on a modal form closes it, so the citation choice ends the
			// dialog as OK without pressing the OK button.
			this.DialogResult = DialogResult.OK;
		}
  	}
  	
  	private void btnOk_Click(object sender, System.EventArgs e) {
  		// btnOk carries DialogResult.OK, so the form would close after this handler; resetting it
  		// to None keeps the form open after the warning. The && means a delegate is called only
  		// when its own button is checked.
  		if (rdOutline.Checked && testOutline()) {
			MessageBox.Show("不能插入目录，因为该标记已存在", Tools.GetProduct(),
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			this.DialogResult = DialogResult.None;
  		} else if (rdRefBibList.Checked && testRefBibList()) {
			MessageBox.Show("不能插入参考文献，因为该标记已存在", Tools.GetProduct(),
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			this.DialogResult = DialogResult.None;
  		}
  	}
  	
  	private void ctlHelp_Click(object sender, System.EventArgs e) {
  		System.Windows.Forms.Help.ShowHelp(null, Tools.GetHelpFileName(), "cp.htm#crbj");
  	}
  	
  	/// <summary>
  	/// 获取一个值，该值指示是否在“插入标记”对话框中，按下了“文献引用…”单选按钮。
  	/// </summary>
  	public bool BibRefSel {
  		get { return bibRefSel; }
  	}
  	
  	/// <summary>
  	/// 获取标记标识符。
  	/// </summary>
  	public string Id {
  		// Each read yields a new GUID in "N" format, which is 32 hex digits without hyphens, so a
  		// caller must read it once per mark.
  		get { return System.Guid.NewGuid().ToString("N"); }
  	}
  	
  	/// <summary>
  	/// 获取选中的标记类型。
  	/// </summary>
  	public MarkType MarkType {
  		get { 
  			// rdT1 starts checked and rdBibRef closes the form as soon as it is picked, so in
  			// practice one button is checked and None is a fallback.
  			if (rdT1.Checked)
				return MarkType.T1;
			else if (rdT2.Checked)
				return MarkType.T2;
			else if (rdT3.Checked)
				return MarkType.T3;
			else if (rdFig.Checked)
				return MarkType.Fig;
			else if (rdTab.Checked)
				return MarkType.Tab;
			else if (rdEqu.Checked)
				return MarkType.Equ;
			else if (rdDef.Checked)
				return MarkType.Def;
			else if (rdOutline.Checked)
				return MarkType.Outline;
			else if (rdRefBibList.Checked)
				return MarkType.RefBibList;
			else if (rdBibRef.Checked)
				return MarkType.BibRef;
			else
				return MarkType.None;
  		}
  	}
  	
  	/// <summary>
  	/// 获取一个值，该值指示是否在生成标记后加上前饰与后饰。
  	/// </summary>
  	public bool MarkAffixed {
  		// The value reflects the last reset made by rd_CheckedChanged plus any later click by the
  		// user.
  		get { return chkAffix.Checked; }
  	}

  	/// <summary>
  	/// 获取一个值，该值指示是否在生成标记后修改样式。
  	/// </summary>
  	public bool MarkStyled {
  		get { return chkStyle.Checked; }
  	}
  	
	}

}
