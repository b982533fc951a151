/*
 * Combo box that shows a hint text in the hint colour while it is empty, unfocused and has no
 * selected item, and hides that hint from callers. The real text colour is kept in a field while
 * the hint occupies the base text and colour; trySetWatermark puts the hint in and resetWatermark
 * takes it out, driven by focus changes, text writes and item selection. A DropDownList is
 * switched to DropDown while the hint shows. modifyChanging marks internal text writes so
 * OnTextChanged ignores them, and items are owner-drawn with optional per-item colour and font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace AlnoRio.ctl {
	/// <summary>
	/// 入力文字列が空っぽのときに透かし文字列を表示する機能を実装したコンボボックス
	/// </summary>
	internal class WatermarkComboBox : ComboBox {
		#region Fonts

		/// <summary>
		/// Items implementing this are drawn in their own colour by OnDrawItem unless the box is
		/// disabled.
		/// </summary>
		internal interface ColorComboboxItem {
			Color ForeColor {
				get;
			}
		}

		/// <summary>
		/// Items implementing this are drawn in their own font by OnDrawItem.
		/// </summary>
		internal interface FontComboboxItem {
			Font Font {
				get;
			}
		}

		#endregion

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
		/// DropDownListに設定していたか
		/// </summary>
		bool _isDropDownList;
		/// <summary>
		/// Modified更新フラグ
		/// </summary>
		protected bool modifyChanging;
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public WatermarkComboBox() {
			_watermark = false;
			_watermarkText = "";
			_watermarkColor = SystemColors.GrayText;
			_foreColor = SystemColors.WindowText;
			_isDropDownList = false;
			// Owner drawing is set here and the DrawMode property below ignores writes, so
			// OnDrawItem paints the list in every case.
			base.DrawMode = DrawMode.OwnerDrawFixed;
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
				// A new hint shows at once when the box is empty and not focused.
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
				// In the designer the stored colour is reported, so the hint colour does not show
				// up as the box's ForeColor there.
				if (DesignMode)
					return _foreColor;
				else
					return base.ForeColor;
			}
			set {
				// Stored for resetWatermark to restore; while the hint shows, the visible colour
				// stays the hint colour.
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
				// While the hint shows, callers read an empty string, never the hint.
				if (_watermark) {
					return string.Empty;
				} else {
					return base.Text;
				}
			}
			set {
				// Null or empty clears the text and may bring the hint back; a real value written
				// while the hint shows goes through resetWatermark so list style and colour are
				// restored first.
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

		#region ウォーターマークの管理
		/// <summary>
		/// 透かし文字列を表示する状態にできるか
		/// </summary>
		private bool trySetWatermark(bool focused) {
			// True on entry when the hint already shows: colour and text are then written again,
			// which is how WatermarkText and WatermarkColor changes reach the screen. Otherwise it
			// needs a non-empty hint text, empty text, no selected item and no focus.
			if (_watermark || (!string.IsNullOrEmpty(_watermarkText)
				&& string.IsNullOrEmpty(base.Text) && SelectedIndex < 0 && !focused)) {
				// 編集中は変更フラグの変更をしない
				modifyChanging = true;
				// A DropDownList cannot show arbitrary text, so it is switched to DropDown while
				// the hint is shown and switched back in resetWatermark; while the hint is shown the
				// style is already switched, so the flag is kept.
				if (!_watermark)
					_isDropDownList = (DropDownStyle == ComboBoxStyle.DropDownList && DesignMode == false);
				if (_isDropDownList)
					DropDownStyle = ComboBoxStyle.DropDown;
				// 透かし用のテキストを格納
				base.ForeColor = WatermarkColor;
				base.Text = _watermarkText;
				_watermark = true;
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
			// 編集中は変更フラグの変更をしない
			modifyChanging = true;
			// The original list style is restored before the text write, so a DropDownList ends in
			// its own style again.
			if (_isDropDownList) {
				DropDownStyle = ComboBoxStyle.DropDownList;
				_isDropDownList = false;
			}
			_watermark = false;
			// Null keeps the current text, as after an item is picked; an empty string clears the
			// hint text.
			if (value != null) {
				base.Text = value;
			}
			base.ForeColor = _foreColor;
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
				// The hint is removed before the base call, so Enter handlers already see empty
				// text.
				resetWatermark("");
			}
			base.OnEnter(e);
		}

		/// <summary>
		/// フォーカスを失ったとき
		/// </summary>
		protected override void OnLeave(EventArgs e) {
			// After the base Leave has run, the hint is tried with focus taken as gone.
			base.OnLeave(e);
			// 透かし判定
			trySetWatermark(false);
		}

		/// <summary>
		/// テキストを変更したとき
		/// </summary>
		protected override void OnTextChanged(EventArgs e) {
			// Internal writes and the hint itself raise no TextChanged for subscribers.
			if (modifyChanging || _watermark)
				return;

			string text = Text;
			// 全ての改行をCRLFに置換する
			if (text.IndexOfAny(new char[] { '\r', '\n', }) >= 0) {
				// Every break becomes CRLF: "a\rb\nc" turns into "a\nb\nc" and then "a\r\nb\r\nc".
				// The nested write is skipped by the flag, so subscribers get one TextChanged
				// carrying the normalised text.
				string newText = text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n");
				if (text != newText) {
					modifyChanging = true;
					Text = newText;
					modifyChanging = false;
				}
			}

			base.OnTextChanged(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e) {
			// アイテムが選択されたら透かしにならないようにする
			if (SelectedIndex >= 0) {
				// Null keeps the picked item's text while colour and list style are restored; this
				// also runs when no hint shows.
				resetWatermark(null);
			}
			base.OnSelectedIndexChanged(e);
		}
		/// <summary>
		/// テキストコントロールのフォント
		/// </summary>
		public override Font Font {
			get {
				return base.Font;
			}
			set {
				// The edit selection is read before the font change and put back only for an
				// editable DropDown that has a handle.
				int start = SelectionStart;
				int length = SelectionLength;
				base.Font = value;
				if (Created && DropDownStyle == ComboBoxStyle.DropDown) {
					Select(start, length);
				}
			}
		}

		internal void Select(object item) {
			int index = Items.IndexOf(item);
			// An item that is not in the list selects the first entry instead.
			SelectedIndex = index < 0 ? 0 : index;
		}
		#endregion

		internal void ChangeItems(object[] array) {
			// The current text is carried over only when the list had items; otherwise null leaves
			// text and cursor untouched.
			ChangeItems(array, Items.Count > 0 ? Text : null);
		}

		internal void ChangeItems(object[] array, string text) {
			// カーソル位置記録
			int selStart = text == null ? -1 : SelectionStart;
			int selLength = text == null ? -1 : SelectionLength;

			if (Items.Count > 0)
				Items.Clear();

			if (array != null && array.Length > 0)
				Items.AddRange(array);

			// テキストを変更するのは、値を渡されたときのみ
			if (text != null) {
				if (DropDownStyle == ComboBoxStyle.DropDownList) {
					// FindString matches from the start of an item, ignoring case: with items "ab"
					// and "cd", text "c" selects 1, "a" selects 0, and "x" also selects 0.
					int index = FindString(text);
					// index > 0 means a match at index 0 and no match (-1) both select the first
					// item; an empty list selects none.
					SelectedIndex = index > 0 ? index : (Items.Count > 0 ? 0 : -1);
				} else {
					// In the editable styles the text is written back and the saved cursor
					// restored after the list refill.
					if (Text != text)
						Text = text;
					// カーソルを前回の位置に戻す
					if (SelectionStart != selStart)
						SelectionStart = selStart;
					if (SelectionLength != selLength)
						SelectionLength = selLength;
				}
			}
		}

		/// <summary>
		/// プロパティウィンドウの操作禁止属性
		/// </summary>
		[
		Browsable(false),
		DefaultValue(DrawMode.OwnerDrawFixed),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public new DrawMode DrawMode {
			get { return base.DrawMode; }
			set { }
		}
		/// <summary>
		/// コントロールの描画
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e) {
			// アイテムに１つもない場合
			if (e.Index == -1) {
				// Index -1 means there is no item to paint, so nothing is drawn, not even the
				// background.
				return;
			}

			// e.ForeColor is replaced in every branch: grey when disabled, the item's own colour
			// for a colour item, window text otherwise.
			Color foreColor = e.ForeColor;
			if ((e.State & DrawItemState.Disabled) == DrawItemState.Disabled) {
				foreColor = SystemColors.GrayText;
			} else if (e.Index >= 0 && Items[e.Index] is ColorComboboxItem) {
				// 文字列の色を設定する
				foreColor = ((ColorComboboxItem)Items[e.Index]).ForeColor;
			} else {
				foreColor = SystemColors.WindowText;
			}

			// A disabled item gets no background fill at all.
			if ((e.State & DrawItemState.Disabled) != DrawItemState.Disabled) {
				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
					// 選択時の背景色
					int r = (BackColor.R * 24 + foreColor.R * 8) / 32;
					int g = (BackColor.G * 24 + foreColor.G * 8) / 32;
					int b = (BackColor.B * 28 + foreColor.B * 4) / 32;
					using (SolidBrush brush = new SolidBrush(Color.FromArgb(r, g, b)))
						e.Graphics.FillRectangle(brush, e.Bounds);
				} else {
					e.DrawBackground();
				}
			}

			// 項目がある場合のみ文字列を描画する
			if (Items.Count > 0) {
				// 描画文字列
				string text = (e.Index > -1 ? Items[e.Index] : Text).ToString();
				// Line breaks are shown as | so a multi-line entry stays on one row.
				if (text.IndexOf("\r\n") >= 0)
					text = text.Replace("\r\n", "|");

				using (SolidBrush textBrush = new SolidBrush(foreColor)) {
					// 文字描画フォント
					Font textDrawFont = e.Index > -1 && Items[e.Index] is FontComboboxItem ? ((FontComboboxItem)Items[e.Index]).Font : e.Font;
					// Vertical centring measures with the event font even when an item font draws
					// the text.
					float offsetY = (e.Bounds.Height - e.Graphics.MeasureString(text, e.Font).Height) / 2;
					// 文字を描画
					e.Graphics.DrawString(text, textDrawFont, textBrush, e.Bounds.X, e.Bounds.Y + offsetY);
				}
			}
			// フォーカスがある項目を点線で囲む
			e.DrawFocusRectangle();
		}

		/// <summary>
		/// コマンドキー処理
		/// </summary>
		/// <remarks>
		/// 親に処理させるキーはfalseを返す
		/// </remarks>
		protected override bool ProcessCmdKey(ref Message m, Keys keyData) {
			// Returning false bypasses the base, which would test the key against the parent
			// chain's command keys, so these keys go to the box's own key handling. Modifiers are
			// compared exactly, Escape is passed on only while the list is open, and F4 in every
			// case.
			Keys keyCode = keyData & Keys.KeyCode;
			Keys modKeys = keyData & Keys.Modifiers;
			if (modKeys == Keys.Control) {
				// Ctrlとの組み合わせの一部は処理しない
				switch (keyCode) {
					case Keys.A:
					case Keys.X: // 編集・全て・切取
					case Keys.C: // 編集・コピー
					case Keys.V: // 編集・貼付
					case Keys.Insert:
					case Keys.Z: // 編集・取消
						return false; // falseを戻して親に伝える
					default:
						break;
				}
			} else if (modKeys == Keys.Shift) {
				// shiftキー単独の処理
				switch (keyCode) {
					case Keys.Insert:
					case Keys.Delete: // 切取,貼付
						return false; // falseを戻して親コントロールに処理を伝える
					default:
						break;
				}
			} else if (modKeys == Keys.Alt) {
				// altキー単独の処理
				switch (keyCode) {
					case Keys.Back:
					case Keys.Up:
					case Keys.Down:
						return false; // falseを戻して親に伝える
					default:
						break;
				}
			} else if (modKeys == Keys.None) {
				switch (keyCode) {
					case Keys.Escape:
						if (DroppedDown)
							return false;
						break;
					case Keys.F4:
						return false;
				}
			}
			return base.ProcessCmdKey(ref m, keyData);
		}
		#endregion
	}
}
