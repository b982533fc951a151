/*
 * Edits a KeywordInfo in a dialog. The constructor stores the incoming info and search mode. On
 * Shown, the handlers are wired and the info is pushed into the toolbar toggles and text box, with
 * the reflecting flag muting validation and escape conversion during that push. After each text or
 * toggle change, a fresh KeywordInfo is built from the controls and the text is colored by its
 * validity. OK and Execute replace info with that snapshot; Cancel leaves it untouched. The
 * hide-parent checkbox hides visible MainForm windows while the dialog is open, and OnClosed shows
 * them again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using AlnoRio.data;
using AlnoRio.ctl;
using AlnoRio.Properties;

namespace AlnoRio.frm {
	/// <summary>
	/// 検索条件フォーム
	/// </summary>
	internal class DetailKeywordForm : FormEx {
		/// <summary>このフォームが起動時に非表示として 影響を与えるフォームのリスト</summary>
		private List<Form> hidingForms;
		/// <summary>検索キーワード情報</summary>
		internal KeywordInfo info = null;
		/// <summary>検索モード情報(コンストラクタで指定)</summary>
		private SearchModeInfo grepMode = null;
		/// <summary>キーワード情報をフォームに反映中かどうか</summary>
		private bool reflecting;
		/// <param name="grepMode">検索モード情報</param>
		internal DetailKeywordForm(KeywordInfo info, SearchModeInfo grepMode) {
			InitializeComponent();
			// Must be set before Shown, because the Shown handler reads grepMode.IsMultilineGrep
			// and would throw on null.
			this.grepMode = grepMode;			// 絶対必要！
			this.info = info;
			// Setting Checked raises btntWrap_CheckedChanged, already wired by
			// InitializeComponent, so the text box's wrap and scroll bars follow the saved
			// setting; only true is pushed because the designer default is unchecked.
			if(Settings.Default.KeywordForm_Wrap) btntWrap.Checked = true;
			// Replaces the designer size with the last saved size; MinimumSize still applies.
			this.ClientSize = Settings.Default.KeywordForm_ClientSize;
		}

		// Form関連イベント ============
		private void DetailKeywordForm_Shown(object sender, EventArgs e) {
			// チェックボックス反映、ツールチップ初期化
			if(Settings.Default.TargetForm_HideParent) {
				// Indeterminate means "always hide". Moving from Unchecked changes Checked to
				// true, so CheckedChanged fires and the main forms are hidden as the dialog
				// appears.
				chkHideParent.CheckState = CheckState.Indeterminate;
			}
			// Delays are in milliseconds.
			formToolTip.InitialDelay = 300;		// 本稼働300
			formToolTip.ReshowDelay = 500;
			formToolTip.AutoPopDelay = 10000;	// 本稼働10000
			formToolTip.ShowAlways = true;
			formToolTip.SetToolTip(chkHideParent, "検索画面を一時的に非表示にするか切り替えます。\n網掛けにすると、常に非表示にします。");
			formToolTip.SetToolTip(btnOK, "検索キーワードをこれで決定・反映します。このウィンドウを閉じます。");
			formToolTip.SetToolTip(btnCancel, "検索キーワードの変更をとりやめ、このウィンドウを閉じます。");

			// フォント反映
			txtKeyword.SetFontAndTabIndent(Settings.Default.CondFont_Base, Math.Abs(Settings.Default.Preview_Tabindent));

			// それぞれのイベント
			initKeywordToolStrip();
			// Handlers are wired before reflectKeywordInfo, so the toggles set there run these
			// handlers under the reflecting guard.
			initDialogButtonEvent();
			reflectKeywordInfo(info);
			if(grepMode.IsMultilineGrep) {
				this.Text = "複数行検索キーワード指定";
			} else {
				this.Text = "キーワード指定(改行区切りで複数指定可)";
			}
		}
		/// <summary>Form閉じる時に色々記憶</summary>
		protected override void OnClosed(EventArgs e) {
			// Persisted here and read back by the constructor next time.
			Settings.Default.KeywordForm_ClientSize = this.ClientSize;
			Settings.Default.KeywordForm_Wrap = btntWrap.Checked;
			// Only the Indeterminate state is remembered; a plain Checked hides for this session
			// only.
			Settings.Default.TargetForm_HideParent = chkHideParent.CheckState == CheckState.Indeterminate;
			// Restores windows still hidden when the dialog closes, so the main forms never stay
			// invisible.
			if(hidingForms != null) {
				foreach(Form f in hidingForms) {
					f.Visible = true;
				}
			}
			base.OnClosed(e);
		}

		// ダイアログイベント =========
		/// <summary>OKボタン・検索実行ボタンイベントの実装</summary>
		private void initDialogButtonEvent() {
			btnOK.Click += (sender, e) => {
				// Both buttons store the same snapshot and differ only by DialogResult (OK versus
				// Yes, set in the designer), which the caller checks before reading info.
				this.info = createKeywordInfo();
			};
			btnExecute.Click += (sender, e) => {
				this.info = createKeywordInfo();
			};
			// キーワードデータ（テキスト）に対するドロップ対応
			txtKeyword.DragOver += (sender, e) => {
				// Other formats leave Effect as None, so DragDrop is not raised for them.
				if(e.Data.GetDataPresent(DataFormats.UnicodeText)) e.Effect = DragDropEffects.Copy;
			};
			txtKeyword.DragDrop += (sender, e) => {
				// Paste inserts at the caret, replacing any selection.
				txtKeyword.Paste(e.Data.GetData(DataFormats.UnicodeText).ToString());
			};
		}

		// ツールストリップ変更イベント ====
		/// <summary>キーワード系ツールストリップの各変更イベント付ける</summary>
		private void initKeywordToolStrip() {
			txtKeyword.TextChanged += (sender, e) => {
				this.validateKeyword();
			};
			btntWildcardQuestion.CheckedChanged += (sender, e) => {
				this.validateKeyword();
			};
			btntWildcardAsterisk.CheckedChanged += (sender, e) => {
				this.validateKeyword();
			};
			btntWildcardAnd.CheckedChanged += (sender, e) => {
				this.validateKeyword();
			};
			btntWildcardOr.CheckedChanged += (sender, e) => {
				this.validateKeyword();
			};

			// Regex時 {ワイルドカード無効、フォント変更}
			btntRegexp.CheckedChanged += (sender, e) => {
				// ワイルドカード無効、フォント
				changeWildcardEnable();
				// Captured before the font change, for the validation branch below.
				string keywordText = txtKeyword.Text;
				txtKeyword.SetFontAndTabIndent(
					btntRegexp.Checked ? Settings.Default.CondFont_Regex : Settings.Default.CondFont_Base, Math.Abs(Settings.Default.Preview_Tabindent));

				// Ctrl/Shiftキー押下：OFFになる時 エスケープ解除,ONになる時エスケープ
				if(!reflecting && (Control.ModifierKeys & (Keys.Control | Keys.Shift)) > Keys.None) {
					KeywordInfo keywordInfo = createKeywordInfo();
					// Checked already holds the new state: turning Regex on yields the escaped
					// form, turning it off the unescaped one.
					keywordText = btntRegexp.Checked ? keywordInfo.GetEscapedKeyword(): keywordInfo.GetUnescapedKeyword();
					// Writing only on a real change avoids a redundant TextChanged and caret jump;
					// the assignment itself triggers validation.
					if(txtKeyword.Text != keywordText) {
						// エスケープ/解除
						txtKeyword.Text = keywordText;
						// 文字数を取得して、末尾にキャレットを移動する
						txtKeyword.Select(keywordText.Length, 0);
					}
				} else if(!string.IsNullOrEmpty(keywordText)) {
					// The regex flag changes what counts as valid, so the color is rechecked even
					// though the text did not change.
					this.validateKeyword();
				}
			};
			// 正規表現とワイルドカードを併用するチェック
			btntRegexpWildcard.CheckedChanged += (sender, e) => {
				changeWildcardEnable();
				this.validateKeyword();
			};

			btntWildcardQuestion.ToolTipText	= "チェックすると、ワイルドカード『?』で任意の一文字を指定できます。(Alt+?)";
			btntWildcardAsterisk.ToolTipText	= "チェックすると、ワイルドカード『*』で任意の文字列(0文字以上)を指定できます。(Alt+*)";
			btntWildcardAnd.ToolTipText			= "チェックすると、AND検索条件を『&』で指定できます。(Alt+&)\r\n（『&』区切りのすべての文字列を含む箇所を探索します。遅くなります）";
			btntWildcardOr.ToolTipText			= "チェックすると、OR検索条件を『|』で指定できます。(Alt+|)\r\n（『|』区切りのいずれかの文字列を探索します）";
			btntWordSearch.ToolTipText			= "チェックすると、キーワードが単語としてマッチするもののみ対象にします。\r\n（例：「fix」で検索→「prefix」のような単語の一部であるものは、無視します）";
			btntIgnoreCase.ToolTipText			= "チェックすると、半角アルファベットの大文字/小文字を区別せずに検索します。";
			btntIgnoreZenHan.ToolTipText		= "チェックすると、全角文字／半角文字を区別せずに検索します。\n（若干遅くなります）";
			btntRegexp.ToolTipText				= "チェックすると、正規表現パターンで検索文字列を指定できます。\n※Ctrl or Shiftキーを押しながらクリックで、入力内容を正規表現エスケープします。";
			btntRegexpWildcard.ToolTipText		= "チェックすると、正規表現パターン/ワイルドカードを併用できます。(Alt+[+])";
			btntWrap.ToolTipText				= "チェックOffにすると、検索キーワードを折り返さずに横スクロール表示します。";
		}
		/// <summary>キーワードの検索妥当性を検査し、色文字等情報を反映させる</summary>
		private void validateKeyword() {
			// Empty text keeps its previous color.
			if(reflecting || string.IsNullOrEmpty(txtKeyword.Text)) {
				return;
			}
			// 現在の色文字情報から、妥当性チェック後、反映する
			var info = createKeywordInfo();
			txtKeyword.ForeColor = info.IsKeywordValid() ? info.ForeColor : Settings.Default.CondColor_Error;
		}

		/// <summary>キーワードに正規表現チェックがついている場合ワイルドカードを無効にする</summary>
		private void changeWildcardEnable() {
			// Wildcards and word search are off only when Regex is on without the regex-wildcard
			// toggle. For example, Regex on with + off gives false, Regex on with + on gives true,
			// and Regex off gives true.
			bool enable = !(btntRegexp.Checked && !btntRegexpWildcard.Checked);
			// A disabled Regex button also forces every dependent toggle off.
			if(!btntRegexp.Enabled) enable = false;
			btntWildcardQuestion.Enabled	= enable;
			btntWildcardAsterisk.Enabled	= enable;
			btntWildcardAnd.Enabled			= enable;
			btntWildcardOr.Enabled			= enable;
			btntWordSearch.Enabled			= enable;
		}

		/// <summary>現在の状況からキーワード情報を作成する</summary>
		private KeywordInfo createKeywordInfo() {
			// 色情報は、指定通りにはしない
			return new KeywordInfo() {
				KeywordText			= txtKeyword.Text,
				EscapeQuestion		= btntWildcardQuestion.Checked,
				EscapeAsterisk		= btntWildcardAsterisk.Checked,
				EscapePipeOr		= btntWildcardOr.Checked,
				EscapeAmpersandAnd	= btntWildcardAnd.Checked,
				KeywordWordSearch	= btntWordSearch.Checked,
				KeywordIgnoreCase	= btntIgnoreCase.Checked,
				KeywordIgnoreZenHan	= btntIgnoreZenHan.Checked,
				KeywordRegexp		= btntRegexp.Checked,
				EnableRegexpWildcard= btntRegexpWildcard.Checked,
			};
		}
		/// <summary>キーワード情報をフォーム上に展開する</summary>
		private Boolean reflectKeywordInfo(KeywordInfo info) {
			// A null info leaves the designer defaults in place.
			if(info == null) return false;
			reflectKeywordButtonInfo(info);
			// Runs after reflecting is reset, so TextChanged validates and colors the loaded
			// keyword.
			txtKeyword.Text = info.KeywordText;
			// Selected, so typing replaces the whole keyword.
			txtKeyword.SelectAll();

			return true;
		}
		private void reflectKeywordButtonInfo(KeywordInfo info) {
			// While set, validateKeyword returns early and the Regex handler skips escape
			// conversion, but it still updates fonts and wildcard enabling.
			reflecting = true;
			// 結果色は読み取り・反映しない
			btntWildcardQuestion.Checked	= info.EscapeQuestion;
			btntWildcardAsterisk.Checked	= info.EscapeAsterisk;
			btntWildcardOr.Checked			= info.EscapePipeOr;
			btntWildcardAnd.Checked			= info.EscapeAmpersandAnd;
			btntWordSearch.Checked			= info.KeywordWordSearch;
			btntIgnoreCase.Checked			= info.KeywordIgnoreCase;
			btntIgnoreZenHan.Checked		= info.KeywordIgnoreZenHan;
			// Regexp is set before RegexpWildcard; changeWildcardEnable runs for each, and the
			// state after the second call is the one that sticks.
			btntRegexp.Checked				= info.KeywordRegexp;
			btntRegexpWildcard.Checked		= info.EnableRegexpWildcard;
			reflecting = false;
		}

		// 共通コピペ ====================
		/// <summary>親ウィンドウ非表示チェックの状態変更時呼ばれるハンドラ</summary>
		private void chkHideParent_CheckedChanged(object sender, EventArgs e) {
			// Checked is true for both Checked and Indeterminate. Going from Checked to
			// Indeterminate raises no event, and the null check keeps forms from being collected
			// twice.
			if(chkHideParent.Checked) {
				if(hidingForms == null) {
					hidingForms = new List<Form>();
					foreach(Form f in Application.OpenForms) {
						// Only currently visible main forms are hidden and listed, so forms
						// already hidden are not shown again later.
						if(f is MainForm && !f.IsDisposed && f.Visible) {
							hidingForms.Add(f);
							f.Hide();
						}
					}
				}
			} else {
				if(hidingForms != null) {
					// Keeps the dialog above the main forms while they reappear; Activate and
					// TopMost = false then return it to normal z-order.
					TopMost = true;		// モーダルを最前面へ（これ大事）
					foreach(Form f in hidingForms) {
						f.Visible = true;
					}
					Activate();			// 最前面から通常モードに戻す処理
					TopMost = false;
					// Null means nothing is hidden, so OnClosed has nothing to restore.
					hidingForms = null;	// フラグ切り替え(OFF)
				}
			}
		}

		/// <summary>折り返しボタンチェックハンドラ</summary>
		private void btntWrap_CheckedChanged(object sender, EventArgs e) {
			// Wrapped text needs only a vertical scroll bar; unwrapped text needs both.
			txtKeyword.WordWrap = btntWrap.Checked;
			txtKeyword.ScrollBars = btntWrap.Checked ? ScrollBars.Vertical : ScrollBars.Both;
		}

		// 破棄 ==================
		protected override void Dispose(bool disposing) {
			// components owns formToolTip, so disposing it releases the tooltip.
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnExecute = new System.Windows.Forms.Button();
			this.chkHideParent = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtKeyword = new AlnoRio.ctl.WatermarkTextBox();
			this.toolStripPanel1 = new System.Windows.Forms.ToolStripPanel();
			this.toolStripEx3 = new AlnoRio.ctl.ToolStripEx();
			this.btntWildcardQuestion = new System.Windows.Forms.ToolStripButton();
			this.btntWildcardAsterisk = new System.Windows.Forms.ToolStripButton();
			this.btntWildcardAnd = new System.Windows.Forms.ToolStripButton();
			this.btntWildcardOr = new System.Windows.Forms.ToolStripButton();
			this.btntWordSearch = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.btntIgnoreCase = new System.Windows.Forms.ToolStripButton();
			this.btntIgnoreZenHan = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.btntRegexp = new System.Windows.Forms.ToolStripButton();
			this.btntRegexpWildcard = new System.Windows.Forms.ToolStripButton();
			this.btntWrap = new System.Windows.Forms.ToolStripButton();
			this.formToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.toolStripPanel1.SuspendLayout();
			this.toolStripEx3.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Font = global::AlnoRio.Properties.Settings.Default.ButtonFont_Bold;
			this.btnOK.Location = new System.Drawing.Point(290, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "反映のみ(&O)";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = global::AlnoRio.Properties.Settings.Default.ButtonFont_Bold;
			this.btnCancel.Location = new System.Drawing.Point(386, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnExecute);
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Controls.Add(this.chkHideParent);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.txtKeyword);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 25);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(560, 106);
			this.panel1.TabIndex = 0;
			// 
			// btnExecute
			// 
			this.btnExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExecute.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnExecute.Font = global::AlnoRio.Properties.Settings.Default.ButtonFont_Bold;
			this.btnExecute.Location = new System.Drawing.Point(194, 80);
			this.btnExecute.Name = "btnExecute";
			this.btnExecute.Size = new System.Drawing.Size(90, 23);
			this.btnExecute.TabIndex = 1;
			this.btnExecute.Text = "検索実行(&X)";
			// 
			// chkHideParent
			// 
			this.chkHideParent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.chkHideParent.AutoSize = true;
			this.chkHideParent.Location = new System.Drawing.Point(472, 76);
			this.chkHideParent.Name = "chkHideParent";
			this.chkHideParent.Size = new System.Drawing.Size(79, 28);
			this.chkHideParent.TabIndex = 5;
			this.chkHideParent.Text = "親ウィンドウ\r\n非表示(&H)";
			this.chkHideParent.ThreeState = true;
			this.chkHideParent.UseVisualStyleBackColor = true;
			this.chkHideParent.CheckedChanged += new System.EventHandler(this.chkHideParent_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(177, 24);
			this.label1.TabIndex = 4;
			this.label1.Text = "検索する文字列を指定してください。\r\nTABや改行も入力・検索可能です。";
			// 
			// txtKeyword
			// 
			this.txtKeyword.AcceptsReturn = true;
			this.txtKeyword.AcceptsTab = true;
			this.txtKeyword.AllowDrop = true;
			this.txtKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtKeyword.Font = global::AlnoRio.Properties.Settings.Default.CondFont_Base;
			this.txtKeyword.ForeColor = global::AlnoRio.Properties.Settings.Default.CondColor_OptionBase;
			this.txtKeyword.Location = new System.Drawing.Point(0, 3);
			this.txtKeyword.Multiline = true;
			this.txtKeyword.Name = "txtKeyword";
			this.txtKeyword.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtKeyword.Size = new System.Drawing.Size(560, 71);
			this.txtKeyword.TabIndex = 0;
			this.txtKeyword.WordWrap = false;
			// 
			// toolStripPanel1
			// 
			this.toolStripPanel1.Controls.Add(this.toolStripEx3);
			this.toolStripPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolStripPanel1.Location = new System.Drawing.Point(0, 0);
			this.toolStripPanel1.Name = "toolStripPanel1";
			this.toolStripPanel1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.toolStripPanel1.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.toolStripPanel1.Size = new System.Drawing.Size(560, 25);
			// 
			// toolStripEx3
			// 
			this.toolStripEx3.AllowDrop = true;
			this.toolStripEx3.CanOverflow = false;
			this.toolStripEx3.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripEx3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripEx3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btntWildcardQuestion,
            this.btntWildcardAsterisk,
            this.btntWildcardAnd,
            this.btntWildcardOr,
            this.btntWordSearch,
            this.toolStripSeparator4,
            this.btntIgnoreCase,
            this.btntIgnoreZenHan,
            this.toolStripSeparator6,
            this.btntRegexp,
            this.btntRegexpWildcard,
            this.btntWrap
        });
			this.toolStripEx3.Location = new System.Drawing.Point(0, 0);
			this.toolStripEx3.Name = "toolStripEx3";
			this.toolStripEx3.Size = new System.Drawing.Size(560, 25);
			this.toolStripEx3.Stretch = true;
			this.toolStripEx3.TabIndex = 0;
			this.toolStripEx3.TabStop = true;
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
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// btntIgnoreCase
			// 
			this.btntIgnoreCase.CheckOnClick = true;
			this.btntIgnoreCase.ForeColor = global::AlnoRio.Properties.Settings.Default.CondColor_IgnoreCase;
			this.btntIgnoreCase.Name = "btntIgnoreCase";
			this.btntIgnoreCase.Size = new System.Drawing.Size(30, 22);
			this.btntIgnoreCase.Text = "英/&i";
			// 
			// btntIgnoreZenHan
			// 
			this.btntIgnoreZenHan.CheckOnClick = true;
			this.btntIgnoreZenHan.ForeColor = global::AlnoRio.Properties.Settings.Default.CondColor_IgnoreZenHan;
			this.btntIgnoreZenHan.Name = "btntIgnoreZenHan";
			this.btntIgnoreZenHan.Size = new System.Drawing.Size(36, 22);
			this.btntIgnoreZenHan.Text = "全(&Z)";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
			// 
			// btntRegexp
			// 
			this.btntRegexp.CheckOnClick = true;
			this.btntRegexp.Font = global::AlnoRio.Properties.Settings.Default.CondFont_Regex;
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
			// btntWrap
			// 
			this.btntWrap.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.btntWrap.CheckOnClick = true;
			this.btntWrap.Name = "btntWrap";
			this.btntWrap.Size = new System.Drawing.Size(145, 22);
			this.btntWrap.Text = "キーワードを折り返し表示(&L)";
			this.btntWrap.CheckedChanged += new System.EventHandler(this.btntWrap_CheckedChanged);
			// 
			// DetailKeywordForm
			// 
			this.AcceptButton = this.btnExecute;
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(560, 131);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolStripPanel1);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(560, 150);
			this.Name = "DetailKeywordForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "キーワード指定";
			this.Shown += new System.EventHandler(this.DetailKeywordForm_Shown);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.toolStripPanel1.ResumeLayout(false);
			this.toolStripPanel1.PerformLayout();
			this.toolStripEx3.ResumeLayout(false);
			this.toolStripEx3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion コンポーネント デザイナで生成されたコード

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel panel1;
		private AlnoRio.ctl.WatermarkTextBox txtKeyword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ToolStripPanel toolStripPanel1;
		private AlnoRio.ctl.ToolStripEx toolStripEx3;
		private System.Windows.Forms.ToolStripButton btntWildcardQuestion;
		private System.Windows.Forms.ToolStripButton btntWildcardAsterisk;
		private System.Windows.Forms.ToolStripButton btntWildcardAnd;
		private System.Windows.Forms.ToolStripButton btntWildcardOr;
		private System.Windows.Forms.ToolStripButton btntWordSearch;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton btntIgnoreCase;
		private System.Windows.Forms.ToolStripButton btntIgnoreZenHan;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton btntRegexp;
		private System.Windows.Forms.ToolStripButton btntRegexpWildcard;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkHideParent;
		private System.Windows.Forms.ToolStripButton btntWrap;
		private System.Windows.Forms.ToolTip formToolTip;
		/// <summary>
		/// This button is the AcceptButton, but txtKeyword has AcceptsReturn set, so Enter inside
		/// the text box inserts a newline rather than pressing it.
		/// </summary>
		private System.Windows.Forms.Button btnExecute;
	}
}
