namespace AlnoRio.frm {
    partial class RenameForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btnAbortAll = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtOldName = new AlnoRio.ctl.WatermarkTextBox();
            this.chkSplitExt = new System.Windows.Forms.CheckBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.txtNewName = new AlnoRio.ctl.WatermarkTextBox();
            this.txtExt = new AlnoRio.ctl.WatermarkTextBox();
            this.formToolTip = new System.Windows.Forms.ToolTip(this.components);
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(10, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(79, 12);
            label1.TabIndex = 6;
            label1.Text = "現在の名前(&C)";
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(10, 37);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(76, 12);
            label2.TabIndex = 0;
            label2.Text = "新しい名前(&N)";
            // 
            // btnAbortAll
            // 
            this.btnAbortAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAbortAll.AutoSize = true;
            this.btnAbortAll.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnAbortAll.Location = new System.Drawing.Point(12, 85);
            this.btnAbortAll.Name = "btnAbortAll";
            this.btnAbortAll.Size = new System.Drawing.Size(80, 23);
            this.btnAbortAll.TabIndex = 5;
            this.btnAbortAll.Text = "全て中止(&A)";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.AutoSize = true;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(178, 85);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(259, 85);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            // 
            // txtOldName
            // 
            this.txtOldName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOldName.Location = new System.Drawing.Point(95, 12);
            this.txtOldName.Name = "txtOldName";
            this.txtOldName.ReadOnly = true;
            this.txtOldName.Size = new System.Drawing.Size(243, 19);
            this.txtOldName.TabIndex = 7;
            // 
            // chkSplitExt
            // 
            this.chkSplitExt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSplitExt.AutoSize = true;
            this.chkSplitExt.Location = new System.Drawing.Point(239, 59);
            this.chkSplitExt.Name = "chkSplitExt";
            this.chkSplitExt.Size = new System.Drawing.Size(99, 16);
            this.chkSplitExt.TabIndex = 4;
            this.chkSplitExt.Text = "拡張子分割(&X)";
            this.chkSplitExt.ThreeState = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(95, 34);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.txtNewName);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtExt);
            this.splitContainer1.Panel2MinSize = 0;
            this.splitContainer1.Size = new System.Drawing.Size(243, 19);
            this.splitContainer1.SplitterDistance = 146;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 1;
            // 
            // txtNewName
            // 
            this.txtNewName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNewName.Location = new System.Drawing.Point(0, 0);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new System.Drawing.Size(146, 19);
            this.txtNewName.TabIndex = 0;
            // 
            // txtExt
            // 
            this.txtExt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtExt.Location = new System.Drawing.Point(0, 0);
            this.txtExt.Name = "txtExt";
            this.txtExt.Size = new System.Drawing.Size(94, 19);
            this.txtExt.TabIndex = 0;
            // 
            // RenameForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(350, 119);
            this.Controls.Add(label1);
            this.Controls.Add(label2);
            this.Controls.Add(this.txtOldName);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.chkSplitExt);
            this.Controls.Add(this.btnAbortAll);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 150);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(360, 150);
            this.Name = "RenameForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnAbortAll;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private AlnoRio.ctl.WatermarkTextBox txtOldName;
        private System.Windows.Forms.CheckBox chkSplitExt;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private AlnoRio.ctl.WatermarkTextBox txtNewName;
        private AlnoRio.ctl.WatermarkTextBox txtExt;
        private System.Windows.Forms.ToolTip formToolTip;
    }
}
