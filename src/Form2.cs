/*
 * Edits the estimate title and six lines of the company's own details, each kept as a separate
 * text file in a shared application-data folder. The constructor fills each box from its file, and
 * the save button writes each box back to the same file name. The pairing of boxes and files in
 * the constructor and in btnSave_Click must therefore stay in step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace garvadex
{
	/// <summary>
	/// 自社情報設定フォームです。
	/// </summary>
	public class Form2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox txtKaisya1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtKaisya2;
		private System.Windows.Forms.TextBox txtKaisya3;
		private System.Windows.Forms.TextBox txtKaisya4;
		private System.Windows.Forms.TextBox txtKaisya5;
		private System.Windows.Forms.TextBox txtKaisya6;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtMitTitle;


		/// <summary>
		/// Holds the full folder path, which ends in a backslash so that file names can be appended
		/// directly. It is set once in the constructor and used again when saving.
		/// </summary>
		String strAppDataPath;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.txtKaisya1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtKaisya2 = new System.Windows.Forms.TextBox();
			this.txtKaisya3 = new System.Windows.Forms.TextBox();
			this.txtKaisya4 = new System.Windows.Forms.TextBox();
			this.txtKaisya5 = new System.Windows.Forms.TextBox();
			this.txtKaisya6 = new System.Windows.Forms.TextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.txtMitTitle = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtKaisya1
			// 
			this.txtKaisya1.Location = new System.Drawing.Point(112, 100);
			this.txtKaisya1.Name = "txtKaisya1";
			this.txtKaisya1.Size = new System.Drawing.Size(338, 19);
			this.txtKaisya1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 103);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "会社名";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 140);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "代表者名等";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 177);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(53, 12);
			this.label3.TabIndex = 3;
			this.label3.Text = "郵便番号";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 214);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 12);
			this.label4.TabIndex = 4;
			this.label4.Text = "住所1";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(24, 251);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(35, 12);
			this.label5.TabIndex = 5;
			this.label5.Text = "住所2";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(24, 288);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(53, 12);
			this.label6.TabIndex = 6;
			this.label6.Text = "TEL, FAX";
			// 
			// txtKaisya2
			// 
			this.txtKaisya2.Location = new System.Drawing.Point(112, 137);
			this.txtKaisya2.Name = "txtKaisya2";
			this.txtKaisya2.Size = new System.Drawing.Size(338, 19);
			this.txtKaisya2.TabIndex = 7;
			// 
			// txtKaisya3
			// 
			this.txtKaisya3.Location = new System.Drawing.Point(112, 174);
			this.txtKaisya3.Name = "txtKaisya3";
			this.txtKaisya3.Size = new System.Drawing.Size(338, 19);
			this.txtKaisya3.TabIndex = 8;
			// 
			// txtKaisya4
			// 
			this.txtKaisya4.Location = new System.Drawing.Point(112, 211);
			this.txtKaisya4.Name = "txtKaisya4";
			this.txtKaisya4.Size = new System.Drawing.Size(338, 19);
			this.txtKaisya4.TabIndex = 9;
			// 
			// txtKaisya5
			// 
			this.txtKaisya5.Location = new System.Drawing.Point(112, 248);
			this.txtKaisya5.Name = "txtKaisya5";
			this.txtKaisya5.Size = new System.Drawing.Size(338, 19);
			this.txtKaisya5.TabIndex = 10;
			// 
			// txtKaisya6
			// 
			this.txtKaisya6.Location = new System.Drawing.Point(112, 285);
			this.txtKaisya6.Name = "txtKaisya6";
			this.txtKaisya6.Size = new System.Drawing.Size(338, 19);
			this.txtKaisya6.TabIndex = 11;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(125, 343);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(93, 23);
			this.btnSave.TabIndex = 13;
			this.btnSave.Text = "保存";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(258, 343);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(93, 23);
			this.btnCancel.TabIndex = 14;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(24, 40);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(76, 12);
			this.label8.TabIndex = 15;
			this.label8.Text = "見積書タイトル";
			// 
			// txtMitTitle
			// 
			this.txtMitTitle.Location = new System.Drawing.Point(112, 37);
			this.txtMitTitle.Name = "txtMitTitle";
			this.txtMitTitle.Size = new System.Drawing.Size(129, 19);
			this.txtMitTitle.TabIndex = 16;
			// 
			// Form2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(482, 378);
			this.Controls.Add(this.txtMitTitle);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.txtKaisya6);
			this.Controls.Add(this.txtKaisya5);
			this.Controls.Add(this.txtKaisya4);
			this.Controls.Add(this.txtKaisya3);
			this.Controls.Add(this.txtKaisya2);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtKaisya1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form2";
			this.Text = "自社情報設定";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public Form2()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// CommonApplicationData is shared by every user of the machine, so all users read and
			// overwrite the same saved details.
			strAppDataPath  = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
			strAppDataPath += "\\Sample Soft\\Garvadex\\";

			// Each file is read in its own try block, so a missing or unreadable file blanks only
			// its own box. Before the first save every read fails, and all boxes start empty. The
			// error text goes only to the console; nothing is shown to the user.
			try{
				txtMitTitle.Text = File.ReadAllText(strAppDataPath+"mittitle.txt");
			}catch(System.Exception e1){
				Console.WriteLine(e1.ToString());

				txtMitTitle.Text = "";
			}

			try{
				txtKaisya1.Text = File.ReadAllText(strAppDataPath+"jisya01.txt");
			}catch(System.Exception e1){
				Console.WriteLine(e1.ToString());

				txtKaisya1.Text = "";
			}

			try{
				txtKaisya2.Text = File.ReadAllText(strAppDataPath+"jisya02.txt");
			}catch(System.Exception e2){
				Console.WriteLine(e2.ToString());

				txtKaisya2.Text = "";
			}

			try{
				txtKaisya3.Text = File.ReadAllText(strAppDataPath+"jisya03.txt");
			}catch(System.Exception e3){
				Console.WriteLine(e3.ToString());

				txtKaisya3.Text = "";
			}

			try{
				txtKaisya4.Text = File.ReadAllText(strAppDataPath+"jisya04.txt");
			}catch(System.Exception e4){
				Console.WriteLine(e4.ToString());

				txtKaisya4.Text = "";
			}

			try{
				txtKaisya5.Text = File.ReadAllText(strAppDataPath+"jisya05.txt");
			}catch(System.Exception e5){
				Console.WriteLine(e5.ToString());

				txtKaisya5.Text = "";
			}

			try{
				txtKaisya6.Text = File.ReadAllText(strAppDataPath+"jisya06.txt");
			}catch(System.Exception e6){
				Console.WriteLine(e6.ToString());

				txtKaisya6.Text = "";
			}
		}

		/// <summary>
		/// Writes each box to its own file, overwriting earlier content, in the folder that Program
		/// creates at start. A failed write throws out of the click handler and the form stays
		/// open; a failure partway leaves earlier files already rewritten.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			File.WriteAllText(strAppDataPath+"mittitle.txt", txtMitTitle.Text);

			File.WriteAllText(strAppDataPath+"jisya01.txt", txtKaisya1.Text);
			File.WriteAllText(strAppDataPath+"jisya02.txt", txtKaisya2.Text);
			File.WriteAllText(strAppDataPath+"jisya03.txt", txtKaisya3.Text);
			File.WriteAllText(strAppDataPath+"jisya04.txt", txtKaisya4.Text);
			File.WriteAllText(strAppDataPath+"jisya05.txt", txtKaisya5.Text);
			File.WriteAllText(strAppDataPath+"jisya06.txt", txtKaisya6.Text);

			Close();
		}

		/// <summary>
		/// Closes without writing anything, so any edits in the boxes are discarded and the files
		/// keep their earlier content.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
