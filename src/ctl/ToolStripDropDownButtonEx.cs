/*
 * Tool strip drop-down button that, when its drop-down closes, flips Enabled and sets it straight
 * back before the normal close handling runs.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace AlnoRio.ctl {
	/// <summary>
	/// ドロップダウンボタン
	/// ドロップダウンを閉じたときの一瞬だけボタンが薄くなる動きをなくす処理をしたもの
	/// </summary>
	[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip
		| ToolStripItemDesignerAvailability.StatusStrip)]
	public class ToolStripDropDownButtonEx : ToolStripDropDownButton {

		protected override void OnDropDownClosed(EventArgs e) {
			bool currentEnabled = Enabled;
			// The two writes leave Enabled with its old value; only the state change itself is
			// wanted.
			Enabled = !currentEnabled;
			Enabled = currentEnabled;
			base.OnDropDownClosed(e);
		}
	}
}
