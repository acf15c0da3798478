/*
 * A dialog for editing the document's bibliography: the ListBox holds the working set of Bib
 * entries, filled from bibLib at construction and copied back into bibLib.Bibs only when OK is
 * clicked. Add and modify take their text from the content box. Import reads a file's bytes and
 * hands them to a separate encoding form, whose Contents become new entries with fresh ids. Remove
 * and clear first pass the affected ids to testBibRef and refuse when it reports a reference. The
 * search box doubles as a placeholder, with gray text marking the hint state.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace TELSALIA
{
	/// <summary>
	/// 文献库管理对话框
	/// </summary>
	public class DocBibForm : _AppBaseForm
	{
		#region Initialize
		private Button ctlAdd;
		private Button ctlImport;
		private Button ctlExport;
		private Button ctlSort;
		private Button ctlRemove;
		private Button ctlModify;
		private TextBox ctlFindByWords;
		private Label label1;
		private ListBox ctlBibList;
		private Button ctlCancel;
		private Button ctlOk;
		private TextBox ctlContent;
		private Button ctlClear;
		private Button ctlHelp;
		private ToolTip ctlTip;

		/// <summary>
		/// Read once to fill the list; its Bibs array is replaced only in ctlOk_Click.
		/// </summary>
		private DocBibLib bibLib = null; //文档文献库管理对象
		/// <summary>
		/// Called with an array of Bib ids; a true result means at least one is referenced by the
		/// current document, so the deletion is refused.
		/// </summary>
		private TestBibRefHandler testBibRef = null; //文献引用测试函数

		public DocBibForm ( DocBibLib bibLib, TestBibRefHandler testBibRef )
		{
			InitializeComponent();

			// The box is empty at construction, so this always puts the gray hint in place.
			showFindingHintsIfNeeded();
			ctlBibList.Items.AddRange( bibLib.Bibs );

			this.bibLib = bibLib;
			this.testBibRef = testBibRef;
		}

		private void showFindingHintsIfNeeded ()
		{
			// The gray color is the flag that the box holds the hint rather than user text;
			// clearFindingHintsIfNeeded tests the color, not the text.
			if( ctlFindByWords.Text.Trim() == string.Empty )
			{
				ctlFindByWords.ForeColor = Color.Gray;
				ctlFindByWords.Text = "输入关键字，以回车键确认";
			}
		}

		private void clearFindingHintsIfNeeded ()
		{
			// Because the color is checked, a user who types the hint string itself keeps it on
			// re-entry.
			if( ctlFindByWords.ForeColor == Color.Gray )
			{
				ctlFindByWords.ForeColor = SystemColors.WindowText;
				ctlFindByWords.Text = string.Empty;
			}
		}
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ctlAdd = new System.Windows.Forms.Button();
			this.ctlImport = new System.Windows.Forms.Button();
			this.ctlExport = new System.Windows.Forms.Button();
			this.ctlSort = new System.Windows.Forms.Button();
			this.ctlRemove = new System.Windows.Forms.Button();
			this.ctlModify = new System.Windows.Forms.Button();
			this.ctlFindByWords = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ctlBibList = new System.Windows.Forms.ListBox();
			this.ctlCancel = new System.Windows.Forms.Button();
			this.ctlOk = new System.Windows.Forms.Button();
			this.ctlContent = new System.Windows.Forms.TextBox();
			this.ctlClear = new System.Windows.Forms.Button();
			this.ctlHelp = new System.Windows.Forms.Button();
			this.ctlTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// ctlAdd
			// 
			this.ctlAdd.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlAdd.Image = global::TELSALIA.Properties.Resources.bibNew;
			this.ctlAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ctlAdd.Location = new System.Drawing.Point( 440, 232 );
			this.ctlAdd.Name = "ctlAdd";
			this.ctlAdd.Size = new System.Drawing.Size( 56, 32 );
			this.ctlAdd.TabIndex = 12;
			this.ctlAdd.Text = "添加";
			this.ctlAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ctlAdd.UseVisualStyleBackColor = true;
			this.ctlAdd.Click += new System.EventHandler( this.ctlAdd_Click );
			// 
			// ctlImport
			// 
			this.ctlImport.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlImport.Image = global::TELSALIA.Properties.Resources.bibImport;
			this.ctlImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ctlImport.Location = new System.Drawing.Point( 440, 88 );
			this.ctlImport.Name = "ctlImport";
			this.ctlImport.Size = new System.Drawing.Size( 56, 32 );
			this.ctlImport.TabIndex = 13;
			this.ctlImport.Text = "导入";
			this.ctlImport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ctlTip.SetToolTip( this.ctlImport, "从文本文件导入，每行一个" );
			this.ctlImport.UseVisualStyleBackColor = true;
			this.ctlImport.Click += new System.EventHandler( this.ctlImport_Click );
			// 
			// ctlExport
			// 
			this.ctlExport.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlExport.Image = global::TELSALIA.Properties.Resources.bibExport;
			this.ctlExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ctlExport.Location = new System.Drawing.Point( 440, 120 );
			this.ctlExport.Name = "ctlExport";
			this.ctlExport.Size = new System.Drawing.Size( 56, 32 );
			this.ctlExport.TabIndex = 11;
			this.ctlExport.Text = "导出";
			this.ctlExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ctlTip.SetToolTip( this.ctlExport, "导出为文本文件，每个一行" );
			this.ctlExport.UseVisualStyleBackColor = true;
			this.ctlExport.Click += new System.EventHandler( this.ctlExport_Click );
			// 
			// ctlSort
			// 
			this.ctlSort.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlSort.Image = global::TELSALIA.Properties.Resources.bibSort;
			this.ctlSort.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ctlSort.Location = new System.Drawing.Point( 440, 48 );
			this.ctlSort.Name = "ctlSort";
			this.ctlSort.Size = new System.Drawing.Size( 56, 32 );
			this.ctlSort.TabIndex = 9;
			this.ctlSort.Text = "排序";
			this.ctlSort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ctlSort.UseVisualStyleBackColor = true;
			this.ctlSort.Click += new System.EventHandler( this.ctlSort_Click );
			// 
			// ctlRemove
			// 
			this.ctlRemove.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlRemove.Image = global::TELSALIA.Properties.Resources.bibRemove;
			this.ctlRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ctlRemove.Location = new System.Drawing.Point( 440, 160 );
			this.ctlRemove.Name = "ctlRemove";
			this.ctlRemove.Size = new System.Drawing.Size( 56, 32 );
			this.ctlRemove.TabIndex = 10;
			this.ctlRemove.Text = "移除";
			this.ctlRemove.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ctlRemove.UseVisualStyleBackColor = true;
			this.ctlRemove.Click += new System.EventHandler( this.ctlRemove_Click );
			// 
			// ctlModify
			// 
			this.ctlModify.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlModify.Image = global::TELSALIA.Properties.Resources.bibEdit;
			this.ctlModify.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ctlModify.Location = new System.Drawing.Point( 440, 264 );
			this.ctlModify.Name = "ctlModify";
			this.ctlModify.Size = new System.Drawing.Size( 56, 32 );
			this.ctlModify.TabIndex = 10;
			this.ctlModify.Text = "修改";
			this.ctlModify.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ctlModify.UseVisualStyleBackColor = true;
			this.ctlModify.Click += new System.EventHandler( this.ctlModify_Click );
			// 
			// ctlFindByWords
			// 
			this.ctlFindByWords.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlFindByWords.Location = new System.Drawing.Point( 64, 16 );
			this.ctlFindByWords.MaxLength = 32;
			this.ctlFindByWords.Name = "ctlFindByWords";
			this.ctlFindByWords.Size = new System.Drawing.Size( 376, 21 );
			this.ctlFindByWords.TabIndex = 15;
			this.ctlFindByWords.Enter += new System.EventHandler( this.ctlFindByWords_Enter );
			this.ctlFindByWords.KeyUp += new System.Windows.Forms.KeyEventHandler( this.ctlFindByWords_KeyUp );
			this.ctlFindByWords.Leave += new System.EventHandler( this.ctlFindByWords_Leave );
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 16, 24 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 41, 12 );
			this.label1.TabIndex = 16;
			this.label1.Text = "查找：";
			// 
			// ctlBibList
			// 
			this.ctlBibList.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlBibList.FormattingEnabled = true;
			this.ctlBibList.ItemHeight = 12;
			this.ctlBibList.Location = new System.Drawing.Point( 16, 48 );
			this.ctlBibList.Name = "ctlBibList";
			this.ctlBibList.Size = new System.Drawing.Size( 424, 184 );
			this.ctlBibList.TabIndex = 17;
			this.ctlBibList.SelectedIndexChanged += new System.EventHandler( this.ctlBibList_SelectedIndexChanged );
			// 
			// ctlCancel
			// 
			this.ctlCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ctlCancel.Location = new System.Drawing.Point( 336, 312 );
			this.ctlCancel.Name = "ctlCancel";
			this.ctlCancel.Size = new System.Drawing.Size( 75, 23 );
			this.ctlCancel.TabIndex = 18;
			this.ctlCancel.Text = "取消";
			this.ctlCancel.UseVisualStyleBackColor = true;
			// 
			// ctlOk
			// 
			this.ctlOk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ctlOk.Location = new System.Drawing.Point( 248, 312 );
			this.ctlOk.Name = "ctlOk";
			this.ctlOk.Size = new System.Drawing.Size( 75, 23 );
			this.ctlOk.TabIndex = 18;
			this.ctlOk.Text = "确定";
			this.ctlOk.UseVisualStyleBackColor = true;
			this.ctlOk.Click += new System.EventHandler( this.ctlOk_Click );
			// 
			// ctlContent
			// 
			this.ctlContent.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlContent.Location = new System.Drawing.Point( 16, 232 );
			this.ctlContent.Multiline = true;
			this.ctlContent.Name = "ctlContent";
			this.ctlContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ctlContent.Size = new System.Drawing.Size( 424, 64 );
			this.ctlContent.TabIndex = 20;
			// 
			// ctlClear
			// 
			this.ctlClear.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlClear.Image = global::TELSALIA.Properties.Resources.bibClear;
			this.ctlClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ctlClear.Location = new System.Drawing.Point( 440, 192 );
			this.ctlClear.Name = "ctlClear";
			this.ctlClear.Size = new System.Drawing.Size( 56, 32 );
			this.ctlClear.TabIndex = 10;
			this.ctlClear.Text = "清空";
			this.ctlClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ctlClear.UseVisualStyleBackColor = true;
			this.ctlClear.Click += new System.EventHandler( this.ctlClear_Click );
			// 
			// ctlHelp
			// 
			this.ctlHelp.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ctlHelp.Location = new System.Drawing.Point( 424, 312 );
			this.ctlHelp.Name = "ctlHelp";
			this.ctlHelp.Size = new System.Drawing.Size( 75, 23 );
			this.ctlHelp.TabIndex = 21;
			this.ctlHelp.Text = "帮助";
			this.ctlHelp.UseVisualStyleBackColor = true;
			this.ctlHelp.Click += new System.EventHandler( this.ctlHelp_Click );
			// 
			// DocBibForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ctlCancel;
			this.ClientSize = new System.Drawing.Size( 512, 352 );
			this.Controls.Add( this.ctlHelp );
			this.Controls.Add( this.ctlContent );
			this.Controls.Add( this.ctlOk );
			this.Controls.Add( this.ctlCancel );
			this.Controls.Add( this.ctlBibList );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.ctlFindByWords );
			this.Controls.Add( this.ctlAdd );
			this.Controls.Add( this.ctlImport );
			this.Controls.Add( this.ctlExport );
			this.Controls.Add( this.ctlSort );
			this.Controls.Add( this.ctlModify );
			this.Controls.Add( this.ctlClear );
			this.Controls.Add( this.ctlRemove );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size( 518, 377 );
			this.Name = "DocBibForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "文献库";
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion

		#region 查找
		private void ctlFindByWords_Enter ( object sender, EventArgs e )
		{
			clearFindingHintsIfNeeded();
		}

		private void ctlFindByWords_Leave ( object sender, EventArgs e )
		{
			showFindingHintsIfNeeded();
		}

		//查找
		private void ctlFindByWords_KeyUp ( object sender, KeyEventArgs e )
		{
			// The search runs on key release of Return, against the trimmed text.
			if( e.KeyCode == Keys.Return )
			{
				string key = ctlFindByWords.Text.Trim();
				if( key == string.Empty ) return;

				int count = ctlBibList.Items.Count;
				// The search starts just after the current selection, so each Enter steps to the
				// next match. With no selection, -1 + 1 gives 0. With 5 items and item 4 selected,
				// index becomes 5, equals count, and wraps to 0.
				int index = ctlBibList.SelectedIndex + 1;
				if( index == count ) index = 0;

				//批量查找
				for( int i = index; i < count; i++ )
				{
					Bib bib = ctlBibList.Items[i] as Bib;
					// Contains is an ordinal, case-sensitive match.
					if( bib.Content.Contains( key ) )
					{
						//找到，设置选择项
						ctlBibList.SelectedIndex = i;
						break;
					}
					else
					{
						// When the last item fails to match, the user is asked whether to wrap.
						// Yes sets i to -1 so the loop's increment resumes at 0. No lets the loop
						// end. An empty list never enters the loop.
						if( i == count - 1 )
						{
							DialogResult dlgRst = MessageBox.Show( "已到达末尾，是否从头开始查找？",
								Tools.GetProduct(), MessageBoxButtons.YesNo, MessageBoxIcon.Question );

							if( dlgRst == DialogResult.Yes )
							{
								i = -1; //从头开始查找
							}
						}
					}
				}
			}
		}

		// 选择项切换
		private void ctlBibList_SelectedIndexChanged ( object sender, EventArgs e )
		{
			// SelectedIndex is -1 when nothing is selected, for example after the list is cleared.
			int index = ctlBibList.SelectedIndex;
			if( index == -1 ) return;

			Bib bib = ctlBibList.Items[index] as Bib;
			ctlContent.Text = bib.Content;
		}
		#endregion

		#region 排序
		private void ctlSort_Click ( object sender, EventArgs e )
		{
			Bib[] bibs = new Bib[ctlBibList.Items.Count];
			ctlBibList.Items.CopyTo( bibs, 0 );
			// The order is whatever comparison Bib itself defines.
			Array.Sort( bibs );
			ctlBibList.Items.Clear();
			ctlBibList.Items.AddRange( bibs );
		}
		#endregion

		#region 导入
		private void ctlImport_Click ( object sender, EventArgs e )
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
			DialogResult result = dlg.ShowDialog();

			if( result == DialogResult.OK )
			{
				byte[] bytes = null;

				try
				{
					bytes = File.ReadAllBytes( dlg.FileName );
				}
				catch
				{
					MessageBox.Show( "不能读取此文件", Tools.GetProduct(),
						MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// Encoding choice and splitting into entries are done by this form; each string in
				// Contents becomes one new Bib.
				DocBibTextFromEncodingForm form = new DocBibTextFromEncodingForm( bytes );
				result = form.ShowDialog();

				if( result == DialogResult.OK )
				{
					List<Bib> bibs = new List<Bib>();

					Bib bib;

					foreach( string content in form.Contents )
					{
						bib = new Bib();
						// The "N" format gives 32 hex digits without hyphens.
						bib.Id = Guid.NewGuid().ToString( "N" );
						bib.Content = content;

						bibs.Add( bib );
					}

					ctlBibList.Items.AddRange( bibs.ToArray() );
				}
				// The form is disposed whether or not the user confirmed.
				form.Dispose();
			}
		}
		#endregion

		#region 导出
		private void ctlExport_Click ( object sender, EventArgs e )
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
			dlg.DefaultExt = "txt";

			// 每个Bib占一行
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				StringBuilder sb = new StringBuilder();

				// Writes the entries held by bibLib, one per line through AppendLine.
				foreach( Bib bib in bibLib.Bibs )
					sb.AppendLine( bib.Content );

				try
				{
					File.WriteAllText( dlg.FileName, sb.ToString() );
				}
				catch
				{
					MessageBox.Show( "不能写入此文件", Tools.GetProduct(),
						MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
			}
		}
		#endregion

		#region 移除
		private void ctlRemove_Click ( object sender, EventArgs e )
		{
			int index = ctlBibList.SelectedIndex;
			if( index == -1 ) return;

			DialogResult result = MessageBox.Show( "确实要删除选中的文献吗？", Tools.GetProduct(),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question );

			if( result == DialogResult.Yes )
			{
				Bib bib = ctlBibList.Items[index] as Bib;

				//执行文献引用测试
				this.Cursor = Cursors.WaitCursor;
				// Only the selected entry's id is tested; the cursor is restored to the default
				// afterwards.
				bool inRef = testBibRef( new string[] { bib.Id } );
				this.Cursor = null;

				if( inRef )
				{
					MessageBox.Show( "不能删除此文献，因为它被当前文档引用", Tools.GetProduct(),
						MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// Only the list changes here; bibLib is updated when OK is clicked.
				ctlBibList.Items.RemoveAt( index );
			}
		}
		#endregion

		#region 清空
		private void ctlClear_Click ( object sender, EventArgs e )
		{
			if( ctlBibList.Items.Count == 0 ) return;

			DialogResult result = MessageBox.Show( "确实要清空文献吗？", Tools.GetProduct(),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question );

			if( result == DialogResult.Yes )
			{
				//执行文献引用测试
				List<string> ids = new List<string>();
				// All ids are collected and tested in one call.
				foreach( Bib bib in ctlBibList.Items )
					ids.Add( bib.Id );

				this.Cursor = Cursors.WaitCursor;
				bool inRef = testBibRef( ids.ToArray() );
				this.Cursor = null;

				if( inRef )
				{
					MessageBox.Show( "不能清空文献，因为一项或多项被当前文档引用", Tools.GetProduct(), 
						MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				ctlBibList.Items.Clear();
			}
		}
		#endregion

		#region 添加
		private void ctlAdd_Click ( object sender, EventArgs e )
		{
			string content = ctlContent.Text.Trim();
			// A lone "*" is rejected as empty, the same as blank text.
			if( content == string.Empty || content == "*" )
			{
				MessageBox.Show( "文献内容不能为空", Tools.GetProduct(),
					MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			else
			{
				Bib bib = new Bib();
				bib.Id = Guid.NewGuid().ToString( "N" );
				bib.Content = content;

				ctlBibList.Items.Add( bib );
			}
		}
		#endregion

		#region 修改
		private void ctlModify_Click ( object sender, EventArgs e )
		{
			int index = ctlBibList.SelectedIndex;
			if( index == -1 )
			{
				MessageBox.Show( "没有选中的文献", Tools.GetProduct(),
					MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			else
			{
				string content = ctlContent.Text.Trim();
				if( content == string.Empty || content == "*" )
				{
					MessageBox.Show( "文献内容不能为空", Tools.GetProduct(),
						MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
				else
				{
					Bib bib = ctlBibList.Items[index] as Bib;
					bib.Content = content;
					// Assigning the same object back makes the ListBox redraw the item; changing
					// Content alone does not refresh the display.
					ctlBibList.Items[index] = bib;
				}
			}
		}
		#endregion

		#region 确定、帮助
		// 确定
		private void ctlOk_Click ( object sender, EventArgs e )
		{
			Bib[] bibs = new Bib[ctlBibList.Items.Count];
			ctlBibList.Items.CopyTo( bibs, 0 );
			// This runs before the dialog closes with OK, because ctlOk's DialogResult is OK.
			bibLib.Bibs = bibs;
		}

		// 帮助
		private void ctlHelp_Click ( object sender, EventArgs e )
		{
			// Opens the help file at the topic anchor for this dialog.
			Help.ShowHelp( null, Tools.GetHelpFileName(), "cp.htm#wxk" );
		}
		#endregion
	}
}
