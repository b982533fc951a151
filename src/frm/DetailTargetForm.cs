/*
 * Shows and edits the list of search target paths held by a TargetPathHelper. The list view runs
 * in virtual mode and reads each row straight from the helper's TargetPathList when it is drawn.
 * The buttons, dialogs, clipboard, drag-and-drop, keys and context menu change that list through
 * the helper and then call updateDisplay to resync the row count, the counters and the column
 * widths. A three-state checkbox hides visible MainForm windows while this form is open and shows
 * them again when it is unchecked or the form closes. On close, the client size and whether hiding
 * is sticky (indeterminate state) are saved to settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using AlnoRio.util;
using AlnoRio.ctl;
using AlnoRio.Properties;

namespace AlnoRio.frm
{
    /// <summary>
    /// Target path edit form
    /// </summary>
    internal class DetailTargetForm : FormEx
    {
        /// <summary>
        /// MainForm windows this form has hidden. A null value means nothing is hidden right now,
        /// and the checkbox handler also uses it as the flag that hiding has already happened.
        /// </summary>
        private List<Form> hidingForms;

        private TargetPathHelper pathHelper;

        internal DetailTargetForm(TargetPathHelper pathHelper)
        {
            InitializeComponent();

            this.pathHelper = pathHelper;
            // Runs after InitializeComponent so the saved size replaces the designer's default
            // ClientSize.
            this.ClientSize = Settings.Default.TargetForm_ClientSize;
        }

        private void DetailTargetForm_Shown(object sender, EventArgs e)
        {
            if (Settings.Default.TargetForm_HideParent)
            {
                // Restores sticky hiding. With ThreeState, Indeterminate also counts as Checked,
                // so this raises CheckedChanged and hides the parent windows as soon as the form
                // is shown.
                this.chkHideParent.CheckState = CheckState.Indeterminate;
            }
            this.formToolTip.InitialDelay = 300;
            this.formToolTip.ReshowDelay = 500;
            this.formToolTip.AutoPopDelay = 10000;
            this.formToolTip.ShowAlways = true;
            this.formToolTip.SetToolTip(this.btnAddFolder, "フォルダ選択ダイアログを表示し、検索対象パスを追加します。");
            this.formToolTip.SetToolTip(this.btnAddFile, "ファイル選択ダイアログを表示し、検索対象パスを追加します。");
            this.formToolTip.SetToolTip(this.btnClipBoard, "クリップボードのフォルダ・ファイルを、検索対象に追加します。\n※このウィンドウへDrag&Dropしても追加出来ます。");
            this.formToolTip.SetToolTip(this.btnRemove, "選択行のファイル・フォルダを、検索対象パスから除外します。");
            this.formToolTip.SetToolTip(this.chkHideParent, "検索画面を一時的に非表示にするか切り替えます。\n網掛けにすると、常に非表示にします。");
            this.formToolTip.SetToolTip(this.btnOK, "検索対象パスをこれで決定・反映します。このウィンドウを閉じます。");
            this.formToolTip.SetToolTip(this.btnCancel, "検索対象パスの変更をとりやめ、このウィンドウを閉じます。");

            // Set Image List
            var imgList = new ImageList();
            // Image index 0 is the file icon and 1 is the folder icon, matching the indexes used
            // in lviewTargets_RetrieveVirtualItem.
            imgList.ImageSize = new Size(16, 16);
            imgList.Images.Add(Resources.FileButtonImage);
            imgList.Images.Add(Resources.FolderButtonImage);
            this.lviewTargets.SmallImageList = imgList;

            // VirtualListSize starts at 0, so rows appear only after this first sync.
            updateDisplay();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Preserve UI setting.
            Settings.Default.TargetForm_ClientSize = ClientSize;
            // Only the indeterminate state is saved as sticky, so a plain check lasts for the
            // current session only.
            Settings.Default.TargetForm_HideParent = (this.chkHideParent.CheckState == CheckState.Indeterminate);

            // Shows the hidden windows again so that closing with the box still checked does not
            // leave the main window invisible.
            if (hidingForms != null)
            {
                foreach (var frm in hidingForms)
                {
                    frm.Visible = true;
                }
            }

            base.OnClosed(e);
        }

        private void lviewTargets_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // The row index maps directly to a position in TargetPathList.Values. This needs
            // VirtualListSize to match the list count, which is why each change is followed by
            // updateDisplay.
            var fsInfo = pathHelper.TargetPathList.Values[e.ItemIndex];

            if (fsInfo is FileInfo)
            {
                // The modified time is shown as, for example, "2020/01/31 13:05:09". Image 0 is
                // the file icon.
                e.Item = new ListViewItem(new[] { fsInfo.FullName, fsInfo.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss") }, 0);
            }
            else
            {
                // Anything that is not a FileInfo is shown as a folder with exactly one trailing
                // backslash, so "C:\data" and "C:\data\" both appear as "C:\data\".
                e.Item = new ListViewItem(new[] { fsInfo.FullName.TrimEnd('\\') + "\\", fsInfo.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss") }, 1);
            }
        }

        private void updateDisplay()
        {
            this.lviewTargets.VirtualListSize = pathHelper.TargetPathList.Count;

            this.lblFolderCount.Text = "フォルダ：" + pathHelper.TargetFolderCount;
            this.lblFileCount.Text = "ファイル：" + pathHelper.TargetFileCount;

            if (this.lviewTargets.VirtualListSize > 0)
            {
                // A width of -1 sizes the column to its longest item, and it is then kept at 100
                // pixels or more.
                this.lviewTargets.Columns[0].Width = -1;
                if (this.lviewTargets.Columns[0].Width < 100)
                {
                    this.lviewTargets.Columns[0].Width = 100;
                }
                this.lviewTargets.Columns[1].Width = -1;
                if (this.lviewTargets.Columns[1].Width < 100)
                {
                    this.lviewTargets.Columns[1].Width = 100;
                }
            }
            else
            {
                // With no rows, the first column takes the remaining width less 8 pixels. At the
                // designer size that is 388 - 120 - 8 = 260.
                this.lviewTargets.Columns[0].Width = this.lviewTargets.Width - this.lviewTargets.Columns[1].Width - 8;
            }
        }

        private void chkHideParent_CheckedChanged(object sender, EventArgs e)
        {
            // Checked is true for both the Checked and Indeterminate states.
            if (chkHideParent.Checked)
            {
                // Going from Checked to Indeterminate stays checked, so this null check stops a
                // second pass from overwriting the list of windows already hidden.
                if (hidingForms == null)
                {
                    hidingForms = new List<Form>();
                    // Only visible, undisposed MainForm windows are collected, so only windows
                    // this form hid are shown again later.
                    foreach (Form frm in Application.OpenForms)
                    {
                        if (frm is MainForm && !frm.IsDisposed && frm.Visible)
                        {
                            hidingForms.Add(frm);
                            frm.Hide();
                        }
                    }
                }
            }
            else
            {
                if (hidingForms != null)
                {
                    // Staying TopMost while the main windows reappear keeps them from covering
                    // this form. Activating before TopMost is cleared keeps this form in front.
                    this.TopMost = true;
                    foreach (var frm in hidingForms)
                    {
                        frm.Visible = true;
                    }
                    this.Activate();
                    this.TopMost = false;
                    // Clearing the list lets a later check hide the windows again.
                    hidingForms = null;
                }
            }
        }

        private void lviewTargets_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Delete removes the selected rows. Shift+Insert without Ctrl pastes, alongside
                // the Ctrl+V shortcut on the context menu.
                btnRemove_Click(sender, e);
            }
            else if (!e.Control && e.Shift && e.KeyCode == Keys.Insert)
            {
                btnClipBoard_Click(sender, e);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            var indexes = this.lviewTargets.SelectedIndices;
            var list = pathHelper.TargetPathList;
            // Removal walks the selected indices from last to first so earlier removals do not
            // shift the positions still to be removed. For example, with rows 2 and 5 selected,
            // removing row 2 first would move the old row 5 to position 4.
            for (int idx = indexes.Count - 1; idx >= 0; idx--)
            {
                list.RemoveAt(indexes[idx]);
            }
            updateDisplay();
        }

        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            // The display is refreshed only when the helper reports that the dialog changed
            // something.
            if (pathHelper.OpenTargetFolderSelectDialog(true))
            {
                updateDisplay();
            }
        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            if (pathHelper.OpenTargetFileSelectDialog(true))
            {
                updateDisplay();
            }
        }

        private void btnClipBoard_Click(object sender, EventArgs e)
        {
            string paths = "";
            // A file-drop list takes priority over text when the clipboard holds both.
            var dropList = Clipboard.ContainsFileDropList() ? Clipboard.GetFileDropList() : null;
            if (dropList != null)
            {
                foreach (var path in dropList)
                {
                    // The paths are joined into one string with ';' after each one, such as
                    // "C:\a;C:\b;".
                    paths += path + ";";
                }
            }
            else if (Clipboard.ContainsText())
            {
                // たとえば ファイルエクスプローラから、ファイルのフルパス名のみコピーした場合など
                paths = Clipboard.GetText();
            }
            // If the clipboard has neither kind of content, or the text is empty, nothing changes.
            if(!string.IsNullOrEmpty(paths))
            { 
                // The helper's result is ignored here, so the display is refreshed after every
                // non-empty paste.
                pathHelper.SetTargetPath(paths, true);
                updateDisplay();
            }
        }

        private void cmitemSelectAll_Click(object sender, EventArgs e)
        {
            var indexes = this.lviewTargets.SelectedIndices;
            indexes.Clear(); // 一気に選択解除
            // Selects every virtual row by index, since virtual mode has no item objects to
            // select.
            for (int idx = 0; idx < this.lviewTargets.VirtualListSize; idx++)
            {
                indexes.Add(idx);
            }
            // Redraws the list so the new selection shows at once.
            this.lviewTargets.Refresh();
        }

        private void cmsLViewTargets_Opening(object sender, CancelEventArgs e)
        {
            // Paste is enabled for a file-drop list or text, as the clipboard button accepts both.
            this.cmitemPaste.Enabled = Clipboard.ContainsFileDropList() || Clipboard.ContainsText();
            // Remove is available only when rows are selected, and Select All only when the list
            // has rows.
            this.cmitemRemove.Enabled = lviewTargets.SelectedIndices.Count > 0;
            this.cmitemSelectAll.Enabled = lviewTargets.VirtualListSize > 0;
        }
        #region Drag & Drop

        /// <summary>
        /// マウスドラッグ進入のイベント処理です。
        /// </summary>
        private void DetailTargetForm_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect. Other data keeps the default no-drop effect, so
            // DragDrop is not raised for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// マウスドラッグドロップのイベント処理です。
        /// </summary>
        private void DetailTargetForm_DragDrop(object sender, DragEventArgs e)
        {
            // Unlike the clipboard path, dropped paths are joined with tabs before being passed to
            // the helper.
            string path = string.Join("\t", (string[])e.Data.GetData(DataFormats.FileDrop, false));
            if (pathHelper.SetTargetPath(path, true))
            {
                updateDisplay();
            }
        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the tooltip and context menu created in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// このメソッドはデザイナ用です。
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsLViewTargets = new AlnoRio.ctl.ContextMenuStripEx(this.components);
            this.cmitemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmitemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.cmitemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblFileCount = new System.Windows.Forms.Label();
            this.chkHideParent = new System.Windows.Forms.CheckBox();
            this.lblFolderCount = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnClipBoard = new System.Windows.Forms.Button();
            this.btnAddFile = new System.Windows.Forms.Button();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.lviewTargets = new AlnoRio.ctl.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.formToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cmsLViewTargets.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsLViewTargets
            // 
            this.cmsLViewTargets.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmitemPaste,
            this.toolStripSeparator1,
            this.cmitemRemove,
            this.cmitemSelectAll});
            this.cmsLViewTargets.Name = "cmsLViewTargets";
            this.cmsLViewTargets.Size = new System.Drawing.Size(226, 98);
            this.cmsLViewTargets.Opening += new System.ComponentModel.CancelEventHandler(this.cmsLViewTargets_Opening);
            // 
            // cmitemPaste
            // 
            this.cmitemPaste.Name = "cmitemPaste";
            this.cmitemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.cmitemPaste.Size = new System.Drawing.Size(225, 22);
            this.cmitemPaste.Text = "クリップボードから追加(&P)";
            this.cmitemPaste.Click += new System.EventHandler(this.btnClipBoard_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(222, 6);
            // 
            // cmitemRemove
            // 
            this.cmitemRemove.Name = "cmitemRemove";
            this.cmitemRemove.ShortcutKeyDisplayString = "Delete, Ctrl+X";
            this.cmitemRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cmitemRemove.Size = new System.Drawing.Size(225, 22);
            this.cmitemRemove.Text = "選択行除去(&D)";
            this.cmitemRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // cmitemSelectAll
            // 
            this.cmitemSelectAll.Name = "cmitemSelectAll";
            this.cmitemSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.cmitemSelectAll.Size = new System.Drawing.Size(225, 22);
            this.cmitemSelectAll.Text = "すべて選択(&A)";
            this.cmitemSelectAll.Click += new System.EventHandler(this.cmitemSelectAll_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = Settings.Default.ButtonFont_Bold;
            this.btnOK.Location = new System.Drawing.Point(225, 147);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "&OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = Settings.Default.ButtonFont_Bold;
            this.btnCancel.Location = new System.Drawing.Point(311, 147);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblFileCount);
            this.panel1.Controls.Add(this.chkHideParent);
            this.panel1.Controls.Add(this.lblFolderCount);
            this.panel1.Controls.Add(this.btnRemove);
            this.panel1.Controls.Add(this.btnClipBoard);
            this.panel1.Controls.Add(this.btnAddFile);
            this.panel1.Controls.Add(this.btnAddFolder);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.lviewTargets);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 173);
            this.panel1.TabIndex = 1;
            // 
            // lblFileCount
            // 
            this.lblFileCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFileCount.AutoSize = true;
            this.lblFileCount.Location = new System.Drawing.Point(110, 159);
            this.lblFileCount.Name = "lblFileCount";
            this.lblFileCount.Size = new System.Drawing.Size(45, 12);
            this.lblFileCount.TabIndex = 9;
            this.lblFileCount.Text = "ファイル：";
            // 
            // chkHideParent
            // 
            this.chkHideParent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkHideParent.AutoSize = true;
            this.chkHideParent.Location = new System.Drawing.Point(398, 117);
            this.chkHideParent.Name = "chkHideParent";
            this.chkHideParent.Size = new System.Drawing.Size(79, 28);
            this.chkHideParent.TabIndex = 7;
            this.chkHideParent.Text = "親ウィンドウ\r\n非表示(&H)";
            this.chkHideParent.ThreeState = true;
            this.chkHideParent.UseVisualStyleBackColor = true;
            this.chkHideParent.CheckedChanged += new System.EventHandler(this.chkHideParent_CheckedChanged);
            // 
            // lblFolderCount
            // 
            this.lblFolderCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFolderCount.AutoSize = true;
            this.lblFolderCount.Location = new System.Drawing.Point(109, 147);
            this.lblFolderCount.Name = "lblFolderCount";
            this.lblFolderCount.Size = new System.Drawing.Size(46, 12);
            this.lblFolderCount.TabIndex = 8;
            this.lblFolderCount.Text = "フォルダ：";
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Location = new System.Drawing.Point(3, 147);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(100, 23);
            this.btnRemove.TabIndex = 1;
            this.btnRemove.Text = "選択行除去(&R)";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnClipBoard
            // 
            this.btnClipBoard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClipBoard.Image = global::AlnoRio.Properties.Resources.ClipboardButtonImage;
            this.btnClipBoard.Location = new System.Drawing.Point(397, 79);
            this.btnClipBoard.Name = "btnClipBoard";
            this.btnClipBoard.Size = new System.Drawing.Size(80, 32);
            this.btnClipBoard.TabIndex = 4;
            this.btnClipBoard.Text = "&Clipboard\r\nから追加";
            this.btnClipBoard.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClipBoard.UseVisualStyleBackColor = true;
            this.btnClipBoard.Click += new System.EventHandler(this.btnClipBoard_Click);
            // 
            // btnAddFile
            // 
            this.btnAddFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddFile.Image = global::AlnoRio.Properties.Resources.FileButtonImage;
            this.btnAddFile.Location = new System.Drawing.Point(397, 41);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(80, 32);
            this.btnAddFile.TabIndex = 3;
            this.btnAddFile.Text = "ファイルを\r\n追加(&F)";
            this.btnAddFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddFile.UseVisualStyleBackColor = true;
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddFolder.Image = global::AlnoRio.Properties.Resources.FolderButtonImage;
            this.btnAddFolder.Location = new System.Drawing.Point(397, 3);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(80, 32);
            this.btnAddFolder.TabIndex = 2;
            this.btnAddFolder.Text = "フォルダを\r\n追加(&D)";
            this.btnAddFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddFolder.UseVisualStyleBackColor = true;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // lviewTargets
            // 
            this.lviewTargets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lviewTargets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lviewTargets.ContextMenuStrip = this.cmsLViewTargets;
            this.lviewTargets.HideSelection = false;
            this.lviewTargets.Location = new System.Drawing.Point(3, 3);
            this.lviewTargets.Name = "lviewTargets";
            this.lviewTargets.Size = new System.Drawing.Size(388, 138);
            this.lviewTargets.TabIndex = 0;
            this.lviewTargets.UseCompatibleStateImageBehavior = false;
            this.lviewTargets.View = System.Windows.Forms.View.Details;
            this.lviewTargets.VirtualMode = true;
            this.lviewTargets.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lviewTargets_RetrieveVirtualItem);
            this.lviewTargets.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lviewTargets_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "検索対象パス";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "更新日時";
            this.columnHeader2.Width = 120;
            // 
            // DetailTargetForm
            // 
            this.AcceptButton = this.btnOK;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 173);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 200);
            this.Name = "DetailTargetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "検索対象パス追加・変更";
            this.Shown += new System.EventHandler(this.DetailTargetForm_Shown);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DetailTargetForm_DragEnter);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DetailTargetForm_DragDrop);
            this.cmsLViewTargets.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Three-state checkbox: Checked hides the main windows for this session only, and
        /// Indeterminate also saves hiding as the setting for later sessions.
        /// </summary>
        private System.Windows.Forms.CheckBox chkHideParent;
        private System.Windows.Forms.Label lblFileCount;
        private System.Windows.Forms.Label lblFolderCount;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnClipBoard;
        private System.Windows.Forms.Button btnAddFile;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Runs in virtual mode, so rows come from lviewTargets_RetrieveVirtualItem and the row
        /// count from VirtualListSize.
        /// </summary>
        private AlnoRio.ctl.ListViewEx lviewTargets;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private AlnoRio.ctl.ContextMenuStripEx cmsLViewTargets;
        private System.Windows.Forms.ToolStripMenuItem cmitemPaste;
        private System.Windows.Forms.ToolStripMenuItem cmitemRemove;
        private System.Windows.Forms.ToolStripMenuItem cmitemSelectAll;
        private System.Windows.Forms.ToolTip formToolTip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
