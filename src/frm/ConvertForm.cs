/*
 * A dialog that converts a list of found files and can update their timestamps. The user picks a
 * character encoding, line break, file tail and indentation, a timestamp rule and a backup rule.
 * The constructor parses the condition text, builds a ConvertResult over the files, fills the
 * combo boxes and copies the condition into the controls. OnShown then attaches the handlers. Each
 * control change writes the controls back into result.Cond and re-enables the controls that depend
 * on it. The OK handler processes one file at a time on the UI thread, and the shared executing
 * flag lets Cancel or closing the form stop it between files.
 */
namespace AlnoRio.frm {
	using System;
	using System.Windows.Forms;
	using AlnoRio.ctl;
	using AlnoRio.file;
	using AlnoRio.util;
	using AlnoRio.data;
	using AlnoRio.conv;
	using System.Collections.Generic;

	internal class ConvertForm : FormEx {
		internal ConvertCond cond;
		internal ConvertResult result;

		/// <summary>
		/// True only while the OK loop runs. Clearing it from Cancel or FormClosing stops the loop
		/// at the next iteration, and while it is true, change() keeps OK disabled.
		/// </summary>
		private bool executing = false;

		internal ConvertForm(IList<FoundFile> files, String condText) {
			InitializeComponent();

			this.cond = ConvertCond.FromText(condText);
			this.result = new ConvertResult(files, this.cond);

			// 定数から選択肢を作成
			this.selCharCode.ChangeItems(FileReader.TextOutputEncodingDef.AllItems);
			this.selLineBreak.ChangeItems(LineBreakInfo.ALLDef.AllItems);
			this.selFileTail.ChangeItems(LineBreakInfo.FileTailInfo.ALLDef.AllItems);
			this.selIndent.ChangeItems(IndentConvInfo.ALLDef.AllItems);
			this.selTimeStampType.ChangeItems(TimestampInfo.ALLDef.AllItems);
			this.selBackupType.ChangeItems(BackupInfo.ALLDef.AllItems);
			// This runs before init() attaches any handler, so setting control values here raises
			// no per-control change. loadSettings then applies every dependency at once through
			// change(null, null).
			this.loadSettings();
		}

		/// <summary>
		/// Handlers are attached only once the form is shown, after the constructor has loaded the
		/// settings.
		/// </summary>
		protected override void OnShown(EventArgs e) {
			base.OnShown(e);

			this.init();
		}

		private void init() {
			// 画面の反応
			chkCharCode.CheckedChanged += change;
			chkLineBreak.CheckedChanged += change;
			chkFileTail.CheckedChanged += change;
			chkIndent.CheckedChanged += change;
			chkRemoveTailIndent.CheckedChanged += change;
			chkEmptyIndentOnly.CheckedChanged += change;
			selTimeStampType.SelectedIndexChanged += change;
			txtTimeStampValue.TextChanged += change;
			txtTimeStampValue.Validated += (sender, e) => {
				TimestampInfo.Validate(txtTimeStampValue, true);
			};
			chkTimestampAll.CheckedChanged += change;
			selBackupType.SelectedIndexChanged += change;
			txtBackupFolder.DragOver += BackupInfo.TextBoxDragOver;
			txtBackupFolder.DragDrop += BackupInfo.TextBoxDragDrop;
			txtBackupFolder.TextChanged += change;
			txtBackupFolder.Validated += (sender, e) => {
				BackupInfo.Validate(txtBackupFolder, true);
			};

			btnBackupFolder.Click += (sender, e) => {
				BackupInfo.TextBoxFolderSelectDialog(txtBackupFolder);
			};
			// Re-checks the backup folder whenever the form is activated again, for example after
			// focus returns from another window.
			this.Activated += (sender, e) => {
				BackupInfo.Validate(txtBackupFolder, true);
			};

			this.btnOK.Click += (sender, e) => {
				String confirmMessage =
					this.result.CanConvert ? "テキストファイルの変換" : null;
				// Timestamp wording is added when non-text files exist or nothing is converted; for
				// text-only lists that are converted the conversion message covers them.
				if (this.result.CanUpdate && (this.result.TotalFileCount > this.result.TextFileCount || !this.result.CanConvert)) {
					// Concatenating onto a null string treats it as empty. With both conversion
					// and update possible and 10 files of which 6 are text, the message becomes
					// the conversion wording plus the "and the timestamp of the other files"
					// wording.
					confirmMessage +=
						(confirmMessage == null ? "" : "、および、それ以外のファイルの") + "タイムスタンプ更新";
				}
				// When there is neither anything to convert nor anything to update, the click does
				// nothing.
				if (confirmMessage == null) {
					return; // メッセージなしの時はスルー
				} else {
					confirmMessage += "を行います。" + Environment.NewLine + "よろしいですか？";
				}

				if(!UIUtil.confirmMessage("変換実行", confirmMessage, true)) {
					return;
				}
				
				// The controls are copied into the condition before the folder check, so the
				// folder text just typed is the one checked. A false return aborts before any file
				// is touched.
				this.reflectCond();
				if (this.cond.BackupType.NeedSpecify) { // バックアップフォルダ指定の時
					if (!FileOpenUtil.checkAndCreateDirectory(this.cond.BackupFolderNameText, "退避先フォルダ")) return;
				}

				// Disabling OK here keeps the DoEvents calls in the loop from starting this
				// handler a second time.
				this.executing = true;
				this.change();

				int nextUpdateTick = Environment.TickCount;
				// ProgressedFileCount doubles as the index into Files. This handler never
				// increments it, so it advances only inside result. A false return from Execute
				// ends the loop as an interruption.
				while (this.executing && this.result.ProgressedFileCount < this.result.TotalFileCount) {
					FoundFile file = this.result.Files[this.result.ProgressedFileCount];
					if (!this.result.Execute(file)) {
						this.executing = false;
					}
					// Environment.TickCount is signed and wraps, so the subtraction compares
					// elapsed time without caring about the sign flip; setting nextUpdateTick to
					// now+100 below makes this true only once 100 ms have passed, throttling status
					// refresh.
					if (Environment.TickCount - nextUpdateTick > 0) { // 100ms以上経過
						this.lblStatus.Text = this.result.StatusText;
						nextUpdateTick = Environment.TickCount + 100;
						// Pumping messages here is what lets Cancel and the close box run mid-loop
						// and clear executing.
						Application.DoEvents();
					}
				}
				// The flag can still be true only if every file was processed without a failure or
				// a cancel.
				if (this.executing) {//実行完了時
					this.lblStatus.Text = this.result.StatusText;
					UIUtil.confirmMessage("変換完了",
						"変換処理を実行しました。", MessageBoxIcon.Information);
					this.executing = false;
					this.DialogResult = DialogResult.OK;
					this.Close();
				} else if (!this.IsDisposed) {//中断時
					this.lblStatus.Text = "中断";
					UIUtil.confirmMessage("中断",
						"変換処理を中断しました。", MessageBoxIcon.Information);
					// If at least one file was already converted or updated, the dialog still
					// closes with OK. Otherwise it stays open for another try.
					if (this.result.ConvertedFileCount + this.result.UpdatedFileCount > 0) {
						this.executing = false;
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
				}
				// This resets the flag and re-enables OK for the case where the dialog stays open.
				this.executing = false;
				this.change();
			};
			this.btnCancel.Click += (sender, e) => {
				// During a run, Cancel only clears the flag. The loop notices it after its current
				// file.
				if (this.executing) {
					this.executing = false;
				} else {
					this.DialogResult = DialogResult.Cancel;
					this.Close();
				}
			};
			// Closing while executing asks first; answering yes lets the close run and clears
			// executing, so the loop ends after DoEvents returns.
			this.FormClosing += (sender, e) => {
				// Declining the prompt keeps the form open and the run going.
				if (this.executing && !UIUtil.confirmMessage("中断確認", "変換処理を中止しますか？", false)) {
					e.Cancel = true;
					return;
				}
				this.executing = false;
			};
		}

		/// <summary>
		/// コントロールの変更によるコントロール間の連動とボタンの可否を判定する.
		/// </summary>
		/// <param name="sender">変更がトリガーのコントロール</param>
		/// <param name="e"></param>
		private void change(object sender, EventArgs e) {
			// A null sender means a full refresh. Otherwise only the groups tied to the sender are
			// updated: toggling chkLineBreak, for example, refreshes both the line-break group and
			// the file-tail group.
			this.reflectCond();

			if (sender == null) {
				// The whole text conversion group is unusable when the list holds no text files.
				this.grpConvert.Enabled = this.result.TextFileCount > 0;
				this.chkTimestampAll.Visible = this.result.TextFileCount > 0;
			}

			// 文字コードのチェックボックスと文字コードの活性制御
			if (sender == chkCharCode || sender == null) {
				change(chkCharCode, this.result.CanConvert && this.cond.ConvCharCode,
					selCharCode);
			}

			// 改行コード変換の制御
			if (sender == chkLineBreak || sender == null) {
				change(chkLineBreak, this.result.CanConvert && this.cond.ConvLineBreak,
					selLineBreak, chkFileTail);
			}

			// ファイル末尾の連動
			if (sender == chkLineBreak ||
			    sender == chkFileTail ||
			    sender == null) {
				// File-tail conversion is enabled only when conversion is possible and both the
				// line-break and file-tail boxes are checked.
				change(chkFileTail, this.result.CanConvert && this.cond.ConvLineBreak && this.cond.ConvFileTail,
				    selFileTail);
			}

			// 先頭インデント文字の連動
			if (sender == chkIndent || sender == null) {
				change(chkIndent, this.result.CanConvert && this.cond.ConvIndent,
					selIndent, lblIndentChars, nmuIndentChars);
			}

			// 全角SPACEの連動
			if (sender == chkIndent || sender == chkRemoveTailIndent || sender == chkEmptyIndentOnly || sender == null) {
				// A null sender is passed, so this dependency only enables or disables the box and
				// never moves focus.
				change(null, this.result.CanConvert && (this.cond.ConvIndent || this.cond.RemoveTailIndent || this.cond.EmptyIndentOnly),
					chkConvZenkakuSpaceIndent);
			}

			// 更新日時の連動
			if (sender == selTimeStampType || sender == null) {
				change(null, this.cond.TimeStampType.NeedSpecify, 
					txtTimeStampValue);
				// The apply-to-all box is enabled for every timestamp type except OLDFILE.
				change(null, this.cond.TimeStampType != TimestampInfo.OLDFILE,
				   chkTimestampAll);
			}
			if (sender == txtTimeStampValue || sender == null) {
				TimestampInfo.Validate(txtTimeStampValue, false);
			}

			// バックアップフォルダの連動
			if (sender == selBackupType || sender == null) {
				change(null, this.cond.BackupType.NeedSpecify,
					lblBackupFolder, txtBackupFolder, btnBackupFolder);
			}
			if (sender == txtBackupFolder || sender == null) {
				BackupInfo.Validate(txtBackupFolder, false);
			}

			// ボタンの連動
			change();
		}
		/// <summary>ボタンの連動のみ</summary>
		private void change() {
			// OK is enabled only when nothing is running, there is something to convert or update,
			// and the backup folder text is valid for the chosen backup type.
			this.btnOK.Enabled = !this.executing &&
				(this.result.CanUpdate || this.result.CanConvert) &&
				this.cond.BackupType.Validate(this.cond.BackupFolderNameText);
		}

		/// <summary>
		/// 変更によるコントロールの活性・フォーカス移動.
		/// </summary>
		/// <param name="sender">変更がトリガーのコントロール</param>
		/// <param name="enable">活性にするかどうか</param>
		/// <param name="dest">活性にするコントロール</param>
		private void change(Object sender, bool enable, params Control[] dest) {
			for (int i = 0; i < dest.Length; i++) {
				dest[i].Enabled = enable;
			}

			// 変更がトリガーのコントロールがフォーカスを持っているとき、活性かつ移動
			if (sender is Control && ((Control)sender).Focused) {
				// Focus moves to the first dependent control only when the triggering control has
				// focus and the dependents were just enabled. Every call passes at least one
				// control, so dest[0] exists.
				if (enable) dest[0].Focus(); // 飛び先にフォーカスを渡す
			}
		}

		/// <summary>コントロールにデフォルト値の代入</summary>
		private void loadSettings() {
			this.chkCharCode.Checked = this.cond.ConvCharCode;
			this.selCharCode.Select(this.cond.NewCharCode);

			this.chkLineBreak.Checked = this.cond.ConvLineBreak;
			this.selLineBreak.Select(this.cond.NewLineBreak);

			this.chkFileTail.Checked = this.cond.ConvFileTail;
			this.selFileTail.Select(this.cond.NewFileTail);

			this.chkIndent.Checked = this.cond.ConvIndent;
			this.selIndent.Select(this.cond.NewIndent);
			// The designer limits this control to 1 through 9. A condition value outside that
			// range makes NumericUpDown throw ArgumentOutOfRangeException.
			this.nmuIndentChars.Value = this.cond.IndentChars;
			this.chkConvZenkakuSpaceIndent.Checked = this.cond.ConvZenkakuSpaceIndent;
			this.chkRemoveTailIndent.Checked = cond.RemoveTailIndent;
			this.chkEmptyIndentOnly.Checked = cond.EmptyIndentOnly;

			this.selTimeStampType.Select(this.cond.TimeStampType);
			this.txtTimeStampValue.Text = this.cond.TimeStampText;
			this.chkTimestampAll.Checked = this.cond.TimeStampAll;

			this.selBackupType.Select(this.cond.BackupType);
			this.txtBackupFolder.Text = this.cond.BackupFolderNameText;

			// The "#,##0" format adds thousands separators, so 1234 is shown as "1,234".
			this.lblStatus.Text = "対象：" + this.result.TotalFileCount.ToString("#,##0") +
				"ファイル（テキスト：" + this.result.TextFileCount.ToString("#,##0") + "ファイル）";

			this.change(null, null); // 初回起動時の初期化
		}

		/// <summary>コンディションへの代入</summary>
		private void reflectCond() {
			// Each `as` cast yields null when a combo box has no selection or holds another type.
			ConvertCond cond = this.result.Cond;
			cond.ConvCharCode = this.chkCharCode.Checked;
			cond.NewCharCode = this.selCharCode.SelectedItem as CharCode.Text;

			cond.ConvLineBreak = this.chkLineBreak.Checked;
			cond.NewLineBreak = this.selLineBreak.SelectedItem as LineBreakInfo;

			cond.ConvFileTail = this.chkFileTail.Checked;
			cond.NewFileTail = this.selFileTail.SelectedItem as LineBreakInfo.FileTailInfo;

			cond.ConvIndent = this.chkIndent.Checked;
			cond.NewIndent = this.selIndent.SelectedItem as IndentConvInfo;
			// NumericUpDown.Value is a decimal, and its 1 to 9 range fits an int without loss.
			cond.IndentChars = (int)this.nmuIndentChars.Value;
			cond.ConvZenkakuSpaceIndent = this.chkConvZenkakuSpaceIndent.Checked;
			cond.RemoveTailIndent = this.chkRemoveTailIndent.Checked;
			cond.EmptyIndentOnly = this.chkEmptyIndentOnly.Checked;

			cond.TimeStampType = this.selTimeStampType.SelectedItem as TimestampInfo;
			cond.TimeStampText = this.txtTimeStampValue.Text;
			cond.TimeStampAll = this.chkTimestampAll.Checked;

			cond.BackupType = this.selBackupType.SelectedItem as BackupInfo;
			cond.BackupFolderNameText = this.txtBackupFolder.Text;
		}

		#region Windows フォーム デザイナで生成されたコード

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only layout is built here. The event handlers are attached later in init().
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.btnBackupFolder = new System.Windows.Forms.Button();
			this.txtBackupFolder = new AlnoRio.ctl.WatermarkTextBox();
			this.lblBackupFolder = new System.Windows.Forms.Label();
			this.selBackupType = new AlnoRio.ctl.WatermarkComboBox();
			this.grpConvert = new System.Windows.Forms.GroupBox();
			this.lblIndentChars = new System.Windows.Forms.Label();
			this.nmuIndentChars = new System.Windows.Forms.NumericUpDown();
			this.selIndent = new AlnoRio.ctl.WatermarkComboBox();
			this.chkConvZenkakuSpaceIndent = new System.Windows.Forms.CheckBox();
			this.selFileTail = new AlnoRio.ctl.WatermarkComboBox();
			this.selLineBreak = new AlnoRio.ctl.WatermarkComboBox();
			this.selCharCode = new AlnoRio.ctl.WatermarkComboBox();
			this.chkEmptyIndentOnly = new System.Windows.Forms.CheckBox();
			this.chkRemoveTailIndent = new System.Windows.Forms.CheckBox();
			this.chkIndent = new System.Windows.Forms.CheckBox();
			this.chkFileTail = new System.Windows.Forms.CheckBox();
			this.chkLineBreak = new System.Windows.Forms.CheckBox();
			this.chkCharCode = new System.Windows.Forms.CheckBox();
			this.txtTimeStampValue = new AlnoRio.ctl.WatermarkTextBox();
			this.selTimeStampType = new AlnoRio.ctl.WatermarkComboBox();
			this.chkTimestampAll = new System.Windows.Forms.CheckBox();
			this.formToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lblStatus = new System.Windows.Forms.TextBox();
			System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
			groupBox2.SuspendLayout();
			this.grpConvert.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuIndentChars)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			groupBox2.Controls.Add(this.btnBackupFolder);
			groupBox2.Controls.Add(this.txtBackupFolder);
			groupBox2.Controls.Add(this.lblBackupFolder);
			groupBox2.Controls.Add(this.selBackupType);
			groupBox2.Location = new System.Drawing.Point(3, 197);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(503, 66);
			groupBox2.TabIndex = 2;
			groupBox2.TabStop = false;
			groupBox2.Text = "バックアップ(&B)";
			// 
			// btnBackupFolder
			// 
			this.btnBackupFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBackupFolder.Enabled = false;
			this.btnBackupFolder.Location = new System.Drawing.Point(472, 39);
			this.btnBackupFolder.Name = "btnBackupFolder";
			this.btnBackupFolder.Size = new System.Drawing.Size(25, 23);
			this.btnBackupFolder.TabIndex = 3;
			this.btnBackupFolder.Text = "...";
			// 
			// txtBackupFolder
			// 
			this.txtBackupFolder.AllowDrop = true;
			this.txtBackupFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtBackupFolder.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtBackupFolder.Location = new System.Drawing.Point(73, 41);
			this.txtBackupFolder.Name = "txtBackupFolder";
			this.txtBackupFolder.Size = new System.Drawing.Size(393, 19);
			this.txtBackupFolder.TabIndex = 2;
			this.txtBackupFolder.WatermarkText = "ボタンで選択 or 入力 or Drag&Drop";
			// 
			// lblBackupFolder
			// 
			this.lblBackupFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblBackupFolder.AutoSize = true;
			this.lblBackupFolder.Enabled = false;
			this.lblBackupFolder.Location = new System.Drawing.Point(11, 44);
			this.lblBackupFolder.Name = "lblBackupFolder";
			this.lblBackupFolder.Size = new System.Drawing.Size(56, 12);
			this.lblBackupFolder.TabIndex = 1;
			this.lblBackupFolder.Text = "フォルダ(&D)";
			// 
			// selBackupType
			// 
			this.selBackupType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selBackupType.FormattingEnabled = true;
			this.selBackupType.Location = new System.Drawing.Point(6, 18);
			this.selBackupType.Name = "selBackupType";
			this.selBackupType.Size = new System.Drawing.Size(180, 20);
			this.selBackupType.TabIndex = 0;
			// 
			// grpConvert
			// 
			this.grpConvert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.grpConvert.Controls.Add(this.lblIndentChars);
			this.grpConvert.Controls.Add(this.nmuIndentChars);
			this.grpConvert.Controls.Add(this.selIndent);
			this.grpConvert.Controls.Add(this.chkConvZenkakuSpaceIndent);
			this.grpConvert.Controls.Add(this.selFileTail);
			this.grpConvert.Controls.Add(this.selLineBreak);
			this.grpConvert.Controls.Add(this.selCharCode);
			this.grpConvert.Controls.Add(this.chkEmptyIndentOnly);
			this.grpConvert.Controls.Add(this.chkRemoveTailIndent);
			this.grpConvert.Controls.Add(this.chkIndent);
			this.grpConvert.Controls.Add(this.chkFileTail);
			this.grpConvert.Controls.Add(this.chkLineBreak);
			this.grpConvert.Controls.Add(this.chkCharCode);
			this.grpConvert.Location = new System.Drawing.Point(3, 3);
			this.grpConvert.Name = "grpConvert";
			this.grpConvert.Size = new System.Drawing.Size(503, 138);
			this.grpConvert.TabIndex = 0;
			this.grpConvert.TabStop = false;
			this.grpConvert.Text = "テキスト変換";
			// 
			// lblIndentChars
			// 
			this.lblIndentChars.AutoSize = true;
			this.lblIndentChars.Enabled = false;
			this.lblIndentChars.Location = new System.Drawing.Point(222, 95);
			this.lblIndentChars.Name = "lblIndentChars";
			this.lblIndentChars.Size = new System.Drawing.Size(36, 12);
			this.lblIndentChars.TabIndex = 8;
			this.lblIndentChars.Text = "&Tab幅";
			// 
			// nmuIndentChars
			// 
			this.nmuIndentChars.Enabled = false;
			this.nmuIndentChars.Location = new System.Drawing.Point(264, 93);
			this.nmuIndentChars.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
			this.nmuIndentChars.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nmuIndentChars.Name = "nmuIndentChars";
			this.nmuIndentChars.Size = new System.Drawing.Size(34, 19);
			this.nmuIndentChars.TabIndex = 9;
			this.nmuIndentChars.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuIndentChars.ThousandsSeparator = true;
			this.nmuIndentChars.Value = new decimal(new int[] { 4, 0, 0, 0 });
			// 
			// selIndent
			// 
			this.selIndent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selIndent.Enabled = false;
			this.selIndent.FormattingEnabled = true;
			this.selIndent.Location = new System.Drawing.Point(116, 92);
			this.selIndent.Name = "selIndent";
			this.selIndent.Size = new System.Drawing.Size(100, 20);
			this.selIndent.TabIndex = 7;
			// 
			// chkConvZenkakuSpaceIndent
			// 
			this.chkConvZenkakuSpaceIndent.AutoSize = true;
			this.chkConvZenkakuSpaceIndent.Enabled = false;
			this.chkConvZenkakuSpaceIndent.Location = new System.Drawing.Point(348, 96);
			this.chkConvZenkakuSpaceIndent.Name = "chkConvZenkakuSpaceIndent";
			this.chkConvZenkakuSpaceIndent.Size = new System.Drawing.Size(133, 16);
			this.chkConvZenkakuSpaceIndent.TabIndex = 12;
			this.chkConvZenkakuSpaceIndent.Text = "全角SPACEも変換(&Z)";
			// 
			// selFileTail
			// 
			this.selFileTail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selFileTail.Enabled = false;
			this.selFileTail.FormattingEnabled = true;
			this.selFileTail.Location = new System.Drawing.Point(116, 66);
			this.selFileTail.Name = "selFileTail";
			this.selFileTail.Size = new System.Drawing.Size(140, 20);
			this.selFileTail.TabIndex = 5;
			// 
			// selLineBreak
			// 
			this.selLineBreak.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selLineBreak.Enabled = false;
			this.selLineBreak.FormattingEnabled = true;
			this.selLineBreak.Location = new System.Drawing.Point(116, 44);
			this.selLineBreak.Name = "selLineBreak";
			this.selLineBreak.Size = new System.Drawing.Size(60, 20);
			this.selLineBreak.TabIndex = 3;
			// 
			// selCharCode
			// 
			this.selCharCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selCharCode.Enabled = false;
			this.selCharCode.ForeColor = System.Drawing.SystemColors.WindowText;
			this.selCharCode.FormattingEnabled = true;
			this.selCharCode.Location = new System.Drawing.Point(116, 18);
			this.selCharCode.Name = "selCharCode";
			this.selCharCode.Size = new System.Drawing.Size(160, 20);
			this.selCharCode.TabIndex = 1;
			// 
			// chkEmptyIndentOnly
			// 
			this.chkEmptyIndentOnly.AutoSize = true;
			this.chkEmptyIndentOnly.Location = new System.Drawing.Point(183, 116);
			this.chkEmptyIndentOnly.Name = "chkEmptyIndentOnly";
			this.chkEmptyIndentOnly.Size = new System.Drawing.Size(159, 16);
			this.chkEmptyIndentOnly.TabIndex = 11;
			this.chkEmptyIndentOnly.Text = "インデントのみ行を空行に(&P)";
			// 
			// chkRemoveTailIndent
			// 
			this.chkRemoveTailIndent.AutoSize = true;
			this.chkRemoveTailIndent.Location = new System.Drawing.Point(6, 116);
			this.chkRemoveTailIndent.Name = "chkRemoveTailIndent";
			this.chkRemoveTailIndent.Size = new System.Drawing.Size(171, 16);
			this.chkRemoveTailIndent.TabIndex = 10;
			this.chkRemoveTailIndent.Text = "行末のTAB・SPACEを削除(&L)";
			// 
			// chkIndent
			// 
			this.chkIndent.AutoSize = true;
			this.chkIndent.Location = new System.Drawing.Point(6, 94);
			this.chkIndent.Name = "chkIndent";
			this.chkIndent.Size = new System.Drawing.Size(104, 16);
			this.chkIndent.TabIndex = 6;
			this.chkIndent.Text = "インデント文字(&I)";
			// 
			// chkFileTail
			// 
			this.chkFileTail.AutoSize = true;
			this.chkFileTail.Enabled = false;
			this.chkFileTail.Location = new System.Drawing.Point(13, 68);
			this.chkFileTail.Name = "chkFileTail";
			this.chkFileTail.Size = new System.Drawing.Size(97, 16);
			this.chkFileTail.TabIndex = 4;
			this.chkFileTail.Text = "ファイル末尾(&E)";
			// 
			// chkLineBreak
			// 
			this.chkLineBreak.AutoSize = true;
			this.chkLineBreak.Location = new System.Drawing.Point(6, 46);
			this.chkLineBreak.Name = "chkLineBreak";
			this.chkLineBreak.Size = new System.Drawing.Size(91, 16);
			this.chkLineBreak.TabIndex = 2;
			this.chkLineBreak.Text = "改行コード(&R)";
			// 
			// chkCharCode
			// 
			this.chkCharCode.AutoSize = true;
			this.chkCharCode.Location = new System.Drawing.Point(6, 20);
			this.chkCharCode.Name = "chkCharCode";
			this.chkCharCode.Size = new System.Drawing.Size(91, 16);
			this.chkCharCode.TabIndex = 0;
			this.chkCharCode.Text = "文字コード(&C)";
			// 
			// txtTimeStampValue
			// 
			this.txtTimeStampValue.Enabled = false;
			this.txtTimeStampValue.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtTimeStampValue.Location = new System.Drawing.Point(172, 18);
			this.txtTimeStampValue.Name = "txtTimeStampValue";
			this.txtTimeStampValue.Size = new System.Drawing.Size(120, 19);
			this.txtTimeStampValue.TabIndex = 1;
			this.txtTimeStampValue.WatermarkText = "日付/時刻を入力";
			// 
			// selTimeStampType
			// 
			this.selTimeStampType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selTimeStampType.FormattingEnabled = true;
			this.selTimeStampType.Location = new System.Drawing.Point(6, 18);
			this.selTimeStampType.Name = "selTimeStampType";
			this.selTimeStampType.Size = new System.Drawing.Size(160, 20);
			this.selTimeStampType.TabIndex = 0;
			// 
			// chkTimestampAll
			// 
			this.chkTimestampAll.AutoSize = true;
			this.chkTimestampAll.Location = new System.Drawing.Point(298, 20);
			this.chkTimestampAll.Name = "chkTimestampAll";
			this.chkTimestampAll.Size = new System.Drawing.Size(167, 16);
			this.chkTimestampAll.TabIndex = 2;
			this.chkTimestampAll.Text = "無変換ファイルも日時更新(&A)";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Font = global::AlnoRio.Properties.Settings.Default.ButtonFont_Bold;
			this.btnOK.Location = new System.Drawing.Point(327, 292);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "変換実行(&X)";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = global::AlnoRio.Properties.Settings.Default.ButtonFont_Bold;
			this.btnCancel.Location = new System.Drawing.Point(423, 292);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "キャンセル";
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.selTimeStampType);
			this.groupBox3.Controls.Add(this.txtTimeStampValue);
			this.groupBox3.Controls.Add(this.chkTimestampAll);
			this.groupBox3.Location = new System.Drawing.Point(3, 147);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(503, 44);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "更新日時(&U)";
			// 
			// lblStatus
			// 
			this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblStatus.Location = new System.Drawing.Point(3, 269);
			this.lblStatus.Multiline = true;
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.ReadOnly = true;
			this.lblStatus.Size = new System.Drawing.Size(318, 46);
			this.lblStatus.TabIndex = 5;
			// 
			// ConvertForm
			// 
			this.AcceptButton = this.btnOK;
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(510, 327);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(groupBox2);
			this.Controls.Add(this.grpConvert);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConvertForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ファイル変換";
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			this.grpConvert.ResumeLayout(false);
			this.grpConvert.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuIndentChars)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.ComponentModel.IContainer components;
		private ToolTip formToolTip;
		private CheckBox chkCharCode;
		private WatermarkComboBox selIndent;
		private WatermarkComboBox selFileTail;
		private WatermarkComboBox selLineBreak;
		private WatermarkComboBox selCharCode;
		private CheckBox chkIndent;
		private CheckBox chkFileTail;
		private CheckBox chkLineBreak;
		private NumericUpDown nmuIndentChars;
		private WatermarkComboBox selTimeStampType;
		private WatermarkTextBox txtTimeStampValue;
		private CheckBox chkEmptyIndentOnly;
		private CheckBox chkRemoveTailIndent;
		private WatermarkComboBox selBackupType;
		private WatermarkTextBox txtBackupFolder;
		private Button btnBackupFolder;
		private Button btnOK;
		private Button btnCancel;
		private Label lblIndentChars;
		private Label lblBackupFolder;
		private CheckBox chkTimestampAll;
		private CheckBox chkConvZenkakuSpaceIndent;
		private GroupBox groupBox3;
		private GroupBox grpConvert;
		/// <summary>
		/// Despite the prefix, this is a read-only, multi-line TextBox, so long status text wraps
		/// and can be selected.
		/// </summary>
		private TextBox lblStatus;
	}
}
