/*
 * Small WinForms helpers shared by the forms: message boxes that return the user's choice,
 * overloads that build menu items, removal of the highlighted entry from an open combo box
 * dropdown, and list view column setup. The column helpers read and write settings text. Widths
 * are stored as key-value lines parsed and written with ConfigHelper, keyed by column text without
 * sort arrows. Display order is stored as a comma-separated list of DisplayIndex values.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using AlnoRio.ctl;

namespace AlnoRio.util
{
    static class UIUtil
    {
        /// <summary>
        /// Sort arrows appended to a column header's text; code that keys settings or menus by
        /// header text trims them first.
        /// </summary>
        internal static readonly char[] LISTVIEW_SORTDISPCHAR = { '▲', '▼', };

        #region MessageBox

        /// <summary>
        /// YES/NOボタンのメッセージ表示
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="text">文言</param>
        /// <param name="defaultYes">true:デフォルトYES</param>
        /// <returns></returns>
        internal static bool confirmMessage(string title, string text, bool defaultYes)
        {
            // Button1 is Yes, so with defaultYes Enter answers Yes; otherwise it answers No.
            DialogResult result = MessageBox.Show(text, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, (defaultYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2));

            return result == DialogResult.Yes;
        }

        /// <summary>
        /// OK/CAN/IGNOREボタンのメッセージ表示
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="text">文言</param>
        /// <param name="buttons">表示するボタン種類</param>
        /// <returns></returns>
        internal static DialogResult confirmMessage(string title, string text, MessageBoxButtons buttons)
        {
            // AbortRetryIgnore gets the error icon; every other button set gets the warning icon.
            return MessageBox.Show(text, title, buttons, (buttons == MessageBoxButtons.AbortRetryIgnore ? MessageBoxIcon.Error : MessageBoxIcon.Warning));
        }

        internal static void confirmMessage(string title, string text, MessageBoxIcon icon)
        {
            MessageBox.Show(text, title, MessageBoxButtons.OK, icon);
        }

        #endregion

        #region ContextMenuStripEx

        /// <summary>
        /// チェック付きメニュー生成
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="image">画像</param>
        /// <param name="toolTipText">ツールチップ</param>
        /// <param name="isChecked">true:チェック状態で生成</param>
        /// <returns>生成したMenu項目</returns>
        internal static ToolStripMenuItem createMenuItem(string name, Image image, string toolTipText, bool isChecked)
        {
            // CheckOnClick makes each click toggle Checked; an empty tooltip becomes null, so no
            // tooltip is shown.
            return new ToolStripMenuItem(name, image) { CheckOnClick = true, Checked = isChecked, ToolTipText = string.IsNullOrEmpty(toolTipText) ? null : toolTipText, };
        }

        /// <summary>
        /// Menu生成
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="image">画像</param>
        /// <param name="toolTipText">ツールチップ</param>
        /// <param name="onClick">クリック時のデリゲート</param>
        /// <returns>生成したMenu項目</returns>
        internal static ToolStripMenuItem createMenuItem(string name, Image image, string toolTipText, EventHandler onClick)
        {
            return new ToolStripMenuItem(name, image, onClick) { ToolTipText = string.IsNullOrEmpty(toolTipText) ? null : toolTipText, };
        }

        /// <summary>
        /// Menu生成
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="image">画像</param>
        /// <param name="toolTipText">ツールチップ</param>
        /// <param name="onClick">クリック時のデリゲート</param>
        /// <param name="shortcutKeyString">ショートカットキーの表示用文字列</param>
        /// <returns>生成したMenu項目</returns>
        internal static ToolStripMenuItem createMenuItem(string name, Image image, string toolTipText, EventHandler onClick, string shortcutKeyString)
        {
            return new ToolStripMenuItem(name, image, onClick) { ToolTipText = string.IsNullOrEmpty(toolTipText) ? null : toolTipText, ShortcutKeyDisplayString = shortcutKeyString, };
        }

        /// <summary>
        /// 子Menuの親Menu生成
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="image">画像</param>
        /// <param name="toolTipText">ツールチップ</param>
        /// <param name="dropdown">子Menu</param>
        /// <returns>生成したMenu項目</returns>
        internal static ToolStripMenuItem createMenuItem(string name, Image image, string toolTipText, ContextMenuStripEx dropdown)
        {
            // The dropdown supplies the submenu, so no click handler is attached.
            return new ToolStripMenuItem(name, image) { DropDown = dropdown, ToolTipText = string.IsNullOrEmpty(toolTipText) ? null : toolTipText, };
        }
        #endregion

        #region ToolStripComboBoxEx

        /// <summary>
        /// コンボボックスの表示中項目を削除する
        /// - コンボボックスが表示されてない場合は処理しない
        /// </summary>
        /// <param name="comboEx">ToolStripComboBoxEx</param>
        /// <returns>削除した項目（nullの場合は失敗）</returns>
        internal static object tryRemoveCurrentComboItem(ToolStripComboBoxEx comboEx)
        {
            ComboBox combo = comboEx.ComboBox;
            int selIndex = combo.SelectedIndex;
            // Returns null without changing anything unless the dropdown is open, the list is not
            // empty and an item is selected.
            if (combo.DroppedDown && combo.Items.Count > 0 && selIndex >= 0)
            {
                // Non-editable styles always allow removal; an editable combo allows it only when
                // its whole text is selected, so ordinary text editing is not taken as a delete.
                bool isReadOnlyCombo = combo.DropDownStyle != ComboBoxStyle.DropDown;
                if (isReadOnlyCombo || combo.SelectedText == combo.Text)
                {
                    object item = combo.SelectedItem;
                    // The list is closed before the item is removed and reopened afterwards only
                    // if items remain.
                    combo.DroppedDown = false;
                    combo.Items.RemoveAt(selIndex);
                    // Keeps the same position, or the previous one when the last item went; for
                    // example, removing index 2 of 3 selects 1. Removing the only item sets -1,
                    // which clears the selection.
                    combo.SelectedIndex = combo.Items.Count > selIndex ? selIndex : selIndex - 1;
                    if (combo.Items.Count > 0)
                    {
                        combo.DroppedDown = true;
                        if (!isReadOnlyCombo)
                        {
                            // Reselecting all text keeps the editable combo in the state the check
                            // above needs for another removal.
                            combo.SelectAll();
                        }
                    }
                    return item;
                }
            }
            return null;
        }
        #endregion

        #region ListView
        internal static ColumnHeader createListViewColumn(int order, int width, string nameAndAlign)
        {
            // A leading '+' marks a right-aligned column and is stripped from the name; for
            // example, "+Size" gives a column Size aligned right.
            string name = nameAndAlign.TrimStart(new char[] { '+' });
            var column = new ColumnHeader();
            column.Name = name;
            column.Text = name;
            column.Width = width;
            column.DisplayIndex = order;

            if (nameAndAlign.StartsWith("+"))
            {
                column.TextAlign = HorizontalAlignment.Right;
            }
            return column;
        }

        internal static void setListViewWidth(ColumnHeader[] columns, string widthSettings)
        {
            // Widths are looked up by column text in settings parsed by ConfigHelper; an entry
            // that does not parse as an integer leaves that column's width unchanged.
            var widthTable = new ConfigHelper(widthSettings, ConfigHelper.ParseOption.DEFAULT);

            for (int i = 0; i < columns.Length; i++)
            {
                string width = widthTable.GetStringValue(columns[i].Text);
                int value;
                if (int.TryParse(width, out value))
                {
                    columns[i].Width = value;
                }
            }
        }

        internal static string toListViewWidthText(ListView listView, string widthSettings)
        {
            // Starts from the existing settings, so entries for columns not in this list view are
            // kept. Each column's width is then written under its text with sort arrows trimmed.
            var widthTable = new ConfigHelper(widthSettings, ConfigHelper.ParseOption.DEFAULT);
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                string key = listView.Columns[i].Text.Trim(LISTVIEW_SORTDISPCHAR);
                widthTable[key] = listView.Columns[i].Width.ToString();
            }

            var sb = new StringBuilder();
            foreach (string key in widthTable.Keys)
            {
                sb.Append(ConfigHelper.ToConfigLine(key, widthTable[key]));
            }
            return sb.ToString();
        }

        internal static void applyColumnOrder(int[] defaultOrder, string orderSetting)
        {
            string[] arr = ConfigHelper.SplitComma(orderSetting);
            // Applied only when the counts match. Each value is parsed in place, and because
            // int.TryParse writes 0 on failure, an unparsable entry becomes 0.
            if (defaultOrder.Length == arr.Length)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    int.TryParse(arr[i], out defaultOrder[i]);
                }
            }
        }

        internal static string toListViewColumnOrder(ListView listView)
        {
            string[] arr = new string[listView.Columns.Count];
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                // One DisplayIndex per column in collection order, joined with commas, such as
                // "0,2,1".
                arr[i] = listView.Columns[i].DisplayIndex.ToString();
            }

            return string.Join(",", arr);
        }
        #endregion
    }
}
