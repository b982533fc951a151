/*
 * Web browser control kept to display-only use: navigation, dropping and the built-in context menu
 * are turned off in the constructor, and the matching properties always read false and ignore
 * writes. Key presses are screened before the browser sees them, with refresh and some Ctrl
 * shortcuts swallowed and select-all and copy routed to DoSelectAll and DoCopyToClipboard. Copying
 * reads the selection by running script in the page and puts it on the clipboard as Unicode text,
 * warning with the clipboard holder's file name when that fails.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

namespace AlnoRio.ctl {
	/// <summary>
	/// 機能拡張Webブラウザコントロール
	/// </summary>
	[ComVisible(true)]
	class WebBrowserEx : System.Windows.Forms.WebBrowser {

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public WebBrowserEx() {
			// リンクと表示の遷移の自動処理を行わないモードで動作させる
			base.AllowNavigation = false;
			try {
				base.AllowWebBrowserDrop = false;
			} catch (System.Runtime.InteropServices.COMException) {
				// ActiveXコントロールを作成できなかった場合に発生する模様
			}
			base.IsWebBrowserContextMenuEnabled = false;
		}

		#region プロパティ
		/// <summary>
		/// ページ遷移を許可するか
		/// </summary>
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new bool AllowNavigation {
			// This property and the two below always read false and drop writes, so the
			// constructor's settings cannot be turned back on.
			get {
				return false;
			}
			set {
			}
		}

		/// <summary>
		/// ドラッグ&ドロップを許可するか
		/// 常にfalseを返す
		/// </summary>
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new bool AllowWebBrowserDrop {
			get {
				return false;
			}
			set {
			}
		}

		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new bool IsWebBrowserContextMenuEnabled {
			get {
				return false;
			}
			set {
			}
		}
		#endregion

		#region メソッド
		/// <summary>
		/// フォーム上に表示されているコントロールからメッセージを受け取ったときに実行する
		/// WebブラウザコントロールのWndProcを外部から操作できないため、ここでキーボードフックを行い
		/// Ctrl+AとF5の受付をフォーム上のボタンに明け渡さないようにしている。
		/// </summary>
		public override bool PreProcessMessage(ref Message msg) {
			if (msg.Msg == 0x100) { // キー押下
				// The key code is the low 16 bits of WParam; modifiers come from the live
				// ModifierKeys state.
				Keys keyCode = (Keys)((int)msg.WParam & ushort.MaxValue);
				if (keyCode == Keys.F5) {
					return true; // キー入力を終了する（イベントを消費する）
				} else if ((ModifierKeys & Keys.Control) == Keys.Control && keyCode == Keys.A) {
					DoSelectAll();
					return true; // キー入力を終了する（イベントを消費する）
				} else if ((ModifierKeys & Keys.Control) == Keys.Control && (keyCode == Keys.C || keyCode == Keys.X)) {
					DoCopyToClipboard();
					return true; // キー入力を終了する（イベントを消費する）
				} else if ((ModifierKeys & Keys.Control) == Keys.Control && (keyCode == Keys.O || keyCode == Keys.L || keyCode == Keys.F)) {
					// Webブラウザに取らせたくない操作を殺す
					return true; // キー入力を終了する（イベントを消費する）
				}
			}
			return base.PreProcessMessage(ref msg);
		}

		/// <summary>
		/// 全選択を実行する
		/// </summary>
		internal bool DoSelectAll() {
			if (Document == null)
				return false;
			Document.ExecCommand("SelectAll", false, null);
			return false;
		}

		/// <summary>
		/// 選択している文字列をクリップボードにコピーする
		/// </summary>
		internal bool DoCopyToClipboard() {
			string selectedText = GetSelectionText();
			// No selection returns false; every other path returns true, even after a clipboard
			// failure.
			if (string.IsNullOrEmpty(selectedText))
				return false;

			try {
				IDataObject obj = new DataObject();
				obj.SetData(DataFormats.UnicodeText, selectedText);
				// true keeps the data on the clipboard after this process exits; the call retries
				// up to 48 times, 48 ms apart.
				Clipboard.SetDataObject(obj, true
					, 48 // 再試行回数
					, 48 // 再試行間隔(msec)
				);
			} catch (COMException) {
				// クリップボードを使用できないときにはCOMExceptionが発生する
			} catch (ExternalException exp) {
				// COMException is an ExternalException too, but the earlier catch takes it, so
				// only other external errors reach this warning; the window holding the clipboard
				// leads to its process and that process's first module file name.
				IntPtr hwnd = GetOpenClipboardWindow();
				string msg = exp.Message;
				if (IntPtr.Zero != hwnd) {
					uint procid = 0;
					GetWindowThreadProcessId(hwnd, out procid);
					if (procid != 0) {
						try {
							Process.GetProcessById((int)procid);
							msg += Environment.NewLine + "以下のプログラムが使用中です：" + Process.GetProcessById((int)procid).Modules[0].FileName;
						} catch (Exception) {
							// The holder may have ended, or its modules may not be readable from this
							// process; the warning then goes without its name.
						}
					}
				}
				MessageBox.Show(msg, "クリップボード操作失敗", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return true;
		}
		internal string GetSelectionText() {
			if (Document == null)
				return "";

			// The script returns the selected text for a text selection, the link text when a link
			// has focus, and an empty string otherwise; a null result becomes empty.
			object objValue = Document.InvokeScript("eval", new[] { "(document.selection.type.toLowerCase() =='text' ? document.selection.createRange().text : (document.activeElement.href ? document.activeElement.innerText : ''))" });
			return objValue != null ? objValue.ToString() : "";
		}

		/// <summary>
		/// コピーの実行が可能か
		/// </summary>
		internal bool CanCopyToClipboard() {
			// Runs the selection script on every call, so the answer reflects the page at that
			// moment.
			return !string.IsNullOrEmpty(GetSelectionText());
		}
		[DllImport("user32.dll", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
		extern static IntPtr GetOpenClipboardWindow();
		[DllImport("user32.dll", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
		extern static uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

		#endregion
	}
}
