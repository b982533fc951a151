/*
 * Shows a tabbed options dialog that copies application settings into controls, lets the user edit
 * them, and writes them back to Settings.Default only when OK is pressed. The constructor sizes
 * two controls, picks the starting tab, attaches every event handler and then loads values, so
 * handlers already fire while controls are being filled. The path boxes for xdoc2txt.exe and the
 * external viewers share one validate-and-color path through isExefileOk and
 * txtExefilePath_TextChanged, which also fills editor option presets. Path filters live as
 * PathFilterInfo items in a list box and are serialized on save. The shortcut check boxes skip
 * settings and create or delete .lnk files on disk directly, then re-read their state from disk.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AlnoRio.ctl;
using AlnoRio.data;
using AlnoRio.file;
using AlnoRio.util;
using AlnoRio.Properties;
using System.IO;

namespace AlnoRio.frm
{
	/// <summary>
	/// 設定、各種オプション画面
	/// </summary>
	internal class SettingForm : FormEx
	{
		/// <summary>
		/// Each member's numeric value is cast straight to tabs.SelectedIndex in the constructor,
		/// so it is read as a page index in the order the pages are added to tabs: search,
		/// conditions, display, viewer 1, viewer 2, other.
		/// </summary>
		internal enum DefaultTabEnum { Default = 0, List = 2, Preview = 2, ExtViewer = 3 }

		/// <summary>
		/// Base file name of the launch shortcut; ".lnk" is appended when searching for or building
		/// a path, and the bare name is passed when creating one.
		/// </summary>
		private const String SHORTCUT_NAME = "AlnoRio";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		internal SettingForm(DefaultTabEnum tab)
		{
			// The size calculations below read designer values, so they must run after
			// InitializeComponent.
			InitializeComponent();
			// Stretches the extension list down to the group box's inner bottom edge. At designer
			// sizes the group height is 180, the list top 44, and the default margin bottom and
			// padding bottom are 3 each, giving 180 − 44 − 3 − 3 = 130.
			this.clistXdoc2txtExtention.Height =
				this.groupBox3.Height - this.clistXdoc2txtExtention.Top - this.clistXdoc2txtExtention.Margin.Bottom - this.groupBox3.Padding.Bottom;
			// Same calculation for the iFilter extension box: 180 − 93 − 3 − 3 = 81, so both
			// controls end on the same bottom line.
			this.txtXdoc2txtIFilterExts.Height =
				this.groupBox3.Height - this.txtXdoc2txtIFilterExts.Top - this.txtXdoc2txtIFilterExts.Margin.Bottom - this.groupBox3.Padding.Bottom;
			// The enum value is used directly as the page index.
			this.tabs.SelectedIndex = (int)tab;
			// Handlers are attached before loadSettings, so assigning saved values fires
			// TextChanged and CheckedChanged. Path boxes get validated and colored, and option
			// presets get written, which is why loadSettings assigns each option field after its
			// path.
			this.initEvent();
			this.loadSettings();
		}

		/// <summary>
		/// 表示時のイベント
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Shortcut state is read from the file system each time the form is shown, not from
			// settings.
			this.getShortcutStateIntoCheckbox(chkDesktopShortcut);
			this.getShortcutStateIntoCheckbox(chkStartmenuShortcut);
			this.getShortcutStateIntoCheckbox(chkSendtoShortcut);
			this.getShortcutStateIntoCheckbox(chkQuickLaunchShortcut);
			// Re-checks the xdoc2txt path whenever the window is reactivated, so an exe placed
			// while the dialog was in the background enables the dependent controls without
			// retyping the path. Because it is attached in OnShown, the handler is added once per
			// showing.
			this.Activated += delegate(Object sender, EventArgs e2) {
				this.validateXdoc2txtPath();
			};
		}

		/// <summary>
		/// 入力コントロールのイベント設定
		/// </summary>
		private void initEvent()
		{
			// 検索タブのイベント
			this.formToolTip.SetToolTip(this.chkPreScan, "対象パス入力時点ですぐに、検索対象となるファイルを探索します。\r\n" +
				"不要な場合チェックOffにしてください。");
			this.formToolTip.SetToolTip(this.chkPreScanOnStartup, "AlnoRio起動直後、前回起動時に検索した対象パスを走査します。\r\n" +
				"不要な場合チェックOffにしてください。");
			this.formToolTip.SetToolTip(this.chkPreRead, "検索高速化のため、対象ファイル内容をOSにキャッシュします。\r\n" +
				"不要な場合チェックOffにしてください。");
			this.formToolTip.SetToolTip(this.nmuMaxFilesizeMB, "巨大ファイルとして検索対象外とするサイズ境界値を指定します。");
			// Both check boxes feed the same enable rules; see validatePreScan.
			this.chkPreScan.CheckedChanged += delegate(object sender, EventArgs e) {
				this.validatePreScan();
			};
			this.chkPreRead.CheckedChanged += delegate(object sender, EventArgs e) {
				this.validatePreScan();
			};

			this.formToolTip.SetToolTip(this.selBinary1ByteCharCode, "バイナリファイル検索時、ここで指定した文字コードの文字列を探します。");
			this.formToolTip.SetToolTip(this.chkBinary2ByteCharCode, "バイナリファイル検索時、Unicode文字列も検索対象とする場合、チェックします。");

			// Drops work because the designer sets AllowDrop on this box. DragEnter filters the
			// drop, DragDrop fills in the path, and TextChanged re-validates and colors it.
			this.txtXdoc2txtPath.DragEnter += new DragEventHandler(this.txtExeFilePath_DragEnter);
			this.txtXdoc2txtPath.DragDrop += new DragEventHandler(this.txtExefilePath_DragDrop);
			this.txtXdoc2txtPath.TextChanged += this.txtExefilePath_TextChanged;
			// Opens a file dialog filtered to xdoc2txt.exe; the chosen path is written to the box
			// and validated.
			this.btnXdoc2txt.Click += delegate(Object sender, EventArgs e) {
				this.openExeFileDialog(this.txtXdoc2txtPath, "xdoc2txt.exe指定", "xdoc2txt.exeバイナリ(xdoc2txt.exe)|xdoc2txt.exe|exeファイル(*.exe)|*.exe");
			};
			// Toggling iFilter re-runs validation, which enables the extension box only when the
			// exe supports iFilter and this box is checked.
			this.chkXdoc2txtUseIFilter.CheckedChanged += delegate(object sender, EventArgs e) {
				this.validateXdoc2txtPath();
			};
			this.lnkXdoc2txtUrl.Click += delegate(Object sender, EventArgs e) {
				FileOpenUtil.OpenUrl(Xdoc2txtUtil.XDOC2TXT_URL);
			};
			this.formToolTip.SetToolTip(this.txtXdoc2txtPath, "解凍したxdoc2txt.exeの配置パスです。特定のパスを指定することもできます。" +
				Environment.NewLine + "（AlnoRio.exeと同一ディレクトリに格納する場合、指定不要です）");
			this.formToolTip.SetToolTip(this.btnXdoc2txt, "ファイル選択ダイアログで格納先パスを指定します。");
			this.formToolTip.SetToolTip(this.txtXdoc2txtOption, "xdoc2txt.exeの起動オプションを変更できます。" +
				Environment.NewLine + "高度な使い方をする場合、設定変更してください。");
			this.formToolTip.SetToolTip(this.lblXdoc2txtExtension, "種類「Office等含む」での検索時、テキスト本文検索対象とするファイルを設定します。" +
				Environment.NewLine + "（xdoc2txt.exeの配置を行わないと「Office等含む」検索はできません）");
			this.formToolTip.SetToolTip(this.chkXdoc2txtUseIFilter, "チェックすると、以下の拡張子ファイルはiFilterでテキスト抽出します。" +
				Environment.NewLine + "（-iオプションを指定してxdoc2txtを起動します）" +
				Environment.NewLine + "対象の拡張子はテキスト改行区切りで入力してください。");
			// Placeholder for the extension box. Save also accepts commas, semicolons, dots and
			// bars as separators, not only line breaks.
			this.txtXdoc2txtIFilterExts.WatermarkText = "対象の拡張子を\r\n改行区切りで入力";
			this.formToolTip.SetToolTip(this.lnkXdoc2txtUrl, "xdoc2txt.exe配布Webページ（http://ebstudio.info/home/xdoc2txt.html）を表示します。" +
				Environment.NewLine + "このページよりxdoc2txtをダウンロードし、解凍してください。");

			// 検索条件タブのイベント
			this.formToolTip.SetToolTip(this.grpHistories, "各入力欄のプルダウンに表示される履歴数を変更できます。");
			this.formToolTip.SetToolTip(this.chkHistoriesKeywordOption, "ワイルドカードなどの指定も検索履歴どおりに復元する場合、チェックOnにしてください。");

			this.formToolTip.SetToolTip(this.grpCondFont, "各入力欄のフォントを変更できます。" +
				"\r" + "※サロゲートペア対応フォントを入力／表示フォントに指定すると、" +
				"\r　 サロゲートペア文字も正しく表示されるようになります。");
			// The label and the button open the same dialog. Condition fonts pass false, so no
			// color can be picked and the stored base color is kept.
			this.fontlblCond.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblCond, false);
			};
			this.btnCondFontBase.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblCond, false);
			};
			this.fontlblCondRegex.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblCondRegex, false);
			};
			this.btnCondFontRegEx.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblCondRegex, false);
			};

			this.formToolTip.SetToolTip(this.lboxPathFilters, "フィルタを選択すると、その設定内容が表示されます");
			this.formToolTip.SetToolTip(this.btnAddPathFilter, "WinMerge用フィルタ設定ファイル「*.flt」の内容を取り込み、フィルタとして追加します。");
			this.formToolTip.SetToolTip(this.btnDelPathFilter, "選択したフィルタ設定を、フィルタ一覧から削除します。" +
			"\r" + "（フィルタを全て削除した場合は、初期状態に戻ります）");
			this.formToolTip.SetToolTip(this.btnRenamePathFilter, "フィルタ名を変更します。" +
			"\r" + "検索画面のフィルタ名表示が変わります。");
			// Rebuilds the detail text from the selected filter: the description, then the folder
			// patterns and the file patterns under headings that say exclude or extract depending
			// on FilterOut. Example: Desc "obj", FilterOut true and FolderFilter {"^bin$"} give
			// the description, a blank line, the folder-exclude heading and then " ^bin$".
			this.lboxPathFilters.SelectedIndexChanged += (object sender, EventArgs e) => {
				PathFilterInfo sel = this.lboxPathFilters.SelectedItem as PathFilterInfo;
				if (sel != null) {
					this.txtPathFilterName.Text = sel.Name;
					String filterText = sel.Desc + System.Environment.NewLine;
					if (sel.FolderFilter != null && 0 < sel.FolderFilter.Length) {
						filterText += System.Environment.NewLine + "＜フォルダ" + (sel.FilterOut ? "除外" : "抽出") + "条件の正規表現＞";
						foreach (String one in sel.FolderFilter) {
							filterText += System.Environment.NewLine + " " + one;
						}
					}
					if (sel.FileFilter != null && 0 < sel.FileFilter.Length) {
						filterText += System.Environment.NewLine + "＜ファイル" + (sel.FilterOut ? "除外" : "抽出") + "条件の正規表現＞";
						foreach (String one in sel.FileFilter) {
							filterText += System.Environment.NewLine + " " + one;
						}
					}
					this.txtPathFilterDesc.Text = filterText;
				}
				// With no selection, the delete button, the name box and the detail box are
				// disabled, so the delete and rename handlers are not reached through them while
				// SelectedIndex is −1.
				this.btnDelPathFilter.Enabled = (sel != null);
				this.txtPathFilterName.Enabled = (sel != null);
				this.txtPathFilterDesc.Enabled = (sel != null);
				// Setting the name box above fires TextChanged. The selected item's own name
				// matches, so rename stays off, and this line forces it off in either case.
				this.btnRenamePathFilter.Enabled = false;
			};
			this.btnDelPathFilter.Click += (object sender, EventArgs e) => {
				// Only reachable while a filter is selected, since the button is enabled only
				// then.
				this.lboxPathFilters.Items.RemoveAt(this.lboxPathFilters.SelectedIndex);
			};
			this.txtPathFilterName.TextChanged += (object sender, EventArgs e) => {
				// Rename is allowed only when the typed name differs from the display text of
				// every item, the selected one included, so an unchanged name cannot be applied.
				// The comparison is ordinal and case-sensitive.
				Boolean overlaped = false;
				for (Int32 i = 0; i < this.lboxPathFilters.Items.Count; i++) {
					if (this.lboxPathFilters.Items[i].ToString() == this.txtPathFilterName.Text) {
						overlaped = true;
						break;
					}
				}
				this.btnRenamePathFilter.Enabled = !overlaped;
			};
			this.btnRenamePathFilter.Click += (object sender, EventArgs e) =>
			{
				// A new PathFilterInfo with the new name and the old description, mode and
				// patterns replaces the item. Assigning the slot makes the list box redraw it.
				PathFilterInfo sel = this.lboxPathFilters.Items[this.lboxPathFilters.SelectedIndex] as PathFilterInfo;
				this.lboxPathFilters.Items[this.lboxPathFilters.SelectedIndex] =
					new PathFilterInfo(this.txtPathFilterName.Text, sel.Desc, sel.FilterOut, sel.FolderFilter, sel.FileFilter);
			};
			this.btnAddPathFilter.Click += (object sender, EventArgs e) =>
			{
				// The dialog is disposed on every exit, including the early returns inside the
				// block.
				using (OpenFileDialog ofd = new OpenFileDialog()) {
					ofd.Filter = "WinMergeフィルタファイル(*.flt)|*.flt|すべてのファイル(*.*)|*.*";
					ofd.Title = "インポートするフィルタファイルの選択";
					ofd.RestoreDirectory = true;
					if (DialogResult.OK != ofd.ShowDialog()) return;
					// FromFile returns null when nothing usable was read, and the import then
					// stops with a warning.
					PathFilterInfo newFilter = PathFilterInfo.FromFile(ofd.FileName);
					if (newFilter == null) {
						MessageBox.Show("有効なフィルタ設定が読み出せませんでした。", "インポート失敗", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					// An existing filter with the same name is replaced rather than duplicated; −1
					// means the new filter is added.
					Int32 replaceIndex = -1;
					for (Int32 i = 0; i < this.lboxPathFilters.Items.Count; i++) {
						if (((PathFilterInfo)this.lboxPathFilters.Items[i]).Name == newFilter.Name) {
							replaceIndex = i;
							break;
						}
					}
					// All file patterns are joined into one alternation and checked as a single
					// regex, so one bad pattern rejects the whole import. Example: {"\.obj$",
					// "~$"} becomes "(\.obj$)|(~$)". Validation runs before the confirm dialog, so
					// nothing in the list changes on failure.
					if (newFilter.FileFilter != null && !GrepCond.IsFileMaskValid("(" + String.Join(")|(", newFilter.FileFilter) + ")", /*isregex*/true)) {
						MessageBox.Show("ファイル名フィルタの正規表現に誤りがあります。", "インポート失敗", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if (newFilter.FolderFilter != null && !GrepCond.IsFileMaskValid("(" + String.Join(")|(", newFilter.FolderFilter) + ")", /*isregex*/true)) {
						MessageBox.Show("ディレクトリ名フィルタの正規表現に誤りがあります。", "インポート失敗", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					// Nothing is added or replaced unless the user confirms.
					if (replaceIndex == -1) {
						if (UIUtil.confirmMessage("インポート確認",
						"フィルタ「" + newFilter.Name + "」を追加します。" + "\r\n" + "よろしいですか？", /*defaultYes*/true)) {
							this.lboxPathFilters.Items.Add(newFilter);
						}
					}
					else {
						if (UIUtil.confirmMessage("インポート確認",
						"フィルタ「" + newFilter.Name + "」は既に設定されています。" + "\r\n" + "置き換えますか？", /*defaultYes*/true)) {
							this.lboxPathFilters.Items[replaceIndex] = newFilter;
						}
					}
				}
			};

			// 結果表示タブのイベント
			this.formToolTip.SetToolTip(this.selMainFormFixSplitPanel, "ウィンドウサイズ変更時における表示分割幅変更方法を指定します。");
			this.formToolTip.SetToolTip(this.selListCopyOperation, "一覧表示「コピー(C)」実行時の動作を選択します。" +
				Environment.NewLine + "（選択した以外の動作は、「形式を選択してコピー(S)」から実行可能です）");
			this.formToolTip.SetToolTip(this.nmuTsvTabIndent, "出力内容に含まれるTABは、指定文字数分のスペースに展開されます。");
			// Result-list fonts pass true, so the color can be changed too; saveSettings reads it
			// back from the label's ForeColor.
			this.fontlblList.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblList, /*color=*/true);
			};
			this.btnListFont.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblList, /*color=*/true);
			};
			this.fontlblListNomatch.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblListNomatch, /*color=*/true);
			};
			this.btnListFontNomatch.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblListNomatch, /*color=*/true);
			};

			this.formToolTip.SetToolTip(this.chkPreviewExtractTab, "ファイル内のTABを、スペースに展開して表示します。" +
				Environment.NewLine + "（クリップボードにも、スペースに展開された文字列がコピーされます）");
			this.formToolTip.SetToolTip(this.lblPreviewMaxSize, "プレビューメニュー「常に全行プレビュー」をOnにした際、" +
				Environment.NewLine + "このサイズよりも小さいファイルが全行表示されるようになります。");
			this.fontlblPreview.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblPreview, /*color=*/true);
			};
			this.btnPreviewFont.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblPreview, /*color=*/true);
			};
			this.fontlblPreviewMatch.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblPreviewMatch, /*color=*/true);
			};
			this.btnPreviewFontMatch.Click += (object sender, EventArgs e) => {
				this.showFontDialog(this.fontlblPreviewMatch, /*color=*/true);
			};

			// テキスト外部ビューアのイベント
			this.formToolTip.SetToolTip(this.grpTxtViewer, "テキストエディタを指定します。右側のボタンなどより、アプリケーションのフルパスを指定してください。" +
				Environment.NewLine + "※指定したエディタによっては、適切な起動オプションが自動設定されます。");
			// Both extra text viewer groups reuse the first group's tooltip text, so changing that
			// text changes all three.
			this.formToolTip.SetToolTip(this.grpTxtViewer2, this.formToolTip.GetToolTip(this.grpTxtViewer));
			this.formToolTip.SetToolTip(this.grpTxtViewer3, this.formToolTip.GetToolTip(this.grpTxtViewer));
			this.formToolTip.SetToolTip(this.txtTextViewerRowOption, "行指定オプションを指定します。" +
				Environment.NewLine + "（「/l=」とした場合、「/l=(行番号)」を指定してエディタを起動します）");
			// Each option label copies the tooltip of the box beside it.
			this.formToolTip.SetToolTip(this.lblTextViewerRowOption, this.formToolTip.GetToolTip(this.txtTextViewerRowOption));
			this.formToolTip.SetToolTip(this.txtTextViewerColOption, "列指定オプションを指定します。" +
				Environment.NewLine + "（「/c=」とした場合、「/c=(列番号)」を指定してエディタを起動します）");
			this.formToolTip.SetToolTip(this.lblTextViewerColOption, this.formToolTip.GetToolTip(this.txtTextViewerColOption));
			this.formToolTip.SetToolTip(this.txtTextViewerOption, "行/列指定以外の起動オプションを指定します。" +
				Environment.NewLine + "※既定の起動オプションでは、読み取り専用が指定されます。");
			this.formToolTip.SetToolTip(this.lblTextViewerOption, this.formToolTip.GetToolTip(this.txtTextViewerOption));
			// These placeholders show while the path boxes are empty.
			this.txtTextViewerPath.WatermarkText = "（テキストエディタを指定してください。デフォルトはメモ帳です）";
			this.txtTextViewerPath2.WatermarkText = "（指定すると、テキストエディタの切り替えが可能になります）";
			this.txtTextViewerPath3.WatermarkText = "（指定すると、テキストエディタの切り替えが可能になります）";
			this.txtBinaryViewerPath.WatermarkText = "（指定なしの場合は、テキストエディタで開きます）";

			this.formToolTip.SetToolTip(this.grpBinaryViewer, "バイナリファイルと判断されたファイルを開く際のアプリケーションを指定します。");
			this.formToolTip.SetToolTip(this.chkDefaultViewer2, "チェックすると、このエディタを既定のテキスト外部ビューアとして使用します。");
			this.formToolTip.SetToolTip(this.chkDefaultViewer3, "チェックすると、このエディタを既定のテキスト外部ビューアとして使用します。");
			this.formToolTip.SetToolTip(this.chkDefaultViewer4, "チェックすると、このエディタを既定のテキスト外部ビューアとして使用します。");

			// 画像・Zip外部ビューアのイベント
			this.formToolTip.SetToolTip(this.grpImageViewer, "画像ファイルと判断されたファイルを開く際のアプリケーションを指定します。");
			this.txtImageViewerPath.WatermarkText = "（指定なしの場合は、Windows標準の画像ビューアで開きます）";
			this.formToolTip.SetToolTip(this.grpZipViewer, "ZIP形式ファイルと判断されたファイルを開く際のアプリケーションを指定します。");
			this.txtZipViewerPath.WatermarkText = "（指定なしの場合は、バイナリorテキストエディタで開きます）";

			this.formToolTip.SetToolTip(this.btnTextViewerPath, "ファイル選択ダイアログでアプリケーションを指定します。");
			this.formToolTip.SetToolTip(this.btnBinaryViewerPath, "ファイル選択ダイアログでアプリケーションを指定します。");
			this.formToolTip.SetToolTip(this.btnImageViewerPath, "ファイル選択ダイアログでアプリケーションを指定します。");
			this.formToolTip.SetToolTip(this.btnZipViewerPath, "ファイル選択ダイアログでアプリケーションを指定します。");
			this.txtTextViewerPath.DragEnter += new DragEventHandler(this.txtExeFilePath_DragEnter);
			this.txtTextViewerPath.DragDrop += new DragEventHandler(this.txtExefilePath_DragDrop);
			this.txtTextViewerPath.TextChanged += this.txtExefilePath_TextChanged;
			// Same dialog helper as for xdoc2txt, filtered to any .exe; the chosen path is
			// validated and may fill option presets.
			this.btnTextViewerPath.Click += (object sender, EventArgs e) => {
				this.openExeFileDialog(this.txtTextViewerPath, "テキストエディタ選択", "Exeファイル(*.exe)|*.exe");
			};
			this.txtTextViewerPath2.DragEnter += new DragEventHandler(this.txtExeFilePath_DragEnter);
			this.txtTextViewerPath2.DragDrop += new DragEventHandler(this.txtExefilePath_DragDrop);
			this.txtTextViewerPath2.TextChanged += this.txtExefilePath_TextChanged;
			this.btnTextViewerPath2.Click += (object sender, EventArgs e) => {
				this.openExeFileDialog(this.txtTextViewerPath2, "テキストエディタ(その2)選択", "Exeファイル(*.exe)|*.exe");
			};
			// Makes the three default-viewer boxes mutually exclusive. A check is undone when the
			// matching path fails isExefileOk; setting Checked to false re-enters this handler,
			// which does nothing for an unchecked box. Unchecking the other two also fires their
			// handlers, with no effect.
			this.chkDefaultViewer2.CheckedChanged += (object sender, EventArgs e) => {
				if (this.chkDefaultViewer2.Checked) {
					if (!this.isExefileOk(this.txtTextViewerPath2)) {
						this.chkDefaultViewer2.Checked = false;
						return;
					}
					this.chkDefaultViewer3.Checked = false;
					this.chkDefaultViewer4.Checked = false;
				}
			};
			this.txtTextViewerPath3.DragEnter += new DragEventHandler(this.txtExeFilePath_DragEnter);
			this.txtTextViewerPath3.DragDrop += new DragEventHandler(this.txtExefilePath_DragDrop);
			this.txtTextViewerPath3.TextChanged += this.txtExefilePath_TextChanged;
			this.btnTextViewerPath3.Click += (object sender, EventArgs e) => {
				this.openExeFileDialog(this.txtTextViewerPath3, "テキストエディタ(その3)選択", "Exeファイル(*.exe)|*.exe");
			};
			// Same exclusivity and path rule for text viewer 3.
			this.chkDefaultViewer3.CheckedChanged += (object sender, EventArgs e) => {
				if (this.chkDefaultViewer3.Checked) {
					if (!this.isExefileOk(this.txtTextViewerPath3)) {
						this.chkDefaultViewer3.Checked = false;
						return;
					}
					this.chkDefaultViewer2.Checked = false;
					this.chkDefaultViewer4.Checked = false;
				}
			};
			this.txtBinaryViewerPath.DragEnter += new DragEventHandler(this.txtExeFilePath_DragEnter);
			this.txtBinaryViewerPath.DragDrop += new DragEventHandler(this.txtExefilePath_DragDrop);
			this.txtBinaryViewerPath.TextChanged += this.txtExefilePath_TextChanged;
			this.btnBinaryViewerPath.Click += (object sender, EventArgs e) => {
				this.openExeFileDialog(this.txtBinaryViewerPath, "バイナリエディタ選択", "Exeファイル(*.exe)|*.exe");
			};
			// Same rule for the binary viewer, which can also be chosen as the default text
			// viewer.
			this.chkDefaultViewer4.CheckedChanged += (object sender, EventArgs e) => {
				if (this.chkDefaultViewer4.Checked) {
					if (!this.isExefileOk(this.txtBinaryViewerPath)) {
						this.chkDefaultViewer4.Checked = false;
						return;
					}
					this.chkDefaultViewer2.Checked = false;
					this.chkDefaultViewer3.Checked = false;
				}
			};
			this.txtImageViewerPath.DragEnter += new DragEventHandler(this.txtExeFilePath_DragEnter);
			this.txtImageViewerPath.DragDrop += new DragEventHandler(this.txtExefilePath_DragDrop);
			this.txtImageViewerPath.TextChanged += this.txtExefilePath_TextChanged;
			this.btnImageViewerPath.Click += (object sender, EventArgs e) => {
				this.openExeFileDialog(this.txtImageViewerPath, "画像ビューア選択", "Exeファイル(*.exe)|*.exe");
			};
			this.txtZipViewerPath.DragEnter += new DragEventHandler(this.txtExeFilePath_DragEnter);
			this.txtZipViewerPath.DragDrop += new DragEventHandler(this.txtExefilePath_DragDrop);
			this.txtZipViewerPath.TextChanged += this.txtExefilePath_TextChanged;
			this.btnZipViewerPath.Click += (object sender, EventArgs e) => {
				this.openExeFileDialog(this.txtZipViewerPath, "Zipビューア選択", "Exeファイル(*.exe)|*.exe");
			};

			// その他タブのイベント
			this.formToolTip.SetToolTip(this.grpStartShortcut, "AlnoRio起動ショートカットの作成／削除ができます。");
			this.formToolTip.SetToolTip(this.grpHash, "検索モード「ハッシュ一括算出」のハッシュ算出関数を切り替えます。");
			this.formToolTip.SetToolTip(this.grpEuc, "テキスト検索の判別対象文字コードを指定します。" +
				Environment.NewLine + "（日本語・中国語繁体字・中国語簡体字・ハングル・ANSIから選択できます）");
			// One handler serves all four shortcut boxes and tells them apart by sender.
			this.chkDesktopShortcut.Click += this.chkShortcut_Click;
			this.chkSendtoShortcut.Click += this.chkShortcut_Click;
			this.chkStartmenuShortcut.Click += this.chkShortcut_Click;
			this.chkQuickLaunchShortcut.Click += this.chkShortcut_Click;
			this.formToolTip.SetToolTip(this.chkQuickLaunchShortcut, "※クイック起動バーは、OSバージョン／環境設定によっては表示されません。");

			// Settings are written before closing; the designer also gives this button the OK
			// dialog result.
			this.btnOK.Click += (object sender, EventArgs e) => {
				this.saveSettings();
				this.Close();
			};
			// Reload re-reads the saved settings and discards values changed in memory since the
			// last save. Shortcut files created or deleted meanwhile stay as they are.
			this.btnCancel.Click += (object sender, EventArgs e) => {
				Settings.Default.Reload();
				this.Close();
			};
			this.btnResetAll.Click += (object sender, EventArgs e) => {
				if (UIUtil.confirmMessage("全設定リセット確認", "設定をすべてリセットします。本当によろしいですか？", /*defaultYes*/ true)) {
					// Reset restores all settings to their defaults and Save writes them out
					// immediately, without asking for OK. The path filters are reloaded before the
					// save, so the main window shows the defaults when it refreshes.
					Settings.Default.Reset();
					PathFilterInfo.LoadFromSettings();
					Settings.Default.Save();
					this.Close();
				}
			};
		}

		/// <summary>
		/// 起動時の設定値読み込み
		/// </summary>
		private void loadSettings()
		{
			// 検索
			this.chkPreScan.Checked = Settings.Default.Grep_PreScan;
			this.chkPreScanOnStartup.Checked = Settings.Default.Grep_PreScanOnStartup;
			this.chkPreRead.Checked = Settings.Default.Grep_PreRead;
			// Sets the size box's enabled state directly, because CheckedChanged fires only when a
			// value actually changes and may not have run validatePreScan here.
			this.nmuMaxPreReadSizeMB.Enabled = (this.chkPreRead.Checked && this.chkPreRead.Enabled);
			this.nmuMaxPreReadSizeMB.Value = Settings.Default.Grep_MaxPreReadSizeMB;
			this.nmuMaxFilesizeMB.Value = Settings.Default.Grep_MaxFilesizeMB;
			// The item list and the stored value go to ChangeItems. saveSettings writes back
			// SelectedItem.ToString(), so the stored text is an item's string form.
			this.selBinary1ByteCharCode.ChangeItems(FileReader.BinaryReadEncodingDef.AllItems, Settings.Default.BinaryGrep_1ByteCharCode);
			this.chkBinary2ByteCharCode.Checked = Settings.Default.BinaryGrep_2ByteCharCode;

			// xdoc2txt
			this.txtXdoc2txtPath.Text = Settings.Default.Xdoc2txt_Path;
			// The placeholder shows the running exe's folder joined with the xdoc2txt file name
			// while the box is empty.
			this.txtXdoc2txtPath.WatermarkText = Path.Combine(
				Path.GetDirectoryName(Application.ExecutablePath), Xdoc2txtUtil.XDOC2TXT_FILENAME);
			this.txtXdoc2txtOption.Text = Settings.Default.Xdoc2txt_Option;
			// Items are added in AllExtList order, and saveSettings reads the check states by the
			// same index, so both loops must keep that order.
			this.clistXdoc2txtExtention.Items.Clear();
			// Office等含むの検索対象拡張子
			Dictionary<String, Xdoc2txtUtil.OfficeFile> targets = Xdoc2txtUtil.getTargetExts();
			String itemText;
			foreach (KeyValuePair<String, Xdoc2txtUtil.OfficeFile> pair in Xdoc2txtUtil.AllExtList) {
				// The display text is the key plus the type name with leading and trailing '!'
				// trimmed. The check state comes from whether the key is in the current target
				// set.
				itemText = pair.Key + " （" + pair.Value.Name.Trim(new Char[] { '!' }) + "）";
				this.clistXdoc2txtExtention.Items.Add(itemText, targets.ContainsKey(pair.Key));
			}
			// iFilter
			this.chkXdoc2txtUseIFilter.Checked = Settings.Default.Xdoc2txt_UseIFilter;
			// The stored list is shown one entry per line; saveSettings reverses this.
			this.txtXdoc2txtIFilterExts.Text = String.Join("\r\n",
				ConfigHelper.SplitComma(Settings.Default.Xdoc2txt_IFilterExts));
			// Validates and colors the path again after the option and iFilter fields are set, so
			// the enable rules see the loaded check state.
			this.isExefileOk(this.txtXdoc2txtPath);

			// 検索条件
			this.nmuHistoriesCountPath.Value = Settings.Default.CondHistoryCount_Path;
			this.nmuHistoriesCountFileMask.Value = Settings.Default.CondHistoryCount_FileMask;
			this.nmuHistoriesCountKeyword.Value = Settings.Default.CondHistoryCount_Keyword;
			this.chkHistoriesKeywordOption.Checked = Settings.Default.CondHistoryKeyword_Option;
			this.nmuHistoriesCountProject.Value = Settings.Default.CondHistoryCount_Project;
			this.setFontSample(this.fontlblCond, Settings.Default.CondFont_Base, Settings.Default.CondColor_OptionBase);
			this.setFontSample(this.fontlblCondRegex, Settings.Default.CondFont_Regex, Settings.Default.CondColor_OptionBase);

			// パスフィルタ
			this.lboxPathFilters.Items.Clear();
			// The list holds PathFilterInfo objects. Renames and imports replace items rather than
			// editing them.
			this.lboxPathFilters.Items.AddRange(PathFilterInfo.ALLDef.AllItems);

			// 結果表示
			this.selMainFormFixSplitPanel.ChangeItems(data.Def.MainForm_FixSplitPanel.AllItems, Settings.Default.MainForm_FixSplitPanel);
			this.selListCopyOperation.ChangeItems(data.Def.List_Copy_Operation.AllItems, Settings.Default.List_Copy_Operation);
			this.nmuTsvTabIndent.Value = Settings.Default.Tsv_Tabindent;
			this.chkFileListFullpath.Checked = Settings.Default.List_FileDisp_Fullpath;
			// The preview tab width is stored signed: the absolute value is the width, and a
			// negative sign means tabs are expanded to spaces. Example: stored −4 loads width 4
			// with the box checked; stored 4 loads 4 unchecked.
			this.nmuPreviewTabIndent.Value = Math.Abs(Settings.Default.Preview_Tabindent);
			this.chkPreviewExtractTab.Checked = (Settings.Default.Preview_Tabindent < 0);
			this.nmuPreviewMaxFileSize.Value = Settings.Default.Preview_MaxFileSizeKB;
			this.nmuPreviewMaxLineCount.Value = Settings.Default.Preview_MaxLineCount;
			this.setFontSample(this.fontlblList, Settings.Default.List_Font, Settings.Default.List_Color);
			this.setFontSample(this.fontlblListNomatch, Settings.Default.List_Font_NoMatch, Settings.Default.List_Color_NoMatch);
			this.setFontSample(this.fontlblPreview, Settings.Default.Preview_Font, Settings.Default.Preview_Color);
			this.setFontSample(this.fontlblPreviewMatch, Settings.Default.Preview_Font_Match, Settings.Default.Preview_Color_Match);
			this.chkPreviewMatchUnderline.Checked = Settings.Default.Preview_MatchUnderline;
			this.chkMatchJumpUpper.Checked = Settings.Default.Preview_MatchJumpUpper;

			// テキスト外部ビューア
			this.txtTextViewerPath.Text = Settings.Default.Viewer_Text_Path;
			// Assigned after the path, because setting the path above can overwrite the option
			// boxes with an editor preset through TextChanged. These lines restore the saved
			// options.
			this.txtTextViewerOption.Text = Settings.Default.Viewer_Text_Option;
			this.txtTextViewerRowOption.Text = Settings.Default.Viewer_Text_RowOption;
			this.txtTextViewerColOption.Text = Settings.Default.Viewer_Text_ColumnOption;
			this.isExefileOk(this.txtTextViewerPath);
			this.txtTextViewerPath2.Text = Settings.Default.Viewer_Text2_Path;
			this.txtTextViewerOption2.Text = Settings.Default.Viewer_Text2_Option;
			this.txtTextViewerRowOption2.Text = Settings.Default.Viewer_Text2_RowOption;
			this.txtTextViewerColOption2.Text = Settings.Default.Viewer_Text2_ColumnOption;
			this.isExefileOk(this.txtTextViewerPath2);
			// Setting Checked fires the exclusivity handler, which also checks the path, so the
			// path is loaded first.
			if (Settings.Default.Viewer_Text_Default == ExtViewerInfo.Text2.Name) {
				chkDefaultViewer2.Checked = true;
			}
			this.txtTextViewerPath3.Text = Settings.Default.Viewer_Text3_Path;
			this.txtTextViewerOption3.Text = Settings.Default.Viewer_Text3_Option;
			this.txtTextViewerRowOption3.Text = Settings.Default.Viewer_Text3_RowOption;
			this.txtTextViewerColOption3.Text = Settings.Default.Viewer_Text3_ColumnOption;
			this.isExefileOk(this.txtTextViewerPath3);
			if (Settings.Default.Viewer_Text_Default == ExtViewerInfo.Text3.Name) {
				chkDefaultViewer3.Checked = true;
			}

			// バイナリ外部ビューア
			this.txtBinaryViewerPath.Text = Settings.Default.Viewer_Binary_Path;
			this.txtBinaryViewerOption.Text = Settings.Default.Viewer_Binary_Option;
			this.isExefileOk(this.txtBinaryViewerPath);
			if (Settings.Default.Viewer_Text_Default == ExtViewerInfo.Binary.Name) {
				chkDefaultViewer4.Checked = true;
			}

			// 画像外部ビューア
			this.txtImageViewerPath.Text = Settings.Default.Viewer_Image_Path;
			this.txtImageViewerOption.Text = Settings.Default.Viewer_Image_Option;
			// The image viewer has no preset, so this only colors the path.
			this.isExefileOk(this.txtImageViewerPath);

			// Zip外部ビューア
			this.txtZipViewerPath.Text = Settings.Default.Viewer_Zip_Path;
			this.txtZipViewerOption.Text = Settings.Default.Viewer_Zip_Option;
			this.isExefileOk(this.txtZipViewerPath);

			// その他
			this.selHashAlgorithm.ChangeItems(data.Def.HashAlgorithm.AllItems,
				Settings.Default.Inspect_HashAlgorithm);
			this.selLangEuc.ChangeItems(FileReader.DefaultLangDef.AllItems,
				Settings.Default.Lang_EucCode);
		}

		/// <summary>
		/// 各設定値をメモリ＆設定ファイルに保存
		/// </summary>
		private void saveSettings()
		{
			// 検索
			Settings.Default.Grep_PreScan = this.chkPreScan.Checked;
			Settings.Default.Grep_PreScanOnStartup = this.chkPreScanOnStartup.Checked;
			Settings.Default.Grep_PreRead = this.chkPreRead.Checked;
			Settings.Default.Grep_MaxPreReadSizeMB = (Int32)this.nmuMaxPreReadSizeMB.Value;
			Settings.Default.Grep_MaxFilesizeMB = (Int32)this.nmuMaxFilesizeMB.Value;
			// Stores the display string of the selected item, which loadSettings hands back to
			// ChangeItems.
			Settings.Default.BinaryGrep_1ByteCharCode = this.selBinary1ByteCharCode.SelectedItem.ToString();
			Settings.Default.BinaryGrep_2ByteCharCode = this.chkBinary2ByteCharCode.Checked;

			// xdoc2txt
			Settings.Default.Xdoc2txt_Path = this.txtXdoc2txtPath.Text;
			Settings.Default.Xdoc2txt_Option = this.txtXdoc2txtOption.Text;
			String targets = "";
			// Builds a comma list of the keys whose items are checked, relying on the list order
			// set in loadSettings. Example: with items 0 and 2 checked and keys "a", "b", "c",
			// targets becomes "a" and then "a,c".
			for (Int32 i = 0; i < Xdoc2txtUtil.AllExtList.Count; i++) {
				if (this.clistXdoc2txtExtention.GetItemChecked(i)) {
					targets = (targets == "" ? "" : targets + ",") + Xdoc2txtUtil.AllExtList[i].Key;
				}
			}
			Settings.Default.Xdoc2txt_Exts = targets;
			Settings.Default.Xdoc2txt_UseIFilter = this.chkXdoc2txtUseIFilter.Checked;
			targets = "";
			// Line breaks, dots, commas, semicolons and bars all act as separators. Empty pieces
			// are dropped, and each entry is lowercased and prefixed with a dot. Example:
			// ".DOC\r\npdf;xls" splits into DOC, pdf and xls and gives ".doc,.pdf,.xls".
			foreach (string ext in this.txtXdoc2txtIFilterExts.Text.Split(
				new Char[] { '\r', '\n', '.', ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries)) {
				targets = (targets == "" ? "." : targets + ",.") + ext.ToLower();
			}
			Settings.Default.Xdoc2txt_IFilterExts = targets;

			// 検索条件
			Settings.Default.CondHistoryCount_Path = (Int32)this.nmuHistoriesCountPath.Value;
			Settings.Default.CondHistoryCount_FileMask = (Int32)this.nmuHistoriesCountFileMask.Value;
			Settings.Default.CondHistoryCount_Keyword = (Int32)this.nmuHistoriesCountKeyword.Value;
			Settings.Default.CondHistoryKeyword_Option = this.chkHistoriesKeywordOption.Checked;
			Settings.Default.CondHistoryCount_Project = (Int32)this.nmuHistoriesCountProject.Value;

			// The sample labels are the only place the chosen fonts and colors are held until this
			// point.
			Settings.Default.CondFont_Base = this.fontlblCond.Font;
			Settings.Default.CondFont_Regex = this.fontlblCondRegex.Font;

			// パス除外定義
			String pathFilterList = "";
			for (Int32 i = 0; i < this.lboxPathFilters.Items.Count; i++) {
				// Filters are serialized in list order and separated by ToArraySplitLine.
				if (i > 0) pathFilterList += ConfigHelper.ToArraySplitLine();
				pathFilterList += ((PathFilterInfo)this.lboxPathFilters.Items[i]).ToFileText();
			}
			Settings.Default.PathFilters = pathFilterList;
			// Reloads the filter definitions from the string just stored, so the rest of the
			// program sees the edited list; the file itself is written by Save at the end.
			PathFilterInfo.LoadFromSettings();

			// 結果表示
			Settings.Default.MainForm_FixSplitPanel = this.selMainFormFixSplitPanel.SelectedItem.ToString();
			Settings.Default.List_Copy_Operation = this.selListCopyOperation.SelectedItem.ToString();
			Settings.Default.Tsv_Tabindent = (Int32)this.nmuTsvTabIndent.Value;
			Settings.Default.List_FileDisp_Fullpath = this.chkFileListFullpath.Checked;
			Settings.Default.List_Font = this.fontlblList.Font;
			Settings.Default.List_Color = this.fontlblList.ForeColor;
			Settings.Default.List_Font_NoMatch = this.fontlblListNomatch.Font;
			Settings.Default.List_Color_NoMatch= this.fontlblListNomatch.ForeColor;
			// Encodes the preview tab width as loadSettings decodes it: width 4 with expansion on
			// is saved as −4.
			Settings.Default.Preview_Tabindent = (this.chkPreviewExtractTab.Checked ? -(Int32)this.nmuPreviewTabIndent.Value : (Int32)this.nmuPreviewTabIndent.Value);
			Settings.Default.Preview_MaxLineCount = (Int32)this.nmuPreviewMaxLineCount.Value;
			Settings.Default.Preview_MaxFileSizeKB = (Int32)this.nmuPreviewMaxFileSize.Value;
			Settings.Default.Preview_Font = this.fontlblPreview.Font;
			Settings.Default.Preview_Color = this.fontlblPreview.ForeColor;
			Settings.Default.Preview_Font_Match = this.fontlblPreviewMatch.Font;
			Settings.Default.Preview_Color_Match = this.fontlblPreviewMatch.ForeColor;
			Settings.Default.Preview_MatchUnderline = this.chkPreviewMatchUnderline.Checked;
			Settings.Default.Preview_MatchJumpUpper = this.chkMatchJumpUpper.Checked;

			// テキスト外部ビューア
			Settings.Default.Viewer_Text_Path = this.txtTextViewerPath.Text;
			Settings.Default.Viewer_Text_Option = this.txtTextViewerOption.Text;
			Settings.Default.Viewer_Text_RowOption = this.txtTextViewerRowOption.Text;
			Settings.Default.Viewer_Text_ColumnOption = this.txtTextViewerColOption.Text;

			Settings.Default.Viewer_Text2_Path = this.txtTextViewerPath2.Text;
			Settings.Default.Viewer_Text2_Option = this.txtTextViewerOption2.Text;
			Settings.Default.Viewer_Text2_RowOption = this.txtTextViewerRowOption2.Text;
			Settings.Default.Viewer_Text2_ColumnOption = this.txtTextViewerColOption2.Text;

			Settings.Default.Viewer_Text3_Path = this.txtTextViewerPath3.Text;
			Settings.Default.Viewer_Text3_Option = this.txtTextViewerOption3.Text;
			Settings.Default.Viewer_Text3_RowOption = this.txtTextViewerRowOption3.Text;
			Settings.Default.Viewer_Text3_ColumnOption = this.txtTextViewerColOption3.Text;

			// Picks the default viewer by checking box 2, then 3, then the binary box; with none
			// checked, the first text viewer is the default. The handlers keep at most one of them
			// checked.
			Settings.Default.Viewer_Text_Default =
				(this.chkDefaultViewer2.Checked) ? ExtViewerInfo.Text2.Name :
				(this.chkDefaultViewer3.Checked) ? ExtViewerInfo.Text3.Name :
				(this.chkDefaultViewer4.Checked) ? ExtViewerInfo.Binary.Name : ExtViewerInfo.Text1.Name;

			// バイナリ外部ビューア
			Settings.Default.Viewer_Binary_Path = this.txtBinaryViewerPath.Text;
			Settings.Default.Viewer_Binary_Option = this.txtBinaryViewerOption.Text;

			// 画像外部ビューア
			Settings.Default.Viewer_Image_Path = this.txtImageViewerPath.Text;
			Settings.Default.Viewer_Image_Option = this.txtImageViewerOption.Text;

			// Zip外部ビューア
			Settings.Default.Viewer_Zip_Path = this.txtZipViewerPath.Text;
			Settings.Default.Viewer_Zip_Option = this.txtZipViewerOption.Text;

			// その他
			Settings.Default.Inspect_HashAlgorithm = this.selHashAlgorithm.SelectedItem.ToString();
			Settings.Default.Lang_EucCode = this.selLangEuc.SelectedItem.ToString();
			// Writes every value assigned above in one save.
			Settings.Default.Save();
		}

		/// <summary>
		/// 事前走査設定の子要素の活性／非活性を設定する
		/// </summary>
		private void validatePreScan()
		{
			// Startup scanning and caching depend on scanning, and the cache size depends on both.
			// Example: scanning on and caching off disables only the size box.
			this.chkPreScanOnStartup.Enabled = this.chkPreScan.Checked;
			this.chkPreRead.Enabled = this.chkPreScan.Checked;
			this.nmuMaxPreReadSizeMB.Enabled = (this.chkPreScan.Checked && this.chkPreRead.Checked);
		}

		/// <summary>
		/// フォント変更サンプルの表示フォントに、指定したフォントを設定する
		/// </summary>
		private void setFontSample(Control target, Font font, Color color)
		{
			// The label previews the font by showing its own name in it. Its Font and ForeColor
			// are what saveSettings later reads.
			target.ForeColor = color;
			target.Font = font;
			target.Text = font.Name;
		}

		/// <summary>
		/// フォント変更ダイアログを表示する
		/// </summary>
		/// <param name="sample">フォント変更を反映させるサンプルラベル</param>
		/// <param name="enableColor">色変更を許可する場合、true</param>
		private Boolean showFontDialog(Control sample, Boolean enableColor)
		{
			// The dialog starts from the label's current font and color.
			using (FontDialog fontdlg = new FontDialog()) {
				fontdlg.Color = sample.ForeColor;
				fontdlg.Font = sample.Font;
				// Limits the selectable sizes to 6–24 points.
				fontdlg.MaxSize = 24;
				fontdlg.MinSize = 6;
				fontdlg.FontMustExist = false;
				fontdlg.AllowVerticalFonts = false;
				fontdlg.ShowColor = enableColor;
				if (DialogResult.OK == fontdlg.ShowDialog()) {
					// Only OK changes the sample; the method returns true when a font was applied.
					this.setFontSample(sample, fontdlg.Font, fontdlg.Color);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// xdoc2txt.exeのパス指定の妥当性を確認する
		/// </summary>
		private Boolean validateXdoc2txtPath()
		{
			String exePath = this.txtXdoc2txtPath.Text;
			// An empty box falls back to the path that Xdoc2txtUtil.GetExePath returns.
			if(String.IsNullOrEmpty(exePath)) {
				exePath = Xdoc2txtUtil.GetExePath();
			}
			// A null default option is taken to mean the path is not a usable xdoc2txt executable.
			// Otherwise the option becomes the placeholder of the option box.
			String option = Xdoc2txtUtil.getDefaultOption(exePath);
			Boolean isexefile = (option != null);
			// iFilter support is checked only for a usable exe.
			Boolean isver2 = isexefile && Xdoc2txtUtil.isXdoc2txtVer2(exePath);
			this.txtXdoc2txtOption.Enabled = isexefile;
			this.clistXdoc2txtExtention.Enabled = isexefile;
			if (isexefile) {
				this.txtXdoc2txtOption.WatermarkText = option;
			}
			this.chkXdoc2txtUseIFilter.Enabled = isver2;
			// Clearing the check fires CheckedChanged, which calls this method again. On that pass
			// the box is already unchecked, so the recursion stops after one level.
			if (!isver2) {
				this.chkXdoc2txtUseIFilter.Checked = false;
			}
			// The extension box needs both iFilter support and the check.
			this.txtXdoc2txtIFilterExts.Enabled = isver2 && this.chkXdoc2txtUseIFilter.Checked;
			return isexefile;
		}

		/// <summary>
		/// 外部ビューアexeファイルの存在確認／文字色変更を行う
		/// </summary>
		/// <param name="target">対象とするexeファイルパス入力テキストボックス</param>
		private Boolean isExefileOk(Object target)
		{
			TextBox txt = target as TextBox;
			// The xdoc2txt box uses its own validation, which also updates its dependent controls.
			// Every other box is checked with FileOpenUtil.IsViewerExeOK. Callers pass one of the
			// form's text boxes.
			Boolean isok = (target == this.txtXdoc2txtPath)
				? this.validateXdoc2txtPath() : FileOpenUtil.IsViewerExeOK(txt.Text);
			// Valid paths use the normal input color and invalid ones the error color, both taken
			// from settings.
			txt.ForeColor = (isok ? Settings.Default.CondColor_OptionBase : Settings.Default.CondColor_Error);
			return isok;
		}

		/// <summary>
		/// ドラッグ時のドロップ可否判定
		/// </summary>
		private void txtExeFilePath_DragEnter(object sender, DragEventArgs e)
		{
			// Starts as no drop. Only a file drop whose first file passes the viewer check gets
			// the allowed effect, and any further files are ignored.
			e.Effect = DragDropEffects.None;
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				String[] filelist = (String[])e.Data.GetData(DataFormats.FileDrop, /*autoConvert*/false);
				if (filelist != null && 0 < filelist.Length) {
					if (FileOpenUtil.IsViewerExeOK(filelist[0])) {
						e.Effect = e.AllowedEffect;
					}
				}
			}
		}

		/// <summary>
		/// ドラッグしてドロップしたファイルに対して外部ビューアexe妥当性確認を行う
		/// </summary>
		private void txtExefilePath_DragDrop(object sender, DragEventArgs e)
		{
			// Only the first dropped file is used, and only if it passes the viewer check.
			String[] filelist = (String[])e.Data.GetData(DataFormats.FileDrop, /*autoConvert*/false);
			if (filelist != null && filelist.Length > 0) {
				if (FileOpenUtil.IsViewerExeOK(filelist[0])) {
					((TextBox)sender).Text = filelist[0];
				}
			}
			// Runs validation even when the text did not change, so the box is recolored in either
			// case.
			txtExefilePath_TextChanged(sender, e);
		}

		/// <summary>
		/// exeファイル選択ダイアログを表示する
		/// </summary>
		/// <param name="txt">表示したファイル名。キャンセル時は変化しない</param>
		/// <param name="title">ファイル選択ダイアログのタイトル</param>
		/// <param name="filter">ファイル選択ダイアログの拡張子フィルタ</param>
		/// <returns>ファイル選択実行、ダイアログOK時、true</returns>
		private Boolean openExeFileDialog(TextBox txt, String title, String filter)
		{
			String selectedFile = null;
			using (OpenFileDialog ofd = new OpenFileDialog()) {
				ofd.Title = title;
				ofd.Filter = filter;
				// An existing file opens the dialog in its folder with its name preselected. An
				// invalid path starts in Program Files, and the isExefileOk call also recolors the
				// box. A path that passes validation but is not an existing file leaves the
				// dialog's default folder.
				if (File.Exists(txt.Text)) {
					ofd.InitialDirectory = Path.GetDirectoryName(txt.Text);
					ofd.FileName = Path.GetFileName(txt.Text);
				}
				else if (!this.isExefileOk(txt)) {
					ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
				}
				// RestoreDirectory puts the process's current directory back after the dialog
				// closes.
				ofd.RestoreDirectory = true;
				if (ofd.ShowDialog() == DialogResult.OK) {
					selectedFile = ofd.FileName;
				}
			}
			if (selectedFile != null) {
				// Setting Text already fires TextChanged when the value changes; the explicit call
				// also covers choosing the same file again.
				txt.Text = selectedFile;
				this.txtExefilePath_TextChanged(txt, null);
				return true;
			}
			return false;
		}

		/// <summary>
		/// 外部ビューア文字列変更時バリデーション
		/// </summary>
		private void txtExefilePath_TextChanged(object sender, EventArgs e)
		{
			// Senders that are not text boxes, and invalid paths, are ignored, so existing options
			// stay untouched. For a valid path, the lowercase file name without extension picks an
			// option preset that overwrites what the user typed. Example: "C:\Apps\MyEdit.EXE"
			// gives "myedit", which matches no preset and clears all three option fields.
			if (sender is TextBox && this.isExefileOk(sender)) {
				String exeName = Path.GetFileNameWithoutExtension(((TextBox)sender).Text).ToLower();
				// Terapad
				if (exeName == "terapad") {
					// The arguments are the general option, the row prefix and the column prefix,
					// in that order.
					this.setEditorOption(sender, "/r", "/jl=", "");
					return;
				}
				// Sakura
				if (exeName == "sakura") {
					this.setEditorOption(sender, "-R", "-Y=", "-X=");
					return;
				}
				// 秀丸
				if (exeName == "hidemaru") {
					this.setEditorOption(sender, "/r", "/j", ",");
					return;
				}
				// xyzzy
				if (exeName == "xyzzy") {
					this.setEditorOption(sender, "-ro", "-g ", "-c ");
					return;
				}
				// Uneditor・Oui-Editor・Deux-Editor
				if (exeName == "noeditor"  ||
					exeName == "uneditor"  || exeName == "ouieditor" ||	exeName == "deuxeditor") {
					this.setEditorOption(sender, "", "/I=%1=", "");
					return;
				}
				// Mery
				if (exeName == "mery") {
					this.setEditorOption(sender, "/r", "/l ", "/cl ");
					return;
				}
				// gpad
				if (exeName == "gpad") {
					this.setEditorOption(sender, "", "-Y=", "");
					return;
				}
				// Notepad++
				if (exeName == "notepad++") {
					this.setEditorOption(sender, "-ro", "-n", "-c");
					return;
				}
				// EmEditor
				if (exeName == "emeditor") {
					this.setEditorOption(sender, "/r", "/l ", "/cl ");
					return;
				}
				// XEDIT
				if (exeName == "xedit") {
					this.setEditorOption(sender, "-read", "", "");
					return;
				}
				// LHAForge
				if (exeName == "lhaforge") {
					this.setEditorOption(sender, "/l", "", "");
					return;
				}

				// An unrecognized name clears the options, so a preset from a previously chosen
				// editor does not stay behind.
				this.setEditorOption(sender, "", "", "");
				return;
			}
		}


		/// <summary>
		/// Routes a preset to the option boxes that belong to the sender. Text viewers take all
		/// three values, and the binary and zip viewers take only the general option. The image
		/// viewer and xdoc2txt boxes match no branch and are left as they are.
		/// </summary>
		private void setEditorOption(object sender, String option, String rowOption, String columnOption)
		{
			if (sender == this.txtTextViewerPath) {
				this.txtTextViewerOption.Text = option;
				this.txtTextViewerRowOption.Text = rowOption;
				this.txtTextViewerColOption.Text = columnOption;
				return;
			}
			if (sender == this.txtTextViewerPath2) {
				this.txtTextViewerOption2.Text = option;
				this.txtTextViewerRowOption2.Text = rowOption;
				this.txtTextViewerColOption2.Text = columnOption;
				return;
			}
			if (sender == this.txtTextViewerPath3) {
				this.txtTextViewerOption3.Text = option;
				this.txtTextViewerRowOption3.Text = rowOption;
				this.txtTextViewerColOption3.Text = columnOption;
				return;
			}
			if (sender == this.txtBinaryViewerPath) {
				this.txtBinaryViewerOption.Text = option;
				return;
			}
			if (sender == this.txtZipViewerPath) {
				this.txtZipViewerOption.Text = option;
				return;
			}
		}

		/// <summary>
		/// 指定したショートカットチェックボックスに紐づく格納ディレクトリ情報を取得する
		/// </summary>
		/// <param name="checkbox">クリックしたチェックボックス</param>
		/// <param name="dirDispName">格納先の表示名</param>
		/// <param name="dir">格納ディレクトリパス</param>
		/// <param name="subdir">サブディレクトリも対象とする場合、true</param>
		/// <returns>紐づくディレクトリ情報がある場合、true</returns>
		private Boolean chkShortcut2DirInfo(Object checkbox, ref String dirDispName, ref String dir, ref Boolean subdir)
		{
			// Maps each shortcut box to a display name, a folder and a search depth. Any other
			// sender returns false and leaves the ref values as passed.
			if (!(checkbox is CheckBox)) {
				return false;
			}
			if (checkbox == this.chkDesktopShortcut) {
				dirDispName = "デスクトップ";
				dir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
				subdir = false;
				return true;
			}
			if (checkbox == this.chkStartmenuShortcut) {
				dirDispName = "スタートメニュー";
				// Only the start-menu programs folder is searched recursively, because the
				// shortcut may sit in a subfolder the user chose.
				dir = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
				subdir = true;
				return true;
			}
			if (checkbox == this.chkSendtoShortcut) {
				dirDispName = "送るメニュー";
				dir = Environment.GetFolderPath(Environment.SpecialFolder.SendTo);
				subdir = false;
				return true;
			}
			if (checkbox == this.chkQuickLaunchShortcut) {
				dirDispName = "クイック起動バー(QuickLaunch)";
				// The quick launch folder is built from the APPDATA environment variable plus a
				// fixed relative path.
				dir = Environment.GetEnvironmentVariable("appdata") + "\\Microsoft\\Internet Explorer\\Quick Launch";
				subdir = false;
				return true;
			}
			return false;
		}

		/// <summary>
		/// 指定した格納ディレクトリの、「AlnoRio.lnk」パスを取得する
		/// </summary>
		/// <param name="dirName">格納ディレクトリパス</param>
		/// <param name="subdir">サブディレクトリも探索する場合、true</param>
		/// <returns>格納されたショートカット「AlnoRio.lnk」のフルパス</returns>
		private String getShortcutPath(String dirName, Boolean subdir)
		{
			// Returns the first AlnoRio.lnk found; if none exists, returns the path where it would
			// be created in the top folder.
			SearchOption searchOpt = (subdir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
			// Directory.GetFiles throws when the folder does not exist;
			// getShortcutStateIntoCheckbox catches that.
			String[] lnkList = Directory.GetFiles(dirName, SHORTCUT_NAME + ".lnk", searchOpt);
			if (0 < lnkList.Length) {
				return lnkList[0];
			}
			return Path.Combine(dirName, SHORTCUT_NAME + ".lnk");
		}

		/// <summary>
		/// 指定したクリックオプションチェックボックスに、現在の設定状態を反映させる
		/// </summary>
		/// <param name="checkbox">対象とするチェックボックス</param>
		private void getShortcutStateIntoCheckbox(CheckBox checkbox)
		{
			String dirDispName = null;
			String dir = null;
			Boolean subdir = false;
			// Boxes that are not shortcut boxes are left untouched.
			if (!this.chkShortcut2DirInfo(checkbox, ref dirDispName, ref dir, ref subdir))
				return;
			String shortcutPath = null;
			CheckState checkstate = CheckState.Unchecked;
			try {
				// Checked means the shortcut targets this running exe, compared
				// case-insensitively. Indeterminate means it targets another program, and
				// Unchecked means no target was resolved.
				shortcutPath = this.getShortcutPath(dir, subdir);
				String linkedProgram = ShortcutFile.ToRealPath(shortcutPath);
				if (String.IsNullOrEmpty(linkedProgram)) {
					checkstate = CheckState.Unchecked;
				}
				else if (!Application.ExecutablePath.Equals(linkedProgram, StringComparison.OrdinalIgnoreCase)) {
					checkstate = CheckState.Indeterminate;
				}
				else {
					checkstate = CheckState.Checked;
				}
			}
			catch (Exception) {
				// Any failure, such as a missing folder, disables the box and leaves it unchecked.
				checkbox.Enabled = false;
			}
			// Set after the try, so a state is assigned even on failure.
			checkbox.CheckState = checkstate;
		}


		/// <summary>
		/// ショートカットチェックボックスクリック時のイベント
		/// </summary>
		private void chkShortcut_Click(Object sender, EventArgs e)
		{
			String dirDispName = null;
			String dir = null;
			Boolean subdir = false;
			if (!this.chkShortcut2DirInfo(sender, ref dirDispName, ref dir, ref subdir)) {
				return;
			}
			// Checked here is the state after the click, so it decides whether to create or to
			// remove.
			CheckBox checkbox = (CheckBox)sender;
			if (checkbox.Checked) {
				DialogResult dlgRet = MessageBox.Show(dirDispName + "にショートカットを作成します。よろしいですか？", "ショートカット作成確認",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dlgRet == DialogResult.Yes) {
					String programVersion = "";
					// The description attribute text of the entry assembly is passed to the
					// shortcut. With several attributes the last one found wins, and with none the
					// text stays empty.
					foreach (Attribute attr in Assembly.GetEntryAssembly().GetCustomAttributes(true)) {
						if (attr.GetType().Equals(typeof(AssemblyDescriptionAttribute))) {
							programVersion = ((AssemblyDescriptionAttribute)attr).Description;
						}
					}
					// For the start menu, the user picks the destination folder under the programs
					// root; cancelling restores the box from disk.
					if (subdir) {
						using (FolderBrowserDialog fbd = new FolderBrowserDialog()) {
							fbd.Description = "ショートカットの作成先";
							fbd.RootFolder = Environment.SpecialFolder.Programs;
							if (DialogResult.OK != fbd.ShowDialog()) {
								this.getShortcutStateIntoCheckbox(checkbox);
								return;
							}
							dir = fbd.SelectedPath;
						}
					}
					var ret = ShortcutFile.CreateShortcutFile(dir, SHORTCUT_NAME,
						Application.ExecutablePath, 0, programVersion);
					// A non-null return is an error message; the check box is refreshed from disk
					// before the early return.
					if (ret != null) {
						MessageBox.Show(ret, "ショートカット作成エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.getShortcutStateIntoCheckbox(checkbox);
						return;
					}
				}
			}
			else {
				DialogResult dlgRet = MessageBox.Show(dirDispName + "のショートカットを削除します。よろしいですか？", "ショートカット作成確認",
				  MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dlgRet == DialogResult.Yes) {
					// Removes the file that getShortcutPath finds, which for the start menu may be
					// in a subfolder.
					var ret = ShortcutFile.RemoveShortcutFile(getShortcutPath(dir, subdir));
					if (ret != null)
						MessageBox.Show(ret, "ショートカット削除作成エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			// Reloads the real state from disk after every branch, so answering No or a failed
			// removal undoes the click on screen.
			this.getShortcutStateIntoCheckbox(checkbox);
		}

		/// <summary>
		/// Disposeパターン
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Frees the component container, which owns the tooltip provider.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnResetAll = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.formToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tabs = new System.Windows.Forms.TabControl();
			this.tabGrep = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.nmuMaxPreReadSizeMB = new System.Windows.Forms.NumericUpDown();
			this.chkPreRead = new System.Windows.Forms.CheckBox();
			this.chkPreScanOnStartup = new System.Windows.Forms.CheckBox();
			this.chkPreScan = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.selBinary1ByteCharCode = new AlnoRio.ctl.WatermarkComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.chkBinary2ByteCharCode = new System.Windows.Forms.CheckBox();
			this.lblMaxFilesizeMB = new System.Windows.Forms.Label();
			this.nmuMaxFilesizeMB = new System.Windows.Forms.NumericUpDown();
			this.lnkXdoc2txtUrl = new System.Windows.Forms.LinkLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.clistXdoc2txtExtention = new System.Windows.Forms.CheckedListBox();
			this.btnXdoc2txt = new System.Windows.Forms.Button();
			this.txtXdoc2txtIFilterExts = new AlnoRio.ctl.WatermarkTextBox();
			this.txtXdoc2txtOption = new AlnoRio.ctl.WatermarkTextBox();
			this.chkXdoc2txtUseIFilter = new System.Windows.Forms.CheckBox();
			this.txtXdoc2txtPath = new AlnoRio.ctl.WatermarkTextBox();
			this.lblXdoc2txtExtension = new System.Windows.Forms.Label();
			this.lblXdoc2txtOption = new System.Windows.Forms.Label();
			this.lblXdoc2txtPath = new System.Windows.Forms.Label();
			this.tabCond = new System.Windows.Forms.TabPage();
			this.grpPathFilter = new System.Windows.Forms.GroupBox();
			this.txtPathFilterDesc = new System.Windows.Forms.TextBox();
			this.txtPathFilterName = new AlnoRio.ctl.WatermarkTextBox();
			this.lboxPathFilters = new System.Windows.Forms.ListBox();
			this.label20 = new System.Windows.Forms.Label();
			this.btnRenamePathFilter = new System.Windows.Forms.Button();
			this.btnDelPathFilter = new System.Windows.Forms.Button();
			this.btnAddPathFilter = new System.Windows.Forms.Button();
			this.grpHistories = new System.Windows.Forms.GroupBox();
			this.nmuHistoriesCountProject = new System.Windows.Forms.NumericUpDown();
			this.chkHistoriesKeywordOption = new System.Windows.Forms.CheckBox();
			this.label22 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.nmuHistoriesCountKeyword = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.nmuHistoriesCountFileMask = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.nmuHistoriesCountPath = new System.Windows.Forms.NumericUpDown();
			this.grpCondFont = new System.Windows.Forms.GroupBox();
			this.btnCondFontRegEx = new System.Windows.Forms.Button();
			this.btnCondFontBase = new System.Windows.Forms.Button();
			this.fontlblCondRegex = new System.Windows.Forms.Label();
			this.fontlblCond = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.tabDisplay = new System.Windows.Forms.TabPage();
			this.selMainFormFixSplitPanel = new AlnoRio.ctl.WatermarkComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.grpList = new System.Windows.Forms.GroupBox();
			this.selListCopyOperation = new AlnoRio.ctl.WatermarkComboBox();
			this.btnListFontNomatch = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.btnListFont = new System.Windows.Forms.Button();
			this.fontlblListNomatch = new System.Windows.Forms.Label();
			this.chkFileListFullpath = new System.Windows.Forms.CheckBox();
			this.fontlblList = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.nmuTsvTabIndent = new System.Windows.Forms.NumericUpDown();
			this.grpPreview = new System.Windows.Forms.GroupBox();
			this.lblPreviewMaxSize = new System.Windows.Forms.Label();
			this.nmuPreviewMaxLineCount = new System.Windows.Forms.NumericUpDown();
			this.nmuPreviewMaxFileSize = new System.Windows.Forms.NumericUpDown();
			this.chkPreviewMatchUnderline = new System.Windows.Forms.CheckBox();
			this.label18 = new System.Windows.Forms.Label();
			this.chkPreviewExtractTab = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.nmuPreviewTabIndent = new System.Windows.Forms.NumericUpDown();
			this.btnPreviewFontMatch = new System.Windows.Forms.Button();
			this.btnPreviewFont = new System.Windows.Forms.Button();
			this.fontlblPreviewMatch = new System.Windows.Forms.Label();
			this.fontlblPreview = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.tabExtViewer1 = new System.Windows.Forms.TabPage();
			this.chkDefaultViewer4 = new System.Windows.Forms.CheckBox();
			this.grpBinaryViewer = new System.Windows.Forms.GroupBox();
			this.label29 = new System.Windows.Forms.Label();
			this.btnBinaryViewerPath = new System.Windows.Forms.Button();
			this.txtBinaryViewerOption = new AlnoRio.ctl.WatermarkTextBox();
			this.txtBinaryViewerPath = new AlnoRio.ctl.WatermarkTextBox();
			this.chkDefaultViewer3 = new System.Windows.Forms.CheckBox();
			this.chkDefaultViewer2 = new System.Windows.Forms.CheckBox();
			this.grpTxtViewer3 = new System.Windows.Forms.GroupBox();
			this.btnTextViewerPath3 = new System.Windows.Forms.Button();
			this.txtTextViewerColOption3 = new AlnoRio.ctl.WatermarkTextBox();
			this.txtTextViewerRowOption3 = new AlnoRio.ctl.WatermarkTextBox();
			this.txtTextViewerOption3 = new AlnoRio.ctl.WatermarkTextBox();
			this.label26 = new System.Windows.Forms.Label();
			this.txtTextViewerPath3 = new AlnoRio.ctl.WatermarkTextBox();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.grpTxtViewer2 = new System.Windows.Forms.GroupBox();
			this.btnTextViewerPath2 = new System.Windows.Forms.Button();
			this.txtTextViewerColOption2 = new AlnoRio.ctl.WatermarkTextBox();
			this.txtTextViewerRowOption2 = new AlnoRio.ctl.WatermarkTextBox();
			this.txtTextViewerOption2 = new AlnoRio.ctl.WatermarkTextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.txtTextViewerPath2 = new AlnoRio.ctl.WatermarkTextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.grpTxtViewer = new System.Windows.Forms.GroupBox();
			this.btnTextViewerPath = new System.Windows.Forms.Button();
			this.txtTextViewerColOption = new AlnoRio.ctl.WatermarkTextBox();
			this.txtTextViewerRowOption = new AlnoRio.ctl.WatermarkTextBox();
			this.txtTextViewerOption = new AlnoRio.ctl.WatermarkTextBox();
			this.lblTextViewerColOption = new System.Windows.Forms.Label();
			this.txtTextViewerPath = new AlnoRio.ctl.WatermarkTextBox();
			this.lblTextViewerRowOption = new System.Windows.Forms.Label();
			this.lblTextViewerOption = new System.Windows.Forms.Label();
			this.tabExtViewer2 = new System.Windows.Forms.TabPage();
			this.grpImageViewer = new System.Windows.Forms.GroupBox();
			this.label30 = new System.Windows.Forms.Label();
			this.btnImageViewerPath = new System.Windows.Forms.Button();
			this.txtImageViewerOption = new AlnoRio.ctl.WatermarkTextBox();
			this.txtImageViewerPath = new AlnoRio.ctl.WatermarkTextBox();
			this.grpZipViewer = new System.Windows.Forms.GroupBox();
			this.label31 = new System.Windows.Forms.Label();
			this.btnZipViewerPath = new System.Windows.Forms.Button();
			this.txtZipViewerOption = new AlnoRio.ctl.WatermarkTextBox();
			this.txtZipViewerPath = new AlnoRio.ctl.WatermarkTextBox();
			this.tabOther = new System.Windows.Forms.TabPage();
			this.grpEuc = new System.Windows.Forms.GroupBox();
			this.selLangEuc = new AlnoRio.ctl.WatermarkComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.grpHash = new System.Windows.Forms.GroupBox();
			this.selHashAlgorithm = new AlnoRio.ctl.WatermarkComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.grpStartShortcut = new System.Windows.Forms.GroupBox();
			this.chkQuickLaunchShortcut = new System.Windows.Forms.CheckBox();
			this.chkSendtoShortcut = new System.Windows.Forms.CheckBox();
			this.chkStartmenuShortcut = new System.Windows.Forms.CheckBox();
			this.chkDesktopShortcut = new System.Windows.Forms.CheckBox();
			this.chkMatchJumpUpper = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuMaxPreReadSizeMB)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabs.SuspendLayout();
			this.tabGrep.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuMaxFilesizeMB)).BeginInit();
			this.tabCond.SuspendLayout();
			this.grpPathFilter.SuspendLayout();
			this.grpHistories.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuHistoriesCountProject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nmuHistoriesCountKeyword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nmuHistoriesCountFileMask)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nmuHistoriesCountPath)).BeginInit();
			this.grpCondFont.SuspendLayout();
			this.tabDisplay.SuspendLayout();
			this.grpList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuTsvTabIndent)).BeginInit();
			this.grpPreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuPreviewMaxLineCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nmuPreviewMaxFileSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nmuPreviewTabIndent)).BeginInit();
			this.tabExtViewer1.SuspendLayout();
			this.grpBinaryViewer.SuspendLayout();
			this.grpTxtViewer3.SuspendLayout();
			this.grpTxtViewer2.SuspendLayout();
			this.grpTxtViewer.SuspendLayout();
			this.tabExtViewer2.SuspendLayout();
			this.grpImageViewer.SuspendLayout();
			this.grpZipViewer.SuspendLayout();
			this.tabOther.SuspendLayout();
			this.grpEuc.SuspendLayout();
			this.grpHash.SuspendLayout();
			this.grpStartShortcut.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnResetAll
			// 
			this.btnResetAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnResetAll.Location = new System.Drawing.Point(4, 321);
			this.btnResetAll.Name = "btnResetAll";
			this.btnResetAll.Size = new System.Drawing.Size(75, 23);
			this.btnResetAll.TabIndex = 3;
			this.btnResetAll.Text = "全てリセット";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(351, 321);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "設定保存(&O)";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(447, 321);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル";
			// 
			// tabs
			// 
			this.tabs.Controls.Add(this.tabGrep);
			this.tabs.Controls.Add(this.tabCond);
			this.tabs.Controls.Add(this.tabDisplay);
			this.tabs.Controls.Add(this.tabExtViewer1);
			this.tabs.Controls.Add(this.tabExtViewer2);
			this.tabs.Controls.Add(this.tabOther);
			this.tabs.Location = new System.Drawing.Point(4, 4);
			this.tabs.Name = "tabs";
			this.tabs.SelectedIndex = 0;
			this.tabs.Size = new System.Drawing.Size(526, 311);
			this.tabs.TabIndex = 0;
			// 
			// tabGrep
			// 
			this.tabGrep.Controls.Add(this.lblMaxFilesizeMB);
			this.tabGrep.Controls.Add(this.nmuMaxFilesizeMB);
			this.tabGrep.Controls.Add(this.lnkXdoc2txtUrl);
			this.tabGrep.Controls.Add(this.groupBox1);
			this.tabGrep.Controls.Add(this.groupBox2);
			this.tabGrep.Controls.Add(this.groupBox3);
			this.tabGrep.Location = new System.Drawing.Point(4, 22);
			this.tabGrep.Name = "tabGrep";
			this.tabGrep.Padding = new System.Windows.Forms.Padding(3);
			this.tabGrep.Size = new System.Drawing.Size(518, 285);
			this.tabGrep.TabIndex = 0;
			this.tabGrep.Text = "検索";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.nmuMaxPreReadSizeMB);
			this.groupBox1.Controls.Add(this.chkPreRead);
			this.groupBox1.Controls.Add(this.chkPreScanOnStartup);
			this.groupBox1.Controls.Add(this.chkPreScan);
			this.groupBox1.Location = new System.Drawing.Point(248, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(270, 96);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "事前走査設定";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(207, 63);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "M&Bまで";
			// 
			// nmuMaxPreReadSizeMB
			// 
			this.nmuMaxPreReadSizeMB.Location = new System.Drawing.Point(150, 61);
			this.nmuMaxPreReadSizeMB.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.nmuMaxPreReadSizeMB.Maximum = new decimal(new int[] {
            4096,
            0,
            0,
            0});
			this.nmuMaxPreReadSizeMB.Name = "nmuMaxPreReadSizeMB";
			this.nmuMaxPreReadSizeMB.Size = new System.Drawing.Size(54, 19);
			this.nmuMaxPreReadSizeMB.TabIndex = 4;
			this.nmuMaxPreReadSizeMB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuMaxPreReadSizeMB.ThousandsSeparator = true;
			this.nmuMaxPreReadSizeMB.Value = new decimal(new int[] {
            128,
            0,
            0,
            0});
			// 
			// chkPreRead
			// 
			this.chkPreRead.AutoSize = true;
			this.chkPreRead.Location = new System.Drawing.Point(22, 62);
			this.chkPreRead.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.chkPreRead.Name = "chkPreRead";
			this.chkPreRead.Size = new System.Drawing.Size(125, 16);
			this.chkPreRead.TabIndex = 2;
			this.chkPreRead.Text = "可能ならキャッシュ(&C)";
			// 
			// chkPreScanOnStartup
			// 
			this.chkPreScanOnStartup.AutoSize = true;
			this.chkPreScanOnStartup.Location = new System.Drawing.Point(22, 40);
			this.chkPreScanOnStartup.Name = "chkPreScanOnStartup";
			this.chkPreScanOnStartup.Size = new System.Drawing.Size(108, 16);
			this.chkPreScanOnStartup.TabIndex = 1;
			this.chkPreScanOnStartup.Text = "起動時も走査(&S)";
			// 
			// chkPreScan
			// 
			this.chkPreScan.AutoSize = true;
			this.chkPreScan.Location = new System.Drawing.Point(6, 18);
			this.chkPreScan.Name = "chkPreScan";
			this.chkPreScan.Size = new System.Drawing.Size(175, 16);
			this.chkPreScan.TabIndex = 0;
			this.chkPreScan.Text = "検索実行前に対象パス走査(&P)";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.selBinary1ByteCharCode);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.chkBinary2ByteCharCode);
			this.groupBox2.Location = new System.Drawing.Point(1, 31);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(241, 68);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "バイナリ検索設定";
			// 
			// selBinary1ByteCharCode
			// 
			this.selBinary1ByteCharCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selBinary1ByteCharCode.FormattingEnabled = true;
			this.selBinary1ByteCharCode.Location = new System.Drawing.Point(131, 18);
			this.selBinary1ByteCharCode.Name = "selBinary1ByteCharCode";
			this.selBinary1ByteCharCode.Size = new System.Drawing.Size(100, 20);
			this.selBinary1ByteCharCode.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 21);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(119, 12);
			this.label3.TabIndex = 0;
			this.label3.Text = "検索対象文字コード(&T)";
			// 
			// chkBinary2ByteCharCode
			// 
			this.chkBinary2ByteCharCode.AutoSize = true;
			this.chkBinary2ByteCharCode.Location = new System.Drawing.Point(6, 44);
			this.chkBinary2ByteCharCode.Name = "chkBinary2ByteCharCode";
			this.chkBinary2ByteCharCode.Size = new System.Drawing.Size(176, 16);
			this.chkBinary2ByteCharCode.TabIndex = 2;
			this.chkBinary2ByteCharCode.Text = "&Unicode(UTF16)文字列も検索";
			// 
			// lblMaxFilesizeMB
			// 
			this.lblMaxFilesizeMB.AutoSize = true;
			this.lblMaxFilesizeMB.Location = new System.Drawing.Point(53, 9);
			this.lblMaxFilesizeMB.Name = "lblMaxFilesizeMB";
			this.lblMaxFilesizeMB.Size = new System.Drawing.Size(159, 12);
			this.lblMaxFilesizeMB.TabIndex = 0;
			this.lblMaxFilesizeMB.Text = "&MB以上のファイルは検索スキップ";
			// 
			// nmuMaxFilesizeMB
			// 
			this.nmuMaxFilesizeMB.Location = new System.Drawing.Point(4, 6);
			this.nmuMaxFilesizeMB.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.nmuMaxFilesizeMB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nmuMaxFilesizeMB.Name = "nmuMaxFilesizeMB";
			this.nmuMaxFilesizeMB.Size = new System.Drawing.Size(44, 19);
			this.nmuMaxFilesizeMB.TabIndex = 1;
			this.nmuMaxFilesizeMB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuMaxFilesizeMB.ThousandsSeparator = true;
			this.nmuMaxFilesizeMB.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
			// 
			// lnkXdoc2txtUrl
			// 
			this.lnkXdoc2txtUrl.AutoSize = true;
			this.lnkXdoc2txtUrl.Location = new System.Drawing.Point(383, 105);
			this.lnkXdoc2txtUrl.Margin = new System.Windows.Forms.Padding(0);
			this.lnkXdoc2txtUrl.Name = "lnkXdoc2txtUrl";
			this.lnkXdoc2txtUrl.Size = new System.Drawing.Size(113, 12);
			this.lnkXdoc2txtUrl.TabIndex = 5;
			this.lnkXdoc2txtUrl.TabStop = true;
			this.lnkXdoc2txtUrl.Text = "xdoc2txtをダウンロード";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.clistXdoc2txtExtention);
			this.groupBox3.Controls.Add(this.btnXdoc2txt);
			this.groupBox3.Controls.Add(this.txtXdoc2txtIFilterExts);
			this.groupBox3.Controls.Add(this.txtXdoc2txtOption);
			this.groupBox3.Controls.Add(this.chkXdoc2txtUseIFilter);
			this.groupBox3.Controls.Add(this.txtXdoc2txtPath);
			this.groupBox3.Controls.Add(this.lblXdoc2txtExtension);
			this.groupBox3.Controls.Add(this.lblXdoc2txtOption);
			this.groupBox3.Controls.Add(this.lblXdoc2txtPath);
			this.groupBox3.Location = new System.Drawing.Point(1, 105);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(517, 180);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Office等検索設定　※xdoc2txt.exeを入手し、以下の場所に配置してください　　";
			// 
			// clistXdoc2txtExtention
			// 
			this.clistXdoc2txtExtention.FormattingEnabled = true;
			this.clistXdoc2txtExtention.Location = new System.Drawing.Point(87, 44);
			this.clistXdoc2txtExtention.Name = "clistXdoc2txtExtention";
			this.clistXdoc2txtExtention.Size = new System.Drawing.Size(200, 130);
			this.clistXdoc2txtExtention.TabIndex = 4;
			// 
			// btnXdoc2txt
			// 
			this.btnXdoc2txt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnXdoc2txt.Location = new System.Drawing.Point(486, 16);
			this.btnXdoc2txt.Name = "btnXdoc2txt";
			this.btnXdoc2txt.Size = new System.Drawing.Size(25, 23);
			this.btnXdoc2txt.TabIndex = 2;
			this.btnXdoc2txt.Text = "...";
			// 
			// txtXdoc2txtIFilterExts
			// 
			this.txtXdoc2txtIFilterExts.AcceptsReturn = true;
			this.txtXdoc2txtIFilterExts.Location = new System.Drawing.Point(343, 93);
			this.txtXdoc2txtIFilterExts.Multiline = true;
			this.txtXdoc2txtIFilterExts.Name = "txtXdoc2txtIFilterExts";
			this.txtXdoc2txtIFilterExts.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtXdoc2txtIFilterExts.Size = new System.Drawing.Size(168, 81);
			this.txtXdoc2txtIFilterExts.TabIndex = 8;
			// 
			// txtXdoc2txtOption
			// 
			this.txtXdoc2txtOption.Location = new System.Drawing.Point(381, 45);
			this.txtXdoc2txtOption.Name = "txtXdoc2txtOption";
			this.txtXdoc2txtOption.Size = new System.Drawing.Size(130, 19);
			this.txtXdoc2txtOption.TabIndex = 6;
			// 
			// chkXdoc2txtUseIFilter
			// 
			this.chkXdoc2txtUseIFilter.AutoSize = true;
			this.chkXdoc2txtUseIFilter.Location = new System.Drawing.Point(321, 71);
			this.chkXdoc2txtUseIFilter.Name = "chkXdoc2txtUseIFilter";
			this.chkXdoc2txtUseIFilter.Size = new System.Drawing.Size(190, 16);
			this.chkXdoc2txtUseIFilter.TabIndex = 7;
			this.chkXdoc2txtUseIFilter.Text = "以下の拡張子はiFilter「-i」使用(&i)";
			// 
			// txtXdoc2txtPath
			// 
			this.txtXdoc2txtPath.AllowDrop = true;
			this.txtXdoc2txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtXdoc2txtPath.Location = new System.Drawing.Point(87, 18);
			this.txtXdoc2txtPath.Name = "txtXdoc2txtPath";
			this.txtXdoc2txtPath.Size = new System.Drawing.Size(393, 19);
			this.txtXdoc2txtPath.TabIndex = 1;
			// 
			// lblXdoc2txtExtension
			// 
			this.lblXdoc2txtExtension.AutoSize = true;
			this.lblXdoc2txtExtension.Location = new System.Drawing.Point(18, 43);
			this.lblXdoc2txtExtension.Name = "lblXdoc2txtExtension";
			this.lblXdoc2txtExtension.Size = new System.Drawing.Size(63, 36);
			this.lblXdoc2txtExtension.TabIndex = 3;
			this.lblXdoc2txtExtension.Text = "検索対象\r\nファイル種類\r\n拡張子(&E)";
			// 
			// lblXdoc2txtOption
			// 
			this.lblXdoc2txtOption.AutoSize = true;
			this.lblXdoc2txtOption.Location = new System.Drawing.Point(302, 40);
			this.lblXdoc2txtOption.Name = "lblXdoc2txtOption";
			this.lblXdoc2txtOption.Size = new System.Drawing.Size(73, 24);
			this.lblXdoc2txtOption.TabIndex = 5;
			this.lblXdoc2txtOption.Text = "xdoc2txt起動\r\nパラメータ(&A)";
			// 
			// lblXdoc2txtPath
			// 
			this.lblXdoc2txtPath.AutoSize = true;
			this.lblXdoc2txtPath.Location = new System.Drawing.Point(6, 21);
			this.lblXdoc2txtPath.Name = "lblXdoc2txtPath";
			this.lblXdoc2txtPath.Size = new System.Drawing.Size(75, 12);
			this.lblXdoc2txtPath.TabIndex = 0;
			this.lblXdoc2txtPath.Text = "配置先パス(&X)";
			// 
			// tabCond
			// 
			this.tabCond.Controls.Add(this.grpPathFilter);
			this.tabCond.Controls.Add(this.grpHistories);
			this.tabCond.Controls.Add(this.grpCondFont);
			this.tabCond.Location = new System.Drawing.Point(4, 22);
			this.tabCond.Name = "tabCond";
			this.tabCond.Padding = new System.Windows.Forms.Padding(3);
			this.tabCond.Size = new System.Drawing.Size(518, 285);
			this.tabCond.TabIndex = 5;
			this.tabCond.Text = "条件入力";
			// 
			// grpPathFilter
			// 
			this.grpPathFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.grpPathFilter.Controls.Add(this.txtPathFilterDesc);
			this.grpPathFilter.Controls.Add(this.txtPathFilterName);
			this.grpPathFilter.Controls.Add(this.lboxPathFilters);
			this.grpPathFilter.Controls.Add(this.label20);
			this.grpPathFilter.Controls.Add(this.btnRenamePathFilter);
			this.grpPathFilter.Controls.Add(this.btnDelPathFilter);
			this.grpPathFilter.Controls.Add(this.btnAddPathFilter);
			this.grpPathFilter.Location = new System.Drawing.Point(285, 3);
			this.grpPathFilter.Name = "grpPathFilter";
			this.grpPathFilter.Size = new System.Drawing.Size(233, 282);
			this.grpPathFilter.TabIndex = 2;
			this.grpPathFilter.TabStop = false;
			this.grpPathFilter.Text = "フィルタ設定一覧(&L)";
			// 
			// txtPathFilterDesc
			// 
			this.txtPathFilterDesc.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F);
			this.txtPathFilterDesc.Location = new System.Drawing.Point(6, 150);
			this.txtPathFilterDesc.Multiline = true;
			this.txtPathFilterDesc.Name = "txtPathFilterDesc";
			this.txtPathFilterDesc.ReadOnly = true;
			this.txtPathFilterDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtPathFilterDesc.Size = new System.Drawing.Size(216, 126);
			this.txtPathFilterDesc.TabIndex = 6;
			this.txtPathFilterDesc.TabStop = false;
			// 
			// txtPathFilterName
			// 
			this.txtPathFilterName.Enabled = false;
			this.txtPathFilterName.Location = new System.Drawing.Point(6, 125);
			this.txtPathFilterName.MaxLength = 24;
			this.txtPathFilterName.Name = "txtPathFilterName";
			this.txtPathFilterName.Size = new System.Drawing.Size(150, 19);
			this.txtPathFilterName.TabIndex = 4;
			// 
			// lboxPathFilters
			// 
			this.lboxPathFilters.FormattingEnabled = true;
			this.lboxPathFilters.ItemHeight = 12;
			this.lboxPathFilters.Location = new System.Drawing.Point(6, 18);
			this.lboxPathFilters.Name = "lboxPathFilters";
			this.lboxPathFilters.Size = new System.Drawing.Size(150, 76);
			this.lboxPathFilters.TabIndex = 0;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(6, 110);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(131, 12);
			this.label20.TabIndex = 3;
			this.label20.Text = "選択したフィルタの詳細(&M)";
			// 
			// btnRenamePathFilter
			// 
			this.btnRenamePathFilter.Enabled = false;
			this.btnRenamePathFilter.Location = new System.Drawing.Point(162, 123);
			this.btnRenamePathFilter.Name = "btnRenamePathFilter";
			this.btnRenamePathFilter.Size = new System.Drawing.Size(60, 23);
			this.btnRenamePathFilter.TabIndex = 5;
			this.btnRenamePathFilter.Text = "改名(&R)";
			// 
			// btnDelPathFilter
			// 
			this.btnDelPathFilter.Enabled = false;
			this.btnDelPathFilter.Location = new System.Drawing.Point(162, 71);
			this.btnDelPathFilter.Name = "btnDelPathFilter";
			this.btnDelPathFilter.Size = new System.Drawing.Size(60, 23);
			this.btnDelPathFilter.TabIndex = 2;
			this.btnDelPathFilter.Text = "削除(&D)";
			// 
			// btnAddPathFilter
			// 
			this.btnAddPathFilter.Location = new System.Drawing.Point(162, 18);
			this.btnAddPathFilter.Name = "btnAddPathFilter";
			this.btnAddPathFilter.Size = new System.Drawing.Size(60, 23);
			this.btnAddPathFilter.TabIndex = 1;
			this.btnAddPathFilter.Text = "追加(&A)";
			// 
			// grpHistories
			// 
			this.grpHistories.Controls.Add(this.label22);
			this.grpHistories.Controls.Add(this.nmuHistoriesCountProject);
			this.grpHistories.Controls.Add(this.chkHistoriesKeywordOption);
			this.grpHistories.Controls.Add(this.label19);
			this.grpHistories.Controls.Add(this.label14);
			this.grpHistories.Controls.Add(this.label13);
			this.grpHistories.Controls.Add(this.nmuHistoriesCountKeyword);
			this.grpHistories.Controls.Add(this.nmuHistoriesCountFileMask);
			this.grpHistories.Controls.Add(this.nmuHistoriesCountPath);
			this.grpHistories.Location = new System.Drawing.Point(0, 98);
			this.grpHistories.Name = "grpHistories";
			this.grpHistories.Size = new System.Drawing.Size(279, 139);
			this.grpHistories.TabIndex = 1;
			this.grpHistories.TabStop = false;
			this.grpHistories.Text = "履歴保持数";
			// 
			// nmuHistoriesCountProject
			// 
			this.nmuHistoriesCountProject.Location = new System.Drawing.Point(104, 101);
			this.nmuHistoriesCountProject.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.nmuHistoriesCountProject.Name = "nmuHistoriesCountProject";
			this.nmuHistoriesCountProject.Size = new System.Drawing.Size(40, 19);
			this.nmuHistoriesCountProject.TabIndex = 8;
			this.nmuHistoriesCountProject.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuHistoriesCountProject.ThousandsSeparator = true;
			this.nmuHistoriesCountProject.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// chkHistoriesKeywordOption
			// 
			this.chkHistoriesKeywordOption.AutoSize = true;
			this.chkHistoriesKeywordOption.Location = new System.Drawing.Point(151, 63);
			this.chkHistoriesKeywordOption.Name = "chkHistoriesKeywordOption";
			this.chkHistoriesKeywordOption.Size = new System.Drawing.Size(118, 28);
			this.chkHistoriesKeywordOption.TabIndex = 6;
			this.chkHistoriesKeywordOption.Text = "ワイルドカードなどの\r\nオプションも復元(&W)";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(6, 103);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(95, 12);
			this.label22.TabIndex = 7;
			this.label22.Text = "検索プロジェクト(&P)";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(6, 70);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(93, 12);
			this.label19.TabIndex = 4;
			this.label19.Text = "検索キーワード(&Q)";
			// 
			// nmuHistoriesCountKeyword
			// 
			this.nmuHistoriesCountKeyword.Location = new System.Drawing.Point(104, 68);
			this.nmuHistoriesCountKeyword.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.nmuHistoriesCountKeyword.Name = "nmuHistoriesCountKeyword";
			this.nmuHistoriesCountKeyword.Size = new System.Drawing.Size(40, 19);
			this.nmuHistoriesCountKeyword.TabIndex = 5;
			this.nmuHistoriesCountKeyword.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuHistoriesCountKeyword.ThousandsSeparator = true;
			this.nmuHistoriesCountKeyword.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(6, 45);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(81, 12);
			this.label14.TabIndex = 2;
			this.label14.Text = "ファイルマスク(&N)";
			// 
			// nmuHistoriesCountFileMask
			// 
			this.nmuHistoriesCountFileMask.Location = new System.Drawing.Point(104, 43);
			this.nmuHistoriesCountFileMask.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.nmuHistoriesCountFileMask.Name = "nmuHistoriesCountFileMask";
			this.nmuHistoriesCountFileMask.Size = new System.Drawing.Size(40, 19);
			this.nmuHistoriesCountFileMask.TabIndex = 3;
			this.nmuHistoriesCountFileMask.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuHistoriesCountFileMask.ThousandsSeparator = true;
			this.nmuHistoriesCountFileMask.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(6, 20);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(63, 12);
			this.label13.TabIndex = 0;
			this.label13.Text = "対象パス(&F)";
			// 
			// nmuHistoriesCountPath
			// 
			this.nmuHistoriesCountPath.Location = new System.Drawing.Point(104, 18);
			this.nmuHistoriesCountPath.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.nmuHistoriesCountPath.Name = "nmuHistoriesCountPath";
			this.nmuHistoriesCountPath.Size = new System.Drawing.Size(40, 19);
			this.nmuHistoriesCountPath.TabIndex = 1;
			this.nmuHistoriesCountPath.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuHistoriesCountPath.ThousandsSeparator = true;
			this.nmuHistoriesCountPath.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// grpCondFont
			// 
			this.grpCondFont.Controls.Add(this.btnCondFontRegEx);
			this.grpCondFont.Controls.Add(this.btnCondFontBase);
			this.grpCondFont.Controls.Add(this.fontlblCondRegex);
			this.grpCondFont.Controls.Add(this.fontlblCond);
			this.grpCondFont.Controls.Add(this.label7);
			this.grpCondFont.Controls.Add(this.label6);
			this.grpCondFont.Location = new System.Drawing.Point(0, 3);
			this.grpCondFont.Name = "grpCondFont";
			this.grpCondFont.Size = new System.Drawing.Size(279, 89);
			this.grpCondFont.TabIndex = 0;
			this.grpCondFont.TabStop = false;
			this.grpCondFont.Text = "入力フォント";
			// 
			// btnCondFontRegEx
			// 
			this.btnCondFontRegEx.Location = new System.Drawing.Point(243, 44);
			this.btnCondFontRegEx.Name = "btnCondFontRegEx";
			this.btnCondFontRegEx.Size = new System.Drawing.Size(25, 23);
			this.btnCondFontRegEx.TabIndex = 5;
			this.btnCondFontRegEx.Text = "...";
			// 
			// btnCondFontBase
			// 
			this.btnCondFontBase.Location = new System.Drawing.Point(243, 17);
			this.btnCondFontBase.Name = "btnCondFontBase";
			this.btnCondFontBase.Size = new System.Drawing.Size(25, 23);
			this.btnCondFontBase.TabIndex = 2;
			this.btnCondFontBase.Text = "...";
			// 
			// fontlblCondRegex
			// 
			this.fontlblCondRegex.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fontlblCondRegex.BackColor = System.Drawing.SystemColors.Window;
			this.fontlblCondRegex.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fontlblCondRegex.Location = new System.Drawing.Point(89, 43);
			this.fontlblCondRegex.Margin = new System.Windows.Forms.Padding(1);
			this.fontlblCondRegex.Name = "fontlblCondRegex";
			this.fontlblCondRegex.Size = new System.Drawing.Size(150, 25);
			this.fontlblCondRegex.TabIndex = 4;
			this.fontlblCondRegex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fontlblCond
			// 
			this.fontlblCond.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fontlblCond.BackColor = System.Drawing.SystemColors.Window;
			this.fontlblCond.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fontlblCond.Location = new System.Drawing.Point(89, 16);
			this.fontlblCond.Margin = new System.Windows.Forms.Padding(1);
			this.fontlblCond.Name = "fontlblCond";
			this.fontlblCond.Size = new System.Drawing.Size(150, 25);
			this.fontlblCond.TabIndex = 1;
			this.fontlblCond.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 49);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(79, 12);
			this.label7.TabIndex = 3;
			this.label7.Text = "正規表現時(&2)";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 22);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(43, 12);
			this.label6.TabIndex = 0;
			this.label6.Text = "通常(&1)";
			// 
			// tabDisplay
			// 
			this.tabDisplay.Controls.Add(this.selMainFormFixSplitPanel);
			this.tabDisplay.Controls.Add(this.label2);
			this.tabDisplay.Controls.Add(this.grpList);
			this.tabDisplay.Controls.Add(this.grpPreview);
			this.tabDisplay.Location = new System.Drawing.Point(4, 22);
			this.tabDisplay.Name = "tabDisplay";
			this.tabDisplay.Padding = new System.Windows.Forms.Padding(3);
			this.tabDisplay.Size = new System.Drawing.Size(518, 285);
			this.tabDisplay.TabIndex = 1;
			this.tabDisplay.Text = "結果表示";
			// 
			// selMainFormFixSplitPanel
			// 
			this.selMainFormFixSplitPanel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selMainFormFixSplitPanel.FormattingEnabled = true;
			this.selMainFormFixSplitPanel.Location = new System.Drawing.Point(172, 6);
			this.selMainFormFixSplitPanel.Name = "selMainFormFixSplitPanel";
			this.selMainFormFixSplitPanel.Size = new System.Drawing.Size(120, 20);
			this.selMainFormFixSplitPanel.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(159, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = "一覧／プレビュー表示分割幅(&L)";
			// 
			// grpList
			// 
			this.grpList.Controls.Add(this.selListCopyOperation);
			this.grpList.Controls.Add(this.btnListFontNomatch);
			this.grpList.Controls.Add(this.label4);
			this.grpList.Controls.Add(this.btnListFont);
			this.grpList.Controls.Add(this.fontlblListNomatch);
			this.grpList.Controls.Add(this.chkFileListFullpath);
			this.grpList.Controls.Add(this.fontlblList);
			this.grpList.Controls.Add(this.label11);
			this.grpList.Controls.Add(this.label12);
			this.grpList.Controls.Add(this.label21);
			this.grpList.Controls.Add(this.nmuTsvTabIndent);
			this.grpList.Location = new System.Drawing.Point(0, 26);
			this.grpList.Name = "grpList";
			this.grpList.Size = new System.Drawing.Size(518, 108);
			this.grpList.TabIndex = 2;
			this.grpList.TabStop = false;
			this.grpList.Text = "一覧表示";
			// 
			// selListCopyOperation
			// 
			this.selListCopyOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selListCopyOperation.FormattingEnabled = true;
			this.selListCopyOperation.Location = new System.Drawing.Point(73, 57);
			this.selListCopyOperation.Name = "selListCopyOperation";
			this.selListCopyOperation.Size = new System.Drawing.Size(160, 20);
			this.selListCopyOperation.TabIndex = 3;
			// 
			// btnListFontNomatch
			// 
			this.btnListFontNomatch.Location = new System.Drawing.Point(475, 43);
			this.btnListFontNomatch.Name = "btnListFontNomatch";
			this.btnListFontNomatch.Size = new System.Drawing.Size(25, 23);
			this.btnListFontNomatch.TabIndex = 9;
			this.btnListFontNomatch.Text = "...";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 42);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 12);
			this.label4.TabIndex = 2;
			this.label4.Text = "標準コピー動作(&C)";
			// 
			// btnListFont
			// 
			this.btnListFont.Location = new System.Drawing.Point(475, 16);
			this.btnListFont.Name = "btnListFont";
			this.btnListFont.Size = new System.Drawing.Size(25, 23);
			this.btnListFont.TabIndex = 6;
			this.btnListFont.Text = "...";
			// 
			// fontlblListNomatch
			// 
			this.fontlblListNomatch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fontlblListNomatch.BackColor = System.Drawing.SystemColors.Window;
			this.fontlblListNomatch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fontlblListNomatch.Location = new System.Drawing.Point(321, 42);
			this.fontlblListNomatch.Margin = new System.Windows.Forms.Padding(1);
			this.fontlblListNomatch.Name = "fontlblListNomatch";
			this.fontlblListNomatch.Size = new System.Drawing.Size(150, 25);
			this.fontlblListNomatch.TabIndex = 8;
			this.fontlblListNomatch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkFileListFullpath
			// 
			this.chkFileListFullpath.AutoSize = true;
			this.chkFileListFullpath.Location = new System.Drawing.Point(6, 83);
			this.chkFileListFullpath.Name = "chkFileListFullpath";
			this.chkFileListFullpath.Size = new System.Drawing.Size(143, 16);
			this.chkFileListFullpath.TabIndex = 2;
			this.chkFileListFullpath.Text = "フルパスで場所を表示(&F)";
			// 
			// fontlblList
			// 
			this.fontlblList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fontlblList.BackColor = System.Drawing.SystemColors.Window;
			this.fontlblList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fontlblList.Location = new System.Drawing.Point(321, 15);
			this.fontlblList.Margin = new System.Windows.Forms.Padding(1);
			this.fontlblList.Name = "fontlblList";
			this.fontlblList.Size = new System.Drawing.Size(150, 25);
			this.fontlblList.TabIndex = 5;
			this.fontlblList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(243, 48);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(74, 12);
			this.label11.TabIndex = 7;
			this.label11.Text = "合致なし時(&2)";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(241, 21);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(76, 12);
			this.label12.TabIndex = 4;
			this.label12.Text = "表示フォント(&1)";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(6, 21);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(187, 12);
			this.label21.TabIndex = 0;
			this.label21.Text = "TSVコピー／出力時のTAB展開幅(&V)";
			// 
			// nmuTsvTabIndent
			// 
			this.nmuTsvTabIndent.Location = new System.Drawing.Point(199, 19);
			this.nmuTsvTabIndent.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
			this.nmuTsvTabIndent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nmuTsvTabIndent.Name = "nmuTsvTabIndent";
			this.nmuTsvTabIndent.Size = new System.Drawing.Size(34, 19);
			this.nmuTsvTabIndent.TabIndex = 1;
			this.nmuTsvTabIndent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuTsvTabIndent.ThousandsSeparator = true;
			this.nmuTsvTabIndent.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			// 
			// grpPreview
			// 
			this.grpPreview.Controls.Add(this.chkMatchJumpUpper);
			this.grpPreview.Controls.Add(this.lblPreviewMaxSize);
			this.grpPreview.Controls.Add(this.nmuPreviewMaxLineCount);
			this.grpPreview.Controls.Add(this.nmuPreviewMaxFileSize);
			this.grpPreview.Controls.Add(this.chkPreviewMatchUnderline);
			this.grpPreview.Controls.Add(this.label18);
			this.grpPreview.Controls.Add(this.chkPreviewExtractTab);
			this.grpPreview.Controls.Add(this.label5);
			this.grpPreview.Controls.Add(this.label17);
			this.grpPreview.Controls.Add(this.nmuPreviewTabIndent);
			this.grpPreview.Controls.Add(this.btnPreviewFontMatch);
			this.grpPreview.Controls.Add(this.btnPreviewFont);
			this.grpPreview.Controls.Add(this.fontlblPreviewMatch);
			this.grpPreview.Controls.Add(this.fontlblPreview);
			this.grpPreview.Controls.Add(this.label15);
			this.grpPreview.Controls.Add(this.label16);
			this.grpPreview.Location = new System.Drawing.Point(0, 140);
			this.grpPreview.Name = "grpPreview";
			this.grpPreview.Size = new System.Drawing.Size(518, 117);
			this.grpPreview.TabIndex = 3;
			this.grpPreview.TabStop = false;
			this.grpPreview.Text = "プレビュー表示";
			// 
			// lblPreviewMaxSize
			// 
			this.lblPreviewMaxSize.AutoSize = true;
			this.lblPreviewMaxSize.Location = new System.Drawing.Point(6, 48);
			this.lblPreviewMaxSize.Name = "lblPreviewMaxSize";
			this.lblPreviewMaxSize.Size = new System.Drawing.Size(121, 12);
			this.lblPreviewMaxSize.TabIndex = 3;
			this.lblPreviewMaxSize.Text = "即時全行プレビュー上限";
			// 
			// nmuPreviewMaxLineCount
			// 
			this.nmuPreviewMaxLineCount.Location = new System.Drawing.Point(120, 71);
			this.nmuPreviewMaxLineCount.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.nmuPreviewMaxLineCount.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this.nmuPreviewMaxLineCount.Name = "nmuPreviewMaxLineCount";
			this.nmuPreviewMaxLineCount.Size = new System.Drawing.Size(64, 19);
			this.nmuPreviewMaxLineCount.TabIndex = 7;
			this.nmuPreviewMaxLineCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuPreviewMaxLineCount.ThousandsSeparator = true;
			this.nmuPreviewMaxLineCount.Value = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			// 
			// nmuPreviewMaxFileSize
			// 
			this.nmuPreviewMaxFileSize.Location = new System.Drawing.Point(130, 46);
			this.nmuPreviewMaxFileSize.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.nmuPreviewMaxFileSize.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.nmuPreviewMaxFileSize.Name = "nmuPreviewMaxFileSize";
			this.nmuPreviewMaxFileSize.Size = new System.Drawing.Size(54, 19);
			this.nmuPreviewMaxFileSize.TabIndex = 5;
			this.nmuPreviewMaxFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuPreviewMaxFileSize.ThousandsSeparator = true;
			this.nmuPreviewMaxFileSize.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
			// 
			// chkPreviewMatchUnderline
			// 
			this.chkPreviewMatchUnderline.AutoSize = true;
			this.chkPreviewMatchUnderline.Location = new System.Drawing.Point(321, 72);
			this.chkPreviewMatchUnderline.Name = "chkPreviewMatchUnderline";
			this.chkPreviewMatchUnderline.Size = new System.Drawing.Size(157, 16);
			this.chkPreviewMatchUnderline.TabIndex = 14;
			this.chkPreviewMatchUnderline.Text = "選択合致行を強調表示(&U)";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(187, 73);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(33, 12);
			this.label18.TabIndex = 6;
			this.label18.Text = "行(&R)";
			// 
			// chkPreviewExtractTab
			// 
			this.chkPreviewExtractTab.AutoSize = true;
			this.chkPreviewExtractTab.Location = new System.Drawing.Point(109, 20);
			this.chkPreviewExtractTab.Name = "chkPreviewExtractTab";
			this.chkPreviewExtractTab.Size = new System.Drawing.Size(110, 16);
			this.chkPreviewExtractTab.TabIndex = 2;
			this.chkPreviewExtractTab.Text = "スペースに展開(&S)";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(187, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(36, 12);
			this.label5.TabIndex = 4;
			this.label5.Text = "&KByte";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(6, 21);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(60, 12);
			this.label17.TabIndex = 0;
			this.label17.Text = "&Tab表示幅";
			// 
			// nmuPreviewTabIndent
			// 
			this.nmuPreviewTabIndent.Location = new System.Drawing.Point(69, 19);
			this.nmuPreviewTabIndent.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
			this.nmuPreviewTabIndent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nmuPreviewTabIndent.Name = "nmuPreviewTabIndent";
			this.nmuPreviewTabIndent.Size = new System.Drawing.Size(34, 19);
			this.nmuPreviewTabIndent.TabIndex = 1;
			this.nmuPreviewTabIndent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nmuPreviewTabIndent.ThousandsSeparator = true;
			this.nmuPreviewTabIndent.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			// 
			// btnPreviewFontMatch
			// 
			this.btnPreviewFontMatch.Location = new System.Drawing.Point(475, 43);
			this.btnPreviewFontMatch.Name = "btnPreviewFontMatch";
			this.btnPreviewFontMatch.Size = new System.Drawing.Size(25, 23);
			this.btnPreviewFontMatch.TabIndex = 13;
			this.btnPreviewFontMatch.Text = "...";
			// 
			// btnPreviewFont
			// 
			this.btnPreviewFont.Location = new System.Drawing.Point(475, 16);
			this.btnPreviewFont.Name = "btnPreviewFont";
			this.btnPreviewFont.Size = new System.Drawing.Size(25, 23);
			this.btnPreviewFont.TabIndex = 10;
			this.btnPreviewFont.Text = "...";
			// 
			// fontlblPreviewMatch
			// 
			this.fontlblPreviewMatch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fontlblPreviewMatch.BackColor = System.Drawing.SystemColors.Window;
			this.fontlblPreviewMatch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fontlblPreviewMatch.Location = new System.Drawing.Point(321, 42);
			this.fontlblPreviewMatch.Margin = new System.Windows.Forms.Padding(1);
			this.fontlblPreviewMatch.Name = "fontlblPreviewMatch";
			this.fontlblPreviewMatch.Size = new System.Drawing.Size(150, 25);
			this.fontlblPreviewMatch.TabIndex = 12;
			this.fontlblPreviewMatch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fontlblPreview
			// 
			this.fontlblPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fontlblPreview.BackColor = System.Drawing.SystemColors.Window;
			this.fontlblPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fontlblPreview.Location = new System.Drawing.Point(321, 15);
			this.fontlblPreview.Margin = new System.Windows.Forms.Padding(1);
			this.fontlblPreview.Name = "fontlblPreview";
			this.fontlblPreview.Size = new System.Drawing.Size(150, 25);
			this.fontlblPreview.TabIndex = 9;
			this.fontlblPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(238, 48);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(79, 12);
			this.label15.TabIndex = 11;
			this.label15.Text = "強調表示時(&4)";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(241, 21);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(76, 12);
			this.label16.TabIndex = 8;
			this.label16.Text = "表示フォント(&3)";
			// 
			// tabExtViewer1
			// 
			this.tabExtViewer1.Controls.Add(this.chkDefaultViewer4);
			this.tabExtViewer1.Controls.Add(this.grpBinaryViewer);
			this.tabExtViewer1.Controls.Add(this.chkDefaultViewer3);
			this.tabExtViewer1.Controls.Add(this.chkDefaultViewer2);
			this.tabExtViewer1.Controls.Add(this.grpTxtViewer3);
			this.tabExtViewer1.Controls.Add(this.grpTxtViewer2);
			this.tabExtViewer1.Controls.Add(this.grpTxtViewer);
			this.tabExtViewer1.Location = new System.Drawing.Point(4, 22);
			this.tabExtViewer1.Name = "tabExtViewer1";
			this.tabExtViewer1.Padding = new System.Windows.Forms.Padding(3);
			this.tabExtViewer1.Size = new System.Drawing.Size(518, 285);
			this.tabExtViewer1.TabIndex = 6;
			this.tabExtViewer1.Text = "外部ビューア1";
			// 
			// chkDefaultViewer4
			// 
			this.chkDefaultViewer4.AutoSize = true;
			this.chkDefaultViewer4.Location = new System.Drawing.Point(348, 225);
			this.chkDefaultViewer4.Name = "chkDefaultViewer4";
			this.chkDefaultViewer4.Size = new System.Drawing.Size(150, 16);
			this.chkDefaultViewer4.TabIndex = 6;
			this.chkDefaultViewer4.Text = "既定外部ビューアにする(&X)";
			// 
			// grpBinaryViewer
			// 
			this.grpBinaryViewer.Controls.Add(this.label29);
			this.grpBinaryViewer.Controls.Add(this.btnBinaryViewerPath);
			this.grpBinaryViewer.Controls.Add(this.txtBinaryViewerOption);
			this.grpBinaryViewer.Controls.Add(this.txtBinaryViewerPath);
			this.grpBinaryViewer.Location = new System.Drawing.Point(0, 225);
			this.grpBinaryViewer.Name = "grpBinaryViewer";
			this.grpBinaryViewer.Size = new System.Drawing.Size(518, 60);
			this.grpBinaryViewer.TabIndex = 5;
			this.grpBinaryViewer.TabStop = false;
			this.grpBinaryViewer.Text = "外部ビューアとして使用するバイナリエディタのexeファイル(&B)";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(412, 20);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(88, 12);
			this.label29.TabIndex = 2;
			this.label29.Text = "起動オプション(&A)";
			// 
			// btnBinaryViewerPath
			// 
			this.btnBinaryViewerPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBinaryViewerPath.Location = new System.Drawing.Point(381, 20);
			this.btnBinaryViewerPath.Name = "btnBinaryViewerPath";
			this.btnBinaryViewerPath.Size = new System.Drawing.Size(25, 23);
			this.btnBinaryViewerPath.TabIndex = 1;
			this.btnBinaryViewerPath.Text = "...";
			// 
			// txtBinaryViewerOption
			// 
			this.txtBinaryViewerOption.Location = new System.Drawing.Point(412, 35);
			this.txtBinaryViewerOption.Name = "txtBinaryViewerOption";
			this.txtBinaryViewerOption.Size = new System.Drawing.Size(100, 19);
			this.txtBinaryViewerOption.TabIndex = 3;
			// 
			// txtBinaryViewerPath
			// 
			this.txtBinaryViewerPath.AllowDrop = true;
			this.txtBinaryViewerPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtBinaryViewerPath.Location = new System.Drawing.Point(6, 20);
			this.txtBinaryViewerPath.Name = "txtBinaryViewerPath";
			this.txtBinaryViewerPath.Size = new System.Drawing.Size(369, 19);
			this.txtBinaryViewerPath.TabIndex = 0;
			// 
			// chkDefaultViewer3
			// 
			this.chkDefaultViewer3.AutoSize = true;
			this.chkDefaultViewer3.Location = new System.Drawing.Point(348, 150);
			this.chkDefaultViewer3.Name = "chkDefaultViewer3";
			this.chkDefaultViewer3.Size = new System.Drawing.Size(150, 16);
			this.chkDefaultViewer3.TabIndex = 4;
			this.chkDefaultViewer3.Text = "既定外部ビューアにする(&T)";
			// 
			// chkDefaultViewer2
			// 
			this.chkDefaultViewer2.AutoSize = true;
			this.chkDefaultViewer2.Location = new System.Drawing.Point(348, 76);
			this.chkDefaultViewer2.Name = "chkDefaultViewer2";
			this.chkDefaultViewer2.Size = new System.Drawing.Size(150, 16);
			this.chkDefaultViewer2.TabIndex = 2;
			this.chkDefaultViewer2.Text = "既定外部ビューアにする(&S)";
			// 
			// grpTxtViewer3
			// 
			this.grpTxtViewer3.Controls.Add(this.btnTextViewerPath3);
			this.grpTxtViewer3.Controls.Add(this.txtTextViewerColOption3);
			this.grpTxtViewer3.Controls.Add(this.txtTextViewerRowOption3);
			this.grpTxtViewer3.Controls.Add(this.txtTextViewerOption3);
			this.grpTxtViewer3.Controls.Add(this.label26);
			this.grpTxtViewer3.Controls.Add(this.txtTextViewerPath3);
			this.grpTxtViewer3.Controls.Add(this.label27);
			this.grpTxtViewer3.Controls.Add(this.label28);
			this.grpTxtViewer3.Location = new System.Drawing.Point(0, 151);
			this.grpTxtViewer3.Name = "grpTxtViewer3";
			this.grpTxtViewer3.Size = new System.Drawing.Size(518, 68);
			this.grpTxtViewer3.TabIndex = 3;
			this.grpTxtViewer3.TabStop = false;
			this.grpTxtViewer3.Text = "「テキストビューアその3」として使用するテキストエディタのexeファイル(&3)　　";
			// 
			// btnTextViewerPath3
			// 
			this.btnTextViewerPath3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTextViewerPath3.Location = new System.Drawing.Point(381, 20);
			this.btnTextViewerPath3.Name = "btnTextViewerPath3";
			this.btnTextViewerPath3.Size = new System.Drawing.Size(25, 23);
			this.btnTextViewerPath3.TabIndex = 1;
			this.btnTextViewerPath3.Text = "...";
			// 
			// txtTextViewerColOption3
			// 
			this.txtTextViewerColOption3.Location = new System.Drawing.Point(300, 43);
			this.txtTextViewerColOption3.Name = "txtTextViewerColOption3";
			this.txtTextViewerColOption3.Size = new System.Drawing.Size(75, 19);
			this.txtTextViewerColOption3.TabIndex = 7;
			// 
			// txtTextViewerRowOption3
			// 
			this.txtTextViewerRowOption3.Location = new System.Drawing.Point(156, 43);
			this.txtTextViewerRowOption3.Name = "txtTextViewerRowOption3";
			this.txtTextViewerRowOption3.Size = new System.Drawing.Size(75, 19);
			this.txtTextViewerRowOption3.TabIndex = 5;
			// 
			// txtTextViewerOption3
			// 
			this.txtTextViewerOption3.Location = new System.Drawing.Point(412, 35);
			this.txtTextViewerOption3.Name = "txtTextViewerOption3";
			this.txtTextViewerOption3.Size = new System.Drawing.Size(100, 19);
			this.txtTextViewerOption3.TabIndex = 3;
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(237, 46);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(57, 12);
			this.label26.TabIndex = 6;
			this.label26.Text = "列指定(&C)";
			// 
			// txtTextViewerPath3
			// 
			this.txtTextViewerPath3.AllowDrop = true;
			this.txtTextViewerPath3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtTextViewerPath3.Location = new System.Drawing.Point(6, 20);
			this.txtTextViewerPath3.Name = "txtTextViewerPath3";
			this.txtTextViewerPath3.Size = new System.Drawing.Size(369, 19);
			this.txtTextViewerPath3.TabIndex = 0;
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(93, 46);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(57, 12);
			this.label27.TabIndex = 4;
			this.label27.Text = "行指定(&R)";
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(412, 20);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(88, 12);
			this.label28.TabIndex = 2;
			this.label28.Text = "起動オプション(&A)";
			// 
			// grpTxtViewer2
			// 
			this.grpTxtViewer2.Controls.Add(this.btnTextViewerPath2);
			this.grpTxtViewer2.Controls.Add(this.txtTextViewerColOption2);
			this.grpTxtViewer2.Controls.Add(this.txtTextViewerRowOption2);
			this.grpTxtViewer2.Controls.Add(this.txtTextViewerOption2);
			this.grpTxtViewer2.Controls.Add(this.label23);
			this.grpTxtViewer2.Controls.Add(this.txtTextViewerPath2);
			this.grpTxtViewer2.Controls.Add(this.label24);
			this.grpTxtViewer2.Controls.Add(this.label25);
			this.grpTxtViewer2.Location = new System.Drawing.Point(0, 77);
			this.grpTxtViewer2.Name = "grpTxtViewer2";
			this.grpTxtViewer2.Size = new System.Drawing.Size(518, 68);
			this.grpTxtViewer2.TabIndex = 1;
			this.grpTxtViewer2.TabStop = false;
			this.grpTxtViewer2.Text = "「テキストビューアその2」として使用するテキストエディタのexeファイル(&2)　　";
			// 
			// btnTextViewerPath2
			// 
			this.btnTextViewerPath2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTextViewerPath2.Location = new System.Drawing.Point(381, 20);
			this.btnTextViewerPath2.Name = "btnTextViewerPath2";
			this.btnTextViewerPath2.Size = new System.Drawing.Size(25, 23);
			this.btnTextViewerPath2.TabIndex = 1;
			this.btnTextViewerPath2.Text = "...";
			// 
			// txtTextViewerColOption2
			// 
			this.txtTextViewerColOption2.Location = new System.Drawing.Point(300, 43);
			this.txtTextViewerColOption2.Name = "txtTextViewerColOption2";
			this.txtTextViewerColOption2.Size = new System.Drawing.Size(75, 19);
			this.txtTextViewerColOption2.TabIndex = 7;
			// 
			// txtTextViewerRowOption2
			// 
			this.txtTextViewerRowOption2.Location = new System.Drawing.Point(156, 43);
			this.txtTextViewerRowOption2.Name = "txtTextViewerRowOption2";
			this.txtTextViewerRowOption2.Size = new System.Drawing.Size(75, 19);
			this.txtTextViewerRowOption2.TabIndex = 5;
			// 
			// txtTextViewerOption2
			// 
			this.txtTextViewerOption2.Location = new System.Drawing.Point(412, 35);
			this.txtTextViewerOption2.Name = "txtTextViewerOption2";
			this.txtTextViewerOption2.Size = new System.Drawing.Size(100, 19);
			this.txtTextViewerOption2.TabIndex = 3;
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(237, 46);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(57, 12);
			this.label23.TabIndex = 6;
			this.label23.Text = "列指定(&C)";
			// 
			// txtTextViewerPath2
			// 
			this.txtTextViewerPath2.AllowDrop = true;
			this.txtTextViewerPath2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtTextViewerPath2.Location = new System.Drawing.Point(6, 20);
			this.txtTextViewerPath2.Name = "txtTextViewerPath2";
			this.txtTextViewerPath2.Size = new System.Drawing.Size(369, 19);
			this.txtTextViewerPath2.TabIndex = 0;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(93, 46);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(57, 12);
			this.label24.TabIndex = 4;
			this.label24.Text = "行指定(&R)";
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(412, 20);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(88, 12);
			this.label25.TabIndex = 2;
			this.label25.Text = "起動オプション(&A)";
			// 
			// grpTxtViewer
			// 
			this.grpTxtViewer.Controls.Add(this.btnTextViewerPath);
			this.grpTxtViewer.Controls.Add(this.txtTextViewerColOption);
			this.grpTxtViewer.Controls.Add(this.txtTextViewerRowOption);
			this.grpTxtViewer.Controls.Add(this.txtTextViewerOption);
			this.grpTxtViewer.Controls.Add(this.lblTextViewerColOption);
			this.grpTxtViewer.Controls.Add(this.txtTextViewerPath);
			this.grpTxtViewer.Controls.Add(this.lblTextViewerRowOption);
			this.grpTxtViewer.Controls.Add(this.lblTextViewerOption);
			this.grpTxtViewer.Location = new System.Drawing.Point(0, 3);
			this.grpTxtViewer.Name = "grpTxtViewer";
			this.grpTxtViewer.Size = new System.Drawing.Size(518, 68);
			this.grpTxtViewer.TabIndex = 0;
			this.grpTxtViewer.TabStop = false;
			this.grpTxtViewer.Text = "外部ビューアとして使用するテキストエディタのexeファイル(&1)";
			// 
			// btnTextViewerPath
			// 
			this.btnTextViewerPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTextViewerPath.Location = new System.Drawing.Point(381, 20);
			this.btnTextViewerPath.Name = "btnTextViewerPath";
			this.btnTextViewerPath.Size = new System.Drawing.Size(25, 23);
			this.btnTextViewerPath.TabIndex = 1;
			this.btnTextViewerPath.Text = "...";
			// 
			// txtTextViewerColOption
			// 
			this.txtTextViewerColOption.Location = new System.Drawing.Point(300, 43);
			this.txtTextViewerColOption.Name = "txtTextViewerColOption";
			this.txtTextViewerColOption.Size = new System.Drawing.Size(75, 19);
			this.txtTextViewerColOption.TabIndex = 7;
			// 
			// txtTextViewerRowOption
			// 
			this.txtTextViewerRowOption.Location = new System.Drawing.Point(156, 43);
			this.txtTextViewerRowOption.Name = "txtTextViewerRowOption";
			this.txtTextViewerRowOption.Size = new System.Drawing.Size(75, 19);
			this.txtTextViewerRowOption.TabIndex = 5;
			// 
			// txtTextViewerOption
			// 
			this.txtTextViewerOption.Location = new System.Drawing.Point(412, 35);
			this.txtTextViewerOption.Name = "txtTextViewerOption";
			this.txtTextViewerOption.Size = new System.Drawing.Size(100, 19);
			this.txtTextViewerOption.TabIndex = 3;
			// 
			// lblTextViewerColOption
			// 
			this.lblTextViewerColOption.AutoSize = true;
			this.lblTextViewerColOption.Location = new System.Drawing.Point(237, 46);
			this.lblTextViewerColOption.Name = "lblTextViewerColOption";
			this.lblTextViewerColOption.Size = new System.Drawing.Size(57, 12);
			this.lblTextViewerColOption.TabIndex = 6;
			this.lblTextViewerColOption.Text = "列指定(&C)";
			// 
			// txtTextViewerPath
			// 
			this.txtTextViewerPath.AllowDrop = true;
			this.txtTextViewerPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtTextViewerPath.Location = new System.Drawing.Point(6, 20);
			this.txtTextViewerPath.Name = "txtTextViewerPath";
			this.txtTextViewerPath.Size = new System.Drawing.Size(369, 19);
			this.txtTextViewerPath.TabIndex = 0;
			// 
			// lblTextViewerRowOption
			// 
			this.lblTextViewerRowOption.AutoSize = true;
			this.lblTextViewerRowOption.Location = new System.Drawing.Point(93, 46);
			this.lblTextViewerRowOption.Name = "lblTextViewerRowOption";
			this.lblTextViewerRowOption.Size = new System.Drawing.Size(57, 12);
			this.lblTextViewerRowOption.TabIndex = 4;
			this.lblTextViewerRowOption.Text = "行指定(&R)";
			// 
			// lblTextViewerOption
			// 
			this.lblTextViewerOption.AutoSize = true;
			this.lblTextViewerOption.Location = new System.Drawing.Point(412, 20);
			this.lblTextViewerOption.Name = "lblTextViewerOption";
			this.lblTextViewerOption.Size = new System.Drawing.Size(88, 12);
			this.lblTextViewerOption.TabIndex = 2;
			this.lblTextViewerOption.Text = "起動オプション(&A)";
			// 
			// tabExtViewer2
			// 
			this.tabExtViewer2.Controls.Add(this.grpImageViewer);
			this.tabExtViewer2.Controls.Add(this.grpZipViewer);
			this.tabExtViewer2.Location = new System.Drawing.Point(4, 22);
			this.tabExtViewer2.Name = "tabExtViewer2";
			this.tabExtViewer2.Size = new System.Drawing.Size(518, 285);
			this.tabExtViewer2.TabIndex = 2;
			this.tabExtViewer2.Text = "外部ビューア2";
			// 
			// grpImageViewer
			// 
			this.grpImageViewer.Controls.Add(this.label30);
			this.grpImageViewer.Controls.Add(this.btnImageViewerPath);
			this.grpImageViewer.Controls.Add(this.txtImageViewerOption);
			this.grpImageViewer.Controls.Add(this.txtImageViewerPath);
			this.grpImageViewer.Location = new System.Drawing.Point(0, 3);
			this.grpImageViewer.Name = "grpImageViewer";
			this.grpImageViewer.Size = new System.Drawing.Size(518, 55);
			this.grpImageViewer.TabIndex = 0;
			this.grpImageViewer.TabStop = false;
			this.grpImageViewer.Text = "外部ビューアとして使用する画像表示or編集ツールのexeファイル(&I)";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(412, 15);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(88, 12);
			this.label30.TabIndex = 2;
			this.label30.Text = "起動オプション(&A)";
			// 
			// btnImageViewerPath
			// 
			this.btnImageViewerPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnImageViewerPath.Location = new System.Drawing.Point(381, 16);
			this.btnImageViewerPath.Name = "btnImageViewerPath";
			this.btnImageViewerPath.Size = new System.Drawing.Size(25, 23);
			this.btnImageViewerPath.TabIndex = 1;
			this.btnImageViewerPath.Text = "...";
			// 
			// txtImageViewerOption
			// 
			this.txtImageViewerOption.Location = new System.Drawing.Point(412, 30);
			this.txtImageViewerOption.Name = "txtImageViewerOption";
			this.txtImageViewerOption.Size = new System.Drawing.Size(100, 19);
			this.txtImageViewerOption.TabIndex = 3;
			// 
			// txtImageViewerPath
			// 
			this.txtImageViewerPath.AllowDrop = true;
			this.txtImageViewerPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtImageViewerPath.Location = new System.Drawing.Point(6, 18);
			this.txtImageViewerPath.Name = "txtImageViewerPath";
			this.txtImageViewerPath.Size = new System.Drawing.Size(369, 19);
			this.txtImageViewerPath.TabIndex = 0;
			// 
			// grpZipViewer
			// 
			this.grpZipViewer.Controls.Add(this.label31);
			this.grpZipViewer.Controls.Add(this.btnZipViewerPath);
			this.grpZipViewer.Controls.Add(this.txtZipViewerOption);
			this.grpZipViewer.Controls.Add(this.txtZipViewerPath);
			this.grpZipViewer.Location = new System.Drawing.Point(0, 64);
			this.grpZipViewer.Name = "grpZipViewer";
			this.grpZipViewer.Size = new System.Drawing.Size(518, 55);
			this.grpZipViewer.TabIndex = 1;
			this.grpZipViewer.TabStop = false;
			this.grpZipViewer.Text = "外部ビューアとして使用するZIPアーカイバ等のexeファイル(&Z)";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(412, 15);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(88, 12);
			this.label31.TabIndex = 2;
			this.label31.Text = "起動オプション(&A)";
			// 
			// btnZipViewerPath
			// 
			this.btnZipViewerPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZipViewerPath.Location = new System.Drawing.Point(381, 16);
			this.btnZipViewerPath.Name = "btnZipViewerPath";
			this.btnZipViewerPath.Size = new System.Drawing.Size(25, 23);
			this.btnZipViewerPath.TabIndex = 1;
			this.btnZipViewerPath.Text = "...";
			// 
			// txtZipViewerOption
			// 
			this.txtZipViewerOption.Location = new System.Drawing.Point(412, 30);
			this.txtZipViewerOption.Name = "txtZipViewerOption";
			this.txtZipViewerOption.Size = new System.Drawing.Size(100, 19);
			this.txtZipViewerOption.TabIndex = 3;
			// 
			// txtZipViewerPath
			// 
			this.txtZipViewerPath.AllowDrop = true;
			this.txtZipViewerPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtZipViewerPath.Location = new System.Drawing.Point(6, 18);
			this.txtZipViewerPath.Name = "txtZipViewerPath";
			this.txtZipViewerPath.Size = new System.Drawing.Size(369, 19);
			this.txtZipViewerPath.TabIndex = 0;
			// 
			// tabOther
			// 
			this.tabOther.Controls.Add(this.grpEuc);
			this.tabOther.Controls.Add(this.grpHash);
			this.tabOther.Controls.Add(this.grpStartShortcut);
			this.tabOther.Location = new System.Drawing.Point(4, 22);
			this.tabOther.Name = "tabOther";
			this.tabOther.Size = new System.Drawing.Size(518, 285);
			this.tabOther.TabIndex = 4;
			this.tabOther.Text = "その他";
			// 
			// grpEuc
			// 
			this.grpEuc.Controls.Add(this.selLangEuc);
			this.grpEuc.Controls.Add(this.label9);
			this.grpEuc.Location = new System.Drawing.Point(0, 184);
			this.grpEuc.Name = "grpEuc";
			this.grpEuc.Size = new System.Drawing.Size(287, 53);
			this.grpEuc.TabIndex = 2;
			this.grpEuc.TabStop = false;
			this.grpEuc.Text = "文字コード判別言語切り替え";
			// 
			// selLangEuc
			// 
			this.selLangEuc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selLangEuc.FormattingEnabled = true;
			this.selLangEuc.Location = new System.Drawing.Point(131, 18);
			this.selLangEuc.Name = "selLangEuc";
			this.selLangEuc.Size = new System.Drawing.Size(120, 20);
			this.selLangEuc.TabIndex = 3;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 21);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(115, 12);
			this.label9.TabIndex = 2;
			this.label9.Text = "デフォルト文字コード(&E)";
			// 
			// grpHash
			// 
			this.grpHash.Controls.Add(this.selHashAlgorithm);
			this.grpHash.Controls.Add(this.label8);
			this.grpHash.Location = new System.Drawing.Point(0, 125);
			this.grpHash.Name = "grpHash";
			this.grpHash.Size = new System.Drawing.Size(287, 53);
			this.grpHash.TabIndex = 1;
			this.grpHash.TabStop = false;
			this.grpHash.Text = "ハッシュ一括算出";
			// 
			// selHashAlgorithm
			// 
			this.selHashAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selHashAlgorithm.FormattingEnabled = true;
			this.selHashAlgorithm.Location = new System.Drawing.Point(112, 18);
			this.selHashAlgorithm.Name = "selHashAlgorithm";
			this.selHashAlgorithm.Size = new System.Drawing.Size(120, 20);
			this.selHashAlgorithm.TabIndex = 3;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(6, 21);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 12);
			this.label8.TabIndex = 2;
			this.label8.Text = "算出アルゴリズム(&H)";
			// 
			// grpStartShortcut
			// 
			this.grpStartShortcut.Controls.Add(this.chkQuickLaunchShortcut);
			this.grpStartShortcut.Controls.Add(this.chkSendtoShortcut);
			this.grpStartShortcut.Controls.Add(this.chkStartmenuShortcut);
			this.grpStartShortcut.Controls.Add(this.chkDesktopShortcut);
			this.grpStartShortcut.Location = new System.Drawing.Point(0, 3);
			this.grpStartShortcut.Name = "grpStartShortcut";
			this.grpStartShortcut.Size = new System.Drawing.Size(287, 116);
			this.grpStartShortcut.TabIndex = 0;
			this.grpStartShortcut.TabStop = false;
			this.grpStartShortcut.Text = "起動ショートカット";
			// 
			// chkQuickLaunchShortcut
			// 
			this.chkQuickLaunchShortcut.AutoSize = true;
			this.chkQuickLaunchShortcut.Location = new System.Drawing.Point(6, 85);
			this.chkQuickLaunchShortcut.Name = "chkQuickLaunchShortcut";
			this.chkQuickLaunchShortcut.Size = new System.Drawing.Size(203, 16);
			this.chkQuickLaunchShortcut.TabIndex = 3;
			this.chkQuickLaunchShortcut.Text = "クイック起動バーにAlnoRioを登録(&Q)";
			// 
			// chkSendtoShortcut
			// 
			this.chkSendtoShortcut.AutoSize = true;
			this.chkSendtoShortcut.Location = new System.Drawing.Point(6, 63);
			this.chkSendtoShortcut.Name = "chkSendtoShortcut";
			this.chkSendtoShortcut.Size = new System.Drawing.Size(195, 16);
			this.chkSendtoShortcut.TabIndex = 2;
			this.chkSendtoShortcut.Text = "「送る」メニューにAlnoRioを登録(&N)";
			// 
			// chkStartmenuShortcut
			// 
			this.chkStartmenuShortcut.AutoSize = true;
			this.chkStartmenuShortcut.Location = new System.Drawing.Point(6, 41);
			this.chkStartmenuShortcut.Name = "chkStartmenuShortcut";
			this.chkStartmenuShortcut.Size = new System.Drawing.Size(196, 16);
			this.chkStartmenuShortcut.TabIndex = 1;
			this.chkStartmenuShortcut.Text = "スタートメニューにAlnoRioを登録(&S)";
			// 
			// chkDesktopShortcut
			// 
			this.chkDesktopShortcut.AutoSize = true;
			this.chkDesktopShortcut.Location = new System.Drawing.Point(6, 18);
			this.chkDesktopShortcut.Name = "chkDesktopShortcut";
			this.chkDesktopShortcut.Size = new System.Drawing.Size(191, 16);
			this.chkDesktopShortcut.TabIndex = 0;
			this.chkDesktopShortcut.Text = "デスクトップにショートカットを配置(&D)";
			// 
			// chkMatchJumpUpper
			// 
			this.chkMatchJumpUpper.AutoSize = true;
			this.chkMatchJumpUpper.Location = new System.Drawing.Point(321, 94);
			this.chkMatchJumpUpper.Name = "chkMatchJumpUpper";
			this.chkMatchJumpUpper.Size = new System.Drawing.Size(177, 16);
			this.chkMatchJumpUpper.TabIndex = 15;
			this.chkMatchJumpUpper.Text = "合致箇所ジャンプ位置を上に(&Y)";
			// 
			// SettingForm
			// 
			this.AcceptButton = this.btnOK;
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(534, 349);
			this.Controls.Add(this.tabs);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnResetAll);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingForm";
			this.ShowInTaskbar = false;
			this.Text = "設定オプション";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuMaxPreReadSizeMB)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tabs.ResumeLayout(false);
			this.tabGrep.ResumeLayout(false);
			this.tabGrep.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuMaxFilesizeMB)).EndInit();
			this.tabCond.ResumeLayout(false);
			this.grpPathFilter.ResumeLayout(false);
			this.grpPathFilter.PerformLayout();
			this.grpHistories.ResumeLayout(false);
			this.grpHistories.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuHistoriesCountProject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nmuHistoriesCountKeyword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nmuHistoriesCountFileMask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nmuHistoriesCountPath)).EndInit();
			this.grpCondFont.ResumeLayout(false);
			this.grpCondFont.PerformLayout();
			this.tabDisplay.ResumeLayout(false);
			this.tabDisplay.PerformLayout();
			this.grpList.ResumeLayout(false);
			this.grpList.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuTsvTabIndent)).EndInit();
			this.grpPreview.ResumeLayout(false);
			this.grpPreview.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmuPreviewMaxLineCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nmuPreviewMaxFileSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nmuPreviewTabIndent)).EndInit();
			this.tabExtViewer1.ResumeLayout(false);
			this.tabExtViewer1.PerformLayout();
			this.grpBinaryViewer.ResumeLayout(false);
			this.grpBinaryViewer.PerformLayout();
			this.grpTxtViewer3.ResumeLayout(false);
			this.grpTxtViewer3.PerformLayout();
			this.grpTxtViewer2.ResumeLayout(false);
			this.grpTxtViewer2.PerformLayout();
			this.grpTxtViewer.ResumeLayout(false);
			this.grpTxtViewer.PerformLayout();
			this.tabExtViewer2.ResumeLayout(false);
			this.grpImageViewer.ResumeLayout(false);
			this.grpImageViewer.PerformLayout();
			this.grpZipViewer.ResumeLayout(false);
			this.grpZipViewer.PerformLayout();
			this.tabOther.ResumeLayout(false);
			this.grpEuc.ResumeLayout(false);
			this.grpEuc.PerformLayout();
			this.grpHash.ResumeLayout(false);
			this.grpHash.PerformLayout();
			this.grpStartShortcut.ResumeLayout(false);
			this.grpStartShortcut.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		#region メンバ

		///////////////////////////////////////////////////////////////////////////////////////////////
		// メンバ変数
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>Disposeパターン</summary>
		private System.ComponentModel.IContainer components = null;

		// 画面共通
		private Button btnResetAll;
		private Button btnOK;
		private Button btnCancel;
		/// <summary>
		/// Shared tooltip provider. Several controls copy their text from others through
		/// GetToolTip.
		/// </summary>
		private ToolTip formToolTip;
		/// <summary>
		/// Page order matches the enum values cast to SelectedIndex.
		/// </summary>
		private TabControl tabs;

		// 検索条件フォント
		private GroupBox grpCondFont;
		private Label label6;
		private Label label7;
		private Button btnCondFontRegEx;
		private Button btnCondFontBase;
		/// <summary>
		/// Sample labels whose Font and ForeColor hold the chosen condition fonts until they are
		/// saved.
		/// </summary>
		private Label fontlblCondRegex;
		private Label fontlblCond;

		// フィルタ一覧
		private GroupBox grpPathFilter;
		private TextBox txtPathFilterDesc;
		/// <summary>
		/// Rename input; the designer caps a filter name at 24 characters.
		/// </summary>
		private WatermarkTextBox txtPathFilterName;
		/// <summary>
		/// Items are PathFilterInfo objects, and handlers cast them back directly.
		/// </summary>
		private ListBox lboxPathFilters;
		private Label label20;
		private Button btnRenamePathFilter;
		private Button btnDelPathFilter;
		private Button btnAddPathFilter;

		// 入力履歴保持数 
		private GroupBox grpHistories;
		private NumericUpDown nmuHistoriesCountProject;
		private CheckBox chkHistoriesKeywordOption;
		private Label label22;
		private Label label19;
		private NumericUpDown nmuHistoriesCountKeyword;
		private Label label14;
		private NumericUpDown nmuHistoriesCountFileMask;
		private Label label13;
		private NumericUpDown nmuHistoriesCountPath;

		// 結果表示一覧
		private TabPage tabDisplay;
		private GroupBox grpList;
		private WatermarkComboBox selListCopyOperation;
		private Button btnListFontNomatch;
		private Label label4;
		private Button btnListFont;
		private Label fontlblListNomatch;
		private Label label11;
		private Label label12;
		private Label label21;
		private NumericUpDown nmuTsvTabIndent;
		/// <summary>
		/// Sample label whose font and color are saved as the list settings.
		/// </summary>
		private Label fontlblList;
		private Label label2;
		private WatermarkComboBox selMainFormFixSplitPanel;

		// プレビュー表示
		private GroupBox grpPreview;
		private Label lblPreviewMaxSize;
		private NumericUpDown nmuPreviewMaxLineCount;
		private NumericUpDown nmuPreviewMaxFileSize;
		private CheckBox chkPreviewMatchUnderline;
		private Label label18;
		/// <summary>
		/// Its check state becomes the sign of the stored preview tab width.
		/// </summary>
		private CheckBox chkPreviewExtractTab;
		private Label label5;
		private Label label17;
		/// <summary>
		/// Range 1–9 from the designer, so a saved width is never zero and its sign always carries
		/// the expansion flag.
		/// </summary>
		private NumericUpDown nmuPreviewTabIndent;
		private Button btnPreviewFontMatch;
		private Button btnPreviewFont;
		private Label fontlblPreviewMatch;
		private Label fontlblPreview;
		private Label label15;
		private Label label16;

		// テキスト外部ビューア
		private GroupBox grpTxtViewer3;
		private Label label26;
		private Label label27;
		private Label label28;
		private Button btnTextViewerPath3;
		private WatermarkTextBox txtTextViewerColOption3;
		private WatermarkTextBox txtTextViewerRowOption3;
		private WatermarkTextBox txtTextViewerOption3;
		private WatermarkTextBox txtTextViewerPath3;
		private GroupBox grpTxtViewer2;
		private Label label23;
		private Label label24;
		private Label label25;
		private Button btnTextViewerPath2;
		private WatermarkTextBox txtTextViewerColOption2;
		private WatermarkTextBox txtTextViewerRowOption2;
		private WatermarkTextBox txtTextViewerOption2;
		private WatermarkTextBox txtTextViewerPath2;
		private GroupBox grpTxtViewer;
		private Button btnTextViewerPath;
		private WatermarkTextBox txtTextViewerColOption;
		private WatermarkTextBox txtTextViewerRowOption;
		private WatermarkTextBox txtTextViewerOption;
		private Label lblTextViewerColOption;
		private WatermarkTextBox txtTextViewerPath;
		private Label lblTextViewerRowOption;
		private Label lblTextViewerOption;
		private TabPage tabExtViewer1;
		/// <summary>
		/// At most one of the three default-viewer boxes stays checked.
		/// </summary>
		private CheckBox chkDefaultViewer3;
		private CheckBox chkDefaultViewer2;

		// 画像・Zip外部ビューア
		private TabPage tabExtViewer2;
		private GroupBox grpImageViewer;
		private Label label30;
		private Button btnImageViewerPath;
		private WatermarkTextBox txtImageViewerOption;
		private WatermarkTextBox txtImageViewerPath;
		private GroupBox grpZipViewer;
		private Label label31;
		private Button btnZipViewerPath;
		private WatermarkTextBox txtZipViewerOption;
		private WatermarkTextBox txtZipViewerPath;

		// その他
		private TabPage tabOther;
		private GroupBox grpStartShortcut;
		private CheckBox chkQuickLaunchShortcut;
		private CheckBox chkSendtoShortcut;
		private CheckBox chkStartmenuShortcut;
		private CheckBox chkDesktopShortcut;
		/// <summary>
		/// Binary viewer's default box, part of the same exclusive group.
		/// </summary>
		private CheckBox chkDefaultViewer4;
		private GroupBox grpBinaryViewer;
		private Label label29;
		private Button btnBinaryViewerPath;
		private WatermarkTextBox txtBinaryViewerOption;
		private WatermarkTextBox txtBinaryViewerPath;
		private GroupBox grpHash;
		private WatermarkComboBox selHashAlgorithm;
		private Label label8;
		private GroupBox grpEuc;
		private WatermarkComboBox selLangEuc;
		private Label label9;

		#endregion メンバ

		private GroupBox groupBox3;
		private CheckBox chkFileListFullpath;
		private TabPage tabGrep;
		private Label lblMaxFilesizeMB;
		/// <summary>
		/// Range 1–999 MB from the designer.
		/// </summary>
		private NumericUpDown nmuMaxFilesizeMB;
		private LinkLabel lnkXdoc2txtUrl;
		private GroupBox groupBox1;
		private Label label1;
		/// <summary>
		/// Cache size limit of 0–4096 MB, enabled only while both scanning and caching are on.
		/// </summary>
		private NumericUpDown nmuMaxPreReadSizeMB;
		private CheckBox chkPreRead;
		private CheckBox chkPreScanOnStartup;
		private CheckBox chkPreScan;
		private GroupBox groupBox2;
		private WatermarkComboBox selBinary1ByteCharCode;
		private Label label3;
		private CheckBox chkBinary2ByteCharCode;
		/// <summary>
		/// Item index i corresponds to Xdoc2txtUtil.AllExtList[i] in both load and save.
		/// </summary>
		private CheckedListBox clistXdoc2txtExtention;
		private Button btnXdoc2txt;
		/// <summary>
		/// Multiline with AcceptsReturn, so each extension can go on its own line.
		/// </summary>
		private WatermarkTextBox txtXdoc2txtIFilterExts;
		private WatermarkTextBox txtXdoc2txtOption;
		private CheckBox chkXdoc2txtUseIFilter;
		/// <summary>
		/// The only path box that goes through validateXdoc2txtPath instead of the viewer check.
		/// </summary>
		private WatermarkTextBox txtXdoc2txtPath;
		private Label lblXdoc2txtExtension;
		private Label lblXdoc2txtOption;
		private Label lblXdoc2txtPath;
		private TabPage tabCond;
		/// <summary>
		/// Saved as Preview_MatchJumpUpper.
		/// </summary>
		private CheckBox chkMatchJumpUpper;
	}
}
