/*
 * Split button whose main part opens the drop-down instead of raising the click when Alt is held;
 * without Alt the normal click runs.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace AlnoRio.ctl {
	/// <summary>
	/// 分割ボタン
	/// Altを押しながらボタンを押したときにドロップダウンを表示する
	/// </summary>
	[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip
		| ToolStripItemDesignerAvailability.StatusStrip)]
	public class ToolStripSplitButtonEx : ToolStripSplitButton {
		protected override void OnButtonClick(EventArgs e) {
			// Alt is read from the live modifier state when the click is handled, so it must still
			// be held then.
			if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt) { // Altキーを押しながらボタンを押す
				ShowDropDown();
				return;
			}
			base.OnButtonClick(e);
		}
	}
}
