/*
 * Shows a print preview window whose preview control fills the form. A caller creates the form,
 * hands it a PrintDocument through SetPrintDocumnet, and the control then renders that document's
 * pages.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace garvadex
{
	/// <summary>
	/// 印刷プレビューフォームです。
	/// </summary>
	public class FrmPreview : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PrintPreviewControl printPreviewControl1;

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.printPreviewControl1 = new System.Windows.Forms.PrintPreviewControl();
			this.SuspendLayout();
			// 
			// printPreviewControl1
			// 
			this.printPreviewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.printPreviewControl1.Location = new System.Drawing.Point(0, 0);
			this.printPreviewControl1.Name = "printPreviewControl1";
			this.printPreviewControl1.Size = new System.Drawing.Size(600, 800);
			this.printPreviewControl1.TabIndex = 0;
			// 
			// FrmPreview
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600, 800);
			this.Controls.Add(this.printPreviewControl1);
			this.Name = "FrmPreview";
			this.Text = "印刷プレビュー";
			this.ResumeLayout(false);

		}
		#endregion

		public FrmPreview()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		//プレビューする印刷ドキュメントを設定
		public void SetPrintDocumnet(PrintDocument pd)
		{
			// The control lays out and shows the pages of whatever document is assigned, so call
			// this before the form is shown.
			printPreviewControl1.Document = pd;
		}
	}
}
