namespace garvadex
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.label1 = new System.Windows.Forms.Label();
            this.lblHostName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxIpAddress = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPortNo = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnPageSetting = new System.Windows.Forms.Button();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.cbxPrinter = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnTestPrint = new System.Windows.Forms.Button();
            this.chkPrinter = new System.Windows.Forms.CheckBox();
            this.btnJisyaInfo = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnStartStop = new System.Windows.Forms.Button();
            this.lblVer = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "コンピュータ名:";
            // 
            // lblHostName
            // 
            this.lblHostName.AutoSize = true;
            this.lblHostName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHostName.Location = new System.Drawing.Point(118, 44);
            this.lblHostName.Name = "lblHostName";
            this.lblHostName.Size = new System.Drawing.Size(64, 14);
            this.lblHostName.TabIndex = 2;
            this.lblHostName.Text = "Host Name";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "ネットワーク接続:";
            // 
            // cbxIpAddress
            // 
            this.cbxIpAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxIpAddress.FormattingEnabled = true;
            this.cbxIpAddress.Location = new System.Drawing.Point(118, 75);
            this.cbxIpAddress.Name = "cbxIpAddress";
            this.cbxIpAddress.Size = new System.Drawing.Size(224, 20);
            this.cbxIpAddress.TabIndex = 4;
            this.cbxIpAddress.SelectedIndexChanged += new System.EventHandler(this.cbxIpAddress_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 142);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "TCPポート番号:";
            // 
            // txtPortNo
            // 
            this.txtPortNo.Location = new System.Drawing.Point(118, 139);
            this.txtPortNo.Name = "txtPortNo";
            this.txtPortNo.Size = new System.Drawing.Size(87, 19);
            this.txtPortNo.TabIndex = 6;
            this.txtPortNo.Leave += new System.EventHandler(this.txtPortNo_Leave);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblInfo.Location = new System.Drawing.Point(118, 301);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(37, 14);
            this.lblInfo.TabIndex = 7;
            this.lblInfo.Text = "label4";
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(67, 386);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(96, 23);
            this.btnStart.TabIndex = 8;
            this.btnStart.Text = "開始";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(208, 386);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(92, 23);
            this.btnStop.TabIndex = 9;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnPageSetting
            // 
            this.btnPageSetting.Location = new System.Drawing.Point(118, 234);
            this.btnPageSetting.Name = "btnPageSetting";
            this.btnPageSetting.Size = new System.Drawing.Size(224, 23);
            this.btnPageSetting.TabIndex = 10;
            this.btnPageSetting.Text = "ページ設定";
            this.btnPageSetting.UseVisualStyleBackColor = true;
            this.btnPageSetting.Click += new System.EventHandler(this.btnPageSetting_Click);
            // 
            // cbxPrinter
            // 
            this.cbxPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPrinter.FormattingEnabled = true;
            this.cbxPrinter.Location = new System.Drawing.Point(118, 195);
            this.cbxPrinter.Name = "cbxPrinter";
            this.cbxPrinter.Size = new System.Drawing.Size(224, 20);
            this.cbxPrinter.TabIndex = 12;
            this.cbxPrinter.SelectedIndexChanged += new System.EventHandler(this.cbxPrinter_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 198);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "プリンタ名:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(29, 301);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "状態:";
            // 
            // btnTestPrint
            // 
            this.btnTestPrint.Location = new System.Drawing.Point(222, 355);
            this.btnTestPrint.Name = "btnTestPrint";
            this.btnTestPrint.Size = new System.Drawing.Size(130, 23);
            this.btnTestPrint.TabIndex = 15;
            this.btnTestPrint.Text = "テスト印字";
            this.btnTestPrint.UseVisualStyleBackColor = true;
            this.btnTestPrint.Visible = false;
            this.btnTestPrint.Click += new System.EventHandler(this.btnTestPrint_Click);
            // 
            // chkPrinter
            // 
            this.chkPrinter.AutoSize = true;
            this.chkPrinter.Location = new System.Drawing.Point(135, 359);
            this.chkPrinter.Name = "chkPrinter";
            this.chkPrinter.Size = new System.Drawing.Size(81, 16);
            this.chkPrinter.TabIndex = 17;
            this.chkPrinter.Text = "プリンタ出力";
            this.chkPrinter.UseVisualStyleBackColor = true;
            this.chkPrinter.Visible = false;
            // 
            // btnJisyaInfo
            // 
            this.btnJisyaInfo.Location = new System.Drawing.Point(222, 326);
            this.btnJisyaInfo.Name = "btnJisyaInfo";
            this.btnJisyaInfo.Size = new System.Drawing.Size(130, 23);
            this.btnJisyaInfo.TabIndex = 18;
            this.btnJisyaInfo.Text = "自社情報設定";
            this.btnJisyaInfo.UseVisualStyleBackColor = true;
            this.btnJisyaInfo.Click += new System.EventHandler(this.btnJisyaInfo_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(29, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 19;
            this.label6.Text = "IPアドレス:";
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIPAddress.Location = new System.Drawing.Point(118, 112);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(63, 14);
            this.lblIPAddress.TabIndex = 20;
            this.lblIPAddress.Text = "IP Address";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnStartStop
            // 
            this.btnStartStop.Location = new System.Drawing.Point(222, 296);
            this.btnStartStop.Name = "btnStartStop";
            this.btnStartStop.Size = new System.Drawing.Size(120, 23);
            this.btnStartStop.TabIndex = 21;
            this.btnStartStop.Text = "開始";
            this.btnStartStop.UseVisualStyleBackColor = true;
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            // 
            // lblVer
            // 
            this.lblVer.AutoSize = true;
            this.lblVer.Location = new System.Drawing.Point(12, 397);
            this.lblVer.Name = "lblVer";
            this.lblVer.Size = new System.Drawing.Size(25, 12);
            this.lblVer.TabIndex = 22;
            this.lblVer.Text = "Ver.";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(373, 422);
            this.Controls.Add(this.lblVer);
            this.Controls.Add(this.btnStartStop);
            this.Controls.Add(this.lblIPAddress);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnJisyaInfo);
            this.Controls.Add(this.chkPrinter);
            this.Controls.Add(this.btnTestPrint);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbxPrinter);
            this.Controls.Add(this.btnPageSetting);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtPortNo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbxIpAddress);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblHostName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "車検見積プリントマネージャー";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblHostName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbxIpAddress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPortNo;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnPageSetting;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.ComboBox cbxPrinter;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnTestPrint;
        private System.Windows.Forms.CheckBox chkPrinter;
        private System.Windows.Forms.Button btnJisyaInfo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblIPAddress;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnStartStop;
        private System.Windows.Forms.Label lblVer;
    }
}
