/*
 * List view with double buffering that adjusts some native list view behaviour. WndProc sets
 * lParam of message 0x102f to 2. On Windows XP or older with grid lines, it refreshes the control
 * for message 0x115 with code 0 to 3 or 8 before passing the message on. InitColumns empties the
 * items before replacing columns. Enter acts as a double-click, and SelectAll sets the selected
 * state through one native message.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlnoRio.ctl {
    // http://stackoverflow.com/questions/3867163/renaming-listviewitem-causes-white-text-to-be-drawn-on-white-background
    class ListViewEx : ListView {
        /// <summary>
        /// Any major version of 5 or lower counts as XP or older; this is read once when the class
        /// is first used.
        /// </summary>
        internal static bool IsWinXPOrOlder = Environment.OSVersion.Version.Major <= 5;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd,
            uint uMsg, IntPtr wParam, ref LVITEM lParam);

        private struct LVITEM {
            public uint mask;
            public int iItem;
            public int iSubItem;
            public uint state;
            public uint stateMask;
            public string pszText;
            public int cchTextMax;
            public int iImage;
            public IntPtr lParam;
        };

        public ListViewEx() {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        protected override void WndProc(ref Message m) {
            // The notification code is the low word of wParam.
            int nfcode = (int)m.WParam & 0xffff;
            if (m.Msg == 0x102f) {
                m.LParam = (IntPtr)2;
            } else
            if (IsWinXPOrOlder && m.Msg == 0x115 && GridLines) {
                if (nfcode == 8 || nfcode == 0 || nfcode == 1 || nfcode == 2 || nfcode == 3) {
                    Refresh();
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// VirtualModeで列を設定する前にItems.Clear()を実行すると空行が100列表示されてしまうバグ対応
        /// 列名を設定してからItemsを初期化する
        /// http://stackoverflow.com/questions/5195230/resetting-virtual-listview-back-to-0-items-shows-phantom-rows
        /// </summary>
        internal void InitColumns(ColumnHeader[] columns) {
            if (VirtualMode) {
                // In virtual mode the list is emptied by setting its size to zero instead of
                // clearing Items.
                VirtualListSize = 0;
            } else {
                Items.Clear();
            }
            Columns.Clear();
            Columns.AddRange(columns);
            ResumeLayout(false);
        }

        protected override bool ProcessDialogKey(Keys keyData) {
            if ((keyData & Keys.KeyCode) == Keys.Return) {
                // The KeyCode mask ignores modifiers, so Enter with Shift or Ctrl also raises the
                // double-click handlers.
                OnDoubleClick(new EventArgs());
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// #13 フォーカスのあたった行
        /// </summary>
        public int FocusedIndex {
            get {
                return FocusedItem == null ? -1 : FocusedItem.Index;
            }
        }
        /// <summary>
        /// #15 すべての行を選択する。
        /// </summary>
        public void SelectAll() {
            LVITEM lvItem = new LVITEM();
            lvItem.mask = 0x0008; // LVIF_STATE の定義
            lvItem.stateMask = 0x0002; // LVIS_SELECTED の定義
            lvItem.state = 0x0002;
            // wParam -1 addresses every item instead of a single index.
            SendMessage(Handle, 0x1000 + 43, (IntPtr)(-1), ref lvItem);
        }
    }
}
