/*
 * A modal rename dialog. ShowDialog places the form, fills in the old name and the editable new
 * name, and validates it before the dialog is shown. Handlers attached in OnShown then revalidate
 * on every edit and, on OK, pass the file and the combined new path to FileOpenUtil.execRename.
 * The new name sits either in one text box or split into base name and extension, chosen by a
 * three-state check box. The last state of that box is kept in a static field so the next dialog
 * starts with it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using AlnoRio.Properties;
using AlnoRio.ctl;
using AlnoRio.util;

namespace AlnoRio.frm {
    internal partial class RenameForm : FormEx {
        /// <summary>
        /// Shared by all instances, so each new dialog starts with the split state the user last
        /// chose. Only the CheckStateChanged handler writes it; the assignment in the constructor
        /// runs before that handler is attached.
        /// </summary>
        private static volatile CheckState prevCheckState;
        private FileInfo file;

        internal RenameForm(bool fixExtension, bool enableAbortAll) {
            InitializeComponent();
            // With a fixed extension the check box is hidden and disabled. setNewName reads a
            // disabled box as "split, but the extension is not editable".
            if(fixExtension) {
                chkSplitExt.Visible = false;
                chkSplitExt.Enabled = false;
                chkSplitExt.Checked = false;
            }else{
                chkSplitExt.CheckState = prevCheckState;
            }
            btnAbortAll.Visible = enableAbortAll;
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            formToolTip.ShowAlways = true;    // Form が非アクティブでも表示する
            formToolTip.SetToolTip(btnOk, "名前をこれで決定・反映します。このウィンドウを閉じます。");
            formToolTip.SetToolTip(btnCancel, "名前の変更をとりやめ、このウィンドウを閉じます。");
            formToolTip.SetToolTip(btnAbortAll, "名前の変更をすべてとりやめ、このウィンドウを閉じます。");

            // イベントハンドラ
            chkSplitExt.CheckStateChanged += (sender, e2) => {
                // Re-splits the current combined name under the new state, so typed text survives
                // switching modes.
                setNewName(getNewName());            // 拡張子フォーム表示切替＋名前再セット
                prevCheckState = chkSplitExt.CheckState;  // 他のダイアログで初期値に指定させたいので保持
            };
            txtNewName.TextChanged += (sender, e2) => {
                validateNewName();    // 現在の名前と不整合が無いかチェック、OKボタンを有効／無効
            };
            txtExt.TextChanged += (sender, e2) => {
                validateNewName();    // 現在の名前と不整合が無いかチェック、OKボタンを有効／無効
            };
            btnOk.Click += (sender, e2) => {
                // When the rename fails, the form result is set to Cancel in place of the button's
                // OK result, so the caller sees the rename as not done.
                if(!FileOpenUtil.execRename(file, Path.Combine(file.DirectoryName, getNewName()))) {
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            };
        }

        internal DialogResult ShowDialog(Form owner, Point? location, string title, FileInfo file) {
            // Only the right and bottom edges are clamped. For example, with a screen right edge
            // of 1920 and a form width of 360, a requested X of 1700 becomes 1560.
            if(location == null){
                StartPosition = FormStartPosition.CenterParent;
            }else {
                Point loc = (Point)location;
                StartPosition = FormStartPosition.Manual;
                // 画面外にはみ出さないように補正
                Rectangle screen = Screen.GetBounds(this);
                if(loc.X + Width > screen.Right) {
                    loc.X = screen.Right - Width;
                }
                if(loc.Y + Height > screen.Bottom) {
                    loc.Y = screen.Bottom - Height;
                }
                this.Location = loc;
            }
            this.Text = title;
            this.file = file;
            txtOldName.Text = file.Name;
            setNewName(file.Name);
            // The TextChanged handlers are attached only in OnShown, so this first validation must
            // be called by hand.
            validateNewName();  // btnOK を押せる状態にしておく
            return ShowDialog(owner);
        }

        private string getNewName() {
            // In unsplit mode txtExt is empty, so this is just the full name.
            return txtNewName.Text + txtExt.Text;
        }

        private void setNewName(string name) {
            // 拡張子テキストボックスの表示切替
            txtExt.Enabled = chkSplitExt.Checked;
            if(chkSplitExt.Checked || !chkSplitExt.Enabled) {
                txtNewName.Text = Path.GetFileNameWithoutExtension(name);
                txtExt.Text = Path.GetExtension(name);
                splitContainer1.IsSplitterFixed = false;
                splitContainer1.SplitterWidth = 3;
                // Split mode gives the extension panel about 90 pixels on the right. Unsplit mode
                // moves the splitter to the full width, and because Panel2MinSize is 0 the
                // extension panel disappears.
                splitContainer1.SplitterDistance = splitContainer1.Width - 90;
            }else{
                txtNewName.Text = name;
                txtExt.Text = "";
                splitContainer1.IsSplitterFixed = true;
                splitContainer1.SplitterWidth = 1;
                splitContainer1.SplitterDistance = splitContainer1.Width;
            }

            // Indeterminate puts the focus on the extension box; any other state focuses the base
            // name box.
            this.ActiveControl = (chkSplitExt.CheckState == CheckState.Indeterminate) ? txtExt : txtNewName;
        }

        private void validateNewName() {
            string newName = getNewName();
            // The checks run in order and the first hit wins: same as the old name ignoring case
            // (so a case-only change also lands here), then empty or invalid characters, then an
            // existing file in the same folder.
            if(string.Equals(newName, txtOldName.Text, StringComparison.OrdinalIgnoreCase)) {
                txtNewName.ForeColor = Settings.Default.CondColor_IgnoreCase;
            }else if(newName.Length == 0 || newName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) {
                txtNewName.ForeColor = Settings.Default.CondColor_Error;
            }else if(File.Exists(Path.Combine(file.DirectoryName,newName))) {
                txtNewName.ForeColor = Settings.Default.CondColor_IgnoreCaseZenHan;
            }else{
                txtNewName.ForeColor = Settings.Default.CondColor_OptionBase;
            }

            // OK is enabled by comparing colours. If CondColor_OptionBase equals one of the other
            // colours, OK would also be enabled for that case.
            btnOk.Enabled = (txtNewName.ForeColor == Settings.Default.CondColor_OptionBase);
        }
    }
}
