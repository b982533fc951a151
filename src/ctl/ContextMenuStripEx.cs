/*
 * Extends the context menu strip with keyboard, scrolling and closing behaviour. A key-down
 * message carrying a specific key code is mapped through MapVirtualKey and handed to
 * dialog-character processing. Escape closes the menu; Left or Right close it when the base
 * handling leaves it hidden. Clicking a check-on-click item sets CancelClickClose, so OnClosing
 * keeps the menu open. The wheel and PageUp/PageDown scroll by calling the base menu's non-public
 * scrolling members through reflection, then re-select an item inside the visible area.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlnoRio.ctl {
    // コンテクストメニューを閉じなくし、スクロールボタンをクリックし続けるとスクロールし続けるバグに対応
    class ContextMenuStripEx : ContextMenuStrip {
        public ContextMenuStripEx(System.ComponentModel.IContainer container)
            : base(container) {
        }
        /// <summary>
        /// Items are added inside a suspended layout, and when an owner button is given this strip
        /// becomes its drop-down.
        /// </summary>
        public ContextMenuStripEx(System.ComponentModel.IContainer container, ToolStripDropDownItem ownerButton, params ToolStripItem[] items)
            : base(container) {
            SuspendLayout();
            Items.AddRange(items);
            ResumeLayout(false);
            if (ownerButton != null) {
                ownerButton.DropDown = this;
            }
        }

        // .NET4(4.1未満)で[無変　 　変　 →　 →　 →]がプルダウンメニュー上で表示されるバグに対応
        //  http://www.codeproject.com/Articles/517318/A-Bug-in-ToolStrip-Control-in-Net-Framework-HintsT
        public override bool PreProcessMessage(ref Message msg) {
            // The code taken from bits 16 to 31 of lParam is mapped with map type 3 and passed on
            // as a character; returning true keeps the base from seeing the message.
            if (msg.Msg == 0x100 && msg.WParam.ToInt32() == 229) {
                uint key = MapVirtualKey((uint)(msg.LParam.ToInt32() >> 16 & 65535), 3);
                this.ProcessDialogChar((char)key);
                return true;
            }
            return base.PreProcessMessage(ref msg);
        }

        protected override bool ProcessDialogKey(Keys keyData) {
            if (keyData == Keys.Escape) {
                this.Close();
                return true;
            }
            // The base handling runs first; if it leaves this menu hidden, Left or Right close it
            // as well.
            bool result = base.ProcessDialogKey(keyData);
            if (!Visible) {
                if (keyData == Keys.Left || keyData == Keys.Right) {
                    this.Close();
                    return true;
                }
            }
            return result;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern uint MapVirtualKey(uint uCode, uint uMapType);

        /// <summary>
        /// Determines whether or not the toolstrip you're hovering over will close
        /// after this event.
        /// </summary>
        [System.ComponentModel.Category("動作")]
        [System.ComponentModel.Description("メニュークリックによりメニューをとじないようにするか指定します")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool CancelClickClose { get; set; }

        protected override void OnMouseUp(MouseEventArgs mea) {
            if (mea.Button != MouseButtons.Right) {
                base.OnMouseUp(mea);
            }
        }

        protected override void OnItemClicked(ToolStripItemClickedEventArgs e) {
            // Recomputed on every click: true only for a check-on-click menu item, false for any
            // other item.
            CancelClickClose = e.ClickedItem is ToolStripMenuItem && (e.ClickedItem as ToolStripMenuItem).CheckOnClick;
            base.OnItemClicked(e);
        }

        protected override void OnClosing(ToolStripDropDownClosingEventArgs e) {
            // Only closes caused by an item click are cancelled; other close reasons still close
            // the menu.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked && CancelClickClose) {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        protected override void OnOpened(EventArgs e) {
            base.OnOpened(e);
            // When the menu opens under the cursor, MouseEnter is raised explicitly, so hover
            // tracking such as FormEx's wheel forwarding sees this menu.
            if (ClientRectangle.Contains(PointToClient(Cursor.Position))) {
                OnMouseEnter(e);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e) {
            // Each wheel event scrolls five steps, up for a positive delta, whatever its size.
            PerformScroll(e.Delta > 0, 5);
            base.OnMouseWheel(e);
        }

        protected override void OnKeyUp(KeyEventArgs e) {
            Program.Trace(@"ContextMenuStrip[#" + Items.Count + @"].OnKeyUp(" + e.KeyCode + ")");
            ToolStripItem selectedItem = SelectedItem;
            System.Drawing.Rectangle bounds = RectangleToClient(Bounds);
            // Arrow and Apps keys are left to the base handling; other keys may scroll or restore
            // the selection.
            if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.Apps) {
                if (e.KeyCode == Keys.PageUp) {
                    // After scrolling ten steps, a selection now outside the area measured before
                    // scrolling is moved to the last selectable item inside it, searching from the
                    // end.
                    PerformScroll(true, 10);
                    if (selectedItem != null && !bounds.Contains(selectedItem.Bounds)) {
                        for (int i = Items.Count - 1; i >= 0; i--) {
                            selectedItem = Items[i];
                            if (bounds.Contains(selectedItem.Bounds) && selectedItem.CanSelect) {
                                selectedItem.Select();
                                break;
                            }
                        }
                    }
                } else if (e.KeyCode == Keys.PageDown) {
                    // PageDown mirrors PageUp but searches from the first item.
                    PerformScroll(false, 10);
                    if (selectedItem != null && !bounds.Contains(selectedItem.Bounds)) {
                        for (int i = 0; i < Items.Count; i++) {
                            selectedItem = Items[i];
                            if (bounds.Contains(selectedItem.Bounds) && selectedItem.CanSelect) {
                                selectedItem.Select();
                                break;
                            }
                        }
                    }
                } else if (selectedItem != null && !bounds.Contains(selectedItem.Bounds)) {
                    SelectItem(selectedItem);
                }
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Returns the first item whose Selected is true, or null when none is.
        /// </summary>
        internal ToolStripItem SelectedItem {
            get {
                foreach (ToolStripItem item in Items) {
                    if (item.Selected) return item;
                }
                return null;
            }
        }

        internal void SelectItem(ToolStripItem item) {
            Program.Trace(@"ContextMenuStrip[#" + Items.Count + "].Select(" + item.Text + ")");
            item.Select();
            // The base's non-public ChangeSelection(ToolStripItem) is found by reflection; if it
            // is not found, only the Select call takes effect.
            System.Reflection.MethodInfo method = typeof(ToolStripDropDownMenu).GetMethod("ChangeSelection", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, new Type[] { typeof(ToolStripItem) }, null);
            if (method != null) method.Invoke(this, new object[] { item });
        }

        internal void PerformScroll(bool up, int count) {
            // Reads the non-public up or down scroll button and calls ScrollInternal(bool) count
            // times, each only while that button is visible and enabled. If either member is not
            // found, nothing scrolls.
            System.Reflection.FieldInfo field = typeof(ToolStripDropDownMenu).GetField(up ? "upScrollButton" : "downScrollButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField);
            if (field != null) {
                ToolStripControlHost scroll = field.GetValue(this) as ToolStripControlHost;
                System.Reflection.MethodInfo method = typeof(ToolStripDropDownMenu).GetMethod("ScrollInternal", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, new Type[] { typeof(bool) }, null);
                for (int i = 0; i < count; i++) {
                    if (scroll != null && scroll.Visible && scroll.Enabled && method != null) {
                        method.Invoke(this, new object[] { up });
                    }
                }
            }
        }
    }
}
