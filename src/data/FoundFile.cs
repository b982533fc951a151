/*
 * Holds one file found by a search, with its bit-flag state (FileStateEnum), line counts,
 * character code and match list, and turns them into list rows, export rows and sort keys.
 * setLinesInfo overwrites the state with the analysis flags. appendStateInfo then merges in the
 * flags of conversions applied, first clearing the stale flags of the same group.
 * getNewestFileInfo adds deleted or updated flags by checking the disk. createItem(bool),
 * createExportHeader, createListViewColumnHeader and GetSortKey(int) all share one 13-column
 * order.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Windows.Forms;
using AlnoRio.file;
using AlnoRio.util;
using AlnoRio.Properties;

namespace AlnoRio.data {
	/// <summary>
	/// 検索して見つかったファイル情報
	/// </summary>
	class FoundFile {

		/// <summary>
		/// Snapshot taken when the file was found; getNewestFileInfo returns a fresh object without
		/// replacing this, so Name, Length and the timestamps keep the original values.
		/// </summary>
		internal FileInfo FileInfo { get; private set; }
		/// <summary>
		/// FolderName cuts this many characters off the front of the file's directory name.
		/// </summary>
		private string basePath;
		/// <summary>
		/// Combined bit flags; with no initializer it holds the enum's zero value until
		/// setLinesInfo or appendStateInfo sets it.
		/// </summary>
		private FileStateEnum fileState;

		/// <summary>
		/// 一致情報
		/// </summary>
		internal List<FoundMatch> Matches;

		/// <summary>
		/// ファイルの現在の状態を再取得する。現在のファイルが無い時 削除とする。<br />
		/// GetFilesの結果には反映しない。以降の処理に反映する。
		/// </summary>
		/// <returns>再取得したファイル情報</returns>
		internal FileInfo getNewestFileInfo() {
			// Re-reads the file from disk so it can be compared with the stored snapshot.
			var fi = new FileInfo(FileInfo.FullName);
			if (fi.Exists == false) {
				fileState |= FileStateEnum.UPD_Deleted;
			} else {
				// The check is needed because XOR on an unset bit would set it; a file that exists
				// again loses its deleted mark.
				if ((fileState & FileStateEnum.UPD_Deleted) == FileStateEnum.UPD_Deleted) fileState ^= FileStateEnum.UPD_Deleted;
				// The updated flag is only ever added here, never removed.
				if (fi.CreationTime != FileInfo.CreationTime || fi.LastWriteTime != FileInfo.LastWriteTime) {
					fileState |= FileStateEnum.UPD_Updated;
				}
			}
			return fi;
		}

		internal bool Deleted { get { return (fileState & FileStateEnum.UPD_Deleted) == FileStateEnum.UPD_Deleted; } }

		internal bool Updated { get { return (fileState & FileStateEnum.UPD_Updated) == FileStateEnum.UPD_Updated; } }

		/// <summary>
		/// ファイル名
		/// </summary>
		internal string Name { get { return FileInfo.Name; } }
		/// <summary>
		/// 表示用ファイル名
		/// </summary>
		internal string DispName {
			get {
				// Deleted is tested before renamed, so a file carrying both flags shows the
				// deleted mark.
				if ((fileState & FileStateEnum.UPD_Deleted) == FileStateEnum.UPD_Deleted) return "<削除>" + Name;
				if ((fileState & FileStateEnum.UPD_Renamed) == FileStateEnum.UPD_Renamed) return "<改名>" + Name;
				return Name;
			}
		}
		/// <summary>
		/// フォルダ名
		/// </summary>
		internal string FolderName {
			get {
				var dirname = FileInfo.DirectoryName;
				// Example: basePath "C:\src" and directory "C:\src\data" give "\data\"; a
				// directory no longer than basePath gives "".
				return dirname.Length <= basePath.Length ? "" : dirname.Substring(basePath.Length) + "\\";
			}
		}
		/// <summary>
		/// ファイルサイズ（バイト）
		/// </summary>
		internal long Length { get { return FileInfo.Length; } }

		/// <summary>
		/// タイムスタンプ 変更：更>, >, 変更以外：更<、更以外：他>
		/// </summary>
		/// <param name="needModifiedMark">修正を示すマーク付けを行うか？</param>
		/// <returns>日時文字列</returns>
		internal string getTimeStampText(bool needModifiedMark) {
			// The year-first, zero-padded format makes string order match time order, which the
			// sort key for column 2 relies on.
			var date = FileInfo.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss");
			if (needModifiedMark) {
				// Replaced outranks the other marks, and the timestamp flag then picks "更>" over
				// "更<"; next comes updated-by-others "他>", then a bare timestamp flag ">".
				if ((fileState & FileStateEnum.UPD_Replaced) == FileStateEnum.UPD_Replaced) return ((fileState & FileStateEnum.UPD_TimeStamp) == FileStateEnum.UPD_TimeStamp ? "更>" : "更<") + date;
				if ((fileState & FileStateEnum.UPD_Updated) == FileStateEnum.UPD_Updated) return "他>" + date;
				if ((fileState & FileStateEnum.UPD_TimeStamp) == FileStateEnum.UPD_TimeStamp) return ">" + date;
			}
			return date;
		}

		/// <summary>
		/// 改行コード名
		/// </summary>
		/// <returns>なし：改行が無いとき、空：許容時の改行なし、CRLF|CR|LF：改行コード名、混在：複数種の改行混在</returns>
		internal string getEolName() {
			// Masks the three line-ending flags: none set depends on the non-EOL flag, exactly one
			// gives its name, and any other combination, such as LF with CRLF, gives 混在.
			switch (fileState & (FileStateEnum.EOL_CR | FileStateEnum.EOL_LF | FileStateEnum.EOL_CRLF)) {
			case FileStateEnum.none: return (fileState & FileStateEnum.EOF_NotEOL) == FileStateEnum.EOF_NotEOL ? "なし" : "";
			case FileStateEnum.EOL_CR: return "CR";
			case FileStateEnum.EOL_LF: return "LF";
			case FileStateEnum.EOL_CRLF: return "CRLF";
			default: return "混在";
			}
		}
		/// <summary>
		/// 最終行改行状態名
		/// </summary>
		/// <returns>改行：行末改行、非改行：行末非改行、空：行が無し</returns>
		internal string getEofStateName() {
			// The non-EOL flag wins; otherwise "改行" when there is at least one line and "" for
			// zero lines.
			if ((fileState & FileStateEnum.EOF_NotEOL) == FileStateEnum.EOF_NotEOL) return "非改行";
			return TotalLines > 0 ? "改行" : "";
		}
		/// <summary>
		/// 総行数 = 改行数 + 非改行行数
		/// </summary>
		internal int TotalLines { get; set; }
		/// <summary>
		/// 実行数
		/// </summary>
		internal int realLines { get; private set; }
		/// <summary>
		/// 空行数
		/// </summary>
		internal int emptyLines { get; set; }
		/// <summary>
		/// 行数情報を設定する。
		/// </summary>
		/// <param name="indentEol">改行コード種別</param>
		/// <param name="totalLines">総行数</param>
		/// <param name="realLines">実行数</param>
		/// <param name="emptyLines">空行数</param>
		internal void setLinesInfo(FileStateEnum indentEol, int totalLines, int realLines, int emptyLines) {
			// Assignment, not OR, so any flags added earlier are lost; flags from appendStateInfo
			// or getNewestFileInfo survive only if added after this call.
			fileState = indentEol;
			TotalLines = totalLines;
			this.realLines = realLines;
			this.emptyLines = emptyLines;
		}
		/// <summary>
		/// ファイルに対して実行した状態情報をファイル状態に書き込む<br />
		/// 書き込む値により、一部状態情報は削除して書き込む。
		/// </summary>
		/// <param name="val">ファイルに対して実行した状態情報</param>
		internal void appendStateInfo(FileStateEnum val) {
			// Each conversion flag clears its old group before the OR. Example: state EOL_CR and
			// val CONV_LineBreak|EOL_LF leave EOL_LF|CONV_LineBreak, so getEolName gives "LF", not
			// 混在, and the cell shows ">LF".
			if ((val & FileStateEnum.CONV_LineBreak) == FileStateEnum.CONV_LineBreak)
				fileState &= ~(FileStateEnum.EOL_CR | FileStateEnum.EOL_LF | FileStateEnum.EOL_CRLF);
			if ((val & FileStateEnum.CONV_FileTail) == FileStateEnum.CONV_FileTail)
				fileState &= ~FileStateEnum.EOF_NotEOL;
			if ((val & FileStateEnum.CONV_Indent) == FileStateEnum.CONV_Indent)
				fileState &= ~(FileStateEnum.INDENT_TAB | FileStateEnum.INDENT_SPACE | FileStateEnum.INDENT_MIXED);
			fileState |= val;
		}

		/// <summary>
		/// 文字コード
		/// </summary>
		internal CharCode CharCode { get; set; }

		/// <summary>
		/// 結果
		/// </summary>
		internal string Result { get; set; }

		/// <summary>
		/// 備考
		/// </summary>
		internal string Remarks { get; set; }

		/// <summary>
		/// 置換時に対象の表示値の前に>で修正前表示とするか判断して付加する。
		/// </summary>
		/// <param name="state">置換操作で置換対象としている状態</param>
		/// <param name="value">表示データ</param>
		/// <returns>修正前の表示値</returns>
		internal string modifiedMarkFormat(FileStateEnum state, string value) {
			// Any shared bit triggers the mark, so a state argument combining several flags marks
			// the value if one of them is set.
			return ((fileState & state) != 0) ? ">" + value : value;
		}

		/// <summary>
		/// 数値書式
		/// </summary>
		/// <returns>true:数字変換用、false:表示用カンマ付加書式</returns>
		internal static string numericFormat(bool isExportString) {
			// Export omits separators so values stay parseable; display turns 1234567 into
			// "1,234,567".
			return isExportString ? "0" : "#,##0";
		}

		internal string GetSortKey() {
			// Folder and name combined through SortUtil; FoundMatch also uses this as its key
			// prefix.
			return SortUtil.PathSort.GetKey(FolderName, Name);
		}

		/// <summary>
		/// Indices follow the createItem(bool) cell order. Numbers are zero-padded to a fixed width
		/// so string order equals numeric order, e.g. length 42 gives "00000000042". Column 4
		/// prefers Result and falls back to the match count, or "" with no list. Line-count columns
		/// are "" when TotalLines is 0, and unknown indices fall back to the path key.
		/// </summary>
		internal string GetSortKey(int index) {
			switch (index) {
			case 0: return FolderName;
			case 1: return Name;
			case 2: return getTimeStampText(false);
			case 3: return Length.ToString("00000000000");
			case 4: if (Result == null) return Matches == null ? "" : Matches.Count.ToString("0000000000");
				return Result;
			case 5: return TotalLines == 0 ? "" : TotalLines.ToString("0000000000");
			case 6: return CharCode == null ? "" : CharCode.Name;
			case 7: return Path.GetExtension(Name);
			case 8: return getEolName();
			case 9: return getEofStateName();
			case 10: return TotalLines == 0 ? "" : realLines.ToString("0000000000");
			case 11: return TotalLines == 0 ? "" : emptyLines.ToString("0000000000");
			case 12: return Remarks == null ? "" : "" + Remarks;
			default: return GetSortKey();
			}
		}

		/// <summary>
		/// リスト画面用の列ヘッダ
		/// </summary>
		/// <returns>列ヘッダ</returns>
		internal static ColumnHeader[] createListViewColumnHeader(string matchColumnName) {
			// Array positions stay tied to data columns; applyColumnOrder changes only the values
			// handed to createListViewColumn, per the saved setting.
			var idx_Cols = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
			UIUtil.applyColumnOrder(idx_Cols, Settings.Default.MainForm_FileListColumnOrder);
			// The match column is 50 wide when its name starts with "+", otherwise 210.
			var colHeaders = new ColumnHeader[] {
				UIUtil.createListViewColumn(idx_Cols[0], 150, "場所"),
				UIUtil.createListViewColumn(idx_Cols[1], 150, "ファイル名"),
				UIUtil.createListViewColumn(idx_Cols[2], 130, "+更新日時"),
				UIUtil.createListViewColumn(idx_Cols[3], 60, "+サイズ"),
				UIUtil.createListViewColumn(idx_Cols[4], matchColumnName.StartsWith("+") ? 50 : 210, matchColumnName),
				UIUtil.createListViewColumn(idx_Cols[5], 50, "+総行数"),
				UIUtil.createListViewColumn(idx_Cols[6], 70, "文字ｺｰﾄﾞ"),
				UIUtil.createListViewColumn(idx_Cols[7], 50, "拡張子"),
				UIUtil.createListViewColumn(idx_Cols[8], 45, "改行"),
				UIUtil.createListViewColumn(idx_Cols[9], 50, "文末"),
				UIUtil.createListViewColumn(idx_Cols[10], 50, "+実行数"),
				UIUtil.createListViewColumn(idx_Cols[11], 50, "+空行数"),
				UIUtil.createListViewColumn(idx_Cols[12], 300, "備考")
			};
			return colHeaders;
		}

		/// <summary>
		/// 出力ファイル用の覘出しデータ
		/// </summary>
		/// <returns>見出しデータ</returns>
		internal static string[] createExportHeader(string matchColumnName) {
			// Same order as the cells from createItem(bool), without the "+" prefixes.
			return new string[] { "場所", "ファイル名", "更新日時", "サイズ", matchColumnName, "総行数", "文字ｺｰﾄﾞ", "拡張子", "改行", "文末", "実行数", "空行数", "備考" };
		}

		internal ListViewItem createItem() {
			var item = new ListViewItem(createItem(false));
			// The no-match color and font apply only when there is no Result and the match list is
			// empty or absent.
			if (Result == null) {
				if (Matches == null || Matches.Count == 0) {
					item.ForeColor = Settings.Default.List_Color_NoMatch;
					item.Font = Settings.Default.List_Font_NoMatch;
				}
			}
			// Only one background applies, in the order deleted, replaced, updated.
			if (Deleted) {
				item.BackColor = Settings.Default.BackColor_Deleted;
			} else if ((fileState & FileStateEnum.UPD_Replaced) != 0) {
				item.BackColor = Settings.Default.BackColor_Replaced;
			} else if (Updated) {
				item.BackColor = Settings.Default.BackColor_Updated;
			}
			return item;
		}
		internal string[] createItem(bool isExportString) {
			// The full-path setting replaces the relative folder. The timestamp and ">" marks are
			// added in export rows as well, and the match cell shows Result when set, else the
			// count, else "".
			var item = new[] {
				Settings.Default.List_FileDisp_Fullpath ? FileInfo.FullName : FolderName,
				DispName,
				getTimeStampText(true),
				FileInfo.Length.ToString(numericFormat(isExportString)),
				Result != null ? Result : Matches == null ? "" : "" + Matches.Count.ToString(numericFormat(isExportString)),
				TotalLines == 0 ? "" : modifiedMarkFormat(FileStateEnum.CONV_TotalLineChanged, TotalLines.ToString(numericFormat(isExportString))),
				CharCode == null ? "" : modifiedMarkFormat(FileStateEnum.CONV_CharCode, CharCode.Name),
				Path.GetExtension(Name),
				modifiedMarkFormat(FileStateEnum.CONV_LineBreak, getEolName()),
				modifiedMarkFormat(FileStateEnum.CONV_FileTail, getEofStateName()),
				TotalLines == 0 ? "" : realLines.ToString(numericFormat(isExportString)),
				TotalLines == 0 ? "" : modifiedMarkFormat(FileStateEnum.CONV_EmptyLineChanged, emptyLines.ToString(numericFormat(isExportString))),
				Remarks == null ? "" : "" + Remarks
			};
			return item;
		}

		/// <summary>
		/// Matches stays null and the counts stay zero until set later, which makes the line-count
		/// cells and keys empty.
		/// </summary>
		internal FoundFile(FileInfo file, string basePath) {
			this.FileInfo = file;
			this.basePath = basePath;
		}
	}
}
