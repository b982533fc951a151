/*
 * Tool strip that adjusts how items look and behave. A handler hooked once into the
 * ToolStripManager renderer draws disabled checked buttons, so other strips using that renderer
 * change too. Hovered buttons get selected, and the first flat ToolStripComboBoxEx is stretched to
 * the leftover width after each resize and layout. Clicking a label focuses the next hosted
 * control, and some edit keys bypass the strip's command-key handling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoRio.ctl {
	/// <summary>
	/// 機能拡張ツールストリップクラス
	/// </summary>
	public class ToolStripEx : ToolStrip {

		#region フィールド
		/// <summary>
		/// Drawn over the base background only for a button that is both disabled and checked;
		/// coordinates are item-relative, so the box starts at 0,0 and is one pixel smaller so the
		/// border stays inside the item.
		/// </summary>
		private static ToolStripItemRenderEventHandler RenderToolStripButtonBackground = delegate(object sender, ToolStripItemRenderEventArgs e) {
			if (!e.Item.Enabled && (e.Item as ToolStripButton).Checked) {
				Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
				e.Graphics.FillRectangle(SystemBrushes.Control, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
		};
		#endregion

		/// <summary>
		/// Runs once before the first ToolStripEx is used; the handler goes on the renderer
		/// ToolStripManager hands out at that moment, not on each strip.
		/// </summary>
		static ToolStripEx() {
			ToolStripManager.VisualStylesEnabled = false;
			ToolStripManager.Renderer.RenderButtonBackground += RenderToolStripButtonBackground;
		}

		public ToolStripEx() {
			DoubleBuffered = true;
		}

		protected override void WndProc(ref Message m) {
			// The base handler runs first so that its answer in m.Result can be checked and
			// replaced.
			base.WndProc(ref m);
			// 非アクティブ時のクリックを捨てずに項目へ伝える
			if (m.Msg == 0x21 && (int)m.Result == 2) {
				m.Result = (IntPtr)1; // MA_ACTIVATE
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			foreach (ToolStripItem item in Items) {
				if (item is ToolStripComboBoxEx && item.Enabled && ((ToolStripComboBoxEx)item).FlatStyle == FlatStyle.Flat) {
					// The box lies one pixel outside the item on every side: bounds X 10 and width
					// 100 give a rectangle drawn from 9 to 110, while the item covers 10 to 109.
					Rectangle rect = new Rectangle(item.Bounds.X - 1, item.Bounds.Y - 1, item.Width + 1, item.Height + 1);
					e.Graphics.DrawRectangle(SystemPens.WindowText, rect);
				}
			}
		}

		/// <summary>
		/// 要素イベントを発生させる
		/// </summary>
		protected override void OnItemAdded(ToolStripItemEventArgs e) {
			base.OnItemAdded(e);
			// ボタン類は、マウスオーバーしたときに選択状態にする
			if (e.Item is ToolStripButton || e.Item is ToolStripSplitButton || e.Item is ToolStripDropDownButton)
				e.Item.MouseEnter += delegate(object sender, EventArgs e2) {
					if (e.Item.Enabled)
						e.Item.Select();
				};
		}

		protected override void OnResize(EventArgs e) {
			// Resizing runs here before the base resize and again after each base layout, once the
			// other items have their current widths.
			resizeFlatCombobox();
			base.OnResize(e);
		}

		protected override void OnLayout(LayoutEventArgs e) {
			base.OnLayout(e);
			resizeFlatCombobox();
		}

		private void resizeFlatCombobox() {
			// Skipped in the designer and before the strip's handle exists.
			if (DesignMode || !Created)
				return;

			ToolStripComboBoxEx fitCombobox = null;
			int width = 0;
			foreach (ToolStripItem item in Items) {
				// Only the first flat combo box is stretched; every other item, later flat combo
				// boxes included, counts toward the fixed width with its horizontal margin.
				if (fitCombobox == null && item is ToolStripComboBoxEx && ((ToolStripComboBoxEx)item).FlatStyle == FlatStyle.Flat)
					fitCombobox = (ToolStripComboBoxEx)item;
				else
					width += item.Width + item.Margin.Horizontal;
			}
			// width > 0 needs at least one other item, so a strip holding only the combo box
			// leaves its size alone.
			if (fitCombobox != null && width > 0) {
				// Example: display width 500, padding 4, margin 0 and other items 200 give 500 - 4
				// - 0 - 200 - 4 = 292.
				int newWidth = DisplayRectangle.Width - Padding.Horizontal - Margin.Horizontal - width - 4;
				int newHeight = Math.Max(fitCombobox.ComboBox.PreferredHeight, fitCombobox.ComboBox.Height);
				if (newWidth != fitCombobox.Width || newHeight != fitCombobox.Height) {
					// A size change may disturb the edit selection, so it is saved here and
					// restored after the resize.
					int sel = fitCombobox.ComboBox.SelectionStart;
					int sel_length = fitCombobox.ComboBox.SelectionLength;
					if (fitCombobox.Width != newWidth)
						fitCombobox.Width = newWidth;
					if (fitCombobox.Height != newHeight)
						fitCombobox.Height = newHeight;
					fitCombobox.ComboBox.Select(sel, sel_length);
					fitCombobox.ComboBox.Invalidate();
				}
			}
		}

		protected override void OnItemClicked(ToolStripItemClickedEventArgs e) {
			base.OnItemClicked(e);
			// ラベルコントロールクリック時の動作
			if (e.ClickedItem is ToolStripLabel) {
				// Comparing Items[i - 1] lets the item after the label be checked in the same
				// pass; once found, the search runs on past non-host items until a hosted control
				// turns up, and a label at the end finds nothing.
				int i = 1;
				bool labelFound = false;
				for (; i < Items.Count; i++) {
					if (Items[i - 1] == e.ClickedItem)
						labelFound = true;
					// ラベルの次に来るコントロールをフォーカスさせる
					//   コンボボックスの場合はドロップダウンリストを表示する
					//   テキストボックスの場合はカーソルを表示する
					if (labelFound == true && Items[i] is ToolStripControlHost) {
						((ToolStripControlHost)Items[i]).Focus();
						if (Items[i] is ToolStripComboBoxEx) {
							// A disabled combo box still receives the Focus call but is not
							// dropped down.
							if (!Items[i].Enabled)
								break;
							((ToolStripComboBoxEx)Items[i]).ComboBox.DroppedDown = true;
						}
						break;
					}
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message m, Keys keyData) {
			Keys keyCode = keyData & Keys.KeyCode;
			Keys modKeys = keyData & Keys.Modifiers;
			// Modifiers are compared exactly, so Ctrl+Shift+Z falls through to the base; returning
			// false without the base stops the strip's shortcut check and the parent chain, and
			// the key goes on to normal key handling.
			if (modKeys == Keys.Control) {
				// Ctrlとの組み合わせの一部は処理しない
				switch (keyCode) {
					case Keys.Z: // 編集・取消
					case Keys.A:
					case Keys.X: // 編集・全て・切取
					case Keys.C: // 編集・コピー
					case Keys.V: // 編集・貼付
					case Keys.Insert:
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
					case Keys.Right:
						break;
					default:
						break;
				}
			}

			return base.ProcessCmdKey(ref m, keyData);
		}
	}
}
