/*
 * Turns a GrepResult into export text and saves it. Each format pairs a display name and an
 * encoding with a function that produces the text. ToTsvText builds tab-separated sections for the
 * conditions, files and matches, and ToUnixGrepText builds grep-style lines. ExecSaveDialog lets
 * the user pick a format, stores it in settings and calls ExecSave. ExecSave reads the format back
 * from that setting and writes the text with the format's encoding, or to standard output when no
 * file name is given.
 */
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using AlnoRio.util;
using AlnoRio.@file;

namespace AlnoRio.data {
  class ExportFormatInfo : BaseCode {
    internal delegate string CreateExportMethod(GrepResult result);
    internal CharCode CharCode { get; private set; }
    internal CreateExportMethod CreateExportText { get; private set; }

    /// <summary>
    /// The dialog filter reads each extension from the text inside the parentheses of its name, so
    /// every name here must end in "(pattern)".
    /// </summary>
    private static readonly Def<ExportFormatInfo> ExportSaveFormat = new Def<ExportFormatInfo>(
      new ExportFormatInfo("TAB区切りファイル(*.tsv)", CharCode.UTF16, ToTsvText),
      new ExportFormatInfo("[SJIS]UnixGrep形式テキスト(*.txt)", CharCode.SJIS, ToUnixGrepText),
      new ExportFormatInfo("[EUC]UnixGrep形式テキスト(*.txt)", CharCode.EUC, ToUnixGrepText),
      new ExportFormatInfo("[UTF8]UnixGrep形式テキスト(*.txt)", CharCode.UTF8, ToUnixGrepText)
      );

    /// <summary>
    /// These carry no encoding; ExecSave looks formats up only in ExportSaveFormat, so its encoding
    /// step never sees these entries.
    /// </summary>
    internal static readonly Def<ExportFormatInfo> ExportMenu = new Def<ExportFormatInfo>(
      new ExportFormatInfo("タブ区切りで結果全件コピー(&T)", null, ToTsvText),
      new ExportFormatInfo("UnixGrep形式で結果全件コピー(&U)", null, ToUnixGrepText)
      );


    private ExportFormatInfo(string name, CharCode.Text charcode, CreateExportMethod func)
      : base(name) {
      this.CharCode = charcode;
      this.CreateExportText = func;
    }

    internal static bool ExecSaveDialog(GrepResult result) {
      bool ret;
      using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog()) {
        dialog.Title = "検索結果保存";

        // The default name is "GrepResult" plus the result end time as yyyyMMdd_HHmm; the
        // extension of the last saved type is added below.
        string defaultName = "GrepResult" + result.EndDateTime.ToString("yyyyMMdd_HHmm");
        string filter = null;
        foreach (var item in ExportSaveFormat.AllItems) {
          // For "TAB区切りファイル(*.tsv)" this gives "*.tsv", and the filter entry becomes the name, a
          // bar, then "*.tsv".
          string ext = item.Name.Substring(item.Name.IndexOf('(') + 1).TrimEnd(')');
          filter = (filter == null ? "" : filter + "|") + item.Name + "|" + ext;
          if (item.Name == AlnoRio.Properties.Settings.Default.Export_PrevSaveFileType) {
            // Trimming the asterisks turns "*.tsv" into ".tsv" for the file name.
            defaultName += ext.Trim('*');
          }
        }
        dialog.Filter = filter;
        dialog.FileName = defaultName;
        dialog.RestoreDirectory = true;
        // FilterIndex counts from 1, so the list index is shifted up by one here and back down
        // after the dialog.
        dialog.FilterIndex = ExportFormatInfo.ExportSaveFormat.GetIndex(AlnoRio.Properties.Settings.Default.Export_PrevSaveFileType) + 1;

        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
          // Stored before ExecSave runs, because ExecSave takes its format from this setting and
          // not from the dialog.
          AlnoRio.Properties.Settings.Default.Export_PrevSaveFileType = ExportFormatInfo.ExportSaveFormat.AllItems[dialog.FilterIndex - 1].Name;
          ret = ExportFormatInfo.ExecSave(result, dialog.FileName);
        } else {
          ret = false;
        }
      }
      return ret;
    }

    internal static bool ExecSave(GrepResult result, string filename) {
      var fmt = ExportFormatInfo.ExportSaveFormat.FromName(AlnoRio.Properties.Settings.Default.Export_PrevSaveFileType);
      try {
        string exportText = fmt.CreateExportText(result);
        if (string.IsNullOrEmpty(filename)) {
          // ファイル名未設定時は標準出力
          Console.Write(exportText);
        } else {
          // Cloning gives a writable copy, so the fallback can be set without changing the
          // encoding that GetEncoding returned; characters the encoding cannot hold are written as
          // "?".
          Encoding enc = (Encoding)fmt.CharCode.GetEncoding().Clone();
          enc.EncoderFallback = new EncoderReplacementFallback("?");
          using (StreamWriter sw = new StreamWriter(filename, false, enc)) {
            sw.Write(exportText);
          }
        }
        return true;
      } catch (Exception ex) {
        System.Windows.Forms.MessageBox.Show("ファイル出力に失敗しました：" + ex.Message, "検索結果保存", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        return false;
      }
    }

    /// <summary>
    /// Collapses each run of NUL characters into one newline. When tagEscape is set, it replaces
    /// "&lt;", any spaces and a following !, html, head, script, body or table with "≪" and that
    /// word, so "&lt; Script" becomes "≪Script". Finally it trims trailing newline characters.
    /// </summary>
    internal static string escape(string original, bool tagEscape) {
      string ret = original;
      if (ret.IndexOf('\0') >= 0) {
        ret = Regex.Replace(ret, "[\\u0000]{1,}", "\n");
      }
      if (tagEscape && ret.IndexOf('<') >= 0) {
        ret = Regex.Replace(ret, @"< *(\!|html|head|script|body|table)", "≪$1", RegexOptions.IgnoreCase);
      }

      // 末尾の改行コードはカット
      return ret.TrimEnd(ConfigHelper.NEWLINE_CHAR);
    }

    /// <summary>
    /// Writes the condition block, a blank line, the file section or a no-files note, then the
    /// match section only when there are matches; rows are numbered from 1.
    /// </summary>
    internal static string ToTsvText(GrepResult result) {
      StringBuilder sb = new StringBuilder(ToTsvGrepHeader(result));
      sb.AppendLine();

      if (0 < result.Files.Count) {
        sb.AppendLine(ToTsvTextFileHeader(result));
        for (int fileIndex = 0; fileIndex < result.Files.Count; fileIndex++) {
          sb.AppendLine(ToTsvText(fileIndex, result.Files.Values[fileIndex], false));
        }
        sb.AppendLine();
      } else {
        sb.AppendLine("※対象ファイルがありません。");
      }
      if (0 < result.Matches.Count) {
        sb.AppendLine(ToTsvTextMatchHeader(result));
        for (int grepIndex = 0; grepIndex < result.Matches.Count; grepIndex++) {
          sb.AppendLine(ToTsvText(grepIndex, result.Matches.Values[grepIndex], result, false));
        }
      }
      return sb.ToString();
    }

    /// <summary>
    /// Aligns the second column by padding each first value with spaces up to the widest Shift JIS
    /// byte count, which counts a full-width character as two. For example, "No" (2 bytes) beside
    /// "検索" (4 bytes) gets two spaces. Rows with fewer than two values get no tab.
    /// </summary>
    internal static string ToTsvGrepHeader(GrepResult result) {
      StringBuilder sb = new StringBuilder();
      var fileItems = result.createExportItem();
      int wide = 0;
      foreach (var subitem in fileItems) {
        if (1 <= subitem.Length) {
          wide = Math.Max(wide, CharCode.SJIS.GetEncoding().GetByteCount(subitem[0]));
        }
      }
      foreach (var item in fileItems) {
        if (1 <= item.Length) {
          int gap = wide - CharCode.SJIS.GetEncoding().GetByteCount(item[0]);
          sb.Append(item[0]);
          if (0 < gap) {
            sb.Append(' ', gap);
          }
        }
        if (2 <= item.Length) {
          sb.Append('\t');
          sb.Append(item[1]);
        }
        sb.AppendLine();
      }

      return sb.ToString();
    }
    internal static string ToTsvTextFileHeader(GrepResult result) {
      return ToTsvText("[ファイル一覧]", "No", result.Cond.GrepMode.createFileColumnTextHeader(), false);
    }
    internal static string ToTsvText(int index, FoundFile file, bool escapeTag) {
      return ToTsvText("ファイル", (index + 1).ToString(), file.createItem(true), escapeTag);
    }
    internal static string ToTsvTextMatchHeader(GrepResult result) {
      return ToTsvText("[" + result.Cond.GrepMode.MatchName + "一覧]", "No", result.Cond.GrepMode.createMatchColumnTextHeader(), false);
    }
    internal static string ToTsvText(int index, FoundMatch match, GrepResult result, bool escapeTag) {
      return ToTsvText(result.Cond.GrepMode.MatchName, (index + 1).ToString(), match.createItem(true), escapeTag);
    }
    /// <summary>
    /// Builds one row as type, number and values joined by tabs; a null or empty value leaves an
    /// empty cell.
    /// </summary>
    internal static string ToTsvText(string typeName, string index, string[] values, bool escapeTag) {
      StringBuilder sbOutput = new StringBuilder(typeName);
      sbOutput.Append('\t');
      sbOutput.Append(index);

      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < values.Length; i++) {
        sbOutput.Append('\t');
        if (!String.IsNullOrEmpty(values[i])) {
          sb.Length = 0;
          var text = escape(values[i], escapeTag);
          // Tabs inside a value become spaces up to the next Tsv_Tabindent stop. Full-width
          // characters count two columns, and a line break restarts the count, so with a width of
          // 4, "ab\tc" becomes "ab  c".
          if (text.IndexOf('\t') >= 0) {
            int pos = 0;
            for (int j = 0; j < text.Length; j++) {
              char c = text[j];
              switch (c) {
                case '\t':
                  sb.Append(' ', (Properties.Settings.Default.Tsv_Tabindent - (pos % Properties.Settings.Default.Tsv_Tabindent)));
                  pos = 0;
                  continue;
                case '\r':
                case '\n':
                  sb.Append(c);
                  pos = 0;
                  continue;
              }
              sb.Append(c);
              pos++;
              if (ConvZenHanUtil.IsZenkaku(c)) {
                pos++;
              }
            }
          } else {
            sb.Append(text);
          }

          // A value with a line break is normalised to CRLF, its double quotes are doubled and it
          // is wrapped in quotes, so one quoted cell can span several lines.
          if (text.IndexOfAny(AlnoRio.util.ConfigHelper.NEWLINE_CHAR) >= 0) {
            sb.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n");
            sb.Replace("\"", "\"\"");
            sbOutput.Append('"').Append(sb).Append('"');
          } else {
            sbOutput.Append(sb);
          }
        }
      }

      return sbOutput.ToString();
    }
    /// <summary>
    /// Writes the conditions as "#key=value" lines, then a "#grep -c" block with one count line per
    /// file, then a "#grep -n" block with the lines of each match.
    /// </summary>
    internal static string ToUnixGrepText(GrepResult result) {
      StringBuilder sb = new StringBuilder();
      var fileItems = result.createExportItem();
      foreach (var item in fileItems) {
        if (2 <= item.Length) {
          sb.Append("#").Append(item[0]).Append('=').Append(item[1]);
        }
        sb.AppendLine();
      }
      sb.AppendLine();

      sb.AppendLine("#grep -c");
      foreach (FoundFile file in result.Files.Values) {
        sb.AppendLine(ToUnixGrepText(file));
      }
      sb.AppendLine();

      sb.AppendLine("#grep -n");
      foreach (FoundMatch match in result.Matches.Values) {
        sb.AppendLine(ToUnixGrepText(match, false));
      }
      return sb.ToString();
    }
    internal static string ToUnixGrepText(FoundFile file) {
      StringBuilder sb = new StringBuilder();
      sb.Append(file.FolderName + file.Name + ":");
      // Shows the file's Result text after a space when it is set; otherwise it shows the match
      // count, or nothing when Matches is null.
      sb.Append(file.Result != null ? " " + file.Result : file.Matches == null ? "" : file.Matches.Count.ToString("0"));

      return sb.ToString();
    }
    internal static string ToUnixGrepText(FoundMatch match, bool escapeTag) {
      var outputText = escape(match.LineText, escapeTag);
      // escape trims a trailing line break, so the 【改行】 marker records that the line had one.
      if (match.LineText.Length > 0 && match.LineText.LastIndexOfAny(AlnoRio.util.ConfigHelper.NEWLINE_CHAR) == match.LineText.Length - 1) {
        outputText += "【改行】";
      }

      if (outputText.IndexOfAny(AlnoRio.util.ConfigHelper.NEWLINE_CHAR) >= 0) {
        StringBuilder sb = new StringBuilder();
        // CRLF is folded to CR first so that each break splits only once. Each part gets its own
        // row numbered up from LineNo, the first written as ": 10:" and later ones as ":+11:".
        string[] lines = outputText.Replace("\r\n", "\r").Split(AlnoRio.util.ConfigHelper.NEWLINE_CHAR);
        for (int rindex = 0; rindex < lines.Length; rindex++) {
          sb.Append(match.File.FolderName + match.File.Name);
          sb.Append(":" + (rindex == 0 ? " " : "+") + (match.LineNo + rindex).ToString() + ":");
          sb.Append(lines[rindex]);
          sb.AppendLine();
        }
        return sb.ToString();
      }
      // A single-line match gives "path: line:text", with the folder name and file name joined
      // directly.
      return match.File.FolderName + match.File.Name + ":" + " " + match.LineNo.ToString() + ":" + outputText;
    }
  }
}
