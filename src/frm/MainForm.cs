/*
 * The main search window collects a search condition from three toolbars: target paths, file mask
 * and folder options, and keyword options. It runs either a quick pre-scan or a full grep through
 * a GrepResult, and shows the outcome in two virtual list views plus an HTML preview. Worker
 * callbacks reach the screen only through checkAndUpdateScreen. That method drops any callback
 * whose result is no longer the form's current one, and otherwise posts updateScreen to the UI
 * thread. The reflecting flag mutes control handlers while the form writes a condition into its
 * own controls. A non-null projectFileName switches condition and history storage from Settings to
 * a project file.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using AlnoRio.data;
using AlnoRio.util;
using AlnoRio.ctl;
using AlnoRio.Properties;

namespace AlnoRio.frm
{
	/// <summary>
	/// メイン画面
	/// </summary>
	internal class MainForm : FormEx {

		// 対象・プロジェクト管理メニュー
		private ToolStripMenuItem mnuTargetFolder;
		/// <summary>
		/// The five target-method items act as one radio group through changeTargetDialogSelection.
		/// The checked item decides which dialog the plain target button click opens.
		/// </summary>
		private ToolStripMenuItem mnuTargetFile;
		private ToolStripMenuItem mnuTargetMulti;
		private ToolStripMenuItem mnuTargetClipboard;
		private ToolStripMenuItem mnuTargetDirect;
		/// <summary>
		/// When checked, changeTargetPath no longer moves the radio check to match the kind of path
		/// entered. OnClosed stores the checked method's text so initMenu1 can restore it.
		/// </summary>
		private ToolStripMenuItem mnuFixDialogType;
		private ToolStripMenuItem mnuProjectSwitch;
		/// <summary>
		/// The items are rebuilt on every Opening. Item 0 is the default project and item 1 a
		/// separator, so each loop over projects starts at index 2. The first tooltip line of every
		/// project item is its file path.
		/// </summary>
		private ContextMenuStripEx cmsProject;
		private ToolStripMenuItem mnuTsvCopySubstitute;
		private ToolStripMenuItem mnuPreviewAll;

		// 検索結果・状態
		private volatile GrepResult result;
		/// <summary>
		/// Created in OnShown, not in the constructor. Any handler that can fire before OnShown
		/// must not use it.
		/// </summary>
		private TargetPathHelper pathHelper;
		private PreviewHtmlCreator preview;
		/// <summary>
		/// False during the startup reflectCond unless Settings.Grep_PreScanOnStartup is set.
		/// OnShown then sets it true, so later condition loads always pre-scan.
		/// </summary>
		private bool enablePreScan;
		/// <summary>
		/// doGrep sets it and doPreScanIfPossible clears it. updateScreen uses it once to focus the
		/// first matching row after a full grep, never after a pre-scan.
		/// </summary>
		private bool needFocusToList;
		/// <summary>
		/// Null means non-project mode. In that mode conditions and histories go to
		/// Settings.Default instead of a project file.
		/// </summary>
		private string projectFileName;
		/// <summary>
		/// A per-project viewer that getDefaultExtViewer prefers over the Settings default. It is
		/// null when the project has none or in non-project mode.
		/// </summary>
		private ExtViewerInfo projectExtViewer;
		/// <summary>
		/// Created once in OnShown so each worker callback can post the same delegate through
		/// BeginInvoke.
		/// </summary>
		private MethodInvoker updateScreenMethod;
		/// <summary>
		/// While true, change handlers skip pre-scans, validation, history reactions and text
		/// conversion. Methods that may be nested save the old value and restore it instead of
		/// clearing it.
		/// </summary>
		private bool reflecting;

		/// <summary>
		/// 検索画面を作成する
		/// </summary>
		/// <param name="cond">前回検索条件文字列</param>
		/// <param name="project">プロジェクトファイル</param>
		public MainForm(GrepCond cond, string project) {

			// Only builds controls and fills the fixed combo lists. Helpers, events and menus are
			// wired in OnShown, because the preview and path helper need a created window.
			Program.Trace("MainForm() start");
			this.InitializeComponent();
			if (this.components == null) {
				this.components = new System.ComponentModel.Container();	// ctlMenuStrip用にここで生成
			}
			
			// フォーム
			this.lblKeyword.Width = this.lblFileMask.Width;
			// All label and combo widths derive from the file mask label width. For a width of 81,
			// the filter combo becomes 81*14/8 = 141 and the depth combo 81*13/16 = 65 by integer
			// division.
			this.btntTarget.Width = this.lblFileMask.Width;
			this.tabsResult.ItemSize = new Size(this.tabsResult.ItemSize.Width, panel1.Height - 1);
			this.selPathFilter.Width = this.lblFileMask.Width * 14 / 8;
			this.selPathDepth.Width = this.lblFileMask.Width * 13 / 16;
			this.ClientSize = Settings.Default.MainForm_ClientSize;
			// The stored setting name is turned into its index in Def.MainForm_FixSplitPanel, and
			// that index is cast to FixedPanel. The definition order must therefore follow the
			// enum order None, Panel1, Panel2.
			this.splitContainer1.FixedPanel = (FixedPanel)Def.MainForm_FixSplitPanel.GetIndex(Settings.Default.MainForm_FixSplitPanel);
			this.splitContainer1.SplitterDistance = Settings.Default.MainForm_TabsHeight;
			if (this.splitContainer1.SplitterDistance == this.splitContainer1.Panel1MinSize) {
				this.splitContainer1.SplitterDistance = this.splitContainer1.Panel1MinSize - 1;   // 万一、ぴったりMin値に合致した場合、不具合回避
			}

			// グローバル
			this.result = new GrepResult(cond);
			// The requested project is held here only until OnShown. OnShown clears the field and
			// opens the project through openProjectOrCond.
			this.projectFileName = project;

			Program.Trace("MainForm() beforeinitCombo");
			// The lists are filled here so that reflectCond can select items from the condition
			// later in OnShown.
			this.selFileType.ChangeItems(SearchFileTypeInfo.ALLDef.AllItems);
			this.selGrepMode.ChangeItems(SearchModeInfo.ALLDef.AllItems);
			this.selPathDepth.ComboBox.ChangeItems(SubFolderDepthInfo.ALLDef.AllItems);
			this.selPathFilter.ComboBox.ChangeItems(PathFilterInfo.ALLDef.AllItems);

			Program.Trace("MainForm() afterinitCombo");
			Program.Trace("MainForm() end");
		}

		/// <summary>
		/// 画面から Dispose する時の処理
		/// </summary>
		/// <param name="e">イベント情報</param>
		protected override void OnClosed(EventArgs e) {

			// プロジェクト保存
			Project proj = (this.projectFileName != null) ? Project.FromFile(this.projectFileName) : null;
			// The project is read back from disk and only its last condition is replaced.
			// Histories that other windows wrote to the same file are kept.
			if (proj != null) {
				proj.PrevCond = this.createGrepCond().ToFileString();
				proj.ToFile(this.projectFileName);
			}

			// 検索結果 Dispose (the lists are emptied first: Mono's list views still ask for their
			// focused item when they lose the focus during the close)
			if(this.result != null) {
				this.lvFiles.VirtualListSize = 0;
				this.lvMatches.VirtualListSize = 0;
				// The virtual list sizes are zeroed first, so no RetrieveVirtualItem call can
				// reach the disposed result.
				this.result.Dispose();
				this.result = null;
			}

			base.OnClosed(e);

			// SettingsSaving is a static event on Settings.Default. Without this removal a closed
			// form would still be called whenever any window saves settings.
			Settings.Default.SettingsSaving -= this.Settings_SettingsSaving;
			// フォーム
			if(this.WindowState == FormWindowState.Normal) {
				// Only the normal-state size is stored, so a maximized or minimized window does
				// not overwrite the saved size.
				Settings.Default.MainForm_ClientSize = this.ClientSize;
			}
			Settings.Default.MainForm_SelectedTab = this.tabsResult.SelectedIndex;
			Settings.Default.MainForm_TabsHeight = this.splitContainer1.SplitterDistance;

			// プロジェクト以外
			Settings.Default.MainForm_FixTargetDialogType = !this.mnuFixDialogType.Checked ? "" : this.mnuTargetFolder.Checked ? mnuTargetFolder.Text : this.mnuTargetFile.Checked ? mnuTargetFile.Text : this.mnuTargetMulti.Checked ? this.mnuTargetMulti.Text : this.mnuTargetClipboard.Checked ? this.mnuTargetClipboard.Text : this.mnuTargetDirect.Text;
			Settings.Default.TsvCopy_Substitute = this.mnuTsvCopySubstitute.Checked;
			Settings.Default.Preview_AlwaysAll = this.mnuPreviewAll.Checked;
			// 一覧列幅
			if (lvFiles.Columns.Count > 0) {
				// The new widths are merged into the earlier settings text, and the column order
				// is saved separately.
				Settings.Default.MainForm_FileListWidthSettings = UIUtil.toListViewWidthText(this.lvFiles, Settings.Default.MainForm_FileListWidthSettings);
				Settings.Default.MainForm_FileListColumnOrder = UIUtil.toListViewColumnOrder(this.lvFiles);
			}
			if(lvMatches.Columns.Count > 0) {
				Settings.Default.MainForm_MatchListWidthSettings = UIUtil.toListViewWidthText(this.lvMatches, Settings.Default.MainForm_MatchListWidthSettings);
				Settings.Default.MainForm_MatchListColumnOrder = UIUtil.toListViewColumnOrder(this.lvMatches);
			}
			
			// Preview/TargetPathHelperのDispose
			try { this.preview.Dispose(); this.preview = null; } catch(Exception) { }
			// Each dispose is wrapped in its own empty catch. A failure in one, including a null
			// field when OnShown never ran, does not stop the other or the close.
			try { this.pathHelper.Dispose(); this.pathHelper = null; } catch(Exception) { }
		}

		/// <summary>
		/// 設定が更新された
		/// </summary>
		/// <param name="sender">イベント元</param>
		/// <param name="e">イベント情報</param>
		private void Settings_SettingsSaving(object sender, CancelEventArgs e) {

			// Every open window receives this event when any window saves settings. A window
			// already disposed must not touch its controls.
			if(this.IsDisposed) return;
			
			// Refilling the filter combo below raises SelectedIndexChanged. With reflecting set,
			// doPreScanIfPossible returns at once instead of restarting a scan.
			this.reflecting = true;

			// フォント指定
			changeRegexFont(this.cmbTargetPath, false);
			// The target path always uses the base font, while the mask and keyword use the regex
			// font only when their regex toggle is checked.
			changeRegexFont(this.cmbFileMask, this.btntFileMaskRegexp.Checked);
			changeRegexFont(this.btntFileMaskRegexp, true);
			changeRegexFont(this.cmbKeyword, this.btntRegexp.Checked);
			changeRegexFont(this.btntRegexp, true);
			// Font changes alter item widths, so all three toolbars are laid out again.
			toolStripEx1.PerformLayout();
			toolStripEx2.PerformLayout();
			toolStripEx3.PerformLayout();
			this.splitContainer1.FixedPanel = (FixedPanel)Def.MainForm_FixSplitPanel.GetIndex(Settings.Default.MainForm_FixSplitPanel);

			// リスト表示設定変
			lvFiles.Font = Settings.Default.List_Font;
			lvFiles.ForeColor = Settings.Default.List_Color;
			lvFiles.Invalidate();
			lvMatches.Font = Settings.Default.List_Font;
			lvMatches.ForeColor = Settings.Default.List_Color;
			lvMatches.Invalidate();

			// パスフィルタ
			selPathFilter.ComboBox.ChangeItems(PathFilterInfo.ALLDef.AllItems);

			// 外部ビューア
			this.refreshExtViewer();

			// Preview
			this.preview.RequireInit();

			// Cleared only after every control has taken the new settings, so none of the updates
			// above triggers a scan.
			this.reflecting = false;
		}

		/// <summary>
		/// 画面表示完了時に実行
		/// </summary>
		/// <param name="e">イベント情報</param>
		protected override void OnShown(EventArgs e) {

			Program.Trace("MainForm.OnShown() start");
			// The helpers, events and menus are set up here, after the window exists. The slower
			// work is then moved to a background thread.
			base.OnShown(e);
			Program.Trace("MainForm.OnShown() baseend");

			// Starts empty; the target path arrives later through reflectCond or
			// openProjectOrCond.
			this.pathHelper = new TargetPathHelper(null);
			// The preview callback opens the preview's current item, in the same way Ctrl+O does
			// when the preview has focus.
			this.preview = new PreviewHtmlCreator(this.webPreview, delegate() { this.processCtrlO(webPreview); });
			this.updateScreenMethod = new MethodInvoker(this.updateScreen);

			// イベント・メニュー初期化
			Program.Trace("MainForm.OnShown() beforeinitEvent");
			this.initEvent();
			Program.Trace("MainForm.OnShown() beforeinitMenu");
			this.initMenu1();

			// プロジェクト／条件ファイル反映
			Program.Trace("MainForm.OnShown() beforeReflectProjectOrCond");
			this.enablePreScan = Settings.Default.Grep_PreScanOnStartup;
			string project = this.projectFileName;
            // Cleared so that a failed open leaves the form in non-project mode. It also makes
            // reflectProject see a project change and carry over any text typed into a focused
            // combo.
            this.projectFileName = null;
			// With no project, or when the project cannot be opened, the condition passed to the
			// constructor is shown instead.
			if(project == null || !this.openProjectOrCond(project)) {
				Program.Trace("MainForm.OnShown() beforeReflectCond");
				this.reflectCond(this.result.Cond);
			}
			this.ResumeLayout(true);
			this.enablePreScan = true;

			// フォーカス・透かし文字
			Program.Trace("MainForm.OnShown() beforeWaterMark");
			// Focus goes to the keyword when a target is already present and the mode uses
			// keywords; otherwise it goes to the execute button.
			if(!string.IsNullOrEmpty(cmbTargetPath.Text) && this.cmbKeyword.Enabled) {
				this.cmbKeyword.Focus();
			} else {
				btnExecute.Focus();
			}
			cmbTargetPath.ComboBox.WatermarkText = "検索するフォルダ/ファイル名を、ボタンで選択 or 入力(Alt+D) or Drag&Drop";
			cmbFileMask.ComboBox.WatermarkText = "*.*";
			cmbKeyword.ComboBox.WatermarkText = "(検索する文字列を指定)";

			
			// 以下は遅延実施する
			var initSub = new ThreadStart(delegate () {
				// Runs on a new thread. Only the viewer executable lookup happens on that thread;
				// every control change is posted back with BeginInvoke.
				Program.Trace("MainForm.OnShown()-delayInit() start");
				Thread.Sleep(0);
				this.BeginInvoke((MethodInvoker)delegate () {
					// In project mode reflectProject has already loaded the project histories, so
					// the Settings histories are loaded only in non-project mode.
					if(this.projectFileName == null) {
						Program.Trace("MainForm.OnShown()-delayInit() beforeinitHistory");
						this.updateComboHistories(null);
					}
					Program.Trace("MainForm.OnShown()-delayInit() beforeinitMenu2");
					// Run after the histories, as its summary says. Building these menus earlier
					// slowed down the reflection of conditions and histories.
					this.initMenu2();
					Program.Trace("MainForm.OnShown()-delayInit() beforeTooltip");
					this.initTooltip();
					// The three toolbars resume layout only after their tooltips and menus are
					// attached, and one screen update follows.
					this.toolStripEx1.ResumeLayout();
					this.toolStripEx2.ResumeLayout();
					this.toolStripEx3.ResumeLayout();
					this.updateScreenMethod();
					Program.Trace("MainForm.OnShown()-delayInit() invokeend");
				});
				// 外部ビューアサーチ実行
				foreach (var viewer in ExtViewerInfo.ALLDef.AllItems) {
					// CacheExeFile runs on the worker thread. The icon is fetched on the UI
					// thread, and the copy in info gives each posted delegate its own viewer.
					if(viewer.CacheExeFile()) {
						var info = viewer;
						this.BeginInvoke((MethodInvoker)delegate() {
							info.GetIcon();
						});
					}
				}
				// Posted after every icon request. BeginInvoke calls run in the order they were
				// posted, so the button refresh sees all icons already fetched.
				this.BeginInvoke((MethodInvoker)delegate () {
					this.refreshExtViewer();
				});
				Program.Trace("MainForm.OnShown()-delayInit() end");
			});
			new Thread(initSub).Start();

			// Subscribed last, so a settings save cannot reach the handler before the preview and
			// menus exist.
			Settings.Default.SettingsSaving += Settings_SettingsSaving;

			Program.Trace("MainForm.OnShown() end");
		}

		/// <summary>
		/// リサイズ完了時の処理を行う
		/// </summary>
		/// <param name="e">イベント情報</param>
		protected override void OnResizeEnd(EventArgs e) {
			// Keeps the fixed panel from pushing the other below its minimum. With Panel1 fixed, a
			// height of 300, a splitter at 280 and a Panel2 minimum of 50, 300 < 330 holds, so the
			// splitter moves to 250. With Panel2 fixed and too little room, the splitter drops to
			// Panel1MinSize + 1.
			if(this.splitContainer1.FixedPanel == FixedPanel.Panel1 && this.splitContainer1.DisplayRectangle.Height < this.splitContainer1.SplitterDistance + this.splitContainer1.Panel2MinSize) {
				this.splitContainer1.SplitterDistance = this.splitContainer1.DisplayRectangle.Height - this.splitContainer1.Panel2MinSize;    // 一覧を折りたたんでプレビューを開く
			} else if(this.splitContainer1.FixedPanel == FixedPanel.Panel2 && this.splitContainer1.DisplayRectangle.Height < this.splitContainer1.SplitterDistance + this.splitContainer1.Panel2.Height) {
				this.splitContainer1.SplitterDistance = this.splitContainer1.Panel1MinSize + 1;    // プレビューを折りたたんで一覧を開く
			}
			base.OnResizeEnd(e);
		}

		/// <summary>
		/// ウィンドウのメッセージ処理
		/// </summary>
		/// <param name="msg">処理するメッセージ</param>
		/// <param name="keyData">押されたキー情報</param>
		/// <returns>処理完了/未完了</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {

			// Only the key code is switched on; the modifier state picks which of the three switch
			// blocks handles it.
			Keys code = keyData & Keys.KeyCode;
			bool done = false;
			// The preview and the two lists are tested before ActiveControl, so their shortcuts
			// still apply when focus sits inside them.
			var active = webPreview.Focused ? (Control)this.webPreview : lvFiles.Focused ? lvFiles : lvMatches.Focused ? lvMatches : this.ActiveControl;

			// Matches Ctrl alone. Ctrl with Shift or Alt goes to the final else block and is
			// handled by key code alone.
			if ((keyData & Keys.Modifiers) == Keys.Control) {			// Ctrl
				switch (code) {
					case Keys.A: done = this.processCtrlA(); break;
					// Empty cases leave done false, so these keys reach the base handler and the
					// focused control.
					case Keys.B: break;
					case Keys.C: done = this.processCtrlC(); break;
					case Keys.D: done = this.processCtrlD(this.projectFileName); break;
					case Keys.E: break;
					// Ctrl+F and Ctrl+G click their buttons and always report the key as handled.
					case Keys.F: this.btntKeyword.PerformClick(); return true;
					case Keys.G: this.mnuTargetMulti.PerformClick(); return true;
					case Keys.H: done = this.processCtrlH(active); break;
					case Keys.I: break;
					case Keys.J: break;
					case Keys.K: break;
					case Keys.L: break;
					case Keys.M: break;
					case Keys.N: done = this.processCtrlN(active); break;
					case Keys.O: done = this.processCtrlO(active); break;
					case Keys.W: done = this.processCtrlW(); break;
					// Ctrl+1 to Ctrl+4 open the selection in one chosen viewer. A disabled viewer
					// leaves done false, so the key passes on.
					case Keys.D1: done = ExtViewerInfo.Text1.IsEnable() && this.processCtrlO(active, ExtViewerInfo.Text1); break;
					case Keys.D2: done = ExtViewerInfo.Text2.IsEnable() && this.processCtrlO(active, ExtViewerInfo.Text2); break;
					case Keys.D3: done = ExtViewerInfo.Text3.IsEnable() && this.processCtrlO(active, ExtViewerInfo.Text3); break;
					case Keys.D4: done = ExtViewerInfo.Binary.IsEnable() && this.processCtrlO(active, ExtViewerInfo.Binary); break;
				}
			} else if ((keyData & Keys.Modifiers) == Keys.Alt) {	// Alt
				switch(code) {
					case Keys.Up: done = this.processAltUp(); break;
					case Keys.Down: done = this.processAltDown(); break;
					case Keys.Left: done = this.processAltLeft(); break;
					case Keys.Right: done = this.processAltRight(); break;
					// Alt+1 and Alt+2 switch tab and focus its list. When rows exist but none is
					// selected, row 0 is selected so the preview shows something.
					case Keys.D1: tabsResult.SelectedIndex = 0; lvFiles.Focus(); if(this.hasListDisplayingRow() && lvFiles.SelectedIndices.Count == 0) { lvFiles.Items[0].Selected = true; } return true;
					case Keys.D2: tabsResult.SelectedIndex = 1; lvMatches.Focus(); if(this.hasListDisplayingRow() && lvMatches.SelectedIndices.Count == 0) { lvMatches.Items[0].Selected = true; } return true;
					// Alt+3 sets full-file preview for the current item; its second argument is
					// false here, unlike the menu toggle.
					case Keys.D3: this.preview.SetAllLine(true, false); return true;
					case Keys.D4: this.webPreview.Focus(); return true;
					case Keys.C: done = this.processCtrlD(this.projectFileName); break;
					default: if (active != null) return base.ProcessCmdKey(ref msg, keyData); break;
				}
			} else {
				switch(code) {
					case Keys.Back: if(active != null) return base.ProcessCmdKey(ref msg, keyData); break;
					// Escape first goes to the base handler. Only when nothing handled it does the
					// keyword box take focus.
					case Keys.Escape: bool ret = base.ProcessCmdKey(ref msg, keyData); if(!ret) this.cmbKeyword.Focus(); return ret;
					case Keys.Delete:
						done = this.processDelete(active); break;
					case Keys.F2:
						done = this.processF2(active); break;
					// F4 focuses the target path and opens its history list.
					case Keys.F4: this.cmbTargetPath.Focus(); this.cmbTargetPath.ComboBox.DroppedDown = true; return true;
					default: if(active != null) return base.ProcessCmdKey(ref msg, keyData); break;
				}
			}

			if(done) return true;
			// Keys this form did not handle go on to the base handler, for example text editing in
			// the combos.
			return base.ProcessCmdKey(ref msg, keyData);
			
		}

		/// <summary>
		/// Ctrl+A
		/// </summary>
		/// <returns>処理成功/失敗</returns>
		private bool processCtrlA() {
			// Tab 0 is the file list and any other index the match list.
			if(this.tabsResult.SelectedIndex == 0)
				this.lvFiles.SelectAll();
			else
				this.lvMatches.SelectAll();
			return true;
		}

		/// <summary>
		/// Ctrl+C
		/// </summary>
		/// <returns>処理成功/失敗</returns>
		private bool processCtrlC() {
			// The configured copy mode name is turned into its index in Def.List_Copy_Operation
			// and handed to CopyToClipboard.
			return this.CopyToClipboard(Def.List_Copy_Operation.GetIndex(Settings.Default.List_Copy_Operation));
		}

		/// <summary>
		/// Ctrl+D, Alt+C：対象ボタンのメニューを展開し、プロジェクト切り替えメニューを開く。
		/// </summary>
		/// <param name="defaultfilename">メニューを開いた後で選択しておくファイル名</param>
		/// <returns>処理成功／失敗</returns>
		private bool processCtrlD(string defaultfilename) {
			// Opens the target menu and then its project submenu. The submenu is closed and shown
			// again when already visible.
			this.btntTarget.ShowDropDown();
			this.mnuProjectSwitch.Select();
			if(this.mnuProjectSwitch.DropDown.Visible) // HACK：初回だけうまく動かないので、不本意だが再実行が必要
				this.mnuProjectSwitch.DropDown.Close();
			this.mnuProjectSwitch.ShowDropDown();
			if(defaultfilename != null) {
				// Starts at 2 to skip the default item and the separator. A project is matched by
				// the path on the first line of its tooltip.
				for(int i = 2; i < cmsProject.Items.Count; i++) {
					if(defaultfilename == this.getProjectFilenameFromTooltipText(this.cmsProject.Items[i].ToolTipText)) {
						cmsProject.SelectItem(this.cmsProject.Items[i]);
						break;
					}
				}
			} else {
				// With no file name the default project item is selected, as in non-project mode.
				cmsProject.SelectItem(this.cmsProject.Items[0]);
			}
			return true;
		}

		/// <summary>
		/// Ctrl+Nを実行する
		/// </summary>
		/// <param name="sender">コントローラ</param>
		/// <returns>処理成功／失敗</returns>
		private bool processCtrlN(Control sender) {
			// The new window starts from this window's current condition. Text selected in the
			// preview becomes the keyword, and selected list rows become the target paths joined
			// with ';'.
			var cond = this.createGrepCond();
			if(sender == webPreview) {
				string selection = webPreview.GetSelectionText();
				if(!string.IsNullOrEmpty(selection)) {
					cond.Keyword.KeywordText = webPreview.GetSelectionText();
				}
			} else if(sender == null || sender == lvFiles || sender == lvMatches) {
				var file = this.getSelectedFilenames();
				if(file.Length > 0) {
					cond.TargetPath = string.Join(";", file);
				}
			}
			// The project name is passed on, so the new window opens the same project in its own
			// OnShown.
			MainForm frmNew = new MainForm(cond, this.projectFileName/*プロジェクトは、プロジェクト設定用*/);
			frmNew.Show();
			return true;
		}

		/// <summary>
		/// Ctrl+Oに応答する
		/// </summary>
		/// <param name="sender">コントローラ</param>
		/// <returns>処理成功/失敗</returns>
		private bool processCtrlO(Control sender) {
			// confirm is true, so an unset or disabled default viewer prompts the user to
			// configure one.
			return this.processCtrlO(sender, this.getDefaultExtViewer(true));
		}

		/// <summary>
		/// キーが入力された時に対象ファイル/検索結果をテキストエディタで開く
		/// </summary>
		/// <param name="sender">コントローラ</param>
		/// <param name="textViewer">テキストの外部ビューアを上書きする場合はこれを指定する</param>
		/// <returns>処理した/しない</returns>
		private bool processCtrlO(Control sender, ExtViewerInfo textViewer) {

			// The preview prefers the current match position, so the viewer opens at that line;
			// otherwise it opens the whole file.
			if(sender == webPreview) {
				if(this.preview.CurrentMatchPos != null) {
					FileOpenUtil.GetViewer(textViewer, this.preview.CurrentMatchPos.File).Open(this.preview.CurrentMatchPos);
					return true;
				} else if(this.preview.CurrentFile != null) {
					FileOpenUtil.GetViewer(textViewer, this.preview.CurrentFile).Open(this.preview.CurrentFile);
					return true;
				}
			} else if(sender == null || sender == lvFiles || sender == lvMatches) {
				if(this.tabsResult.SelectedIndex == 0) {
					var files = this.getSelectedFiles();
					foreach(FoundFile file in files) {
						// Open returns whether to go on. A false result, for example a declined
						// prompt, stops the remaining files.
						var continueSending = FileOpenUtil.GetViewer(textViewer, file).Open(file);
						if(!continueSending)
							break;
					}
					// Reports the key as handled only when something was selected, so Ctrl+O with
					// an empty selection passes on.
					return files.Count > 0;
				} else {
					// distinct is true, so only the first selected match in each file is opened.
					var matches = this.getSelectedMatches(true);
					foreach(var match in matches) {
						var continueSending = FileOpenUtil.GetViewer(textViewer, match.File).Open(match);
						if(!continueSending)
							break;
					}
					return matches.Count > 0;
				}
			}
			return false;
		}

		/// <summary>
		/// Ctrl+Wを実行する
		/// </summary>
		/// <returns>処理成功／失敗</returns>
		private bool processCtrlW() {
			// With Shift held, every other open form is closed first. The loop runs backwards
			// because closing a form removes it from OpenForms.
			if((Control.ModifierKeys & Keys.Shift) > 0) {
				FormCollection forms = Application.OpenForms;
				for(int i = forms.Count - 1; i >= 0; i--) {
					if(forms[i] != this && !forms[i].IsDisposed) {
						forms[i].Close();
					}
				}
			}

			this.Close();
			return true;
		}

		/// <summary>
		/// Alt+[↑]に応答する（合致箇所がある上の行へ選択を移す）
		/// </summary>
		/// <returns>処理成功/失敗</returns>
		private bool processAltUp() {
			// Both directions need a selected row in the current list. getOtherMatchedFileIndex
			// gives the target row, and -1 leaves the selection unchanged.
			var lv = this.tabsResult.SelectedIndex == 0 ? lvFiles : lvMatches;
			if(lv.SelectedIndices.Count == 0) return false;
			return focusListViewItem(lv, this.getOtherMatchedFileIndex(true));
		}

		/// <summary>
		/// Alt+[↓]に応答する（合致箇所がある下の行へ選択を移す）
		/// </summary>
		/// <returns>処理成功/失敗</returns>
		private bool processAltDown() {
			var lv = this.tabsResult.SelectedIndex == 0 ? lvFiles : lvMatches;
			if(lv.SelectedIndices.Count == 0) return false;
			return focusListViewItem(lv, this.getOtherMatchedFileIndex(false));
		}

		/// <summary>
		/// Alt+[←]に応答する（合致行から対応するファイル行へ）
		/// </summary>
		/// <returns>処理成功/失敗</returns>
		private bool processAltLeft() {
			// Runs only from the match tab. The focused match's file is focused in the file list,
			// unless it is already the focused file there.
			if(this.tabsResult.SelectedIndex != 0) {	// 合致箇所タブのみペア表示
				FoundFile file = (lvFiles.FocusedIndex == -1) ? null : this.result.Files.Values[lvFiles.FocusedIndex];
				FoundFile matchFile = (lvMatches.FocusedIndex == -1) ? null : this.result.Matches.Values[lvMatches.FocusedIndex].File;
				if(matchFile != null && matchFile != file) {
					if(file == null) {  // ファイル一覧未選択(-1)の時に[←]ならここに来るので、ファイル一覧選択へ
						tabsResult.SelectedIndex = 0;
					}
					// IndexOfValue gives the file's current row in Files, so the jump still works
					// after the file list has been sorted.
					this.focusListViewItem(lvFiles, this.result.Files.IndexOfValue(matchFile));
				}
				// The file tab is always shown at the end, even when no row moved.
				tabsResult.SelectedIndex = 0;
			}
			return true;
		}

		/// <summary>
		/// Alt+[→]に応答する（ファイル行から対応する合致行へ）
		/// </summary>
		/// <returns>処理成功/失敗</returns>
		private bool processAltRight() {
			// Runs only from the file tab. When the focused file has matches and the focused match
			// is not one of them, the match list jumps to that file's first match.
			if(this.tabsResult.SelectedIndex != 1) {    // ファイル一覧タブのみペア表示
				FoundFile file = (lvFiles.FocusedIndex == -1) ? null : this.result.Files.Values[lvFiles.FocusedIndex];
				if(file != null && file.Matches != null && file.Matches.Count > 0) {
					FoundMatch match = (lvMatches.FocusedIndex == -1) ? null : this.result.Matches.Values[lvMatches.FocusedIndex];
					if(match == null || match.File != file) {
						if(match == null) {  // 合致箇所一覧未選択(-1)の時に[→]ならここに来るので、合致箇所一覧選択へ
							tabsResult.SelectedIndex = 1;
						}
						match = file.Matches[0];
						this.focusListViewItem(lvMatches, this.result.Matches.IndexOfValue(match));
					}
				}
				tabsResult.SelectedIndex = 1;
			}
			return true;
		}
		
		/// <summary>
		/// クリップボードコピーを行う
		/// </summary>
		/// <param name="listCopyOperation">コピー動作の既定値</param>
		/// <returns>処理した/しない</returns>
		private bool CopyToClipboard(int listCopyOperation) {
			// With no selection this returns false. ProcessCmdKey then passes Ctrl+C on to the
			// base handler, so text copy in the combos still works.
			var selectedFilenames = this.getSelectedFilenames();

			if(selectedFilenames.Length == 0)
				return false;

			var sb = new StringBuilder();
			// Modes 0 to 5: full paths, file names only, a file drop list, grep-style lines, and
			// TSV without or with a header. Any other index copies nothing and returns false.
			switch(listCopyOperation) {
			case 0:  // フルパス
				Clipboard.SetText(string.Join("\r\n", selectedFilenames));
				return true;
			case 1:  // ファイル名
				// For selected files C:\a\b.txt and C:\c.txt, the text becomes "b.txt\r\nc.txt",
				// with no separator before the first name.
				string text = "";
				foreach(string filename in selectedFilenames) {
					// Only the file name is kept, without its folder.
					text += ((text.Length == 0) ? "" : "\r\n") + Path.GetFileName(filename);
				}
				Clipboard.SetText(text);
				return true;
			case 2:  // ファイル
				// A file drop list puts the files themselves on the clipboard, so pasting in a
				// file window copies them.
				var dropList = new StringCollection();
				dropList.AddRange(selectedFilenames);
				Clipboard.SetFileDropList(dropList);
				return true;
			case 3:  // Unix grepフォーマット
				// The file tab writes one line per selected file. The match tab writes one line
				// per selected match, including several from the same file, because distinct is
				// false.
				if(this.tabsResult.SelectedIndex == 0) {
					foreach(var file in this.getSelectedFiles()) {
						sb.AppendLine(ExportFormatInfo.ToUnixGrepText(file));
					}
				} else {
					foreach(var match in this.getSelectedMatches(false)) {
						sb.AppendLine(ExportFormatInfo.ToUnixGrepText(match, this.mnuTsvCopySubstitute.Checked));
					}
				}
				Clipboard.SetText(sb.ToString());
				return true;
			case 4:
			case 5:  // TSV(ヘッダなし/あり)
				if(this.tabsResult.SelectedIndex == 0) {
					// Mode 5 puts a header line first; mode 4 leaves it out.
					if(listCopyOperation == 5) sb.AppendLine(ExportFormatInfo.ToTsvTextFileHeader(this.result));
					foreach(var file in this.getSelectedFiles()) {
						// The file's position in Files is passed as its row number.
						sb.AppendLine(ExportFormatInfo.ToTsvText(this.result.Files.IndexOfValue(file), file, this.mnuTsvCopySubstitute.Checked));
					}
				} else {
					if(listCopyOperation == 5) sb.AppendLine(ExportFormatInfo.ToTsvTextMatchHeader(this.result));
					foreach(var match in this.getSelectedMatches(false)) {
						sb.AppendLine(ExportFormatInfo.ToTsvText(this.result.Matches.IndexOfValue(match), match, this.result, this.mnuTsvCopySubstitute.Checked));
					}
				}
				Clipboard.SetText(sb.ToString());
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Deleteに応答する
		/// </summary>
		/// <param name="sender">コントローラ</param>
		/// <returns>処理成功/失敗</returns>
		private bool processDelete(Control sender) {

			// A file deleted from the preview also resets the preview so it no longer shows that
			// file. The tab refresh redraws the list rows.
			if(sender == webPreview && this.preview.CurrentFile != null) {
				FileOpenUtil.execDelete(new List<FoundFile>() { this.preview.CurrentFile });
				this.tabsResult.Refresh();
				this.preview.RequireInit();
				return true;
			} else if(sender == null || sender == lvFiles || sender == lvMatches) {
				// Deletes the distinct selected files of the current tab. getSelectedFiles has
				// already left out files flagged as deleted.
				FileOpenUtil.execDelete(this.getSelectedFiles());
				this.tabsResult.Refresh();
				return true;
			}
			return false;
		}

		/// <summary>
		/// F2に応答する
		/// </summary>
		/// <param name="sender">コントローラ</param>
		/// <returns>処理成功／失敗</returns>
		private bool processF2(Control sender) {

			// From the preview, a successful rename resets the preview and refreshes the list. The
			// key counts as handled even when the rename was cancelled.
			if(sender == webPreview && this.preview.CurrentFile != null) {
				if(FileOpenUtil.execRename(new List<FoundFile>() { this.preview.CurrentFile })) {
					this.preview.RequireInit();
					this.tabsResult.Refresh();
				}
				return true;
			} else if(sender == null || sender == lvFiles || sender == lvMatches) {
				return FileOpenUtil.execRename(this.getSelectedFiles());
			}
			return false;
		}

		/// <summary>
		/// Ctrl+Hに応答する
		/// </summary>
		/// <param name="sender">コントローラ</param>
		/// <returns>処理成功／失敗</returns>
		private bool processCtrlH(Control sender) {

			IList<FoundFile> files = null;
			if(sender == webPreview && this.preview.CurrentFile != null) {
				files = new List<FoundFile>() { this.preview.CurrentFile };
			} else if(sender == null || sender == lvFiles || sender == lvMatches) {
				files = this.getSelectedFiles();
			}
			// Conversion is refused while a search is still running. The returned false then lets
			// the key pass on.
			if(files != null && files.Count > 0 && this.result != null && !this.result.InProgress) {
				using(ConvertForm dlgConvert = new ConvertForm(files, Settings.Default.Convert_PrevCond)) {
					DialogResult ret = dlgConvert.ShowDialog(this);
					if(ret == DialogResult.OK) {
						// The dialog's condition is saved, so the next conversion starts from the
						// same choices.
						Settings.Default.Convert_PrevCond = dlgConvert.cond.ToFileString();
						this.Refresh();
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// イベントをハンドルする
		/// </summary>
		private void initEvent() {

			// メインツールバー関係
			this.toolStripEx1.DragOver += delegate (object sender, DragEventArgs e) {
				// For a plain drop of project or condition files the cursor shows Move. Otherwise
				// Ctrl shows Copy, meaning the paths are added, and no Ctrl shows Move or Link,
				// meaning they replace the target.
				if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
					var filenames = (string[])e.Data.GetData(DataFormats.FileDrop, false);
					if ((Control.ModifierKeys == Keys.None) && (MainForm.isProjectOrCondFile(filenames) != 0)) {
						e.Effect = DragDropEffects.Move;	// プロジェクト/条件読み込みの場合
					} else {
						e.Effect = (((Control.ModifierKeys & Keys.Control) > 0) ? DragDropEffects.Copy : DragDropEffects.Move | DragDropEffects.Link);
					}
				}
			};
			this.toolStripEx1.DragDrop += delegate (object sender, DragEventArgs e) {
				if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
					var filenames = (string[])e.Data.GetData(DataFormats.FileDrop, false);
					// isProjectOrCondFile gives the project count, -1 for one condition file, or
					// 0. Two or more projects are added to the history and the project list opens
					// on the first. Exactly one project or condition file is opened at once.
					// Anything else becomes target paths joined by tab, added when Ctrl is held.
					var projectOrCond = MainForm.isProjectOrCondFile(filenames);
					if ((Control.ModifierKeys == Keys.None) && projectOrCond >= 2) {
						foreach (var projectFile in filenames) {
							Settings.Default.Cond_ProjectHistories = ConfigHelper.CreateHistoryString(projectFile, Settings.Default.CondHistoryCount_Project, Settings.Default.Cond_ProjectHistories);
						}
						this.processCtrlD(filenames[0]);	// プロジェクト一覧駆動
					} else if ((Control.ModifierKeys == Keys.None) && Math.Abs(projectOrCond) == 1) {  // プロジェクトファイル、又は、検索条件ファイルを、D＆D
						this.openProjectOrCond(filenames[0]);	// プロジェクト／条件反映
					} else if(this.pathHelper.SetTargetPath(string.Join("\t", filenames), (Control.ModifierKeys & Keys.Control) > 0)) {
						this.changeTargetPath();
					} 
				}
			};
			this.btntTarget.ButtonClick += delegate (object sender, EventArgs e) {

				// A plain click on the button repeats the checked target method. The folder dialog
				// is the default when no other method is checked.
				if(this.mnuTargetFile.Checked) {
					this.mnuTargetFile.PerformClick();
				} else if(this.mnuTargetMulti.Checked) {
					this.mnuTargetMulti.PerformClick();
				} else if(this.mnuTargetDirect.Checked) {
					this.mnuTargetDirect.PerformClick();
				} else if(this.mnuTargetClipboard.Checked) {
					this.mnuTargetClipboard.PerformClick();
				} else {
					this.mnuTargetFolder.PerformClick();
				}
			};
			this.cmbTargetPath.ComboBox.SelectedIndexChanged += delegate (object sender, EventArgs e) {
				// Writing cond.TargetPath during reflectCond also raises this event; the guard
				// keeps that from validating twice.
				if(this.reflecting) return;
				Program.Trace("cmbTargetPath.SelectedIndexChanged:"+this.cmbTargetPath.ComboBox.SelectedIndex);
				// ValidateTargetPathTiny reports whether the parsed target changed. Only a change
				// starts a new pre-scan, so typing that leaves the parse the same does not rescan.
				var changed = this.pathHelper.ValidateTargetPathTiny(this.cmbTargetPath.Text);
				this.changeTargetPath(changed);
			};
			this.cmbTargetPath.ComboBox.TextUpdate += delegate (object sender, EventArgs e) {
				Program.Trace("cmbTargetPath.TextUpdate");
				var changed = this.pathHelper.ValidateTargetPathTiny(this.cmbTargetPath.Text);
				this.changeTargetPath(changed);
			};
			// Leaving the box replaces the typed text with the helper's normalized form, unless
			// the text contains an error.
			this.cmbTargetPath.Validated += delegate (object sender, EventArgs e) {
				// フォーカス移動された
				this.correctTargetPath();
			};
			this.cmbTargetPath.KeyDown += delegate (object sender, KeyEventArgs e) {
				// DELキー押下で、選択中の履歴を消去する
				if(e.KeyCode == Keys.Delete) {
					// The removed entry is dropped from the project history in project mode, or
					// from Settings otherwise. The negated count is the form every removal in this
					// file uses.
					var removed = UIUtil.tryRemoveCurrentComboItem(this.cmbTargetPath);
					if(removed != null) {
						Project proj = (this.projectFileName != null) ? Project.FromFile(this.projectFileName) : null;
						if (proj != null) {
							proj.PathHistories = ConfigHelper.CreateHistoryString(removed.ToString(), -Settings.Default.CondHistoryCount_Path, proj.PathHistories);
							proj.ToFile(this.projectFileName);
						} else {
							Settings.Default.Cond_PathHistories = ConfigHelper.CreateHistoryString(removed.ToString(), -Settings.Default.CondHistoryCount_Path, Settings.Default.Cond_PathHistories);
						}
						e.Handled = true;
					}
				}
			};
			this.lblFileMask.MouseDown += delegate (object sender, MouseEventArgs e) {
				// 右クリック時にファイルマスククリア
				if(e.Button == MouseButtons.Right) {
					this.cmbFileMask.Text = "";
					// A right click on the label clears the mask. It rescans only when the cleared
					// text differs from the mask of the current result.
					this.validateFileMask(this.cmbFileMask.Text != result.Cond.Filemask);
				}
			};
			this.cmbFileMask.ComboBox.SelectedIndexChanged += delegate (object sender, EventArgs e) {
				// Selecting or typing only recolors the mask. The rescan waits for DropDownClosed
				// or Validated, so typing does not start one scan per key.
				this.validateFileMask(false);
			};
			this.cmbFileMask.ComboBox.TextUpdate += delegate (object sender, EventArgs e) {
				this.validateFileMask(false);
			};
			this.cmbFileMask.ComboBox.DropDownClosed += delegate (object sender, EventArgs e) {
				this.validateFileMask(this.cmbFileMask.Text != this.result.Cond.Filemask);
			};
			this.cmbFileMask.Validated += delegate (object sender, EventArgs e) {
				// フォーカス移動された
				this.validateFileMask(this.cmbFileMask.Text != this.result.Cond.Filemask);
			};
			this.cmbFileMask.KeyDown += delegate (object sender, KeyEventArgs e) {
				// DELキー押下で、選択中の履歴を消去する
				if(e.KeyCode == Keys.Delete) {
					var removed = UIUtil.tryRemoveCurrentComboItem(this.cmbFileMask);
					if(removed != null) {
						Project proj = (this.projectFileName != null) ? Project.FromFile(this.projectFileName) : null;
						if(proj != null) {
							proj.FilemaskHistories = ConfigHelper.CreateHistoryString(removed.ToString(), -Settings.Default.CondHistoryCount_FileMask, proj.FilemaskHistories);
							proj.ToFile(this.projectFileName);
						} else {
							Settings.Default.Cond_FilemaskHistories = ConfigHelper.CreateHistoryString(removed.ToString(), -Settings.Default.CondHistoryCount_FileMask, Settings.Default.Cond_FilemaskHistories);
						}
						e.Handled = true;
					}
				}
			};
			this.btntFileMaskRegexp.CheckedChanged += delegate (object sender, EventArgs e) {
				string bef = this.cmbFileMask.Text;
				changeRegexFont(this.cmbFileMask, this.btntFileMaskRegexp.Checked);
				// The text is converted between wildcard and regex only when Shift or Ctrl is held
				// and the change did not come from reflectCond.
				bool convertText = !this.reflecting && ((Control.ModifierKeys & (Keys.Shift|Keys.Control)) > 0);	// Shift or Ctrlの時のみ、変換する
				if (convertText) {
					bef = (this.btntFileMaskRegexp.Checked) ? GrepCond.Wildcard2Regex(bef) : GrepCond.Regex2Wildcard(bef);
					if (bef != this.cmbFileMask.Text) {
						this.cmbFileMask.Text = bef;
						// Puts the caret at the end of the converted mask.
						this.cmbFileMask.ComboBox.Select(bef.Length, 0);
					}
				}
				// A converted mask skips the pre-scan. A plain toggle rescans, because the same
				// text now means something else.
				this.validateFileMask(!convertText);
			};
			this.selPathFilter.ComboBox.SelectedIndexChanged += delegate (object sender, EventArgs e) {
				// Filter, hidden-file and depth changes each start a new pre-scan when the
				// conditions allow.
				this.doPreScanIfPossible();
			};
			this.btntSkipHidden.CheckedChanged += delegate (object sender, EventArgs e) {
				this.doPreScanIfPossible();
			};
			this.selPathDepth.ComboBox.SelectedIndexChanged += delegate (object sender, EventArgs e) {
				this.doPreScanIfPossible();
			};

			// サブツールバー関係
			this.btntKeyword.Click += delegate (object sender, EventArgs e) {
				// The keyword dialog opens over the keyword toolbar at the same width. OK and Yes
				// both copy its keyword into the toolbar; Yes also starts the search at once.
				using(DetailKeywordForm dlgKeyword = new DetailKeywordForm(this.createKeywordInfo(), (SearchModeInfo)this.selGrepMode.SelectedItem)) {
					dlgKeyword.Location = this.PointToScreen(this.toolStripEx3.Location);
					dlgKeyword.Width = this.toolStripEx3.Width;
					DialogResult ret = dlgKeyword.ShowDialog(this);
					if (ret == DialogResult.OK || ret == DialogResult.Yes) {
						this.reflectKeywordInfo(dlgKeyword.info);
						this.validateKeyword();
						if (ret == DialogResult.Yes) {	// 「この条件で即検索」ボタンから来た場合
							btnExecute.PerformClick();
						}
					}
				}
			};
			this.cmbKeyword.ComboBox.SelectedIndexChanged += delegate (object sender, EventArgs e) {
				// Picking a history entry copies its option buttons only when
				// Settings.CondHistoryKeyword_Option is on; the text is always kept.
				if(this.reflecting) return;
				var info = this.cmbKeyword.ComboBox.SelectedItem as KeywordInfo;
				if(info != null) {	// 選択肢から来た場合
					if(Settings.Default.CondHistoryKeyword_Option) this.reflectKeywordButtonInfo(info);
					this.validateKeyword();
				}
			};
			this.cmbKeyword.ComboBox.TextUpdate += delegate (object sender, EventArgs e) {
				this.validateKeyword();
			};
			this.cmbKeyword.KeyDown += delegate (object sender, KeyEventArgs e) {
				// DELキー押下で、選択中の履歴を消去する
				if(e.KeyCode == Keys.Delete) {
					var removed = UIUtil.tryRemoveCurrentComboItem(this.cmbKeyword);
					if(removed != null) {
						Project proj = (this.projectFileName != null) ? Project.FromFile(this.projectFileName) : null;
						if (proj != null) {
							// The removed keyword builds the new history string itself, with the
							// negated count used for removal.
							proj.KeywordHistories = ((KeywordInfo)removed).CreateHistoryString(-Settings.Default.CondHistoryCount_Keyword, proj.KeywordHistories);
							proj.ToFile(this.projectFileName);
						} else {
							Settings.Default.Cond_KeywordHistories = ((KeywordInfo)removed).CreateHistoryString(-Settings.Default.CondHistoryCount_Keyword, Settings.Default.Cond_KeywordHistories);
						}
						e.Handled = true;
					}
				}
			};
			this.cmbKeyword.ComboBox.DropDownClosed += delegate (object sender, EventArgs e) {
				// The font is set again after the list closes, since the Regexp handler skips it
				// while the list is open.
				changeRegexFont(this.cmbKeyword, this.btntRegexp.Checked);
			};
			this.btntWildcardQuestion.CheckedChanged += delegate (object sender, EventArgs e) {
				// Each option toggle rechecks the keyword, because the same text can be valid or
				// invalid depending on the options.
				this.validateKeyword();
			};
			this.btntWildcardAsterisk.CheckedChanged += delegate (object sender, EventArgs e) {
				this.validateKeyword();
			};
			this.btntWildcardAnd.CheckedChanged += delegate (object sender, EventArgs e) {
				this.validateKeyword();
			};
			this.btntWildcardOr.CheckedChanged += delegate (object sender, EventArgs e) {
				this.validateKeyword();
			};
			this.btntIgnoreCase.CheckedChanged += delegate (object sender, EventArgs e) {
				this.validateKeyword();
			};
			this.btntIgnoreZenHan.CheckedChanged += delegate (object sender, EventArgs e) {
				this.validateKeyword();
			};
			this.btntRegexp.CheckedChanged += delegate (object sender, EventArgs e) {
				Program.Trace("btnRegexp_CHeckedChanged");
				// Turning regex on can disable the wildcard buttons unless regex wildcards are
				// allowed.
				this.changeWildcardEnable();
				
				var bef = this.cmbKeyword.Text;
				// Font and text conversion are skipped while the history list is open, and the
				// drop-down close handler sets the font afterwards.
				if(!this.cmbKeyword.ComboBox.DroppedDown) {
					changeRegexFont(this.cmbKeyword, this.btntRegexp.Checked);
					bool convertText = !this.reflecting && ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) > 0);	// Shift or Ctrlの時のみ、変換する
					if (convertText) {
						var key = this.createKeywordInfo();
						// With Shift or Ctrl held, the keyword is escaped when regex is turned on
						// and unescaped when it is turned off.
						bef = (this.btntRegexp.Checked) ? key.GetEscapedKeyword() : key.GetUnescapedKeyword();
						if (bef != this.cmbKeyword.Text) {
							this.cmbKeyword.Text = bef;
							this.cmbKeyword.ComboBox.Select(bef.Length, 0);
						}
					}
				}
				if (!string.IsNullOrEmpty(bef)) {
					this.validateKeyword();
				}
				// Help on regular expressions appears in the preview only when the user turns
				// regex on, not during reflectCond.
				if(!reflecting && this.btntRegexp.Checked) {
					this.preview.Show("正規表現・ワイルドカードについて", AlnoRio.Properties.Resources.Help_Regex);
				}
			};
			this.btntRegexpWildcard.CheckedChanged += delegate (object sender, EventArgs e) {
				this.changeWildcardEnable();
				this.validateKeyword();
			};
			this.selFileType.SelectedIndexChanged += delegate (object sender, EventArgs e) {
				SearchFileTypeInfo fileType = this.selFileType.SelectedItem as SearchFileTypeInfo;
				// The prompt repeats until the helper executable path is set or the user answers
				// No. No resets the file type to the first entry.
				if(fileType == SearchFileTypeInfo.OFFICE) {
					while(Xdoc2txtUtil.GetExePath() == null) {
						DialogResult answer = MessageBox.Show("Office検索の設定が行われていません。（xdoc2txt.exeが必要です）\r\n設定しますか？", "Office検索", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						if(answer == DialogResult.No) {
							this.selFileType.SelectedIndex = 0;   // テキスト検索に戻す
							return;
						}
						this.ShowSettingForm(SettingForm.DefaultTabEnum.Default);
					}
				}
			};
			this.selGrepMode.SelectedIndexChanged += delegate (object sender, EventArgs e) {
				// Modes that need no keyword disable every keyword control; changeWildcardEnable
				// then turns the wildcard buttons off as well.
				SearchModeInfo grepMode = this.selGrepMode.SelectedItem as SearchModeInfo;
				this.lblKeyword.Enabled = grepMode.RequiresKeyword;
				this.cmbKeyword.Enabled = grepMode.RequiresKeyword;
				this.btntIgnoreCase.Enabled = grepMode.RequiresKeyword;
				this.btntIgnoreZenHan.Enabled = grepMode.RequiresKeyword;
				this.btntRegexp.Enabled = grepMode.RequiresKeyword;
				this.btntRegexpWildcard.Enabled = grepMode.RequiresKeyword;
				this.changeWildcardEnable();
				this.btntKeyword.Enabled = grepMode.RequiresKeyword;
				this.lblFileType.Enabled = grepMode.RequiresKeyword;
				this.selFileType.Enabled = grepMode.RequiresKeyword;
			};

			// ステータスバー関係
			this.btnExecute.Click += delegate (object sender, EventArgs e) {
				// Starts a full search. doGrep disables this button until the search finishes or
				// aborts.
				this.doGrep();
			};
			this.btnAbort.Click += delegate (object sender, EventArgs e) {
				// Aborts the current result, and the button stays disabled until the next scan
				// enables it.
				this.stopCurrentScan();
				this.btnAbort.Enabled = false;
			};
			// Switching tabs shows the first selected row of the new tab in the preview; a tab
			// with no selection leaves the preview as it was.
			this.tabsResult.SelectedIndexChanged += delegate (object sender, EventArgs e) {
				if(this.tabsResult.SelectedIndex == 0) {	// ファイル一覧
					if(this.lvFiles.SelectedIndices.Count > 0) {
						this.preview.Show(result.Files.Values[this.lvFiles.SelectedIndices[0]]);
					}
				} else if(this.tabsResult.SelectedIndex == 1) {	// ヒット箇所一覧
					if(this.lvMatches.SelectedIndices.Count > 0) {
						this.preview.Show(result.Matches.Values[this.lvMatches.SelectedIndices[0]]);
					}
				}
			};

			// 結果一覧ファイル行関係
			this.lvFiles.RetrieveVirtualItem += delegate (object sender, RetrieveVirtualItemEventArgs e) {
				// Rows are built on demand from the current result. The index is the position in
				// the SortedList values, so sorting changes which item each row shows.
				e.Item = this.result.Files.Values[e.ItemIndex].createItem();
			};
			this.lvFiles.ItemDrag += delegate (object sender, ItemDragEventArgs e) {
				var selectedFilenames = this.getSelectedFilenames();
				if(selectedFilenames.Length > 0) {
					// Dragging rows out offers the selected files as a file drop with Copy only.
					this.DoDragDrop(new DataObject(DataFormats.FileDrop, selectedFilenames), DragDropEffects.Copy);
				}
			};
			this.lvFiles.ItemSelectionChanged += delegate (object sender, ListViewItemSelectionChangedEventArgs e) {
				// Deselect events are ignored, so only a newly selected row changes the preview.
				if(!e.Item.Selected) return;
				var file = this.result.Files.Values[e.ItemIndex];
				this.preview.Show(file);
			};
			this.lvFiles.DoubleClick += delegate (object sender, EventArgs e) {
				// The focused row is opened, which may differ from the selected rows.
				if(this.lvFiles.FocusedIndex >= 0) {
					var file = this.result.Files.Values[this.lvFiles.FocusedIndex];
					FileOpenUtil.GetViewer(this.getDefaultExtViewer(true), file).Open(file);
				}
			};
			this.lvFiles.ColumnClick += delegate (object sender, ColumnClickEventArgs e) {
				this.SortFileList(e.Column);
			};

			// 結果一覧合致箇所関係
			this.lvMatches.RetrieveVirtualItem += delegate (object sender, RetrieveVirtualItemEventArgs e) {
				e.Item = this.result.Matches.Values[e.ItemIndex].createItem();
			};
			this.lvMatches.ItemDrag += delegate (object sender, ItemDragEventArgs e) {
				var selectedFilenames = this.getSelectedFilenames();
				if(selectedFilenames.Length > 0) {
					this.DoDragDrop(new DataObject(DataFormats.FileDrop, selectedFilenames), DragDropEffects.Copy);
				}
			};
			this.lvMatches.ItemSelectionChanged += delegate (object sender, ListViewItemSelectionChangedEventArgs e) {
				if(!e.Item.Selected) return;
				var match = this.result.Matches.Values[e.ItemIndex];
				this.preview.Show(match);
			};
			this.lvMatches.DoubleClick += delegate (object sender, EventArgs e) {
				if(this.lvMatches.FocusedIndex >= 0) {
					var match = this.result.Matches.Values[this.lvMatches.FocusedIndex];
					FileOpenUtil.GetViewer(this.getDefaultExtViewer(true), match.File).Open(match);
				}
			};
			this.lvMatches.ColumnClick += delegate (object sender, ColumnClickEventArgs e) {
				this.SortMatchList(e.Column);
			};
		}

		/// <summary>
		/// コンテキストメニューのイベント
		/// </summary>
		private void initMenu1() {
			// プロジェクト管理用メニュー
			this.cmsProject = new ctl.ContextMenuStripEx(this.components, null, new ToolStripSeparator());
			this.cmsProject.Name = "cmsProject";
			this.cmsProject.Opening += delegate (object sender, CancelEventArgs e) {
				this.cmsProject.SuspendLayout();
				this.cmsProject.Items.Clear();

				// The default item leaves project mode through loadProject(null) and is checked
				// when already in non-project mode.
				var defaultProj = UIUtil.createMenuItem("既定のプロジェクト(&/)", null, ((this.projectFileName == null) ? "現在は非プロジェクトモードです。" : "プロジェクトモードを解除します。") + "\n（検索条件／履歴は、AlnoRio既定の設定データとして保管されます）", delegate (object sender2, EventArgs e2) {
					this.loadProject(null);
				});
				if(this.projectFileName == null)
					defaultProj.Checked = true;
				this.cmsProject.Items.Add(defaultProj);
				
				var separator = new ToolStripSeparator();
				separator.ToolTipText = "各プロジェクトは、右クリックで名前変更／一覧からの抹消ができます。";
				this.cmsProject.Items.Add(separator);

				// プロジェクト一覧に追記し、切り替えハンドラを指定する
				SortedList<string, string> sortProjectList = new SortedList<string, string>();
				// Keys combine the file name and the full path with a tab, so projects with the
				// same name in different folders sort by name and stay distinct.
				foreach(string item in ConfigHelper.SplitArray(Settings.Default.Cond_ProjectHistories)) {
					sortProjectList.Add(Path.GetFileNameWithoutExtension(item) + '\t' + item, item);
				}
				foreach(string item in sortProjectList.Values) {
					string name = Path.GetFileNameWithoutExtension(item);
					// ()が連続した次の文字がアルファベットなら、アクセスキーにする。
					int n = name.IndexOf('(');
					// An access key is added when one ASCII character sits between '(' and ')'.
					// "Work(A)" has '(' at 4 and ')' at 6 = 4+2, and 'A' < 127, so it becomes
					// "Work(&A)".
					if(n >= 0 && name.IndexOf(')', n) == n + 2 && name[n + 1] < 127) {
						name = name.Substring(0, n + 1) + '&' + name.Substring(n + 1);
					}
					EventHandler action = delegate (object sender2, EventArgs e2) {
						// After a right click has built the detail submenu, a click on the item
						// must not also open the project.
						if (!((ToolStripMenuItem)sender2).HasDropDownItems) {
							this.performProject((ToolStripMenuItem)sender2, Keys.Enter);
						}
					};
					var openProjectMenu = UIUtil.createMenuItem(name, null, item, action);
					if (item == this.projectFileName) {
						openProjectMenu.Checked = true;
					}
					openProjectMenu.MouseDown += delegate (object sender2, MouseEventArgs e2) {
						if(e2.Button == MouseButtons.Right) {
							this.showProjectDetailMenu(openProjectMenu);
						} else {
							// A left click replaces any detail submenu left from an earlier right
							// click with an empty one, so the click opens the project instead.
							openProjectMenu.DropDown = new ToolStripDropDownMenu();
						}
					};
					this.cmsProject.Items.Add(openProjectMenu);
				}

				this.cmsProject.ResumeLayout();
			};
			this.cmsProject.Opened += delegate (object sender, EventArgs e) {
				// Pending messages run first so that the tooltips are ready.
				Application.DoEvents();	// ツールチップ表示が遅延するため

				// プロジェクト一覧からファイル存在チェックを行う
				for (int i = 2; i < cmsProject.Items.Count; i++) {
					// Each project item is checked on disk. A missing file gets a "??" prefix and
					// a note; an existing one gets its last write time. The path stays on the
					// first tooltip line for getProjectFilenameFromTooltipText.
					ToolStripItem item = this.cmsProject.Items[i];
					var projectFile = this.getProjectFilenameFromTooltipText(item.ToolTipText);
					if(!File.Exists(projectFile)) {
						item.Text = "?? "+item.Text;
						item.ToolTipText += "\r\n（ファイルが抹消されています）";
					} else {
						item.ToolTipText += "\r\n（前回検索 : " + File.GetLastWriteTime(projectFile).ToString("yyyy/MM/dd HH:mm") + "）";
					}
				}
			};
			this.cmsProject.PreviewKeyDown += delegate (object sender, PreviewKeyDownEventArgs e) {
				// The Apps key or Right arrow opens the detail menu of the selected project, as a
				// right click does.
				if(e.KeyCode == Keys.Apps || e.KeyCode == Keys.Right) {
					for(int i = 2; i < this.cmsProject.Items.Count; i++) {
						if(this.cmsProject.Items[i].Selected) {
							this.showProjectDetailMenu((ToolStripMenuItem)this.cmsProject.Items[i]);
							break;
						}
					}
				}
			};
			this.cmsProject.KeyDown += delegate (object sender, KeyEventArgs e) {

				for (int i = 2; i < this.cmsProject.Items.Count; i++) {
					// Delete, F2 and Enter on the selected project go to performProject. The key
					// is marked handled only when one of them acted.
					if(this.cmsProject.Items[i].Selected && performProject((ToolStripMenuItem)this.cmsProject.Items[i], e.KeyCode)) {
						e.Handled = true;
						break;
					}
				}
			};
			// プロジェクト一覧メニューDnDイベント
			this.cmsProject.AllowDrop = true;
			this.cmsProject.DragEnter += delegate (object sender, DragEventArgs e) {
				var filenames = e.Data.GetData(DataFormats.FileDrop, false) as string[];
				// Only project files are accepted here: a single condition file makes
				// isProjectOrCondFile return -1, which fails the > 0 test.
				if(e.Data.GetDataPresent(DataFormats.FileDrop) && filenames != null && isProjectOrCondFile(filenames) > 0) {
					e.Effect = DragDropEffects.Link;
				}
			};
			// プロジェクト一覧メニューDnDイベント
			this.cmsProject.DragDrop += delegate (object sender, DragEventArgs e)
			{
				if ( e.Data.GetDataPresent(DataFormats.FileDrop) ) {
					var filenames = e.Data.GetData(DataFormats.FileDrop, false) as string[];
					if(filenames != null && isProjectOrCondFile(filenames) > 0) {
						foreach(var projectFile in filenames) {
							Settings.Default.Cond_ProjectHistories = ConfigHelper.CreateHistoryString(projectFile, Settings.Default.CondHistoryCount_Project, Settings.Default.Cond_ProjectHistories);
						}
						this.processCtrlD(filenames[0]);	// プロジェクト一覧駆動
					}
				}
			};

			// 対象・グループ管理用メニュー
			var cmsTarget = new ctl.ContextMenuStripEx (
				this.components,
				this.btntTarget,
				this.mnuTargetFolder = UIUtil.createMenuItem("フォルダ選択(&D)", Resources.FolderButtonImage, "フォルダ選択ダイアログを表示します。\n（Shift or Ctrlを押しながらクリックで指定追加、でなければ指定変更）", delegate (object sender, EventArgs e) {
					// Shift or Ctrl adds the chosen folder to the target; without them it replaces
					// the target. The path is applied only when the dialog reports a change.
					if(this.pathHelper.OpenTargetFolderSelectDialog((Control.ModifierKeys & (Keys.Shift | Keys.Control)) > 0))
					{
						changeTargetDialogSelection(sender as ToolStripMenuItem);

						this.changeTargetPath();
					}
				}),
				this.mnuTargetFile = UIUtil.createMenuItem("ファイル選択(&F)", Resources.FileButtonImage, "ファイル選択ダイアログを表示します。\n（Shift or Ctrlを押しながらクリックで指定追加、でなければ指定変更）", delegate (object sender, EventArgs e) {
					if(this.pathHelper.OpenTargetFileSelectDialog((Control.ModifierKeys & (Keys.Shift | Keys.Control)) > 0)) {
						changeTargetDialogSelection(sender as ToolStripMenuItem);

						this.changeTargetPath();
					}
				}),
				this.mnuTargetMulti = UIUtil.createMenuItem("複数パス指定(&G)", Resources.MultiButtonImage, "対象パス複数指定用ダイアログを表示します。", delegate (object sender, EventArgs e) {

					// The dialog edits a separate helper built from the current text. Only OK
					// copies its result into the form's helper, replacing the target.
					TargetPathHelper targets = new TargetPathHelper(this.cmbTargetPath.Text);
					using(DetailTargetForm dlgDetail = new DetailTargetForm(targets)) {
						dlgDetail.Location = this.PointToScreen(this.toolStripEx2.Location);
						if(dlgDetail.ShowDialog(this) == DialogResult.OK) {
							this.pathHelper.SetTargetPath(targets.ToString(), false);
							changeTargetDialogSelection(sender as ToolStripMenuItem);

							this.changeTargetPath();
						}
					}
				}, "Ctrl+G"),
				this.mnuTargetClipboard = UIUtil.createMenuItem("クリップボードから指定(&C)", Resources.ClipboardButtonImage, "クリップボードのファイル／フォルダを、検索対象パスに指定します。\n（Shift or Ctrlを押しながらクリックで指定追加、でなければ指定変更）", delegate (object sender, EventArgs e) {

					string text = "";
					// Files on the clipboard are joined with ';'; otherwise plain text is used.
					// The separator characters are then trimmed from both ends.
					var dropList = Clipboard.ContainsFileDropList() ? Clipboard.GetFileDropList() : null;
					if(dropList != null) {
						foreach(var filename in dropList) {
							text += filename + ";";
						}
					} else if(Clipboard.ContainsText()) {
						text = Clipboard.GetText();
					}
					if(!string.IsNullOrEmpty(text)) {
						text = text.Trim(TargetPathHelper.PATH_SEPARATOR);
						// With Shift or Ctrl held and the clipboard holding one project or
						// condition path, the user is asked whether to open it. In that case the
						// path is never used as a search target.
						if (((Control.ModifierKeys & (Keys.Shift | Keys.Control)) > 0) && MainForm.isProjectOrCondFile(text) && this.confirmOpenProjectOrCond(text)) {
							if(this.openProjectOrCond(text)) {
								changeTargetDialogSelection(sender as ToolStripMenuItem);
							}
							return;
						} else if(this.pathHelper.SetTargetPath(text, (Control.ModifierKeys & (Keys.Shift | Keys.Control)) > 0)) {
							changeTargetDialogSelection(sender as ToolStripMenuItem);
							this.changeTargetPath();
						}
					}
				}),
				this.mnuTargetDirect = UIUtil.createMenuItem("直接入力(&I)", null, "対象パス入力欄にて対象パスを指定します。", delegate (object sender, EventArgs e) {
					this.cmbTargetPath.Focus();
					changeTargetDialogSelection(sender as ToolStripMenuItem);
				}, "Alt+D"),
				this.mnuFixDialogType = UIUtil.createMenuItem("対象パス指定方法を固定(&A)", null, "「対象」ボタンクリック時の動作（ダイアログ表示など）を\n指定されている対象パスの種類によらず固定します。", !string.IsNullOrEmpty(Settings.Default.MainForm_FixTargetDialogType)),

				new ToolStripSeparator (),
				this.mnuProjectSwitch = UIUtil.createMenuItem("プロジェクト切り替え(&W)　Ctrl+D, Alt+C", null, "これまでに使用した検索プロジェクトの一覧が表示されます。\nプロジェクト選択（プロジェクトモードへの移行）／解除ができます。", this.cmsProject),
				UIUtil.createMenuItem("プロジェクトを開く(&R)", Resources.OpenButtonImage, "「*.AlnoRio」ファイルに保存された検索プロジェクトを読み込みます。\nプロジェクトモードへ移行します。", delegate (object sender, EventArgs e) {
					this.openProjectDialog(null);
				}),
				UIUtil.createMenuItem("プロジェクトを作成・保存(&E)", Resources.SaveFileButtonImage, "現在の検索条件および履歴を、\n検索プロジェクトとして「*.AlnoRio」ファイルに保存します。\nプロジェクトモードへ移行します。", delegate (object sender, EventArgs e) {
					// A null file name makes saveProject ask for a new name, and success moves the
					// form into project mode with that file.
					this.saveProject(null, this.createGrepCond());
				}),

				new ToolStripSeparator (),
				UIUtil.createMenuItem("検索条件を読み出す(&O)", Resources.OpenButtonImage, "「*.cond」ファイルに保存された検索条件を読み込み、復元します。", delegate (object sender, EventArgs e) {
					using(OpenFileDialog dlgFile = new OpenFileDialog()) {
						dlgFile.Filter = "AlnoRio検索条件(*.cond)|*.cond";
						dlgFile.Title = "検索条件の読み込み（復元）";
						dlgFile.RestoreDirectory = true;
						if(dlgFile.ShowDialog() == DialogResult.OK)
							this.openProjectOrCond(dlgFile.FileName);
					}
				}),
				UIUtil.createMenuItem("検索条件を保存(&S)", Resources.SaveFileButtonImage, "現在の検索条件を「*.cond」ファイルに保存します。", delegate (object sender, EventArgs e) {
					using(SaveFileDialog dlgFile = new SaveFileDialog()) {
						dlgFile.Filter = "AlnoRio検索条件(*.cond)|*.cond";
						// The suggested name carries the current time, so repeated saves get
						// different names.
						dlgFile.FileName = "Grep_" + DateTime.Now.ToString("yyMMddHHmm") + ".cond";
						dlgFile.Title = "検索条件の保存";
						dlgFile.RestoreDirectory = true;
						if(dlgFile.ShowDialog() == DialogResult.OK) {
							try {
								using(StreamWriter sw = new StreamWriter(dlgFile.FileName)) {
									sw.Write(this.createGrepCond().ToFileString());
									sw.Close();
								}
								MessageBox.Show("保存しました。", "保存完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
							} catch(Exception ex) {
								Program.LogError(ex);
								MessageBox.Show("保存できませんでした。\n" + ex.Message, "保存エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
					}
				}),

				new ToolStripSeparator (),
				UIUtil.createMenuItem("新しいウィンドウでGrep(&N)", Resources.PreviewButtonImage, "現在の検索条件で新しいAlnoRioのウィンドウを開きます。", delegate (object sender, EventArgs e) {
					this.processCtrlN(this.toolStripEx1);
				}, "Ctrl+N"),
				new ToolStripSeparator(),

				UIUtil.createMenuItem("対象パス履歴消去(&H)", null, "プルダウンの対象パス履歴をすべて消去します。", delegate (object sender, EventArgs e) {
					// Clearing a history writes to the project file in project mode and to
					// Settings otherwise. updateComboHistories then reloads all three lists.
					Project proj = (this.projectFileName != null) ? Project.FromFile(this.projectFileName) : null;
					if (proj != null) {
						proj.PathHistories = string.Empty;
						proj.ToFile(this.projectFileName);
					} else {
						Settings.Default.Cond_PathHistories = string.Empty;
					}
					updateComboHistories(proj);
				}),
				UIUtil.createMenuItem("ファイルマスク履歴消去(&J)", null, "プルダウンのファイルマスク履歴をすべて消去します。", delegate (object sender, EventArgs e) {
					Project proj = (this.projectFileName != null) ? Project.FromFile(this.projectFileName) : null;
					if (proj != null) {
						proj.FilemaskHistories = string.Empty;
						proj.ToFile(this.projectFileName);
					} else {
						Settings.Default.Cond_FilemaskHistories = string.Empty;
					}
					updateComboHistories(proj);
				}),
				UIUtil.createMenuItem("キーワード履歴消去(&K)", null, "プルダウンのキーワード履歴をすべて消去します。", delegate (object sender, EventArgs e) {
					Project proj = (this.projectFileName != null) ? Project.FromFile(this.projectFileName) : null;
					if (proj != null) {
						proj.KeywordHistories = string.Empty;
						proj.ToFile(this.projectFileName);
					} else {
						Settings.Default.Cond_KeywordHistories = string.Empty;
					}
					updateComboHistories(proj);
				}),

				new ToolStripSeparator (),
				UIUtil.createMenuItem("終了(&X)", null, "このウィンドウを閉じます。\n（Shiftを押しながらクリックで他のウィンドウも全終了）", delegate (object sender, EventArgs e) {
					this.processCtrlW();
				}, "Ctrl+W")
			);
			// The saved fixed method text selects the starting radio item; with no match the
			// folder dialog is used.
			if(this.mnuTargetFile.Text == Settings.Default.MainForm_FixTargetDialogType) {
				changeTargetDialogSelection(this.mnuTargetFile);
			} else if(this.mnuTargetMulti.Text == Settings.Default.MainForm_FixTargetDialogType) {
				changeTargetDialogSelection(this.mnuTargetMulti);
			} else if(this.mnuTargetClipboard.Text == Settings.Default.MainForm_FixTargetDialogType) {
				changeTargetDialogSelection(this.mnuTargetClipboard);
			} else if(this.mnuTargetDirect.Text == Settings.Default.MainForm_FixTargetDialogType) {
				changeTargetDialogSelection(this.mnuTargetDirect);
			} else {
				changeTargetDialogSelection(this.mnuTargetFolder);
			}
			cmsTarget.Opened += delegate (object sender, EventArgs e) {
				// メニュー表示中にコンボボックスのコンテキストメニューを出さない
				this.cmbTargetPath.ComboBox.ContextMenu = new ContextMenu();
				this.cmbFileMask.ComboBox.ContextMenu = new ContextMenu();
				this.cmbKeyword.ComboBox.ContextMenu = new ContextMenu();
			};
			cmsTarget.Closed += delegate (object sender, ToolStripDropDownClosedEventArgs e) {
				this.cmbTargetPath.ComboBox.ContextMenu = null;
				this.cmbFileMask.ComboBox.ContextMenu = null;
				this.cmbKeyword.ComboBox.ContextMenu = null;
			};
			AddWheelEvents(cmsTarget);
			AddWheelEvents(cmsProject);

			// ヘルプ関係メニュー
			new ctl.ContextMenuStripEx (
				this.components,
				this.btntHelp,

				UIUtil.createMenuItem("設定(&O)", null, "機能詳細設定を行うウィンドウを表示し、\n画面表示・連携アプリケーションなどを設定します。", delegate (object sender, EventArgs e) {
					this.ShowSettingForm(SettingForm.DefaultTabEnum.Default);
				}),

				new ToolStripSeparator (),
				UIUtil.createMenuItem("Readmeを表示(&R)", null, "Readmeを表示します。", delegate (object sender, EventArgs e) {
					// The readme beside the executable opens in the default viewer, or the online
					// copy opens when it is missing. The bundled readme text is shown in the
					// preview in both cases.
					var readme = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Readme.txt");
					if (!File.Exists(readme)) {
						FileOpenUtil.OpenUrl("http://downloads.example/AlnoRio/Readme.txt");
					} else {
						this.getDefaultExtViewer(false).Open(readme, 0, 0);
					}
					this.preview.Show("AlnoRio - Readme.txt", AlnoRio.Properties.Resources.Readme);
				}),
				UIUtil.createMenuItem("対象パス指定方法ヘルプ(&1)", Resources.HelpButtonImage, "対象パス指定方法に関するヘルプを表示します。", delegate (object sender, EventArgs e) {
					this.preview.Show("対象フォルダ／ファイルの指定について", AlnoRio.Properties.Resources.Help_Target);
				}),
				UIUtil.createMenuItem("正規表現指定ヘルプ(&2)", Resources.HelpButtonImage, "正規表現指定に関するヘルプを表示します。", delegate (object sender, EventArgs e) {
					this.preview.Show("正規表現・ワイルドカードについて", AlnoRio.Properties.Resources.Help_Regex);
				}),

				new ToolStripSeparator (),
				UIUtil.createMenuItem("AlnoRioについて(&A)", null, "バージョン情報ウィンドウを表示します。\n更新バージョンの探索チェックも行います。", delegate (object sender, EventArgs e) {
					using(Form dlg = new VersionInfoForm()) {
						dlg.ShowDialog();
					}
				})
			);

		}

		/// <summary>
		/// コンテキストメニューのイベントを初期化する
		/// /履歴初期化後に動かさないと、検索条件／履歴反映に異常に時間が掛かる。。。
		/// </summary>
		private void initMenu2() {

			// Both submenus start with a placeholder separator. Their items are built each time
			// the parent menu opens.
			var cmsSendTo = new AlnoRio.ctl.ContextMenuStripEx(this.components, null, new ToolStripSeparator());
			var cmsSort = new AlnoRio.ctl.ContextMenuStripEx(this.components, null, new ToolStripSeparator());

			// 表示・コピー用の「拡張コピー」メニュー
			var cmsCopyEx = new AlnoRio.ctl.ContextMenuStripEx(this.components);
			cmsCopyEx.SuspendLayout();
			// One item per copy mode. The first nine get access keys: index 0 shows "(&1)" and
			// index 8 shows "(&9)".
			for(int i = 0; i < Def.List_Copy_Operation.AllItems.Length; i++) {
				var text = Def.List_Copy_Operation.AllItems[i].Name;
				// The local copy gives each click handler its own index instead of the loop
				// variable.
				var operation = i;	// マルチスレッドでi変数に誤参照がないよう一時変数に
				var menu = UIUtil.createMenuItem(text + (i < 9 ? "(&" + (i + 1) + ")" : ""), null, null, delegate (object sender, EventArgs e) {
					this.CopyToClipboard(operation);
				});
				// A right click makes this mode the Ctrl+C default and refreshes the check marks
				// at once.
				menu.MouseDown += delegate (object sender, MouseEventArgs e) {
					if(e.Button == MouseButtons.Right) {
						Settings.Default.List_Copy_Operation = text;
						this.refreshCopyExMenu(cmsCopyEx);
					}
				};
				cmsCopyEx.Items.Add(menu);
			}
			cmsCopyEx.Items.AddRange(new ToolStripItem[] {
				new ToolStripSeparator(),
				this.mnuTsvCopySubstitute = UIUtil.createMenuItem("一部HTMLタグは『<』⇒『≪』に置換(&R)", null, "チェックOnにすると、Excelに貼り付けでできない特定のHTMLタグは\r\n『<』を『≪』に置換してコピーします。（テキストとして貼り付けられるようにします）", Settings.Default.TsvCopy_Substitute)
			});
			cmsCopyEx.Opening += delegate (object sender, CancelEventArgs e) {
				this.refreshCopyExMenu(cmsCopyEx);
			};
			cmsCopyEx.ResumeLayout(false);

			// 結果一覧メニュー
			ToolStripMenuItem mnuExtViewer, mnuSendTo, mnuCopy, mnuCopyEx, mnuGrep, mnuSelectAll, mnuUp, mnuDown, mnuFileTab, mnuMatchTab, mnuSort;
			var cmsResult = new AlnoRio.ctl.ContextMenuStripEx(
				this.components,
				this.btntList,
				mnuExtViewer = UIUtil.createMenuItem("外部ビューアで開く(&O)", null, "設定した外部ビューアを起動し、ファイルを表示します。", delegate (object sender, EventArgs e) {
					this.processCtrlO(null);
				}, "Enter, Ctrl+O"),
				mnuSendTo = UIUtil.createMenuItem("送る(&N)", null, "特定のアプリケーションでファイルを表示します。", cmsSendTo),
				new ToolStripSeparator(),
				mnuCopy = UIUtil.createMenuItem("コピー(&C)", Resources.FilesButtonImage, "", delegate (object sender, EventArgs e) {
					this.processCtrlC();
				}, "Ctrl+C"),
				mnuCopyEx = UIUtil.createMenuItem("形式を選択してコピー(&S)", Resources.FilesButtonImage, "特定の形式で\r\nクリップボードへコピーします。", cmsCopyEx),
				mnuGrep = UIUtil.createMenuItem("選択ファイルをさらにGrep(&G)", Resources.PreviewButtonImage, "選択した行のファイルを検索対象とし、新しいAlnoRioのウィンドウを開きます。", delegate (object sender, EventArgs e) {
					processCtrlN(null);
				}, "Ctrl+N"),
				mnuSelectAll = UIUtil.createMenuItem("すべて選択(&A)", null, "一覧行の表示内容をすべて選択します。", delegate (object sender, EventArgs e) {
					this.processCtrlA();
				}, "Ctrl+A"),
				new ToolStripSeparator(),
				mnuUp = UIUtil.createMenuItem("↑前の合致ファイル行(&B)", null, "合致箇所ありの別ファイルへ移動します。", delegate (object sender, EventArgs e) {
					processAltUp();
				}, "Alt+[↑]"),
				mnuDown = UIUtil.createMenuItem("↓次の合致ファイル行(&F)", null, "合致箇所ありの別ファイルへ移動します。", delegate (object sender, EventArgs e) {
					processAltDown();
				}, "Alt+[↓]"),
				mnuFileTab = UIUtil.createMenuItem("←ファイル一覧タブ(&L)", null, "表示タブを切り替えます。", delegate (object sender, EventArgs e) {
					this.processAltLeft();
				}, "Alt+1, Alt+[←]"),
				mnuMatchTab = UIUtil.createMenuItem("合致箇所タブ(&M)→", null, "表示タブを切り替えます。", delegate (object sender, EventArgs e) {
					this.processAltRight();
				}, "Alt+2, Alt+[→]"),
				new ToolStripSeparator(),
				mnuSort = UIUtil.createMenuItem("並べ替え(&R)", null, "一覧表示順を変更します。", cmsSort),

				new ToolStripSeparator(),
				UIUtil.createMenuItem("表示設定(&T)", null, "設定ウィンドウを表示します。", delegate (object sender, EventArgs e) {
					this.ShowSettingForm(SettingForm.DefaultTabEnum.List);
				})
			);
			lvFiles.ContextMenuStrip = cmsResult;
			lvMatches.ContextMenuStrip = cmsResult;
			// The menu is cancelled while the project menu is open. Items needing files depend on
			// a live selection, and the tab items depend on the current tab.
			cmsResult.Opening += delegate (object sender, CancelEventArgs e) {
				if(this.cmsProject.Visible) e.Cancel = true;
				bool isSelectedFile = this.tabsResult.SelectedIndex == 0;
				bool hasFiles = this.getSelectedFiles().Count > 0;
				bool enabled = this.hasListDisplayingRow();
				mnuExtViewer.Enabled = hasFiles;
				mnuSendTo.Enabled = hasFiles;
				mnuCopy.Enabled = hasFiles;
				mnuCopyEx.Enabled = hasFiles;
				mnuGrep.Enabled = hasFiles;
				mnuSelectAll.Enabled = enabled;
				// The jump items are enabled only when a row with a different matching file exists
				// in that direction.
				mnuUp.Enabled = (this.getOtherMatchedFileIndex(true) != -1);
				mnuDown.Enabled = (this.getOtherMatchedFileIndex(false) != -1);
				mnuFileTab.Enabled = !isSelectedFile;
				mnuMatchTab.Enabled = isSelectedFile;
				// Sorting is offered only when no scan runs, since the abort button is enabled
				// exactly while one does.
				mnuSort.Enabled = enabled && !this.btnAbort.Enabled;
			};
			cmsResult.Opened += delegate (object sender, EventArgs e) {
				Application.DoEvents();	// ツールチップ表示が遅延するため

				// The sort submenu is rebuilt from the current tab's columns each time the menu
				// opens.
				if(mnuSort.Enabled) {
					if(this.tabsResult.SelectedIndex == 0) {
						SortUtil.createSortMenu(cmsSort, this.lvFiles.Columns, delegate (int index) { this.SortFileList(index); });
					} else {
						SortUtil.createSortMenu(cmsSort, this.lvMatches.Columns, delegate (int index) { this.SortMatchList(index); });
					}
				}
				if(mnuSendTo.Enabled) {
					if(this.tabsResult.SelectedIndex == 0) {
						// On the file tab each selected file is sent. The editor loop stops when
						// Open returns false.
						FileOpenUtil.createSendToMenu(cmsSendTo,
							delegate (ExtViewerInfo editor) {
								var continueFlag = true;
								foreach(var info in this.getSelectedFiles()) {
									continueFlag = editor.Open(info);
									if(!continueFlag)
										break;
								}
							}, delegate (string exefile, string option) {
								FileOpenUtil.execSendTo(exefile, option, this.getSelectedFiles());
							}
						);
					} else {
						FileOpenUtil.createSendToMenu(cmsSendTo,
							delegate (ExtViewerInfo editor) {
								var continueFlag = true;
								// On the match tab one match per file is opened, so the viewer can
								// jump to the line. External send-to still receives the distinct
								// files.
								foreach(var match in this.getSelectedMatches(true)) {
									continueFlag = editor.Open(match);
									if(!continueFlag)
										break;
								}
							}, delegate (string exefile, string option) {
								FileOpenUtil.execSendTo(exefile, option, this.getSelectedFiles());
							}
						);
					}
					// Convert, rename and delete are added after the viewers. A null sender makes
					// them act on the list selection.
					this.appendSendToMenu(cmsSendTo, null);
				}

				// The plain copy item's tooltip names the current default copy mode.
				int i = Def.List_Copy_Operation.GetIndex(Settings.Default.List_Copy_Operation);
				mnuCopy.ToolTipText = Def.List_Copy_Operation.AllItems[i].Name + "します。";
			};

			// プレビュー メニュー
			ToolStripMenuItem mnuExtViewer2, mnuSendTo2, mnuPrintPreview, mnuPrint, mnuCopy2, mnuGrep2, mnuSelectAll2;
			var cmsPreview = new AlnoRio.ctl.ContextMenuStripEx(
				this.components,
				this.btntPreview,
				mnuExtViewer2 = UIUtil.createMenuItem("外部ビューアで開く(&O)", null, "設定した外部ビューアを起動し、ファイルを表示します。", delegate (object sender, EventArgs e) {
					this.processCtrlO(this.webPreview);
				}),
				mnuSendTo2 = UIUtil.createMenuItem("送る(&N)", null, "特定のアプリケーションでファイルを表示します。", cmsSendTo),
				mnuPrintPreview = UIUtil.createMenuItem("印刷プレビュー(&V)", null, "プレビュー表示内容の印刷イメージを確認します。", delegate (object sender, EventArgs e) {
					this.webPreview.ShowPrintPreviewDialog();
				}),
				mnuPrint = UIUtil.createMenuItem("印刷(&P)", Resources.PrintButtonImage, "プレビュー表示内容を印刷します。", delegate (object sender, EventArgs e) {
					this.webPreview.ShowPrintDialog();
				}),
				new ToolStripSeparator(),
				mnuCopy2 = UIUtil.createMenuItem("コピー(&C)", Resources.FilesButtonImage, "選択内容テキストをクリップボードにコピーします。", delegate (object sender, EventArgs e) {
					this.webPreview.DoCopyToClipboard();
				}, "Ctrl+C"),
				mnuGrep2 = UIUtil.createMenuItem("選択テキストでさらにGrep(&G)", Resources.PreviewButtonImage, "選択内容テキストを検索キーワードとし、新しいAlnoRioのウィンドウを開きます。", delegate (object sender, EventArgs e) {
					this.processCtrlN(this.webPreview);
				}, "Ctrl+N"),
				mnuSelectAll2 = UIUtil.createMenuItem("すべて選択(&A)", null, "プレビュー表示内容テキストをすべて選択します。", delegate (object sender, EventArgs e) {
					this.webPreview.DoSelectAll();
				}, "Ctrl+A"),
				new ToolStripSeparator(),
				this.mnuPreviewAll = UIUtil.createMenuItem("常に全行プレビュー(&S)", null, "チェックOn：ファイル全体を表示します。\r\nチェックOff：該当行のみを表示します。", Settings.Default.Preview_AlwaysAll),
				UIUtil.createMenuItem("表示設定(&T)", null, "設定ウィンドウを表示します。", delegate (object sender, EventArgs e) {
					this.ShowSettingForm(SettingForm.DefaultTabEnum.List);
				})
			);	// 常に全行のチェックOn/Off
			this.mnuPreviewAll.CheckedChanged += delegate (object sender, EventArgs e) {
				// The new setting applies to the preview at once, and the menu closes.
				this.preview.SetAllLine(this.mnuPreviewAll.Checked, true);
				cmsPreview.Close();
			};
			// Applies the saved full-preview setting once the preview exists.
			this.preview.SetAllLine(this.mnuPreviewAll.Checked, true);

			this.webPreview.ContextMenuStrip = cmsPreview;
			cmsPreview.Opening += delegate (object sender, CancelEventArgs e) {
				// Print and select-all need a loaded document; copy and grep-again need a text
				// selection.
				if(this.cmsProject.Visible) e.Cancel = true;
				bool hasFile = this.preview.CurrentFile != null;
				bool htmlDoc = this.webPreview.Document != null;
				bool clip = this.webPreview.CanCopyToClipboard();
				mnuExtViewer2.Enabled = hasFile;
				mnuSendTo2.Enabled = hasFile;
				mnuPrint.Enabled = htmlDoc;
				mnuPrintPreview.Enabled = htmlDoc;
				mnuCopy2.Enabled = clip;
				mnuGrep2.Enabled = clip;
				mnuSelectAll2.Enabled = htmlDoc;
			};
			cmsPreview.Opened += delegate (object sender, EventArgs e) {
				Application.DoEvents();	// ツールチップ表示が遅延するため

				if(mnuSendTo2.Enabled) {
					FileOpenUtil.createSendToMenu(cmsSendTo,
						delegate (ExtViewerInfo editor) {
							// Send-to from the preview opens the current match at its position
							// when there is one, otherwise the current file.
							if(this.preview.CurrentMatchPos != null) {
								editor.Open(this.preview.CurrentMatchPos);
							} else if(this.preview.CurrentFile != null) {
								editor.Open(this.preview.CurrentFile);
							}
						}, delegate (string exefile, string option) {
							if(this.preview.CurrentFile != null)
								FileOpenUtil.execSendTo(exefile, option, new List<FoundFile>() { this.preview.CurrentFile });
						}
					);
					this.appendSendToMenu(cmsSendTo, this.webPreview);
				}
			};

			// 外部ビューアメニュー
			var mnuProjectExtViewer = UIUtil.createMenuItem("現在のプロジェクトのみ適用(&P)", null, null, false);
			var cmsExtViewer = new AlnoRio.ctl.ContextMenuStripEx(
				this.components,
				this.btntExtViewer,
				UIUtil.createMenuItem("既定ビューア変更：テキストビューア(&1)", null, null, delegate (object sender, EventArgs e) {
					// Each viewer item either saves the viewer into the current project or,
					// unchecked, sets the Settings default.
					this.refreshExtViewer(mnuProjectExtViewer.Checked ? this.projectFileName : null, ExtViewerInfo.Text1);
				}),
				UIUtil.createMenuItem("既定ビューア変更：テキストビューアその2(&2)", null, null, delegate (object sender, EventArgs e) {
					this.refreshExtViewer(mnuProjectExtViewer.Checked ? this.projectFileName : null, ExtViewerInfo.Text2);
				}),
				UIUtil.createMenuItem("既定ビューア変更：テキストビューアその3(&3)", null, null, delegate (object sender, EventArgs e) {
					this.refreshExtViewer(mnuProjectExtViewer.Checked ? this.projectFileName : null, ExtViewerInfo.Text3);
				}),
				UIUtil.createMenuItem("既定ビューア変更：バイナリビューア(&4)", null, null, delegate (object sender, EventArgs e) {
					this.refreshExtViewer(mnuProjectExtViewer.Checked ? this.projectFileName : null, ExtViewerInfo.Binary);
				}),

				new ToolStripSeparator(),
				mnuProjectExtViewer,

				new ToolStripSeparator(),
				UIUtil.createMenuItem("外部ビューア設定(&T)", null, "設定ウィンドウを表示します。", delegate (object sender, EventArgs e) {
					this.ShowSettingForm(SettingForm.DefaultTabEnum.ExtViewer);
				})
			);

			mnuProjectExtViewer.CheckedChanged += delegate (object sender, EventArgs e) {
				// Unchecking while a project viewer exists removes it from the project, so the
				// global default applies again.
				if(this.projectExtViewer != null && !mnuProjectExtViewer.Checked) {
					this.refreshExtViewer(this.projectFileName, null);
					cmsExtViewer.Close();
				}
			};
			cmsExtViewer.Opening += delegate (object sender, CancelEventArgs e) {
				mnuProjectExtViewer.ToolTipText = (this.projectExtViewer != null) ? "チェックOffにすると、プロジェクト個別のビューア設定を解除します。" : "チェックOn：プロジェクト個別のビューアとして設定します。" + Environment.NewLine + "チェックOff：AlnoRio既定のビューアを変更します。";
				mnuProjectExtViewer.Enabled = (this.projectFileName != null);
				mnuProjectExtViewer.Checked = (this.projectFileName != null && this.projectExtViewer != null);
			};
			cmsExtViewer.Opened += delegate (object sender, EventArgs e) {
				// The first menu items line up by index with ExtViewerInfo.ALLDef.AllItems. The
				// loop stops at the first item that is not a menu item.
				for (var i = 0; i < ExtViewerInfo.ALLDef.AllItems.Length; i++) {
					var menu = cmsExtViewer.Items[i] as ToolStripMenuItem;
					if(menu == null) return;

					var viewer = ExtViewerInfo.ALLDef.AllItems[i];
					var defViewer = this.getDefaultExtViewer(false);					
					menu.Enabled = viewer.IsEnable( );
					menu.ToolTipText = menu.Enabled ? viewer.GetExeName( ) + "を既定のビューアに設定します。" : null;
					menu.Image = menu.Enabled ? viewer.GetIcon( ) : Resources.FileButtonImage;
					// The check marks the viewer currently in effect, the project one first.
					menu.Checked = (defViewer == viewer);
				}
			};

			// 検索結果出力系
			var cmsExport = new AlnoRio.ctl.ContextMenuStripEx(this.components);
			cmsExport.SuspendLayout(); 
			// 出力クリップボードコピー項目追加
			for(int i = 0; i < ExportFormatInfo.ExportMenu.AllItems.Length; i++) {
				var text = ExportFormatInfo.ExportMenu.AllItems[i].Name;
				// Each item keeps its own export function rather than the loop index.
				var create = ExportFormatInfo.ExportMenu.AllItems[i].CreateExportText;	// マルチスレッドでi変数に誤参照がないよう一時変数に
				cmsExport.Items.Add(UIUtil.createMenuItem(text, Resources.FilesButtonImage, "検索結果をクリップボードにコピーします。", delegate(object sender, EventArgs e) {
					// The export text is built from the form's current result at click time.
					var resultText = create(this.result);
					Clipboard.SetText(resultText);
					MessageBox.Show("クリップボードにコピーしました。", "検索結果出力", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}));
			}
			cmsExport.Items.AddRange(new ToolStripItem[] {
				new ToolStripSeparator(),
				UIUtil.createMenuItem("ファイルに保存(&S)", Resources.SaveFileButtonImage, "検索結果を、テキストファイルに保存します。", delegate(object sender, EventArgs e) {
					ExportFormatInfo.ExecSaveDialog(this.result);
				}),
				new ToolStripSeparator(),
				UIUtil.createMenuItem("検索結果概要を表示(&V)", null, "検索条件・検索結果のサマリを表示します。", delegate(object sender, EventArgs e) {
					this.preview.Show("検索結果サマリ", ExportFormatInfo.ToTsvGrepHeader(this.result));
				}),
				UIUtil.createMenuItem("検索結果をクリア(&L)", null, "検索結果の一覧表示内容をクリアします。", delegate(object sender, EventArgs e) {
					// Clearing works only when no grep runs. prepareNextScan installs an empty
					// result, and updateScreen then empties both lists.
					if(this.btnExecute.Enabled) 
						this.checkAndUpdateScreen(this.prepareNextScan());
				})
			});
			cmsExport.ResumeLayout(false);

			this.btntExport.DropDown = cmsExport;
			cmsExport.Opening += delegate (object sender, CancelEventArgs e) {
				foreach(ToolStripItem item in cmsExport.Items) {
					// Every export item depends on a result that has started; a StartDateTime of
					// DateTime.MaxValue counts as not run.
					item.Enabled = ((this.result != null) && (this.result.StartDateTime != DateTime.MaxValue));    // 未実行ではない
				}
			};
		}

		/// <summary>
		/// チップヘルプ初期化
		/// </summary>
		private void initTooltip() {

			this.btntTarget.ToolTipText = "検索対象パスを指定します。ボタン部クリックで選択ダイアログを表示します。\r\n右プルダウンでメニューを表示します。";
			this.cmbTargetPath.ToolTipText = "検索するフォルダ又はファイル名を、入力・Drag&Drop・ボタン操作で指定します。(Alt+D)";

			this.btntHelp.ToolTipText = "各種オプション設定、ヘルプ・Readme等の表示を行います。";

			this.lblFileMask.ToolTipText = "検索対象とするファイル名パターンを指定します。\r\n未入力時はすべてのファイルが検索対象です。 \r\n（右クリックでクリアします）";
			this.cmbFileMask.ToolTipText = "ワイルドカード「?」「*」が使用できます。\r\n「|」または「;」区切りで複数指定可能です。\r\n例：「*.txt|*.csv」など。";
			this.btntFileMaskRegexp.ToolTipText = "対象ファイル名パターンをワイルドカードではなく\r\n正規表現で指定する場合、チェックします。";

			this.lblPathFilter.ToolTipText = "検索対象とするファイルのフィルタ条件を指定します。";
			this.selPathFilter.ToolTipText = "（フィルタ内容は、設定ウィンドウで確認・追加削除ができます）";

			this.btntSkipHidden.ToolTipText = "隠しファイル/フォルダを検索対象外とする場合、チェックします。";

			this.lblPathDepth.ToolTipText = "フォルダ検索時、サブフォルダを検索対象に含めるか指定します。";
			this.selPathDepth.ToolTipText = "（探索階層数を選択できます）";

			this.lblKeyword.ToolTipText = "検索文字列を指定します。";
			this.cmbKeyword.ToolTipText = "右側のボタンでワイルドカード使用などオプションを指定できます。";
			this.btntKeyword.ToolTipText = "キーワード指定ウィンドウ(TAB/改行入力可)を使用して検索文字列を入力します。(Alt+Q, Ctrl+F)";

			this.btntWildcardQuestion.ToolTipText = "チェックすると、ワイルドカード『?』で任意の一文字を指定できます。(Alt+?)";
			this.btntWildcardAsterisk.ToolTipText = "チェックすると、ワイルドカード『*』で任意の文字列(0文字以上)を指定できます。(Alt+*)";
			this.btntWildcardAnd.ToolTipText = "チェックすると、AND検索条件を『&』で指定できます。(Alt+&)\r\n（『&』区切りのすべての文字列を含む箇所を探索します。遅くなります）";
			this.btntWildcardOr.ToolTipText = "チェックすると、OR検索条件を『|』で指定できます。(Alt+|)\r\n（『|』区切りのいずれかの文字列を探索します）";

			this.btntWordSearch.ToolTipText = "チェックすると、キーワードが単語としてマッチするもののみ対象にします。\r\n（例：「fix」で検索→「prefix」のような単語の一部であるものは、無視します）";

			this.btntIgnoreCase.ToolTipText = "チェックすると、半角アルファベットの大文字/小文字を区別せずに検索します。";
			this.btntIgnoreZenHan.ToolTipText = "チェックすると、全角文字／半角文字を区別せずに検索します。\n（若干遅くなります）";

			this.btntRegexp.ToolTipText = "チェックすると、正規表現パターンで検索文字列を指定できます。";
			this.btntRegexpWildcard.ToolTipText = "チェックすると、正規表現パターン/ワイルドカードを併用できます。(Alt+[+])";

			// Plain controls cannot use ToolStripItem.ToolTipText, so a shared ToolTip serves
			// them, staying up for 10 seconds.
			ToolTip wheelfulTip = new ToolTip(components);
			wheelfulTip.InitialDelay = 300;
			wheelfulTip.ReshowDelay = 500;
			wheelfulTip.AutoPopDelay = 10000;
			wheelfulTip.ShowAlways = true;
			wheelfulTip.SetToolTip(selGrepMode, 
				"検索モードを選択します。\r\n\r\n" +
				" 　行内全検索：行内から文字列を検索します。マッチ箇所が複数あればそれぞれ別々に抽出します。\r\n" +
				" 　行検索　 　：検索条件に合致する「行」を調べます。マッチ箇所が複数あっても最初の１個のみを抽出します。\r\n\r\n" +
				" 　複数行検索　　　：複数行にまたがる文字列も検索し、マッチ箇所をすべて抽出します。\r\n" +
				" 　複数行厳密検索：同上、ただしワイルドカードが改行文字にマッチしません。\r\n\r\n" +
				" 　改行インデント走査のみ：インデント文字／改行文字の異常個所を探索します。\r\n" +
				" 　ハッシュ一括算出　 　 　：ファイルのMD5ハッシュを計算します。");
			wheelfulTip.SetToolTip(selFileType,
				"検索対象とするファイルの種類を選択します。\r\n\r\n" +
				" 　テキストのみ  －テキストファイル以外は検索対象としません。\r\n" +
				" 　バイナリ含む  －バイナリファイルに埋め込まれた文字列も検索対象とします。\r\n" +
				" 　Office等含む－Excel/Word/Powerpoint/PDFファイルなども検索対象とします。（xdoc2txt.exeが必要です）");
			wheelfulTip.SetToolTip(btnExecute, "入力した条件で検索を行います。");
			wheelfulTip.SetToolTip(btnAbort, "実行中の検索を強制中断します。");

			this.tabFiles.ToolTipText = "ファイル一覧タブには、検索対象となるファイルが一覧表示されます。(Alt+1)";
			this.tabMatches.ToolTipText = "合致箇所タブには、検索合致箇所が一覧表示されます。(Alt+2)";
			this.statusStripEx1.ShowItemToolTips = true;
			this.btntExport.ToolTipText = "検索結果をファイルやクリップボードに出力します。";
			this.btntList.ToolTipText = "一覧表示内容を操作します。";
			this.btntPreview.ToolTipText = "プレビュー表示内容を操作します。";
		}

		/// <summary>
		/// 対象パスを変更した際の処理を行う
		/// </summary>
		private void changeTargetPath() {
			// Used after a dialog, clipboard or drop changed the helper. The error flag is
			// cleared, the combo takes the normalized text, and a pre-scan follows.
			this.pathHelper.HasTargetError = false;
			var pathText = this.pathHelper.ToString();
			if(this.cmbTargetPath.Text != pathText) {
				this.cmbTargetPath.Text = pathText;
			}
			this.changeTargetPath(true);
		}

		/// <summary>
		/// 対象パスを変更した際の処理を行う
		/// </summary>
		/// <param name="needPreScan">再検索実施要:true</param>
		private void changeTargetPath(bool needPreScan) {
			if(needPreScan) this.doPreScanIfPossible();
			// The path is shown in the error color while the helper reports a target error.
			this.cmbTargetPath.ForeColor = pathHelper.HasTargetError ? Settings.Default.CondColor_Error : Settings.Default.CondColor_OptionBase;
			// With no parsed targets the icon, radio check and folder controls keep their last
			// state.
			if (pathHelper.TargetPathList.Count > 0) {
				bool hasFolder = (pathHelper.TargetFolderCount > 0);
				ToolStripMenuItem menu;
				// Files only show the file or files icon. One folder shows the folder icon and
				// more than one the multi icon; each also picks the matching radio item.
				if(!hasFolder) {
					this.btntTarget.Image = (pathHelper.TargetPathList.Count == 1 ? Resources.FileButtonImage : Resources.FilesButtonImage);
					menu = this.mnuTargetFile;
				} else if(this.pathHelper.TargetPathList.Count == 1) {
					this.btntTarget.Image = Resources.FolderButtonImage;
					menu = this.mnuTargetFolder;
				} else {
					this.btntTarget.Image = Resources.MultiButtonImage;
					menu = this.mnuTargetMulti;
				}
				if (!this.mnuFixDialogType.Checked) {
					changeTargetDialogSelection(menu);
				}
				// Mask, filter, hidden and depth only affect folder walks, so they are enabled
				// only when at least one target is a folder.
				this.lblFileMask.Enabled = hasFolder;
				this.cmbFileMask.Enabled = hasFolder;
				this.btntFileMaskRegexp.Enabled = hasFolder;
				this.lblPathFilter.Enabled = hasFolder;
				this.selPathFilter.Enabled = hasFolder;
				this.btntSkipHidden.Enabled = hasFolder;
				this.lblPathDepth.Enabled = hasFolder;
				this.selPathDepth.Enabled = hasFolder;
			}
		}
		
		/// <summary>
		/// 対象パスを補正する
		/// </summary>
		private void correctTargetPath() {
			// Normalizes the text only when valid, so the user keeps seeing what they typed when
			// it contains an error.
			if (!this.pathHelper.HasTargetError) {
				var pathText = this.pathHelper.ToString();
				if(this.cmbTargetPath.Text != pathText) {
					this.cmbTargetPath.Text = pathText;
				}
			}
		}

		/// <summary>
		/// ファイルマスクの形式を検証する
		/// </summary>
		/// <param name="needPreScan">再検索実施要:true</param>
		private void validateFileMask(bool needPreScan) {
			if(needPreScan) {
				this.doPreScanIfPossible();
			}
			// An empty mask keeps its current color; a non-empty one turns to the error color when
			// GrepCond rejects it.
			if(!this.reflecting && !string.IsNullOrEmpty(this.cmbFileMask.Text)) {
				bool valid = GrepCond.IsFileMaskValid(this.cmbFileMask.Text, this.btntFileMaskRegexp.Checked);
				this.cmbFileMask.ForeColor = (valid ? Settings.Default.CondColor_OptionBase : Settings.Default.CondColor_Error);
			}
		}

		/// <summary>
		/// キーワードの形式を検証する
		/// </summary>
		private void validateKeyword() {
			if (!this.reflecting && !string.IsNullOrEmpty(this.cmbKeyword.Text)) {
				var key = this.createKeywordInfo();
				// A valid keyword uses the color its options give it rather than one fixed color.
				this.cmbKeyword.ForeColor = key.IsKeywordValid() ? key.ForeColor : Settings.Default.CondColor_Error;
			}
		}

		/// <summary>
		/// ワイルドカード系オプションのEnable/Disableを制御
		/// </summary>
		private void changeWildcardEnable() {
			// 正規表現Offか、正規表現 & wildcard∈正規表現中
			bool sw = !this.btntRegexp.Checked || this.btntRegexpWildcard.Checked;
			// 正規表現自体が無効（キーワード不要の検索モード）なら、ワイルドカード系もオフにする
            if(!this.btntRegexp.Enabled) {
				// Regex off enables the wildcard buttons. Regex on enables them only with regex
				// wildcards, and a disabled regex button disables them in every case.
				sw = false;
			}
			this.btntWildcardQuestion.Enabled = sw;
			this.btntWildcardAsterisk.Enabled = sw;
			this.btntWildcardAnd.Enabled = sw;
			this.btntWildcardOr.Enabled = sw;
			this.btntWordSearch.Enabled = sw;
		}

		/// <summary>
		/// 現在実行中の検索を停止する
		/// </summary>
		private void stopCurrentScan() {
			// Aborting leaves result in place, so its status text and lists can still be shown.
			if (this.result != null) {
                this.result.Abort();
            }
		}

		/// <summary>
		/// 次の検索の準備を行い、GrepResultを返す。
		/// </summary>
		/// <returns>GrepResultインスタンス</returns>
		private GrepResult prepareNextScan() {
			// 現在の検索を停止
			this.stopCurrentScan();

			// 結果一覧クリア
			GrepCond cond = this.createGrepCond();
			// The replacement makes the old scan's next callback fail the result check, which
			// stops it.
			result = new GrepResult(cond);
			// Each mode has its own columns, so both lists are rebuilt. Column widths are saved
			// first.
			initListView(cond.GrepMode);
			btnAbort.Enabled = true;
			return result;
		}

		/// <summary>
		/// 検索画面開始時、フォルダを素早く検索し、総数を取得する。
		/// この時点では実際にファイルを検索しないので、やたら速い。
		/// </summary>
		private void doPreScanIfPossible() {

			// No pre-scan while reflecting, while a full grep runs (execute disabled), or when
			// pre-scan is turned off.
			if (this.reflecting) return;
			if (!this.btnExecute.Enabled || !Settings.Default.Grep_PreScan) {
				return;
			}
			// 事前準備
			if (this.pathHelper.HasTargetError || this.pathHelper.TargetPathList.Count == 0 || !GrepCond.IsFileMaskValid(this.cmbFileMask.Text, this.btntFileMaskRegexp.Checked)) {
				// An unusable target aborts the last scan through the abort button, so stale rows
				// stop growing.
				btnAbort.PerformClick();	// 前回検索を強制終了
				return;
			}

			this.needFocusToList = false;
			// The pre-scan runs at the lowest priority and uses only the progress callback; a
			// false return stops it.
			this.prepareNextScan().DoScan(this.pathHelper, ThreadPriority.Lowest, delegate(GrepResult r) {
				return this.checkAndUpdateScreen(r);
			});
		}

		/// <summary>
		/// Grep検索処理を始める
		/// </summary>
		private void doGrep() {

			// 事前準備
			this.needFocusToList = true;
			// Three callbacks: progress, completion and abort. Each goes through
			// checkAndUpdateScreen first, so a replaced search changes nothing.
			bool run = this.prepareNextScan().DoGrep(ThreadPriority.BelowNormal, delegate(GrepResult r) {
				return this.checkAndUpdateScreen(r);
			}, delegate(GrepResult r) {
				if (this.checkAndUpdateScreen(r)) {
					MethodInvoker closing = delegate() {
						// Completion saves the condition into the open project. A failed save
						// drops project mode, so the condition below goes to Settings instead.
						if (this.projectFileName != null && !this.saveProject(this.projectFileName, r.Cond)) {  // プロジェクト保存できなかった場合、
							this.projectFileName = null; // 今回検索条件を次回動作に引き継ぎ可能にする。
						}
						if (this.projectFileName == null) {  // プロジェクトを指定して起動した場合を除き、今回結果を次回動作に引き継ぎ可能にする。
							// In non-project mode the condition and all three histories go to
							// Settings, and the combos reload them.
							Settings.Default.Cond_PrevCond = r.Cond.ToFileString();
							Settings.Default.Cond_PathHistories = ConfigHelper.CreateHistoryString(r.Cond.TargetPath, Settings.Default.CondHistoryCount_Path, Settings.Default.Cond_PathHistories);
							Settings.Default.Cond_FilemaskHistories = ConfigHelper.CreateHistoryString(r.Cond.Filemask, Settings.Default.CondHistoryCount_FileMask, Settings.Default.Cond_FilemaskHistories);
							Settings.Default.Cond_KeywordHistories = r.Cond.Keyword.CreateHistoryString(Settings.Default.CondHistoryCount_Keyword, Settings.Default.Cond_KeywordHistories);
							this.updateComboHistories(null);
							// The title shows the shortened keyword for single-line keyword
							// searches, and only "AlnoRio" otherwise.
							this.Text = this.result.Cond.GrepMode.RequiresKeyword && !this.result.Cond.Keyword.IsMultilineKeyword() ? FoundMatch.compact(this.result.Cond.Keyword.KeywordText) + " - AlnoRio" : "AlnoRio";
						}
						this.btnExecute.Enabled = true;
					};
					this.BeginInvoke(closing);
				}
			}, delegate(GrepResult r) {
				if (this.checkAndUpdateScreen(r)) {
					MethodInvoker abort = delegate() {
						MessageBox.Show(this.result.Message, "検索中断", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.Text = "検索中断 - AlnoRio";
						this.btnExecute.Enabled = true;
					};
					this.BeginInvoke(abort);
				}
			});

			// When DoGrep refuses to start, the screen is still updated and its message is shown.
			if(run) {
				this.btnExecute.Enabled = false;
				this.Text = "検索中 - AlnoRio";
			} else {
				this.checkAndUpdateScreen(this.result);
				MessageBox.Show(this.result.Message, "検索開始エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// 画面表示をGrep検索結果に応じて更新
		/// </summary>
		private void updateScreen() {
			Program.Trace("updateScreen called");
			// Only the virtual sizes are set here; rows are built when the lists ask for them.
			if(this.result == null)
				return;

			// リスト件数反映
			this.lvFiles.VirtualListSize = this.result.Files.Count;
			this.lvMatches.VirtualListSize = this.result.Matches.Count;

			if(this.tabsResult.SelectedIndex == 0 && this.result.Files.Count > 0) {    // ファイル一覧タブ
				// 結果一覧先頭行へ移動
				if(needFocusToList && this.result.Matches.Count > 0) {
					needFocusToList = false;
					if(lvFiles.FocusedItem == null) {
						var fileIndex = this.result.Files.IndexOfValue(this.result.Matches.Values[0].File);
						this.lvFiles.VirtualListSize = this.result.Files.Count;
						this.lvFiles.Focus();
						this.focusListViewItem(lvFiles, fileIndex);
					}
				}
				this.tabFiles.Invalidate();
			} else if(this.result.Matches.Count > 0) {    // ヒット箇所一覧タブ
				// 結果一覧先頭行へ移動
				if(needFocusToList) {
					needFocusToList = false;
					if(lvMatches.FocusedItem == null) {
						lvMatches.Focus();
						this.focusListViewItem(lvMatches, 0);
					}
				}
				this.tabMatches.Invalidate();
			}
			this.lblStatus.Text = this.result.StatusText;
			this.statusStripEx1.Refresh();

			// 進行中でなければ、中断ボタンを無効にする
			if(!this.result.InProgress) {
				this.btnAbort.Enabled = false;
				this.Refresh();
			}
		}

		/// <summary>
		/// 各コールバック呼び出し時に外部スレッドから画面表示更新。
		/// もし検索中止されていないなら、あとはコールバックに従って画面を更新する。
		/// </summary>
		/// <param name="r">更新用データ元GrepResult</param>
		/// <returns>実行継続:true/中断:false</returns>
		private bool checkAndUpdateScreen(GrepResult r) {
			// If grep A is still running when grep B starts, result is B. A's next callback finds
			// result != A, returns false, and A stops without touching the screen.
			if (this.IsDisposed || this.result != r) {  // 検索中にべつの検索を実行された
				Program.Trace("checkAndUpdate - return false");
				return false;
			}
            // Callbacks come from worker threads, so updateScreen is posted to the UI thread
            // instead of called here.
            this.BeginInvoke(this.updateScreenMethod);
			return true;
		}

		/// <summary>
		/// 一覧画面を初期化する。
		/// </summary>
		/// <param name="mode">検索モード</param>
		private void initListView(SearchModeInfo mode) {
			// 一覧列幅とソート順
			if (lvFiles.Columns.Count > 0) {
				// Widths and order are saved before InitColumns replaces the headers, so the next
				// mode change reuses them.
				Settings.Default.MainForm_FileListWidthSettings = UIUtil.toListViewWidthText(this.lvFiles, Settings.Default.MainForm_FileListWidthSettings);
				Settings.Default.MainForm_FileListColumnOrder = UIUtil.toListViewColumnOrder(this.lvFiles);
			}
			this.lvFiles.InitColumns(mode.createFileColumnHeader());
			if (lvMatches.Columns.Count > 0) {
				Settings.Default.MainForm_MatchListWidthSettings = UIUtil.toListViewWidthText(this.lvMatches, Settings.Default.MainForm_MatchListWidthSettings);
				Settings.Default.MainForm_MatchListColumnOrder = UIUtil.toListViewColumnOrder(this.lvMatches);
			}
			this.lvMatches.InitColumns(mode.createMatchColumnHeader());
		}

		/// <summary>
		/// 現在表示タブの一覧を表示中ならtrue、それ以外はfalse
		/// </summary>
		/// <returns>現在表示タブの一覧が行を表示していればtrue,それ以外はfalse</returns>
		private bool hasListDisplayingRow() {
			// Tab 1 uses the match list; any other index uses the file list.
			if(this.tabsResult.SelectedIndex == 1) 
				return lvMatches.VirtualListSize > 0;
			else 
				return lvFiles.VirtualListSize > 0;
		}

		/// <summary>
		/// 選択行のファイル名配列を返す。（ファイル名重複は排除）
		/// </summary>
		/// <returns>選択行のファイル名配列</returns>
		private string[] getSelectedFilenames() {
			// Gives the full paths of getSelectedFiles in the same order.
			var selectedFiles = this.getSelectedFiles();
			var selectedFilenames = new string[selectedFiles.Count];
			for(int i=0; i < selectedFilenames.Length; i++) {
				selectedFilenames[i] = selectedFiles[i].FileInfo.FullName;
			}
			return selectedFilenames;
		}

		/// <summary>
		/// 選択行のFoundFile情報を返す。（ファイル名重複は排除）
		/// </summary>
		/// <returns>選択行のFoundFile情報配列</returns>
		private IList<FoundFile> getSelectedFiles() {
			var list = new List<FoundFile>();
			// On the match tab rows are mapped to their files. Three matches in a.txt and one in
			// b.txt give [a.txt, b.txt]. Files flagged as deleted are left out on both tabs.
			if(this.tabsResult.SelectedIndex == 1) {    // ヒット箇所タブならFoundMatchを変換
				foreach(int index in this.lvMatches.SelectedIndices) {
					var file = this.result.Matches.Values[index].File;
					if(!list.Contains(file) && !file.Deleted) {
						list.Add(file);
					}
				}
			} else {    // ファイル一覧タブならそのまま
				foreach(int index in this.lvFiles.SelectedIndices) {
					var file = this.result.Files.Values[index];
					if(!list.Contains(file) && !file.Deleted) {
						list.Add(file);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// 指定行にフォーカスを移動させる。移動したらtrue、失敗したらfalseを返す
		/// </summary>
		/// <param name="lv">リストビュー</param>
		/// <param name="index">移動先行</param>
		/// <returns>成功:true/失敗:false</returns>
		private bool focusListViewItem(ListView lv, int index) {
			// Out-of-range indexes, including -1, are refused. The row is focused, made the only
			// selection and scrolled into view.
			if(index >= 0 && index < lv.VirtualListSize) {
				lv.Items[index].Focused = true;

				lv.SelectedIndices.Clear();
				lv.Items[index].Selected = true;

				lv.EnsureVisible(index);
				return true;
			}
			return false;
		}

		/// <summary>
		/// 選択行のFoundMatch情報を返す
		/// </summary>
		/// <param name="distinct">ファイル名重複排除:true</param>
		/// <returns>選択行のFoundMatch情報配列</returns>
		private IList<FoundMatch> getSelectedMatches(bool distinct) {
			var list = new List<FoundMatch>();
			var distinctFiles = new List<FoundFile>();
			// Returns nothing on the file tab. With distinct set, only the first selected match of
			// each file is kept.
			if(this.tabsResult.SelectedIndex == 1) {	// ヒット箇所タブならそのまま
				foreach(int index in this.lvMatches.SelectedIndices) {
					var match = this.result.Matches.Values[index];
					if(distinct) {
						if(distinctFiles.Contains(match.File))
							continue;
						distinctFiles.Add(match.File);
					}
					if(!list.Contains(match) && !match.File.Deleted) {
						list.Add(match);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// [↑][↓]で移動する行の行番号を返す
		/// </summary>
		/// <param name="up">上ならtrue/下ならfalse</param>
		/// <returns>移動先行</returns>
		private int getOtherMatchedFileIndex(bool up) {
			// On the match tab, rows with files [a, a, b, b, c] and focus on row 1 give 2 when
			// moving down and -1 when moving up. On the file tab the next file with matches is
			// returned, and -1 when there are no matches at all.
			int step = (up ? -1 : +1);
			if(this.tabsResult.SelectedIndex == 1) {
				int index = this.lvMatches.FocusedIndex;
				if(index == -1) return -1;
				FoundFile file = result.Matches.Values[index].File;
				index += step;
				while(index >= 0 && index < this.lvMatches.VirtualListSize) {
					if(this.result.Matches.Values[index].File != file)
						return index;
					index += step;
				}
			} else {
				if(this.result.Matches.Count == 0) return -1;
				int index = this.lvFiles.FocusedIndex;
				if(index == -1) return -1;
				index += step;
				while(index >= 0 && index < this.lvFiles.VirtualListSize) {
					if(this.result.Files.Values[index].Matches != null && this.result.Files.Values[index].Matches.Count > 0)
						return index;
					index += step;
				}
			}
			return -1;
		}

		/// <summary>
		/// ファイル一覧をカラムで並べ替える。
		/// 同じカラムをクリックしたら反転降順にする。
		/// </summary>
		/// <param name="columnIndex">
		/// 並べ替えるカラムの番号
		/// 範囲外指定（マイナス含む）でパス順になる。
		/// </param>
		private void SortFileList(int columnIndex) {
			// The lists are re-sorted only when no scan is adding rows. The user is offered an
			// abort first.
			if(this.lvFiles.VirtualListSize == 0) return;

			if (btnAbort.Enabled) {   // 検索実行中なら確認する
				if (UIUtil.confirmMessage("読み込み中断確認", "検索／読み込みを中断しないと並べ替えできません。\r\n中断しますか？", false)) {
					btnAbort.PerformClick();      // 強制停止
				} else {
					return;
				}
			}

			// データだけ逐次ソートしたいので、読み込んでいるデータと並べ替え用の再格納データの2つを用意し、入れ替える
			var currentFiles = this.result.Files;
			// The new list is filled from the current one and swapped in, so readers of the old
			// list are never disturbed mid-sort.
			var sortedFiles = new SortedList<string, FoundFile>(new SortUtil.ColumnReorderSort.Comparer());
			bool descSort = false;
			if(columnIndex < 0 || columnIndex >= this.lvFiles.Columns.Count) {
				// 読み込み順にソートする
				sortedFiles = new SortedList<string, FoundFile>(new SortUtil.PathSort.Comparer(false));
				for(int i = 0; i < currentFiles.Count; i++) {
					sortedFiles[currentFiles.Values[i].GetSortKey()] = currentFiles.Values[i];
				}
			} else {
				// The column is sorted descending when its header already starts with the
				// ascending mark, so a second click on the same column reverses it.
				descSort = this.lvFiles.Columns[columnIndex].Text.IndexOf(UIUtil.LISTVIEW_SORTDISPCHAR[0]) == 0;
				// カラムの情報で並び替える
				for(int i = 0; i < currentFiles.Count; i++) {
					var info = currentFiles.Values[i];
					// Descending keys reverse the current ascending order: with 3 rows, row 0 gets
					// "0000000003" and row 2 "0000000001". Other sorts use the column's sort key.
					string key = SortUtil.ColumnReorderSort.GetKey(i, descSort ? (currentFiles.Count - i).ToString("0000000000") : info.GetSortKey(columnIndex));
					sortedFiles[key] = info;
				}
			}

			// 並び替え終わったらリストビューを更新
			if(this.result.Files == currentFiles) { // ユーザーが閲覧中に別の操作で上書きされてなければ更新する
				// The sorted list is swapped in only if no new search replaced the list during the
				// sort.
				this.result.Files = sortedFiles;
				for(int i = 0; i < this.lvFiles.Columns.Count; i++) {
					string before = this.lvFiles.Columns[i].Text;
					// Sort marks are removed from both ends, and only the sorted column gets the
					// mark for its new direction.
					string after = before.Trim(UIUtil.LISTVIEW_SORTDISPCHAR);   // いったん△▼を外して、
					if(i == columnIndex)                // 順番を変えた列へ適切な△▼を付与する
						after = UIUtil.LISTVIEW_SORTDISPCHAR[descSort ? 1 : 0] + after;
					if(before != after)
						this.lvFiles.Columns[i].Text = after;
				}
				// The old selection indexes no longer point at the same items after the swap, so
				// it is cleared.
				this.lvFiles.SelectedIndices.Clear();
				this.lvFiles.Refresh();
			}
		}

		/// <summary>
		/// 合致箇所一覧をカラムで並べ替える。
		/// 同じカラムをクリックしたら反転降順にする。
		/// </summary>
		/// <param name="columnIndex">
		/// 並べ替えるカラムの番号
		/// 範囲外指定（マイナス含む）でパス順になる。
		/// </param>
		private void SortMatchList(int columnIndex) {
			// Works like SortFileList on the match list and its Matches collection.
			if(this.lvMatches.VirtualListSize == 0) return;

			if (btnAbort.Enabled) {   // 検索実行中なら確認する
				if (UIUtil.confirmMessage("読み込み中断確認", "検索／読み込みを中断しないと並べ替えできません。\r\n中断しますか？", false)) {
					btnAbort.PerformClick();      // 強制停止
				} else {
					return;
				}
			}

			// データだけ逐次ソートしたいので、読み込んでいるデータと並べ替え用の再格納データの2つを用意し、入れ替える
			var currentMatches = this.result.Matches;
			var sortedMatches = new SortedList<string, FoundMatch>(new SortUtil.ColumnReorderSort.Comparer());
			bool descSort = false;
			if(columnIndex < 0 || columnIndex >= this.lvMatches.Columns.Count) {
				// 読み込み順にソートする
				sortedMatches = new SortedList<string, FoundMatch>(new SortUtil.PathSort.Comparer(false));
				for(int i = 0; i < currentMatches.Count; i++) {
					sortedMatches[currentMatches.Values[i].GetSortKey()] = currentMatches.Values[i];
				}
			} else {
				descSort = this.lvMatches.Columns[columnIndex].Text.IndexOf(UIUtil.LISTVIEW_SORTDISPCHAR[0]) == 0;
				// カラムの情報で並び替える
				for(int i = 0; i < currentMatches.Count; i++) {
					var info = currentMatches.Values[i];
					// The same descending rule applies: the row at position i gets Count - i
					// padded to ten digits.
					string key = SortUtil.ColumnReorderSort.GetKey(i, descSort ? (currentMatches.Count - i).ToString("0000000000") : info.GetSortKey(columnIndex));
					sortedMatches[key] = info;
				}
			}

			// 並び替え終わったらリストビューを更新
			if(this.result.Matches == currentMatches) { // ユーザーが閲覧中に別の操作で上書きされてなければ更新する
				// The sorted list replaces the old one only if no new scan has replaced it.
				this.result.Matches = sortedMatches;
				for(int i = 0; i < this.lvMatches.Columns.Count; i++) {
					string before = this.lvMatches.Columns[i].Text;
					string after = before.Trim(UIUtil.LISTVIEW_SORTDISPCHAR);   // いったん△▼を外して、
					if(i == columnIndex)                // 順番を変えた列へ適切な△▼を付与する
						after = UIUtil.LISTVIEW_SORTDISPCHAR[descSort ? 1 : 0] + after;
					if(before != after)
						this.lvMatches.Columns[i].Text = after;
				}
				this.lvMatches.SelectedIndices.Clear();
				this.lvMatches.Refresh();
			}
		}

		/// <summary>
		/// SendToメニューを追加処理する
		/// </summary>
		/// <param name="cmsSendTo">SendToメニュー</param>
		/// <param name="sender">発行元コントローラ</param>
		private void appendSendToMenu(ContextMenuStripEx cmsSendTo, Control sender) {
			// The convert item is left out while a search runs; rename and delete are always
			// added. The captured sender decides whether they act on the preview or the list.
			cmsSendTo.Items.Add(new ToolStripSeparator());
			if(!this.result.InProgress) {   // 検索中は不可
				cmsSendTo.Items.Add(UIUtil.createMenuItem("ファイル形式変換(&8)", null, "選択したファイルの内容を変換します。", delegate (object sender2, EventArgs e2) {
					this.processCtrlH(sender);
				}, "Ctrl+H"));
			}
			cmsSendTo.Items.Add(UIUtil.createMenuItem("リネーム(&9)", null, "選択したファイルの名前を変更します。", delegate (object sender2, EventArgs e2) {
				this.processF2(sender);
			}, "F2"));
			cmsSendTo.Items.Add(UIUtil.createMenuItem("ごみ箱(&0)", null, "ファイルをごみ箱へ移動します。", delegate (object sender2, EventArgs e2) {
				this.processDelete(sender);
			}, "Delete"));
		}

		/// <summary>
		/// 拡張コピーメニューの表示状態を、現在のコピー既定動作に合わせて更新する
		/// </summary>
		/// <param name="cmsCopyEx">コピーメニュー</param>
		private void refreshCopyExMenu(ContextMenuStrip cmsCopyEx) {
			// The default copy mode item gets the icon and check mark. Others lose them and get a
			// tooltip saying a right click makes them default.
			int current = Def.List_Copy_Operation.GetIndex(Settings.Default.List_Copy_Operation);
			for(int i = 0; i < cmsCopyEx.Items.Count; i++) {
				var menu = cmsCopyEx.Items[i] as ToolStripMenuItem;
				if(menu != null) {
					if(i == current) {
						menu.Image = Resources.FilesButtonImage;
						menu.Checked = true;
						menu.ToolTipText = "現在のコピー既定動作です。";
					} else if(!menu.CheckOnClick) {
						var def = Def.List_Copy_Operation.AllItems[i].Name;
						menu.Image = null;
						menu.Checked = false;
						menu.ToolTipText = def + "します。\r\n（右クリックで、コピーの既定動作を「" + def + "」に変更します）";
					}
				}
			}
		}

		/// <summary>
		/// 正規表現指定に応じてコントロールのフォントを切り替える
		/// </summary>
		private void changeRegexFont(ToolStripItem control, bool isRegExp) {
			// Regex-bearing controls use the regex font so the mode is visible at a glance.
			control.Font = isRegExp ? Settings.Default.CondFont_Regex : Settings.Default.CondFont_Base;
		}

		/// <summary>
		/// メニューの対象指定方法のチェックを切り替える。
		/// </summary>
		private void changeTargetDialogSelection(ToolStripMenuItem selectedTarget)
		{
			// Checks only the item passed in; passing null clears all five.
			this.mnuTargetFolder.Checked = this.mnuTargetFolder.Equals(selectedTarget);
			this.mnuTargetFile.Checked = this.mnuTargetFile.Equals(selectedTarget);
			this.mnuTargetMulti.Checked = this.mnuTargetMulti.Equals(selectedTarget);
			this.mnuTargetDirect.Checked = this.mnuTargetDirect.Equals(selectedTarget);
			this.mnuTargetClipboard.Checked = this.mnuTargetClipboard.Equals(selectedTarget);
		}

		/// <summary>
		/// 設定画面を開く
		/// </summary>
		internal bool ShowSettingForm(SettingForm.DefaultTabEnum tabEnum) {
			using (Form frm = new SettingForm(tabEnum)) {
				if (frm.ShowDialog() == DialogResult.OK) {
					if(this.tabsResult.SelectedIndex == 1 && this.lvMatches.SelectedIndices.Count > 0) {
						// The preview of the selected match is rebuilt, since the wrap position
						// may change.
						this.preview.Show(this.result.Matches.Values[this.lvMatches.SelectedIndices[0]]); // 折返し位置が変わるかもしれない
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 外部ビューア表示を更新する
		/// </summary>
		private void refreshExtViewer() {
			Program.Trace("MainForm.refreshExtViewer()");
			// The button label shows "PJ" when a project viewer overrides the default.
			this.btntExtViewer.Text = (this.projectExtViewer == null) ? "(&V)" : "&V　　　PJ";
			var viewer = this.getDefaultExtViewer(false);
			// A disabled viewer gets the generic file icon instead of its own.
			if(viewer.IsEnable()) {
				this.btntExtViewer.Image = viewer.GetIcon();
			} else {
				this.btntExtViewer.Image = Resources.FileButtonImage;
			}
			this.btntExtViewer.ToolTipText = "一覧ダブルクリックなどで起動する外部ビューアを切り替えます。(Alt+V)" + Environment.NewLine + "現在の" + (this.projectExtViewer == null ? "" : "プロジェクト") + "既定ビューア：" + viewer.GetExeName();
		}

		/// <summary>
		/// 外部ビューアの種類を変更する
		/// </summary>
		/// <param name="projectfilename">プロジェクトの時: ファイル名, 全体　: null</param>
		/// <param name="viewer">変更する外部ビューア</param>
		private void refreshExtViewer(string projectfilename, ExtViewerInfo viewer) {
			// A project viewer is written into the current project file; otherwise the Settings
			// default name changes.
			if(projectfilename != null) {
				this.projectExtViewer = viewer;
				this.saveProject(this.projectFileName, null);
			} else {
				Settings.Default.Viewer_Text_Default = viewer.Name;
			}
			// 新しい画面なら既定値を反映、同じプロジェクトで開いている他画面なら即時反映
			foreach (Form frm in Application.OpenForms) {
				if(frm is MainForm) {
					if(projectfilename != null && ((MainForm)frm).projectFileName == projectfilename) {
						((MainForm)frm).projectExtViewer = viewer;
					}
					((MainForm)frm).refreshExtViewer();
				}
			}
		}

		/// <summary>
		/// 現在の既定の外部ビューアを取得する
		/// </summary>
		/// <param name="confirm">未設定時ダイアログ:true/なし:false</param>
		/// <returns>外部ビューア情報</returns>
		private ExtViewerInfo getDefaultExtViewer(bool confirm) {
			// The project viewer wins, then the viewer named in Settings. When none is found, or
			// with confirm set and it is disabled, the user is offered the settings. The viewer is
			// returned even when still unusable.
			var viewer = this.projectExtViewer != null ? this.projectExtViewer : ExtViewerInfo.ALLDef.FromName(Settings.Default.Viewer_Text_Default);
			if(viewer == null || ((!viewer.IsEnable()) && confirm != false)) {
				if(UIUtil.confirmMessage("外部ビューア表示", "外部ビューアが未設定です。\r\n設定しますか？", true)) {
					ShowSettingForm(SettingForm.DefaultTabEnum.ExtViewer);
				}
			}
			return viewer;
		}

		/// <summary>
		/// プロジェクトに反映済みの履歴をコンボボックス一覧に反映する。
		/// </summary>
		/// <param name="proj">プロジェクト情報</param>
		private void updateComboHistories(Project proj) {
			// Reloading the combo lists raises change events, so reflecting is on meanwhile. Its
			// previous value is restored for callers that already set it.
			var wasReflecting = this.reflecting;
			this.reflecting = true;
			this.cmbTargetPath.ComboBox.ChangeItems(ConfigHelper.SplitArray(proj != null ? proj.PathHistories : Settings.Default.Cond_PathHistories));
			this.cmbFileMask.ComboBox.ChangeItems(ConfigHelper.SplitArray(proj != null ? proj.FilemaskHistories : Settings.Default.Cond_FilemaskHistories));
			this.cmbKeyword.ComboBox.ChangeItems(KeywordInfo.getAllHistories(proj != null ? proj.KeywordHistories : Settings.Default.Cond_KeywordHistories));
			this.reflecting = wasReflecting;
		}

		/// <summary>
		/// filenameファイルが、プロジェクトまたは条件ファイルならtrueを返す。
		/// </summary>
		/// <param name="filename">対象ファイル名</param>
		/// <returns>プロジェクトOr条件ファイルならtrue</returns>
		internal static bool isProjectOrCondFile(string filename) {
			// Names with invalid path characters are rejected before they reach the Path calls in
			// the array overload.
			if (filename == null || filename.IndexOfAny(Path.GetInvalidPathChars()) >= 0) return false;
			return !(isProjectOrCondFile(new[] { filename }) == 0);
		}

		/// <summary>
		/// filenamesファイル群が、プロジェクト1つ以上だけならプロジェクト数、条件ファイル1つだけなら-1、それ以外は0を返す。
		/// </summary>
		/// <param name="filenames">対象ファイル名</param>
		/// <returns>プロジェクト数、-1、又は、0</returns>
		internal static int isProjectOrCondFile(string[] filenames) {
			// The return value encodes the kind of drop. It is the number of project files when
			// all of them are .alnorio. It is -1 for exactly one .cond file. It is 0 for anything
			// else, such as mixed kinds, two .cond files, a .cond after a project, an empty list,
			// or any file that does not exist.
			if(filenames == null || filenames.Length == 0) return 0;
			int resultProject = 0;
			bool resultCond = false;
			// The kinds are checked before existence. ["a.alnorio", "b.alnorio"] gives 2,
			// ["x.cond"] gives -1, and ["x.cond", "a.alnorio"] gives 0.
			foreach(string filename in filenames) {
				if (!resultCond && Path.GetExtension(filename).ToLower() == ".alnorio") {
					resultProject++;
				} else if (!resultCond && resultProject == 0 && Path.GetExtension(filename).ToLower() == ".cond") {
					resultCond = true;
				} else {
					return 0;
				}
			}
			// Existence is checked after the kinds, so any missing file turns a valid set into 0.
			foreach (string filename in filenames) {
				if (!File.Exists(filename)) {
					return 0;
				}
			}
			return resultCond ? -1 : resultProject;
		}

		/// <summary>
		/// 検索条件／プロジェクトファイルを読みこんでいいか確認する。
		/// </summary>
		/// <param name="filename">確認対象ファイル名</param>
		/// <returns>開く:true/開かない:false</returns>
		private bool confirmOpenProjectOrCond(string filename) {
			// Extensions are compared without case, so ".alnorio" and ".AlnoRio" both count as a
			// project.
			if (string.Equals(Path.GetExtension(filename), ".AlnoRio", StringComparison.OrdinalIgnoreCase)) {
				return UIUtil.confirmMessage("確認", Path.GetFileName(filename) + " を、検索プロジェクトとして読み込みますか？", true);
			} else if(string.Equals(Path.GetExtension(filename), ".cond", StringComparison.OrdinalIgnoreCase)) {
				return UIUtil.confirmMessage("確認", Path.GetFileName(filename) + " を、検索条件として読み込みますか？", true);
			}
			return false;
		}

		/// <summary>
		/// 検索条件／プロジェクトファイルを読みこむ。
		/// </summary>
		/// <param name="filename">プロジェクトまたは検索条件のファイル名</param>
		/// <returns>成功:true/失敗:false</returns>
		private bool openProjectOrCond(string filename) {
			// The extension picks a project or a condition. A file that cannot be read shows an
			// error and returns false, leaving the screen unchanged.
			if (string.Equals(Path.GetExtension(filename), ".AlnoRio", StringComparison.OrdinalIgnoreCase)) {
				Project proj = Project.FromFile(filename);
				if(proj != null) {  // プロジェクト
					this.reflectProject(filename, proj, true, true);
					return true;
				} else {
					MessageBox.Show("検索プロジェクトが正しく読み込めませんでした。\nファイル= " + filename, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} else if(string.Equals(Path.GetExtension(filename), ".cond", StringComparison.OrdinalIgnoreCase)) {
				GrepCond cond = GrepCond.FromFile(filename);
				if(cond != null) {  // 条件
					this.reflectCond(cond);
					return true;
				} else {
					MessageBox.Show("検索条件が正しく読み込めませんでした。\nファイル= " + filename, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			return false;
		}

		/// <summary>
		/// プロジェクトメニューアイテムのツールチップから、ファイル名を解析して返す
		/// </summary>
		/// <param name="tooltipText">ツールチップ文字列</param>
		/// <returns>ファイル名</returns>
		private string getProjectFilenameFromTooltipText(string tooltipText) {
			// The first non-empty line is taken, which is why extra tooltip lines must only be
			// appended below the path.
			return tooltipText.Split(ConfigHelper.SPLIT_NEWLINES, StringSplitOptions.RemoveEmptyEntries)[0];
		}

		/// <summary>
		/// プロジェクト詳細処理メニューを開く
		/// </summary>
		/// <param name="item">他のプロジェクトメニューアイテム</param>
		private void showProjectDetailMenu(ToolStripMenuItem item) {
			// Items are open, separator, remove and rename. Positions 0 and 3 are disabled below
			// when the file is missing.
			AlnoRio.ctl.ContextMenuStripEx cmsProjectDetail = new AlnoRio.ctl.ContextMenuStripEx(this.components, null,
				UIUtil.createMenuItem("開く(&O)", null, "選択した検索プロジェクトを開きます。", delegate (object sender2, EventArgs e2) {
					this.performProject(item, Keys.Enter);
				}),
				new ToolStripSeparator(),
				UIUtil.createMenuItem("プロジェクト一覧から抹消(&D)", null, "選択した検索プロジェクトを切り替え対象一覧から抹消します。\nプロジェクトファイルは削除しません。", delegate (object sender2, EventArgs e2) {
					this.performProject(item, Keys.Delete);
					item.DropDown.Close();
				}, "一覧でDelete"),
				UIUtil.createMenuItem("プロジェクト名変更(&M)", null, "検索プロジェクトのファイル名をリネームします。", delegate (object sender2, EventArgs e2) {
					item.DropDown.Close();
					this.performProject(item, Keys.F2);
				}, "一覧でF2")
			);
			// ファイル存在しない時は開く・リネーム不可
			if(!File.Exists(this.getProjectFilenameFromTooltipText(item.ToolTipText))) {
				cmsProjectDetail.Items[0].Enabled = false;
				cmsProjectDetail.Items[3].Enabled = false;
			}
			// 選択が行われたらプロジェクト詳細メニューを閉じない
			cmsProjectDetail.ItemClicked += delegate (object sender, ToolStripItemClickedEventArgs e) {
				// Clicking an item keeps the menu open, so the item's own handler decides whether
				// to close it.
				cmsProjectDetail.CancelClickClose = true;
			};
			cmsProjectDetail.Closed += delegate(object sender, ToolStripDropDownClosedEventArgs e) {
				// The detail menu is replaced with an empty one on close so the next left click
				// on the item opens the project instead of the submenu.
				item.DropDown = new ToolStripDropDownMenu();
			};
			// The detail menu becomes the item's submenu, and the parent is repainted.
			item.DropDown = cmsProjectDetail;
			item.ShowDropDown();
			item.GetCurrentParent().Refresh();	// メニュー開く時にクリアされる部分を再描画する。
		}

		/// <summary>
		/// 指定された検索プロジェクトに対して処理を行う。
		/// </summary>
		/// <param name="targetProjectItem">検索プロジェクトのコンテキストメニュー項目</param>
		/// <param name="key">操作を表すキー入力（Enter=切り替え、Delete=履歴削除、F2=リネーム）</param>
		/// <returns>処理した-true/しない-false</returns>
		private bool performProject(ToolStripMenuItem targetProjectItem, Keys key) {
			string projectFile = this.getProjectFilenameFromTooltipText(targetProjectItem.ToolTipText);

			if((key & Keys.KeyCode) == Keys.Delete) {
				// The removed item's place goes to the item now at the same index, or to the one
				// before it when the last was removed. With 5 items, removing index 4 selects
				// index 3.
				Settings.Default.Cond_ProjectHistories = ConfigHelper.CreateHistoryString(projectFile, -Settings.Default.CondHistoryCount_Project, Settings.Default.Cond_ProjectHistories);
				int index = this.cmsProject.Items.IndexOf(targetProjectItem);
				this.cmsProject.Items.RemoveAt(index);
				this.cmsProject.Items[index < this.cmsProject.Items.Count ? index : index - 1].Select();
				return true;
			} else if((key & Keys.KeyCode) == Keys.F2 && File.Exists(projectFile)) {
				using(RenameForm rnm = new RenameForm(true, false)) {
					// The rename dialog is placed beside the item. AutoClose is off so the modal
					// dialog does not close the project list.
					Point point = cmsProject.PointToScreen(new Point(targetProjectItem.Width, targetProjectItem.Bounds.Top));
					FileInfo fi = new FileInfo(projectFile);
					rnm.TopMost = true;
					this.cmsProject.AutoClose = false;
					DialogResult renameResult = rnm.ShowDialog(this, point, "プロジェクト名変更", fi);
					this.cmsProject.AutoClose = true;
					this.cmsProject.Close();
					this.btntTarget.DropDown.Close();
					if (renameResult == DialogResult.OK) {
						// 同じプロジェクトを開いている画面のプロジェクトファイル名を書き換える
						foreach (Form f in Application.OpenForms) {
							// Windows open on the renamed project switch to its new path, so their
							// next save goes to the right file.
							if(f is MainForm && ((MainForm)f).projectFileName == projectFile){
								((MainForm)f).projectFileName = fi.FullName;
							}
						}
						// プロジェクト履歴のファイル名を書き換える
						Settings.Default.Cond_ProjectHistories = ConfigHelper.CreateHistoryString(projectFile, -Settings.Default.CondHistoryCount_Project, Settings.Default.Cond_ProjectHistories);
						Settings.Default.Cond_ProjectHistories = ConfigHelper.CreateHistoryString(fi.FullName, Settings.Default.CondHistoryCount_Project, Settings.Default.Cond_ProjectHistories);
					}
					// The project list opens again with the renamed project selected.
					this.processCtrlD(fi.FullName);
				}
				return true;

			} else if((key & Keys.KeyCode) == Keys.Enter) {
				// The target menu is closed before loading, since loading changes the texts that
				// the menu shows.
				if(this.btntTarget.DropDown.Visible)
					this.btntTarget.DropDown.Close();
				this.loadProject(projectFile);
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// 指定した検索プロジェクトを読み込む。
		/// </summary>
		/// <param name="filename">検索プロジェクトのファイル名。nullなら通常モード。</param>
		private void loadProject(string filename) {
			// Null leaves project mode. The current condition stays while the Settings histories
			// are loaded.
			if(filename == null) {
				this.reflectProject(null, null, false, true);
				return;
			} else if(File.Exists(filename)) {
				// 検索プロジェクト読み込み
				Project proj = Project.FromFile(filename);
				if(proj != null) {
					this.reflectProject(filename, proj, true, true);
					return;
				}
			}
			// A missing or unreadable project can be removed from the history. Otherwise the user
			// may locate it with the open dialog, and the old entry is removed once that succeeds.
			if(UIUtil.confirmMessage("検索プロジェクト読み込みエラー", "プロジェクトファイル [ " + filename + " ] が" + (File.Exists(filename) ? "読み込みできません。" : "ありません。") + "\n検索プロジェクト履歴から抹消しますか？", true)) {
				Settings.Default.Cond_ProjectHistories = ConfigHelper.CreateHistoryString(filename, -Settings.Default.CondHistoryCount_Project, Settings.Default.Cond_ProjectHistories);
			} else if(this.openProjectDialog(filename)) {
				Settings.Default.Cond_ProjectHistories = ConfigHelper.CreateHistoryString(filename, -Settings.Default.CondHistoryCount_Project, Settings.Default.Cond_ProjectHistories);
			}
		}

		/// <summary>
		/// 《プロジェクトを開く》操作：検索プロジェクトを開く画面を表示する。
		/// </summary>
		/// <param name="filename">現在のプロジェクトファイル。</param>
		/// <returns>プロジェクトを開いた:true/開かない:false</returns>
		private bool openProjectDialog(string filename) {
			using(OpenFileDialog dlgopn = new OpenFileDialog()) {
				dlgopn.Filter = "AlnoRioプロジェクト(*.AlnoRio)|*.AlnoRio";
				// With a current project, a first filter naming that exact file is added, and the
				// dialog starts in its folder when it exists.
				if(filename != null) {    // 現在のプロジェクトを指定された場合は、そのフィルタを追加する
					string currentprojectfilename = Path.GetFileName(filename);
					dlgopn.Filter = "現在のプロジェクト|" + currentprojectfilename + "|" + dlgopn.Filter;
					dlgopn.FileName = currentprojectfilename;
					if(Directory.Exists(Path.GetDirectoryName(filename))) {
						dlgopn.InitialDirectory = Path.GetDirectoryName(filename);
					}
				}
				dlgopn.Title = "検索プロジェクトを開く";
				dlgopn.RestoreDirectory = true;

				if(dlgopn.ShowDialog() == DialogResult.OK)
					return this.openProjectOrCond(dlgopn.FileName);
			}
			return false;
		}

		/// <summary>
		/// 《プロジェクトを保存》操作：検索プロジェクトを保存する。保存先が決まっていなければ保存画面を表示する。
		/// </summary>
		/// <param name="filename">現在のファイル名。上書き保存時は、ここでインスタンスから読み直して未読込条件を引き継ぐから注意。nullなら新規保存。</param>
		/// <param name="cond">保存するGrepCondインスタンス。上書き保存の時はnullなので変更なし。</param>
		/// <returns>保存した:true/保存しない:false</returns>
		private bool saveProject(string filename, GrepCond cond) {

			// An existing project is read back first, so histories written elsewhere survive the
			// save.
			Project proj = (filename == null) ? null : Project.FromFile(filename);
			if(proj == null) {
				proj = new Project();
				// まっさらから作る場合は、画面の内容を反映する。
				for(int i = this.cmbTargetPath.ComboBox.Items.Count-1; i >= 0; i--) {
					proj.PathHistories = ConfigHelper.CreateHistoryString(this.cmbTargetPath.ComboBox.Items[i].ToString(), Settings.Default.CondHistoryCount_Path, proj.PathHistories);
				}
				for(int i = this.cmbFileMask.ComboBox.Items.Count - 1; i >= 0;i--) {
					proj.FilemaskHistories = ConfigHelper.CreateHistoryString(this.cmbFileMask.ComboBox.Items[i].ToString(), Settings.Default.CondHistoryCount_FileMask, proj.FilemaskHistories);
				}
				for(int i = this.cmbKeyword.ComboBox.Items.Count-1; i >= 0; i--) {
					proj.KeywordHistories = ((KeywordInfo)this.cmbKeyword.ComboBox.Items[i]).CreateHistoryString(Settings.Default.CondHistoryCount_Keyword, proj.KeywordHistories);
				}
			}
			// A given condition becomes the project's last condition and is added to its three
			// histories.
			if(cond != null) {  // 現在の条件も追加する
				proj.PrevCond = cond.ToFileString();
				proj.PathHistories = ConfigHelper.CreateHistoryString(cond.TargetPath, Settings.Default.CondHistoryCount_Path, proj.PathHistories);
				proj.FilemaskHistories = ConfigHelper.CreateHistoryString(cond.Filemask, Settings.Default.CondHistoryCount_FileMask, proj.FilemaskHistories);
				proj.KeywordHistories = cond.Keyword.CreateHistoryString(Settings.Default.CondHistoryCount_Keyword, proj.KeywordHistories);
			}
			proj.TextViewer = this.projectExtViewer == null ? "" : this.projectExtViewer.Name;

			// 保存処理
			string savedProjFileName = null;
			if(filename != null) {  // 上書き保存
				// An overwrite target deleted from disk is written again only after confirmation.
				// A failed write offers saving under another name.
				if(!File.Exists(filename) && !UIUtil.confirmMessage("プロジェクト更新", "プロジェクトファイル [ "+ Path.GetFileName(filename) + " ] が削除されています。\n再作成しますか？", true)) {
					savedProjFileName = string.Empty;
				} else {
					string error = proj.ToFile(filename);
					if(error == null) {
						savedProjFileName = filename;
					} else {
						if(!UIUtil.confirmMessage("プロジェクト更新", "現在のプロジェクトファイル [ " + Path.GetFileName(filename) + " ] に保存できませんでした。\n（" + error + "）\n別のプロジェクトとして保存しますか？", true)) {
							savedProjFileName = string.Empty;
						}
					}
				}
			}
			if(savedProjFileName == null) {   // 別名（新規）保存なら
				var dlgsaf = new SaveFileDialog();
				try {
					dlgsaf.Filter = "AlnoRioプロジェクト(*.AlnoRio)|*.AlnoRio";
					// A new project suggests a date-based name; a save under another name suggests
					// the old file name.
					dlgsaf.FileName = (filename == null) ? DateTime.Now.ToString("yyyyMMdd") + ".AlnoRio" : Path.GetFileName(filename);
					dlgsaf.Title = "検索プロジェクトの作成・保存";
					dlgsaf.RestoreDirectory = true;
					if(dlgsaf.ShowDialog() == DialogResult.OK) {
						var error = proj.ToFile(dlgsaf.FileName);
						if(error == null) {
							savedProjFileName = dlgsaf.FileName;
						} else {
							MessageBox.Show("保存できませんでした。 ： " + error, "プロジェクト保存失敗");
							savedProjFileName = string.Empty;
						}
					} else {
						savedProjFileName = string.Empty;
					}
				} finally {
					dlgsaf.Dispose();
				}
			}

			// プロジェクトファイル保存成功時は、それを反映する
			if(!string.IsNullOrEmpty(savedProjFileName)) {
				// The saved project is reflected without reloading its condition. Its histories
				// reach the combos only when an existing file was overwritten.
				this.reflectProject(savedProjFileName, proj, false, filename != null);
				return true;
			}
			return false;
		}

		/// <summary>
		/// プロジェクトの内容を反映する
		/// </summary>
		/// <param name="filename">プロジェクトファイル名。非プロジェクトモードならnull。</param>
		/// <param name="proj">読み込みに成功したプロジェクト</param>
		/// <param name="updateCond">条件を反映する:true</param>
		/// <param name="updateHistories">履歴をコンボボックスに反映する:true</param>
		private void reflectProject(string filename, Project proj, bool updateCond, bool updateHistories) {

			// Switching project replaces the condition with the project's last one. Text typed
			// into the focused combo is kept and selected.
			if (updateCond && proj != null) {
				GrepCond cond = GrepCond.FromText(proj.PrevCond);
				ComboBox focusedCombo = null;
				if (this.projectFileName != filename) {
					// 既に入力されているデータを引き継ぐ
					if (this.cmbTargetPath.Focused && !string.IsNullOrEmpty(this.cmbTargetPath.Text)) {
						focusedCombo = this.cmbTargetPath.ComboBox;
						cond.TargetPath = this.cmbTargetPath.Text;
					} else if (this.cmbFileMask.Focused && !string.IsNullOrEmpty(this.cmbFileMask.Text)) {
						focusedCombo = this.cmbFileMask.ComboBox;
						cond.Filemask = this.cmbFileMask.Text;
					} else if (this.cmbKeyword.Focused && !string.IsNullOrEmpty(this.cmbKeyword.Text)) {
						focusedCombo = this.cmbKeyword.ComboBox;
						cond.Keyword.KeywordText = this.cmbKeyword.Text;
					}
				}
				this.reflectCond(cond);
				if(focusedCombo != null) {
					focusedCombo.SelectAll();
				}
			}
			if(updateHistories) {
				updateComboHistories(proj);
			}

			// 画面タイトル・外部ビューアを反映する
			this.projectFileName = filename;
			// The title shows the project name in brackets, or the default title in non-project
			// mode.
			this.Text = (filename == null ? "AlnoRio ファイル・テキスト検索" : "[" + Path.GetFileNameWithoutExtension(filename) + "]") + " - AlnoRio";
			this.projectExtViewer = (proj != null && !string.IsNullOrEmpty(proj.TextViewer)) ? ExtViewerInfo.ALLDef.FromName(proj.TextViewer) : null;
			this.refreshExtViewer();

			// 履歴にプロジェクトを追加
			if(filename != null) {
				// Every project entered goes to the front of the project history.
				Settings.Default.Cond_ProjectHistories = ConfigHelper.CreateHistoryString(filename, Settings.Default.CondHistoryCount_Project, Settings.Default.Cond_ProjectHistories);
			}
		}

		/// <summary>
		/// 指定された検索条件を反映する。
		/// </summary>
		/// <param name="cond">反映する検索条件</param>
		private void reflectCond(GrepCond cond) {
			this.SuspendLayout();
			// Mode and file type are selected before reflecting is set. Their handlers still run
			// to enable controls and check the helper for the Office type.
			this.selGrepMode.Select(cond.GrepMode);
			this.selFileType.Select(cond.GrepFileType);
			this.reflecting = true;
			this.toolStripEx1.SuspendLayout();
			this.toolStripEx2.SuspendLayout();
			this.toolStripEx3.SuspendLayout();
			// While reflecting, the text, toggle and combo handlers below skip pre-scans and
			// validation.
			this.cmbTargetPath.Text = cond.TargetPath;
			this.cmbFileMask.Text = cond.Filemask;
			this.btntFileMaskRegexp.Checked = cond.FilemaskRegex;
			this.selPathFilter.ComboBox.Select(cond.PathFilter);
			this.btntSkipHidden.Checked = cond.SkipHidden;
			this.selPathDepth.ComboBox.Select(cond.SubFolderDepth);
			this.reflectKeywordInfo(cond.Keyword);
			this.reflecting = false;
			// Validation runs after reflecting is cleared, since both validators skip while it is
			// set.
			this.validateFileMask(false);
			this.validateKeyword();

			// 	パス文字列の妥当性チェック
			this.pathHelper.ValidateTargetPathTiny(this.cmbTargetPath.Text);
			if(!this.pathHelper.HasTargetError) {
				this.correctTargetPath();
			}
			this.changeTargetPath(this.enablePreScan);
			// Without a pre-scan the lists are still reset to an empty result with columns for the
			// new mode.
			if (!this.enablePreScan) {  // 事前スキャンしないならリスト初期化呼び出しだけ
				this.checkAndUpdateScreen(this.prepareNextScan());
			}

			this.toolStripEx1.ResumeLayout(false);
			this.toolStripEx2.ResumeLayout(false);
			this.toolStripEx3.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 画面を検索条件に応じて更新
		/// </summary>
		/// <param name="info">反映元KeywordInfoインスタンス</param>
		/// <returns>反映した:true/しなかった:false</returns>
		private bool reflectKeywordInfo(KeywordInfo info) {
			if(info == null)
				return false;

			// The option buttons are set before the text, and the text is written with reflecting
			// on so no handler reacts to it.
			this.reflectKeywordButtonInfo(info);
			var wasReflecting = this.reflecting;
			this.reflecting = true;
			this.cmbKeyword.Text = info.KeywordText;
			this.reflecting = wasReflecting;

			return true;
		}

		/// <summary>
		/// 検索キーワードボタン情報だけ検索条件に応じて更新
		/// </summary>
		/// <param name="info">反映元KeywordInfoインスタンス</param>
		private void reflectKeywordButtonInfo(KeywordInfo info) {
			var wasReflecting = this.reflecting;
			this.reflecting = true;
			// Only the buttons change, not the text, so a history pick can restore options without
			// touching the keyword.
			this.btntWildcardQuestion.Checked = info.EscapeQuestion;
			this.btntWildcardAsterisk.Checked = info.EscapeAsterisk;
			this.btntWildcardOr.Checked = info.EscapePipeOr;
			this.btntWildcardAnd.Checked = info.EscapeAmpersandAnd;
			this.btntWordSearch.Checked = info.KeywordWordSearch;
			this.btntIgnoreCase.Checked = info.KeywordIgnoreCase;
			this.btntIgnoreZenHan.Checked = info.KeywordIgnoreZenHan;
			this.btntRegexp.Checked = info.KeywordRegexp;
			this.btntRegexpWildcard.Checked = info.EnableRegexpWildcard;
			this.reflecting = wasReflecting;
		}

		/// <summary>
		/// 検索条件を作成する
		/// </summary>
		/// <returns>検索条件</returns>
		private GrepCond createGrepCond() {

			// The target comes from the path helper's normalized text rather than the raw combo
			// text. The combo selections are cast back to their info types.
			return new GrepCond(this.createKeywordInfo()) {
				TargetPath = this.pathHelper.ToString(),
				Filemask = this.cmbFileMask.Text,
				FilemaskRegex = this.btntFileMaskRegexp.Checked,
				PathFilter = (PathFilterInfo)this.selPathFilter.ComboBox.SelectedItem,
				SkipHidden = this.btntSkipHidden.Checked,
				SubFolderDepth = (SubFolderDepthInfo)this.selPathDepth.ComboBox.SelectedItem,
				GrepMode = (SearchModeInfo)this.selGrepMode.SelectedItem,
				GrepFileType = (SearchFileTypeInfo)this.selFileType.SelectedItem
			};
		}

		/// <summary>
		/// キーワードオプションの画面から、キーワード情報を作成する
		/// </summary>
		/// <returns>キーワード情報</returns>
		private KeywordInfo createKeywordInfo() {
			// Captures every keyword option button at the time of the call; validateKeyword and
			// the history handlers build one each time.
			return new AlnoRio.data.KeywordInfo() {
				KeywordText = this.cmbKeyword.Text,
				EscapeQuestion = this.btntWildcardQuestion.Checked,
				EscapeAsterisk = this.btntWildcardAsterisk.Checked,
				EscapePipeOr = this.btntWildcardOr.Checked,
				EscapeAmpersandAnd = this.btntWildcardAnd.Checked,
				KeywordWordSearch = this.btntWordSearch.Checked,
				KeywordIgnoreCase = this.btntIgnoreCase.Checked,
				KeywordIgnoreZenHan = this.btntIgnoreZenHan.Checked,
				KeywordRegexp = this.btntRegexp.Checked,
				EnableRegexpWildcard= this.btntRegexpWildcard.Checked
			};
		}

		/// <summary>
		/// オブジェクトを解放する。
		/// </summary>
		/// <param name="disposing">Dispose()メソッドから呼ばれたならtrue</param>
		protected override void Dispose(bool disposing)
		{
			// Also frees the menus and tooltips that this form added to components after
			// InitializeComponent.
			if (disposing && (this.components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// デザイナ生成コントロール
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblFileType;
		private AlnoRio.ctl.WatermarkComboBox selGrepMode;
		private System.Windows.Forms.Label lblGrepMode;
		private AlnoRio.ctl.WatermarkComboBox selFileType;
		private System.Windows.Forms.Button btnExecute;
		private System.Windows.Forms.Button btnAbort;
		/// <summary>
		/// Index 0 is the file list tab and index 1 the match list tab; every tab check in this
		/// form relies on that order.
		/// </summary>
		private System.Windows.Forms.TabControl tabsResult;
		private System.Windows.Forms.TabPage tabFiles;
		/// <summary>
		/// Virtual mode: rows come only from RetrieveVirtualItem, and VirtualListSize must follow
		/// result.Files.Count.
		/// </summary>
		private AlnoRio.ctl.ListViewEx lvFiles;
		private System.Windows.Forms.TabPage tabMatches;
		/// <summary>
		/// Virtual mode like the file list, kept in step with result.Matches.Count.
		/// </summary>
		private AlnoRio.ctl.ListViewEx lvMatches;
		/// <summary>
		/// Its handlers are looked up by reference in the key handlers, so preview shortcuts work
		/// only while it has focus.
		/// </summary>
		private AlnoRio.ctl.WebBrowserEx webPreview;
		private System.Windows.Forms.ToolStripPanel toolStripPanel1;
		private AlnoRio.ctl.ToolStripEx toolStripEx1;
		private AlnoRio.ctl.ToolStripSplitButtonEx btntTarget;
		private System.Windows.Forms.ToolStripLabel lblTargetPath;
		/// <summary>
		/// Its text may be a list of paths; the path helper parses it and provides the normalized
		/// form.
		/// </summary>
		private AlnoRio.ctl.ToolStripComboBoxEx cmbTargetPath;
		private AlnoRio.ctl.ToolStripDropDownButtonEx btntHelp;
		private AlnoRio.ctl.ToolStripEx toolStripEx2;
		private System.Windows.Forms.ToolStripLabel lblFileMask;
		private AlnoRio.ctl.ToolStripComboBoxEx cmbFileMask;
		private System.Windows.Forms.ToolStripButton btntFileMaskRegexp;
		private System.Windows.Forms.ToolStripLabel lblPathFilter;
		private AlnoRio.ctl.ToolStripComboBoxEx selPathFilter;
		private System.Windows.Forms.ToolStripButton btntSkipHidden;
		private System.Windows.Forms.ToolStripLabel lblPathDepth;
		private AlnoRio.ctl.ToolStripComboBoxEx selPathDepth;
		private AlnoRio.ctl.ToolStripEx toolStripEx3;
		private System.Windows.Forms.ToolStripLabel lblKeyword;
		private AlnoRio.ctl.ToolStripComboBoxEx cmbKeyword;
		private System.Windows.Forms.ToolStripButton btntWildcardQuestion;
		private System.Windows.Forms.ToolStripButton btntWildcardAsterisk;
		private System.Windows.Forms.ToolStripButton btntWildcardAnd;
		private System.Windows.Forms.ToolStripButton btntWildcardOr;
		private System.Windows.Forms.ToolStripButton btntWordSearch;
		private System.Windows.Forms.ToolStripButton btntIgnoreCase;
		private System.Windows.Forms.ToolStripButton btntIgnoreZenHan;
		private System.Windows.Forms.ToolStripButton btntRegexp;
		private System.Windows.Forms.ToolStripButton btntRegexpWildcard;
		private AlnoRio.ctl.StatusStripEx statusStripEx1;
		private AlnoRio.ctl.ToolStripDropDownButtonEx btntExport;
		private AlnoRio.ctl.ToolStripDropDownButtonEx btntExtViewer;
		private AlnoRio.ctl.ToolStripDropDownButtonEx btntList;
		private AlnoRio.ctl.ToolStripDropDownButtonEx btntPreview;
		/// <summary>
		/// Shows result.StatusText on every screen update.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		private System.Windows.Forms.ToolStripButton btntKeyword;

		/// <summary>
		/// Visual Studioのデザイナで貼り付けられたソース
		/// </summary>
		private void InitializeComponent() {
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblFileType = new System.Windows.Forms.Label();
			this.selGrepMode = new AlnoRio.ctl.WatermarkComboBox();
			this.lblGrepMode = new System.Windows.Forms.Label();
			this.selFileType = new AlnoRio.ctl.WatermarkComboBox();
			this.btnExecute = new System.Windows.Forms.Button();
			this.btnAbort = new System.Windows.Forms.Button();
			this.tabsResult = new System.Windows.Forms.TabControl();
			this.tabFiles = new System.Windows.Forms.TabPage();
			this.lvFiles = new AlnoRio.ctl.ListViewEx();
			this.tabMatches = new System.Windows.Forms.TabPage();
			this.lvMatches = new AlnoRio.ctl.ListViewEx();
			this.webPreview = new AlnoRio.ctl.WebBrowserEx();
			this.toolStripPanel1 = new System.Windows.Forms.ToolStripPanel();
			this.toolStripEx1 = new AlnoRio.ctl.ToolStripEx();
			this.btntTarget = new AlnoRio.ctl.ToolStripSplitButtonEx();
			this.lblTargetPath = new System.Windows.Forms.ToolStripLabel();
			this.cmbTargetPath = new AlnoRio.ctl.ToolStripComboBoxEx();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.btntHelp = new AlnoRio.ctl.ToolStripDropDownButtonEx();
			this.toolStripEx2 = new AlnoRio.ctl.ToolStripEx();
			this.lblFileMask = new System.Windows.Forms.ToolStripLabel();
			this.cmbFileMask = new AlnoRio.ctl.ToolStripComboBoxEx();
			this.btntFileMaskRegexp = new System.Windows.Forms.ToolStripButton();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.lblPathFilter = new System.Windows.Forms.ToolStripLabel();
			this.selPathFilter = new AlnoRio.ctl.ToolStripComboBoxEx();
			this.btntSkipHidden = new System.Windows.Forms.ToolStripButton();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.lblPathDepth = new System.Windows.Forms.ToolStripLabel();
			this.selPathDepth = new AlnoRio.ctl.ToolStripComboBoxEx();
			this.toolStripEx3 = new AlnoRio.ctl.ToolStripEx();
			this.lblKeyword = new System.Windows.Forms.ToolStripLabel();
			this.cmbKeyword = new AlnoRio.ctl.ToolStripComboBoxEx();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.btntWildcardQuestion = new System.Windows.Forms.ToolStripButton();
			this.btntWildcardAsterisk = new System.Windows.Forms.ToolStripButton();
			this.btntWildcardAnd = new System.Windows.Forms.ToolStripButton();
			this.btntWildcardOr = new System.Windows.Forms.ToolStripButton();
			this.btntWordSearch = new System.Windows.Forms.ToolStripButton();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.btntIgnoreCase = new System.Windows.Forms.ToolStripButton();
			this.btntIgnoreZenHan = new System.Windows.Forms.ToolStripButton();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.btntRegexp = new System.Windows.Forms.ToolStripButton();
			this.btntRegexpWildcard = new System.Windows.Forms.ToolStripButton();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.btntKeyword = new System.Windows.Forms.ToolStripButton();
			this.statusStripEx1 = new AlnoRio.ctl.StatusStripEx();
			this.btntExport = new AlnoRio.ctl.ToolStripDropDownButtonEx();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btntExtViewer = new AlnoRio.ctl.ToolStripDropDownButtonEx();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.btntList = new AlnoRio.ctl.ToolStripDropDownButtonEx();
			this.btntPreview = new AlnoRio.ctl.ToolStripDropDownButtonEx();
			this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabsResult.SuspendLayout();
			this.tabFiles.SuspendLayout();
			this.tabMatches.SuspendLayout();
			this.toolStripPanel1.SuspendLayout();
			this.toolStripEx1.SuspendLayout();
			this.toolStripEx2.SuspendLayout();
			this.toolStripEx3.SuspendLayout();
			this.statusStripEx1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripSeparator5
			// 
			toolStripSeparator5.Name = "toolStripSeparator5";
			toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripSeparator3
			// 
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripSeparator4
			// 
			toolStripSeparator4.Name = "toolStripSeparator4";
			toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripSeparator6
			// 
			toolStripSeparator6.Name = "toolStripSeparator6";
			toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripSeparator9
			// 
			toolStripSeparator9.Name = "toolStripSeparator9";
			toolStripSeparator9.Size = new System.Drawing.Size(6, 23);
			// 
			// toolStripSeparator8
			// 
			toolStripSeparator8.Name = "toolStripSeparator8";
			toolStripSeparator8.Size = new System.Drawing.Size(6, 23);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
			// 
			// toolStripSeparator10
			// 
			toolStripSeparator10.Name = "toolStripSeparator10";
			toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripSeparator7
			// 
			toolStripSeparator7.Name = "toolStripSeparator7";
			toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
			// 
			// splitContainer1
			// 
			this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 75);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.panel1);
			this.splitContainer1.Panel1.Controls.Add(this.tabsResult);
			this.splitContainer1.Panel1MinSize = 100;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.webPreview);
			this.splitContainer1.Panel2MinSize = 50;
			this.splitContainer1.Size = new System.Drawing.Size(640, 262);
			this.splitContainer1.SplitterDistance = 198;
			this.splitContainer1.TabIndex = 0;
			this.splitContainer1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.lblFileType);
			this.panel1.Controls.Add(this.selGrepMode);
			this.panel1.Controls.Add(this.lblGrepMode);
			this.panel1.Controls.Add(this.selFileType);
			this.panel1.Controls.Add(this.btnExecute);
			this.panel1.Controls.Add(this.btnAbort);
			this.panel1.Location = new System.Drawing.Point(151, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(1);
			this.panel1.Size = new System.Drawing.Size(487, 25);
			this.panel1.TabIndex = 0;
			// 
			// lblFileType
			// 
			this.lblFileType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblFileType.AutoSize = true;
			this.lblFileType.Location = new System.Drawing.Point(1, 6);
			this.lblFileType.Margin = new System.Windows.Forms.Padding(0);
			this.lblFileType.Name = "lblFileType";
			this.lblFileType.Size = new System.Drawing.Size(45, 12);
			this.lblFileType.TabIndex = 0;
			this.lblFileType.Text = "種類(&O)";
			// 
			// selGrepMode
			// 
			this.selGrepMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.selGrepMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selGrepMode.Location = new System.Drawing.Point(190, 3);
			this.selGrepMode.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.selGrepMode.Name = "selGrepMode";
			this.selGrepMode.Size = new System.Drawing.Size(141, 20);
			this.selGrepMode.TabIndex = 3;
			this.selGrepMode.TabStop = false;
			// 
			// lblGrepMode
			// 
			this.lblGrepMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblGrepMode.AutoSize = true;
			this.lblGrepMode.Location = new System.Drawing.Point(140, 6);
			this.lblGrepMode.Margin = new System.Windows.Forms.Padding(0);
			this.lblGrepMode.Name = "lblGrepMode";
			this.lblGrepMode.Size = new System.Drawing.Size(50, 12);
			this.lblGrepMode.TabIndex = 2;
			this.lblGrepMode.Text = "モード(&M)";
			// 
			// selFileType
			// 
			this.selFileType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.selFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selFileType.Location = new System.Drawing.Point(46, 3);
			this.selFileType.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.selFileType.Name = "selFileType";
			this.selFileType.Size = new System.Drawing.Size(91, 20);
			this.selFileType.TabIndex = 1;
			this.selFileType.TabStop = false;
			// 
			// btnExecute
			// 
			this.btnExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExecute.Font = Settings.Default.ButtonFont_Bold;
			this.btnExecute.Location = new System.Drawing.Point(337, 1);
			this.btnExecute.Name = "btnExecute";
			this.btnExecute.Size = new System.Drawing.Size(83, 23);
			this.btnExecute.TabIndex = 4;
			this.btnExecute.TabStop = false;
			this.btnExecute.Text = "検索実行(&X)";
			// 
			// btnAbort
			// 
			this.btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbort.Enabled = false;
			this.btnAbort.Font = Settings.Default.ButtonFont_Bold;
			this.btnAbort.Location = new System.Drawing.Point(426, 1);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(60, 23);
			this.btnAbort.TabIndex = 5;
			this.btnAbort.Text = "中断(&A)";
			// 
			// tabsResult
			// 
			this.tabsResult.Controls.Add(this.tabFiles);
			this.tabsResult.Controls.Add(this.tabMatches);
			this.tabsResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabsResult.Location = new System.Drawing.Point(0, 0);
			this.tabsResult.Name = "tabsResult";
			this.tabsResult.SelectedIndex = Settings.Default.MainForm_SelectedTab;
			this.tabsResult.ShowToolTips = true;
			this.tabsResult.Size = new System.Drawing.Size(638, 196);
			this.tabsResult.TabIndex = 1;
			this.tabsResult.TabStop = false;
			// 
			// tabFiles
			// 
			this.tabFiles.Controls.Add(this.lvFiles);
			this.tabFiles.Location = new System.Drawing.Point(4, 22);
			this.tabFiles.Name = "tabFiles";
			this.tabFiles.Size = new System.Drawing.Size(630, 170);
			this.tabFiles.TabIndex = 0;
			this.tabFiles.Text = "ファイル一覧";
			// 
			// lvFiles
			// 
			this.lvFiles.AllowColumnReorder = true;
			this.lvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvFiles.Font = Settings.Default.List_Font;
			this.lvFiles.ForeColor = Settings.Default.List_Color;
			this.lvFiles.FullRowSelect = true;
			this.lvFiles.GridLines = true;
			this.lvFiles.HideSelection = false;
			this.lvFiles.Location = new System.Drawing.Point(0, 0);
			this.lvFiles.Name = "lvFiles";
			this.lvFiles.Size = new System.Drawing.Size(630, 170);
			this.lvFiles.TabIndex = 0;
			this.lvFiles.UseCompatibleStateImageBehavior = false;
			this.lvFiles.View = System.Windows.Forms.View.Details;
			this.lvFiles.VirtualMode = true;
			// 
			// tabMatches
			// 
			this.tabMatches.Controls.Add(this.lvMatches);
			this.tabMatches.Location = new System.Drawing.Point(4, 22);
			this.tabMatches.Name = "tabMatches";
			this.tabMatches.Size = new System.Drawing.Size(630, 170);
			this.tabMatches.TabIndex = 1;
			this.tabMatches.Text = "合致箇所";
			// 
			// lvMatches
			// 
			this.lvMatches.AllowColumnReorder = true;
			this.lvMatches.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMatches.Font = Settings.Default.List_Font;
			this.lvMatches.ForeColor = Settings.Default.List_Color;
			this.lvMatches.FullRowSelect = true;
			this.lvMatches.GridLines = true;
			this.lvMatches.HideSelection = false;
			this.lvMatches.Location = new System.Drawing.Point(0, 0);
			this.lvMatches.Name = "lvMatches";
			this.lvMatches.Size = new System.Drawing.Size(630, 170);
			this.lvMatches.TabIndex = 0;
			this.lvMatches.UseCompatibleStateImageBehavior = false;
			this.lvMatches.View = System.Windows.Forms.View.Details;
			this.lvMatches.VirtualMode = true;
			// 
			// webPreview
			// 
			this.webPreview.AllowNavigation = false;
			this.webPreview.AllowWebBrowserDrop = false;
			this.webPreview.CausesValidation = false;
			this.webPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webPreview.IsWebBrowserContextMenuEnabled = false;
			this.webPreview.Location = new System.Drawing.Point(0, 0);
			this.webPreview.MinimumSize = new System.Drawing.Size(20, 20);
			this.webPreview.Name = "webPreview";
			this.webPreview.ScriptErrorsSuppressed = true;
			this.webPreview.Size = new System.Drawing.Size(638, 58);
			this.webPreview.TabIndex = 0;
			// 
			// toolStripPanel1
			// 
			this.toolStripPanel1.Controls.Add(this.toolStripEx1);
			this.toolStripPanel1.Controls.Add(this.toolStripEx2);
			this.toolStripPanel1.Controls.Add(this.toolStripEx3);
			this.toolStripPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolStripPanel1.Location = new System.Drawing.Point(0, 0);
			this.toolStripPanel1.Name = "toolStripPanel1";
			this.toolStripPanel1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.toolStripPanel1.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.toolStripPanel1.Size = new System.Drawing.Size(640, 75);
			// 
			// toolStripEx1
			// 
			this.toolStripEx1.AllowDrop = true;
			this.toolStripEx1.CanOverflow = false;
			this.toolStripEx1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripEx1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.toolStripEx1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btntTarget,
            this.lblTargetPath,
            this.cmbTargetPath,
            toolStripSeparator5,
            this.btntHelp});
			this.toolStripEx1.Location = new System.Drawing.Point(0, 0);
			this.toolStripEx1.Name = "toolStripEx1";
			this.toolStripEx1.Size = new System.Drawing.Size(640, 25);
			this.toolStripEx1.Stretch = true;
			this.toolStripEx1.TabIndex = 1;
			this.toolStripEx1.TabStop = true;
			// 
			// btntTarget
			// 
			this.btntTarget.AutoSize = false;
			this.btntTarget.Font = Settings.Default.ButtonFont_Bold;
			this.btntTarget.Image = global::AlnoRio.Properties.Resources.FolderButtonImage;
			this.btntTarget.Name = "btntTarget";
			this.btntTarget.Size = new System.Drawing.Size(80, 22);
			this.btntTarget.Text = "対象(&F)";
			this.btntTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btntTarget.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			// 
			// lblTargetPath
			// 
			this.lblTargetPath.AutoSize = false;
			this.lblTargetPath.Name = "lblTargetPath";
			this.lblTargetPath.Size = new System.Drawing.Size(0, 22);
			this.lblTargetPath.Text = "(&D)";
			// 
			// cmbTargetPath
			// 
			this.cmbTargetPath.AutoSize = false;
			this.cmbTargetPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmbTargetPath.Font = Settings.Default.CondFont_Base;
			this.cmbTargetPath.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
			this.cmbTargetPath.Name = "cmbTargetPath";
			this.cmbTargetPath.Size = new System.Drawing.Size(407, 20);
			// 
			// btntHelp
			// 
			this.btntHelp.Name = "btntHelp";
			this.btntHelp.Size = new System.Drawing.Size(93, 22);
			this.btntHelp.Text = "設定/ヘルプ(&H)";
			// 
			// toolStripEx2
			// 
			this.toolStripEx2.CanOverflow = false;
			this.toolStripEx2.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripEx2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.toolStripEx2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblFileMask,
            this.cmbFileMask,
            this.btntFileMaskRegexp,
            toolStripSeparator2,
            this.lblPathFilter,
            this.selPathFilter,
            this.btntSkipHidden,
            toolStripSeparator3,
            this.lblPathDepth,
            this.selPathDepth});
			this.toolStripEx2.Location = new System.Drawing.Point(0, 25);
			this.toolStripEx2.Name = "toolStripEx2";
			this.toolStripEx2.Size = new System.Drawing.Size(640, 25);
			this.toolStripEx2.Stretch = true;
			this.toolStripEx2.TabIndex = 1;
			this.toolStripEx2.TabStop = true;
			// 
			// lblFileMask
			// 
			this.lblFileMask.Name = "lblFileMask";
			this.lblFileMask.Size = new System.Drawing.Size(81, 22);
			this.lblFileMask.Text = "ファイルマスク(&N)";
			// 
			// cmbFileMask
			// 
			this.cmbFileMask.AutoSize = false;
			this.cmbFileMask.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmbFileMask.Font = Settings.Default.CondFont_Base;
			this.cmbFileMask.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
			this.cmbFileMask.Name = "cmbFileMask";
			this.cmbFileMask.Size = new System.Drawing.Size(35, 20);
			// 
			// btntFileMaskRegexp
			// 
			this.btntFileMaskRegexp.CheckOnClick = true;
			this.btntFileMaskRegexp.Font = Settings.Default.CondFont_Regex;
			this.btntFileMaskRegexp.Name = "btntFileMaskRegexp";
			this.btntFileMaskRegexp.Size = new System.Drawing.Size(39, 22);
			this.btntFileMaskRegexp.Text = "Re&gex";
			// 
			// lblPathFilter
			// 
			this.lblPathFilter.Name = "lblPathFilter";
			this.lblPathFilter.Size = new System.Drawing.Size(52, 22);
			this.lblPathFilter.Text = "フィルタ(&L)";
			// 
			// selPathFilter
			// 
			this.selPathFilter.AutoSize = false;
			this.selPathFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selPathFilter.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.selPathFilter.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.selPathFilter.Name = "selPathFilter";
			this.selPathFilter.Size = new System.Drawing.Size(150, 22);
			// 
			// btntSkipHidden
			// 
			this.btntSkipHidden.CheckOnClick = true;
			this.btntSkipHidden.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 128);
			this.btntSkipHidden.Name = "btntSkipHidden";
			this.btntSkipHidden.Size = new System.Drawing.Size(69, 22);
			this.btntSkipHidden.Text = "隠し除外(&K)";
			// 
			// lblPathDepth
			// 
			this.lblPathDepth.Name = "lblPathDepth";
			this.lblPathDepth.Size = new System.Drawing.Size(75, 22);
			this.lblPathDepth.Text = "サブフォルダ(&B)";
			// 
			// selPathDepth
			// 
			this.selPathDepth.AutoSize = false;
			this.selPathDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selPathDepth.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.selPathDepth.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.selPathDepth.Name = "selPathDepth";
			this.selPathDepth.Size = new System.Drawing.Size(70, 22);
			// 
			// toolStripEx3
			// 
			this.toolStripEx3.CanOverflow = false;
			this.toolStripEx3.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripEx3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.toolStripEx3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblKeyword,
            this.cmbKeyword,
            toolStripSeparator7,
            this.btntWildcardQuestion,
            this.btntWildcardAsterisk,
            this.btntWildcardAnd,
            this.btntWildcardOr,
            this.btntWordSearch,
            toolStripSeparator4,
            this.btntIgnoreCase,
            this.btntIgnoreZenHan,
            toolStripSeparator6,
            this.btntRegexp,
            this.btntRegexpWildcard,
            toolStripSeparator10,
            this.btntKeyword});
			this.toolStripEx3.Location = new System.Drawing.Point(0, 50);
			this.toolStripEx3.Name = "toolStripEx3";
			this.toolStripEx3.Size = new System.Drawing.Size(640, 25);
			this.toolStripEx3.Stretch = true;
			this.toolStripEx3.TabIndex = 2;
			this.toolStripEx3.TabStop = true;
			// 
			// lblKeyword
			// 
			this.lblKeyword.AutoSize = false;
			this.lblKeyword.Font = Settings.Default.ButtonFont_Bold;
			this.lblKeyword.Name = "lblKeyword";
			this.lblKeyword.Size = new System.Drawing.Size(80, 22);
			this.lblKeyword.Text = "キーワード(&S)";
			// 
			// cmbKeyword
			// 
			this.cmbKeyword.AutoSize = false;
			this.cmbKeyword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmbKeyword.Font = Settings.Default.CondFont_Base;
			this.cmbKeyword.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
			this.cmbKeyword.Name = "cmbKeyword";
			this.cmbKeyword.Size = new System.Drawing.Size(270, 20);
			// 
			// btntWildcardQuestion
			// 
			this.btntWildcardQuestion.AutoSize = false;
			this.btntWildcardQuestion.CheckOnClick = true;
			this.btntWildcardQuestion.Name = "btntWildcardQuestion";
			this.btntWildcardQuestion.Size = new System.Drawing.Size(16, 22);
			this.btntWildcardQuestion.Text = "&/  ?  /";
			// 
			// btntWildcardAsterisk
			// 
			this.btntWildcardAsterisk.AutoSize = false;
			this.btntWildcardAsterisk.CheckOnClick = true;
			this.btntWildcardAsterisk.Name = "btntWildcardAsterisk";
			this.btntWildcardAsterisk.Size = new System.Drawing.Size(16, 22);
			this.btntWildcardAsterisk.Text = "&:  *  :";
			// 
			// btntWildcardAnd
			// 
			this.btntWildcardAnd.AutoSize = false;
			this.btntWildcardAnd.CheckOnClick = true;
			this.btntWildcardAnd.Name = "btntWildcardAnd";
			this.btntWildcardAnd.Size = new System.Drawing.Size(16, 22);
			this.btntWildcardAnd.Text = "&6  &&  6";
			// 
			// btntWildcardOr
			// 
			this.btntWildcardOr.AutoSize = false;
			this.btntWildcardOr.CheckOnClick = true;
			this.btntWildcardOr.Name = "btntWildcardOr";
			this.btntWildcardOr.Size = new System.Drawing.Size(16, 22);
			this.btntWildcardOr.Text = "&\\\\  |  \\\\";
			// 
			// btntWordSearch
			// 
			this.btntWordSearch.CheckOnClick = true;
			this.btntWordSearch.Name = "btntWordSearch";
			this.btntWordSearch.Size = new System.Drawing.Size(33, 22);
			this.btntWordSearch.Text = "&word";
			// 
			// btntIgnoreCase
			// 
			this.btntIgnoreCase.CheckOnClick = true;
			this.btntIgnoreCase.ForeColor = Settings.Default.CondColor_IgnoreCase;
			this.btntIgnoreCase.Name = "btntIgnoreCase";
			this.btntIgnoreCase.Size = new System.Drawing.Size(30, 22);
			this.btntIgnoreCase.Text = "英/&i";
			// 
			// btntIgnoreZenHan
			// 
			this.btntIgnoreZenHan.CheckOnClick = true;
			this.btntIgnoreZenHan.ForeColor = Settings.Default.CondColor_IgnoreZenHan;
			this.btntIgnoreZenHan.Name = "btntIgnoreZenHan";
			this.btntIgnoreZenHan.Size = new System.Drawing.Size(36, 22);
			this.btntIgnoreZenHan.Text = "全(&Z)";
			// 
			// btntRegexp
			// 
			this.btntRegexp.CheckOnClick = true;
			this.btntRegexp.Font = Settings.Default.CondFont_Regex;
			this.btntRegexp.Name = "btntRegexp";
			this.btntRegexp.Size = new System.Drawing.Size(39, 22);
			this.btntRegexp.Text = "&Regex";
			// 
			// btntRegexpWildcard
			// 
			this.btntRegexpWildcard.AutoSize = false;
			this.btntRegexpWildcard.CheckOnClick = true;
			this.btntRegexpWildcard.Name = "btntRegexpWildcard";
			this.btntRegexpWildcard.Size = new System.Drawing.Size(16, 22);
			this.btntRegexpWildcard.Text = "&;  +  ;";
			// 
			// btntKeyword
			// 
			this.btntKeyword.AutoSize = false;
			this.btntKeyword.Image = global::AlnoRio.Properties.Resources.FileButtonImage;
			this.btntKeyword.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btntKeyword.Name = "btntKeyword";
			this.btntKeyword.Size = new System.Drawing.Size(18, 22);
			this.btntKeyword.Text = "&Q　　　";
			this.btntKeyword.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// statusStripEx1
			// 
			this.statusStripEx1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.statusStripEx1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btntExport,
            toolStripSeparator9,
            this.btntExtViewer,
            toolStripSeparator8,
            this.btntList,
            this.btntPreview,
            toolStripSeparator1,
            this.lblStatus});
			this.statusStripEx1.Location = new System.Drawing.Point(0, 337);
			this.statusStripEx1.Name = "statusStripEx1";
			this.statusStripEx1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.statusStripEx1.Size = new System.Drawing.Size(640, 23);
			this.statusStripEx1.TabIndex = 2;
			this.statusStripEx1.Text = "statusStripEx1";
			// 
			// btntExport
			// 
			this.btntExport.Font = Settings.Default.ButtonFont_Bold;
			this.btntExport.Name = "btntExport";
			this.btntExport.Size = new System.Drawing.Size(88, 21);
			this.btntExport.Text = "結果出力(&T)";
			// 
			// btntExtViewer
			// 
			this.btntExtViewer.AutoSize = false;
			this.btntExtViewer.Image = global::AlnoRio.Properties.Resources.FileButtonImage;
			this.btntExtViewer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btntExtViewer.Name = "btntExtViewer";
			this.btntExtViewer.Size = new System.Drawing.Size(46, 21);
			this.btntExtViewer.Text = "(&V)";
			this.btntExtViewer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btntExtViewer.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// btntList
			// 
			this.btntList.Name = "btntList";
			this.btntList.Size = new System.Drawing.Size(57, 21);
			this.btntList.Text = "一覧(&E)";
			// 
			// btntPreview
			// 
			this.btntPreview.Name = "btntPreview";
			this.btntPreview.Size = new System.Drawing.Size(77, 21);
			this.btntPreview.Text = "プレビュー(&P)";
			// 
			// lblStatus
			// 
			this.lblStatus.DoubleClickEnabled = true;
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(339, 18);
			this.lblStatus.Spring = true;
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MainForm
			// 
			this.AcceptButton = this.btnExecute;
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnAbort;
			this.ClientSize = new System.Drawing.Size(640, 360);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.toolStripPanel1);
			this.Controls.Add(this.statusStripEx1);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.MinimumSize = new System.Drawing.Size(640, 360);
			this.Name = "MainForm";
			this.Text = "AlnoRio ファイル・テキスト検索";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tabsResult.ResumeLayout(false);
			this.tabFiles.ResumeLayout(false);
			this.tabMatches.ResumeLayout(false);
			this.toolStripPanel1.ResumeLayout(false);
			this.toolStripPanel1.PerformLayout();
			this.toolStripEx1.ResumeLayout(false);
			this.toolStripEx1.PerformLayout();
			this.toolStripEx2.ResumeLayout(false);
			this.toolStripEx2.PerformLayout();
			this.toolStripEx3.ResumeLayout(false);
			this.toolStripEx3.PerformLayout();
			this.statusStripEx1.ResumeLayout(false);
			this.statusStripEx1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		
	}
}
