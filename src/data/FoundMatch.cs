/*
 * One match row within a FoundFile: character offset, line, column, length, the line's text, and
 * an optional location and message. FoundText and TrimedLineText collapse whitespace and cut to
 * 200 characters through compact. createItem(bool), createExportHeader, createMatchColumnHeader
 * and GetSortKey(int) share one 8-column order, taking folder, name and time from the owning file.
 */
using System.Windows.Forms;
using AlnoRio.util;
using System.Text.RegularExpressions;
using AlnoRio.Properties;

namespace AlnoRio.data {

	/// <summary>
	/// 表示行データ
	/// </summary>
	class FoundMatch {

		/// <summary>
		/// Each run of NUL, space, tab, CR or LF becomes a single space.
		/// </summary>
		private static readonly Regex spacesReplace = new Regex(@"[\u0000 \t\r\n]+", RegexOptions.Compiled);

		/// <summary>
		/// When set, replaces the matched text in FoundText and in the row's match cell.
		/// </summary>
		private string message;

		/// <summary>
		/// 該当ファイル
		/// </summary>
		internal FoundFile File { get; private set; }
		/// <summary>
		/// 文字位置。\r\nの\rの位置
		/// </summary>
		internal int CharPos { get; set; }
		/// <summary>
		/// 行番号
		/// </summary>
		internal int LineNo { get; private set; }
		/// <summary>
		/// 列番号
		/// </summary>
		internal int ColumnPos { get; private set; }
		/// <summary>
		/// 一致文字列長
		/// </summary>
		internal int MatchLength { get; private set; }
		/// <summary>
		/// 該当文字列
		/// </summary>
		internal string FoundText {
			get {
				if (this.message != null) return this.message;
				// ColumnPos plus MatchLength must lie within LineText, or Substring throws.
				if (MatchLength > 0) return compact(LineText.Substring(ColumnPos, MatchLength));
				return string.Empty;
			}
		}
		/// <summary>
		/// 該当行テキスト
		/// </summary>
		internal string LineText { get; private set; }
		/// <summary>
		/// トリム済み該当行テキスト
		/// </summary>
		internal string TrimedLineText {
			get { return !string.IsNullOrEmpty(LineText) ? compact(LineText) : string.Empty; }
		}
		/// <summary>
		/// 指定位置
		/// </summary>
		internal string Location { get; set; }

		/// <summary>
		/// 備考
		/// </summary>
		internal string Remarks { get; set; }

		internal string GetSortKey() {
			// CharPos as 8 hex digits, e.g. 255 gives "000000FF", so matches in one file sort by
			// offset after the file's key.
			return File.GetSortKey() + "\\" + CharPos.ToString("X8");
		}
		internal string GetSortKey(int index) {
			switch (index) {
			case 0: return File.FolderName;
			case 1: return File.Name;
			case 2: return File.getTimeStampText(false);
			case 3: return LineNo.ToString("0000000000");
			// Position shown 1-based (ColumnPos 0 gives "000000001") unless a non-empty Location
			// replaces it.
			case 4: return !string.IsNullOrEmpty(Location) ? Location : (ColumnPos + 1).ToString("000000000");
			case 5: return FoundText;
			case 6: return TrimedLineText;
			case 7: return "" + Remarks;
			default: return GetSortKey();
			}
		}

		/// <summary>
		/// 一致列の列ヘッダ
		/// </summary>
		/// <returns>列ヘッダ</returns>
		internal static ColumnHeader[] createMatchColumnHeader(string matchTextName) {
			var idx_Cols = new int[] { 0, 1, 2, 3, 4, 5, 6, 7 };
			// Same reordering as the file list, read from this list's own saved order.
			UIUtil.applyColumnOrder(idx_Cols, Settings.Default.MainForm_MatchListColumnOrder);
			var colHeaders = new ColumnHeader[] {
				UIUtil.createListViewColumn(idx_Cols[0], 150, "場所"),
				UIUtil.createListViewColumn(idx_Cols[1], 150, "ファイル名"),
				UIUtil.createListViewColumn(idx_Cols[2], 130, "更新日時"),
				UIUtil.createListViewColumn(idx_Cols[3], 50, "+行"),
				UIUtil.createListViewColumn(idx_Cols[4], 50, "+位置"),
				UIUtil.createListViewColumn(idx_Cols[5], 150, matchTextName),
				UIUtil.createListViewColumn(idx_Cols[6], 300, "行テキスト"),
				UIUtil.createListViewColumn(idx_Cols[7], 300, "備考")
			};
			return colHeaders;
		}

		/// <summary>
		/// 明細見出しデータ
		/// </summary>
		/// <returns>見出しデータ</returns>
		internal static string[] createExportHeader(string matchTextName) {
			return new string[] { "場所", "ファイル名", "更新日時", "行", "位置", matchTextName, "行テキスト", "備考" };
		}

		internal ListViewItem createItem() {
			var item = new ListViewItem(createItem(false));
			// Unlike the file list, a replaced file gets no colour here.
			if (File.Deleted) {
				item.BackColor = Settings.Default.BackColor_Deleted;
			} else if (File.Updated) {
				item.BackColor = Settings.Default.BackColor_Updated;
			}
			return item;
		}
		internal string[] createItem(bool isExportString) {
			string message = this.message != null ? this.message :
				isExportString ? spacesReplace.Replace(LineText.Substring(ColumnPos, MatchLength), " ") : FoundText;
			// Texts over 32000 characters become a notice that reports MatchLength instead.
			if (message.Length > 32000) message = "※合致文字列が長すぎます：" + MatchLength + "文字";
			var item = new[] {
				Settings.Default.List_FileDisp_Fullpath ? File.FileInfo.FullName : File.FolderName,
				isExportString ? File.Name : File.DispName,
				File.getTimeStampText(true),
				LineNo > 0 ? LineNo.ToString(FoundFile.numericFormat(isExportString)) : string.Empty,
				string.IsNullOrEmpty(Location) ? (ColumnPos + 1).ToString(FoundFile.numericFormat(isExportString)) : Location,
				message,
				isExportString ? LineText : TrimedLineText,
				Remarks == null ? "" : "" + Remarks
			};
			return item;
		}

		/// <summary>
		/// スペース圧縮用文字列
		/// </summary>
		/// <param name="rawText">対象文字列</param>
		/// <returns>圧縮文字列</returns>
		internal static string compact(string rawText) {
			var compacText = spacesReplace.Replace(rawText, " ");
			// Example: " a \t b" becomes " a b"; results of 200 or more characters keep only the
			// first 200.
			return compacText.Length < 200 ? compacText : compacText.Substring(0, 200);
		}

		internal FoundMatch(FoundFile file, int charpos, int lineno, int columnpos, int len, string text) {
			this.File = file;
			this.CharPos = charpos;
			this.LineNo = lineno;
			this.ColumnPos = columnpos;
			this.MatchLength = len;
			this.LineText = text;
		}

		/// <summary>
		/// Adds the location and message, both of which override the computed position and match
		/// text in rows and keys.
		/// </summary>
		internal FoundMatch(FoundFile file, int charpos, int lineno, int columnpos, int len, string text, string location, string message)
		: this(file, charpos, lineno, columnpos, len, text) {
			this.message = message;
			Location = location;
		}
	}
}
