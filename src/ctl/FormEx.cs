/*
 * Base form that sets the application icon and forwards mouse-wheel input to the control under the
 * cursor. Once the form is shown, AddWheelEvents walks its control tree and hooks the listed
 * control types. Movement over or entry into a hooked control records it in mouseEnteredControl,
 * and leaving clears it. The wheel handler redirects a wheel event that another control received
 * to the recorded one. Web browsers scroll through script, other controls get the wheel message
 * resent, and the original event is marked handled.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AlnoRio.ctl {
    class FormEx : Form {
        Control mouseEnteredControl = null;

        internal FormEx() {
            Icon = Properties.Resources.AlnoRioIconV4_Form;
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            // #25
            //  コンテクストメニューが右スクロールしないバグ対応
            //  コンテクストメニュー実行中はコンテクストメニューにWheelEventを渡してしまうが
            //  実行中のコンテクストメニュー上にマウスを移動させると、マウス移動先のフォーム
            //  に再度WheelEventを渡してだめなので対策しない。
            //  →　マウスがメニューの上領域にあるときから動かして下にあるよう移動させたときは動く
            //  コンテクストメニュー実行中はコンテクストメニュー上のみフォーカスを有効にしている
            AddWheelEvents(this);
        }

        /// <summary>
        /// Recurses into every child, so one call hooks a container and all matching descendants.
        /// Controls added later need their own call, and calling twice on a control subscribes its
        /// handlers twice.
        /// </summary>
        internal void AddWheelEvents(Control control) {
            // 検索結果タブのWebBrowser
            if (control is Form || control is ListView || control is ComboBox) {
                control.MouseMove += control_MouseMove;
                control.MouseLeave += control_MouseLeave;
                control.MouseWheel += control_MouseWheel;
            } else if (control is ContextMenuStrip) {
                control.MouseEnter += (sender, e) => mouseEnteredControl = (Control)sender;
                control.MouseLeave += control_MouseLeave;
                control.MouseWheel += control_MouseWheel;
            } else if (control is WebBrowser) {
                // The document handlers are re-attached on every ProgressChanged, so each loaded
                // document gets them; removing first keeps one document from receiving them twice.
                HtmlElementEventHandler enterEvent = delegate(object sender, HtmlElementEventArgs e) { mouseEnteredControl = control; };
                ((WebBrowser)control).ProgressChanged += (sender, e) => {
                   ((WebBrowser)control).Document.MouseOver -= enterEvent;
                   ((WebBrowser)control).Document.MouseOver += enterEvent;
                   ((WebBrowser)control).Document.MouseLeave -= control_MouseLeave;
                   ((WebBrowser)control).Document.MouseLeave += control_MouseLeave;
                };
                control.MouseWheel += control_MouseWheel;
            }
            foreach (Control child in control.Controls) {
                AddWheelEvents(child);
            }
        }
        private void control_MouseMove(object sender, MouseEventArgs e) {
            mouseEnteredControl = (Control)sender;
        }

        private void control_MouseLeave(object sender, EventArgs e) {
            // コントロールからマウスが消えたことを表す用。onmousoverはベースのため継承コントロールが
            // setさせてしまうため、EnterLeaveは使わない
            mouseEnteredControl = null;
        }
        private void control_MouseWheel(object sender, MouseEventArgs e) {
            // Nothing is forwarded when no control is recorded or the recorded control is the
            // sender, so the event then gets normal handling.
            if (mouseEnteredControl != null && mouseEnteredControl != sender) {
                if (mouseEnteredControl is WebBrowser) {
                    int delta = -e.Delta;
                    // The script scroll is the negated delta capped at two fifths of the browser
                    // height. In a 300-pixel browser a delta of 120 scrolls up 120 pixels; at 250
                    // pixels high it is capped at 100.
                    if (Math.Abs(delta) > mouseEnteredControl.Height * 2 / 5) delta = Math.Sign(delta) * mouseEnteredControl.Height * 2 / 5;
                    WebBrowser ctrl = (WebBrowser)mouseEnteredControl;
                    HtmlDocument doc = ctrl.Document;
                    doc.InvokeScript(@"eval", new[] { @"window.scrollBy(0," + delta + @");" });
                } else {
                    // Resends WM_MOUSEWHEEL with the delta in the high word and screen coordinates
                    // packed into lParam. Delta 120 gives wParam 7864320 plus the native button
                    // flags in the low word, and the point (100, 200) gives lParam 13107300.
                    int delta = e.Delta * 65536 + ((e.Button & MouseButtons.Left) != 0 ? 0x1 : 0)
                        + ((e.Button & MouseButtons.Right) != 0 ? 0x2 : 0) + ((e.Button & MouseButtons.Middle) != 0 ? 0x10 : 0);
                    int mousePos = Cursor.Position.X + Cursor.Position.Y * 65536;
                    SendMessage(mouseEnteredControl.Handle, 0x20a, delta, mousePos);
                }
                ((HandledMouseEventArgs)e).Handled = true;
            }
        }

        [DllImport("User32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    }
}
