/*
 * Text box that shows a hint in the hint colour while it is empty and unfocused and hides it from
 * callers, keeping the Modified flag unchanged across hint changes. modifyChanging marks internal
 * writes so OnTextChanged and OnModifiedChanged stay quiet for them. Typed text is normalised:
 * multi-line boxes get CRLF breaks with the caret kept in place, single-line boxes lose breaks and
 * tabs. SetFontAndTabIndent swaps the font and sends a tab width computed from the font and screen
 * DPI.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlnoRio.ctl {
	/// <summary>
	/// 入力文字列が空っぽのときに透かし文字列を表示する機能を実装したテキスト入力欄
	/// </summary>
	internal class WatermarkTextBox : TextBox {
		#region フィールド
		/// <summary>
		/// 透かしが入っているときに真
		/// </summary>
		bool _watermark;
		/// <summary>
		/// 透かし文字
		/// </summary>
		string _watermarkText;
		/// <summary>
		/// 透かし文字の色
		/// </summary>
		Color _watermarkColor;
		/// <summary>
		/// 透かし文字解除後の文字色のクローン
		/// </summary>
		Color _foreColor;
		/// <summary>
		/// Modified更新フラグ
		/// </summary>
		protected bool modifyChanging;

		/// <summary>
		/// Takes an int array as lParam; SetFontAndTabIndent uses it to pass the tab width.
		/// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		static extern IntPtr SendMessage(IntPtr hWnd, uint uMsg, int wParam, int[] lParam);
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public WatermarkTextBox() {
			_watermark = false;
			_watermarkText = "";
			_watermarkColor = SystemColors.GrayText;
			_foreColor = SystemColors.WindowText;
		}

		#region プロパティ
		/// <summary>
		/// テキストが空の場合に表示する文字列を取得または設定します。
		/// </summary>
		[
		Category("表示"),
		Description("テキストが空の場合に表示する文字列です。"),
		DefaultValue(""),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public string WatermarkText {
			get {
				return _watermarkText;
			}
			set {
				_watermarkText = value;
				trySetWatermark(Focused);
			}
		}

		/// <summary>
		/// テキストが空の場合に表示する文字列の色を取得または設定します。
		/// </summary>
		[
		Category("表示"),
		Description("テキストが空の場合に表示する文字列の色です。"),
		DefaultValue(typeof(Color), "GrayText"),
		]
		public Color WatermarkColor {
			get {
				return _watermarkColor;
			}
			set {
				_watermarkColor = value;
				trySetWatermark(Focused);
			}
		}

		/// <summary>
		/// テキストコントロールのForeColorプロパティ
		/// </summary>
		public override Color ForeColor {
			get {
				if (DesignMode)
					return _foreColor;
				else
					return base.ForeColor;
			}
			set {
				_foreColor = value;
				if (!_watermark) {
					base.ForeColor = value;
				}
			}
		}

		/// <summary>
		/// テキストを取得または設定します。
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public override string Text {
			get {
				if (_watermark) {
					return string.Empty;
				} else {
					return base.Text;
				}
			}
			set {
				if (string.IsNullOrEmpty(value)) {
					if (!string.IsNullOrEmpty(base.Text))
						base.Text = string.Empty;
					trySetWatermark(Focused);
				} else if (_watermark) {
					resetWatermark(value);
				} else {
					base.Text = value;
				}
			}
		}
		#endregion

		#region メソッド

		#region 透かし文字列の管理
		/// <summary>
		/// 透かし文字列を表示する状態にできるか
		/// </summary>
		private bool trySetWatermark(bool focused) {
			if (_watermark || (!string.IsNullOrEmpty(_watermarkText)
				&& string.IsNullOrEmpty(base.Text) && !focused)) {
				// Writing Text resets Modified on a TextBox, so the flag is saved and put back and
				// the hint never counts as an edit.
				bool wasModified = Modified;
				// 編集中は変更フラグの変更をしない
				modifyChanging = true;
				// 透かし用のテキストを格納
				base.ForeColor = WatermarkColor;
				base.Text = _watermarkText;
				// 選択位置を末尾へ
				this.SelectionStart = base.Text.Length;
				_watermark = true;
				Modified = wasModified;
				// 編集終了、変更フラグを常時設定可能にする
				modifyChanging = false;
				return true;
			}
			return false;
		}
		/// <summary>
		/// 透かしを外す
		/// </summary>
		private void resetWatermark(string value) {
			_watermark = false;
			bool wasModified = Modified;
			// 編集中は変更フラグの変更をしない
			modifyChanging = true;
			base.ForeColor = _foreColor;
			// Null leaves the text as it is and only restores the colour and the Modified flag.
			if (value != null) {
				base.Text = value;
				// 選択位置を末尾へ
				this.SelectionStart = base.Text.Length;
			}
			Modified = wasModified;
			// 編集終了、変更フラグを常時設定可能にする
			modifyChanging = false;
		}
		#endregion

		#region 入力文字列のチェック
		/// <summary>
		/// フォーカスを取得したとき
		/// </summary>
		protected override void OnEnter(EventArgs e) {
			// 透かし解除
			if (_watermark) {
				resetWatermark("");
			}
			base.OnEnter(e);
		}

		/// <summary>
		/// フォーカスを失ったとき
		/// </summary>
		protected override void OnLeave(EventArgs e) {
			base.OnLeave(e);
			// 透かし判定
			trySetWatermark(false);
		}

		/// <summary>
		/// 文字列編集フラグの状態が変化したとき
		/// </summary>
		protected override void OnModifiedChanged(EventArgs e) {
			// ModifiedChanged is raised only for changes this class did not make itself.
			if (modifyChanging)
				return;
			base.OnModifiedChanged(e);
		}

		/// <summary>
		/// テキストを変更したとき
		/// </summary>
		protected override void OnTextChanged(EventArgs e) {
			if (modifyChanging || _watermark)
				return;

			string text = Text;
			if (Multiline) {
				// 全ての改行をCRLFに置換する
				if (text.IndexOfAny(new char[] { '\r', '\n', }) >= 0) {
					string newText = text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n");
					if (text != newText) {
						// Setting Text moves the caret; it is put back the same distance from the end.
						int caretFromEnd = text.Length - SelectionStart;
						modifyChanging = true;
						Text = newText;
						// Example: "ab\ncd" with the caret at 3 gives caretFromEnd 2; the new text
						// "ab\r\ncd" has length 6, so the caret goes to 4, still right after the
						// break.
						SelectionStart = newText.Length - caretFromEnd;
						modifyChanging = false;
					}
				}
			} else {
				// 改行TABを全て削除する
				if (text.IndexOfAny(new char[] { '\r', '\n', '\t' }) >= 0) {
					// Single-line boxes drop CR, LF and tab, so "a\tb" becomes "ab"; the caret is
					// not restored on this path.
					string newText = text.Replace("\r", "").Replace("\n", "").Replace("\t", "");
					if (text != newText) {
						modifyChanging = true;
						Text = newText;
						modifyChanging = false;
					}
				}
			}

			base.OnTextChanged(e);
		}

		/// <summary>
		/// テキストボックスで、キーが押されたとき
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			// Extra modifiers are allowed, so Ctrl+Shift+A also selects all; SuppressKeyPress
			// means no KeyPress follows.
			if (e.KeyCode == Keys.A & e.Control) {
				// 全選択
				this.SelectAll();
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// 使用するフォントとタブ幅を変更する
		/// </summary>
		public void SetFontAndTabIndent(Font font, int indent) {
			// Text and selection are saved because the text is emptied during the change and
			// written back afterwards.
			string curText = Text;
			int curSelectionStart = SelectionStart;
			int curSelectionLength = SelectionLength;

			modifyChanging = true; // 編集中フラグON
			Text = "";

			Font = font;
			using (Graphics g = CreateGraphics()) {
				// indent is scaled by font size in points times horizontal DPI, then divided by 72
				// and by 3, truncating at each step: indent 4, 9 pt and 96 dpi give 4 * 864 / 72 /
				// 3 = 16.
				SendMessage(Handle, 0x00CB, 1, new int[] { indent * (int)(Font.SizeInPoints * g.DpiX) / 72 / 3 });
			}

			Text = curText;
			// 操作前のカーソルに戻す
			Select(curSelectionStart, curSelectionLength);

			modifyChanging = false; // 編集中フラグOFF
		}
		#endregion
		#endregion
	}
}
