namespace AlnoRio.frm {
    partial class VersionInfoForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btnOK = new System.Windows.Forms.Button();
            this.picAppIcon = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyRight = new System.Windows.Forms.Label();
            this.lnkToPage = new System.Windows.Forms.LinkLabel();
            this.lblUpdateInfo = new System.Windows.Forms.Label();
            this.lnkToGetNew = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(307, 103);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // picAppIcon
            // 
            this.picAppIcon.Location = new System.Drawing.Point(12, 12);
            this.picAppIcon.Name = "picAppIcon";
            this.picAppIcon.Size = new System.Drawing.Size(48, 48);
            this.picAppIcon.TabIndex = 1;
            this.picAppIcon.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(66, 12);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(154, 12);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "AlnoRio ファイル・テキスト検索";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(66, 30);
            this.lblVersion.Margin = new System.Windows.Forms.Padding(3);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(50, 12);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Text = "バージョン";
            // 
            // lblCopyRight
            // 
            this.lblCopyRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCopyRight.AutoSize = true;
            this.lblCopyRight.Location = new System.Drawing.Point(12, 114);
            this.lblCopyRight.Margin = new System.Windows.Forms.Padding(3);
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.Size = new System.Drawing.Size(160, 12);
            this.lblCopyRight.TabIndex = 2;
            this.lblCopyRight.Text = "Copyright (C) 2012-2013 Taro Example";
            // 
            // lnkToPage
            // 
            this.lnkToPage.AutoSize = true;
            this.lnkToPage.Location = new System.Drawing.Point(66, 48);
            this.lnkToPage.Margin = new System.Windows.Forms.Padding(3);
            this.lnkToPage.Name = "lnkToPage";
            this.lnkToPage.Size = new System.Drawing.Size(56, 12);
            this.lnkToPage.TabIndex = 3;
            this.lnkToPage.TabStop = true;
            this.lnkToPage.Text = "linkLabel1";
            this.toolTip1.SetToolTip(this.lnkToPage, "AlnoRioのサポートページを表示します");
            this.lnkToPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkToPage_LinkClicked);
            // 
            // lblUpdateInfo
            // 
            this.lblUpdateInfo.AutoSize = true;
            this.lblUpdateInfo.Location = new System.Drawing.Point(12, 66);
            this.lblUpdateInfo.Margin = new System.Windows.Forms.Padding(3);
            this.lblUpdateInfo.Name = "lblUpdateInfo";
            this.lblUpdateInfo.Size = new System.Drawing.Size(131, 12);
            this.lblUpdateInfo.TabIndex = 2;
            this.lblUpdateInfo.Text = "（新バージョンリリース情報）";
            this.lblUpdateInfo.Visible = false;
            // 
            // lnkToGetNew
            // 
            this.lnkToGetNew.AutoSize = true;
            this.lnkToGetNew.Location = new System.Drawing.Point(12, 81);
            this.lnkToGetNew.Name = "lnkToGetNew";
            this.lnkToGetNew.Size = new System.Drawing.Size(337, 12);
            this.lnkToGetNew.TabIndex = 3;
            this.lnkToGetNew.TabStop = true;
            this.lnkToGetNew.Text = "lnkToGetNewxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";
            this.lnkToGetNew.Visible = false;
            this.lnkToGetNew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkToGetNew_LinkClicked);
            // 
            // VersionInfoForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(394, 138);
            this.Controls.Add(this.lnkToGetNew);
            this.Controls.Add(this.lnkToPage);
            this.Controls.Add(this.lblCopyRight);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblUpdateInfo);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picAppIcon);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AlnoRio バージョン情報";
            ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.PictureBox picAppIcon;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblCopyRight;
        private System.Windows.Forms.LinkLabel lnkToPage;
        private System.Windows.Forms.Label lblUpdateInfo;
        private System.Windows.Forms.LinkLabel lnkToGetNew;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
