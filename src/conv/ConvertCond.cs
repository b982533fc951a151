/*
 * Holds one set of conversion settings and turns it into config text and back. ToFileString writes
 * each option through ConfigHelper.ToConfigLine. FromText parses that text with ConfigHelper and
 * rebuilds the same fields, using the extra boolean written beside a value to restore its Conv
 * flag.
 */
using System;
using AlnoRio.data;
using AlnoRio.util;
using AlnoRio.@file;

namespace AlnoRio.conv {
  class ConvertCond {
    /// <summary>
    /// 文字コード変換（NotCheckedは所定ファイルのみ変換）
    /// </summary>
    internal bool ConvCharCode { get; set; }
    internal CharCode.Text NewCharCode { get; set; }

    /// <summary>
    /// 改行コード変換（NotCheckedは所定ファイルのみ変換）
    /// </summary>
    internal bool ConvLineBreak { get; set; }
    internal LineBreakInfo NewLineBreak { get; set; }

    /// <summary>
    /// ファイル末尾変換（NotCheckedは所定ファイルのみ変換）
    /// </summary>
    internal bool ConvFileTail { get; set; }
    internal LineBreakInfo.FileTailInfo NewFileTail { get; set; }

    /// <summary>
    /// インデント置換（詳細条件はConverterのデフォルト値を参照）
    /// </summary>
    internal bool ConvIndent { get; set; }
    internal IndentConvInfo NewIndent { get; set; }
    internal int IndentChars { get; set; }
    internal bool ConvZenkakuSpaceIndent { get; set; }
    internal bool RemoveTailIndent { get; set; }
    internal bool EmptyIndentOnly { get; set; }

    /// <summary>
    /// 更新日時調整
    /// </summary>
    private DateTime timeStampValue;
    internal TimestampInfo TimeStampType { get; set; }
    /// <summary>
    /// Only the parsed time is stored, not the text. Text that fails DateTime.TryParse becomes
    /// DateTime.MinValue, which the getter shows as an empty string, so an empty or bad value
    /// round-trips as empty.
    /// </summary>
    internal string TimeStampText {
      get {
        return timeStampValue == DateTime.MinValue ? "" : timeStampValue.ToString("yyyy/MM/dd HH:mm:ss");
      }
      set {
        if (!DateTime.TryParse(value, out timeStampValue)) {
          timeStampValue = DateTime.MinValue;
        }
      }
    }
    /// <summary>
    /// Gives the parsed time; DateTime.MinValue means no valid value was set.
    /// </summary>
    internal DateTime getTimeStampValue() { return timeStampValue; }
    internal bool TimeStampAll { get; set; }

    /// <summary>
    /// バックアップ設定
    /// </summary>
    internal BackupInfo BackupType { get; set; }
    /// <summary>
    /// Raw folder text, kept as entered even when BackupType needs no folder.
    /// </summary>
    internal string BackupFolderNameText { get; set; }

    /// <summary>
    /// Each key pairs with a read in FromText. The three-argument ToConfigLine calls add the flag
    /// that FromText reads back through the ref overload, so a key or overload changed here must
    /// change there too.
    /// </summary>
    internal string ToFileString() {
      return ConfigHelper.ToConfigLine("変換：文字コード", NewCharCode.Name, this.ConvCharCode)
      + ConfigHelper.ToConfigLine("変換：改行コード", NewLineBreak.Name, this.ConvLineBreak)
      + ConfigHelper.ToConfigLine("変換：ファイル末尾", NewFileTail.Name, this.ConvFileTail)
      + ConfigHelper.ToConfigLine("変換：インデント", NewIndent.Name, this.ConvIndent)
      + ConfigHelper.ToConfigLine("変換：インデント文字数", IndentChars.ToString())
      + ConfigHelper.ToConfigLine("変換：全角スペース整形", this.ConvZenkakuSpaceIndent)
      + ConfigHelper.ToConfigLine("変換：行末整形", this.RemoveTailIndent)
      + ConfigHelper.ToConfigLine("変換：インデントのみ行整形", this.EmptyIndentOnly)
      + ConfigHelper.ToConfigLine("変換：更新日時設定", TimeStampType.Name, TimeStampAll)
      + ConfigHelper.ToConfigLine("変換：更新日時値", TimeStampText)
      + ConfigHelper.ToConfigLine("変換：バックアップ設定", BackupType.Name)
      + ConfigHelper.ToConfigLine("変換：バックアップフォルダ", BackupFolderNameText);
    }

    internal static ConvertCond FromText(string text) {
      ConfigHelper hnxconfig = new ConfigHelper(text, ConfigHelper.ParseOption.DEFAULT);
      ConvertCond item = new ConvertCond();
      // Shared out-value: each GetStringValue call with ref check overwrites it, and it is copied
      // into the matching flag right after, so each read and its copy must stay adjacent.
      bool check = false;
      // 対象ファイル文字コードは「データ読込時に保持する情報」なので引き継がない

      // 文字コード
      item.NewCharCode = FileReader.TextOutputEncodingDef.FromName(hnxconfig.GetStringValue("変換：文字コード", ref check));
      item.ConvCharCode = check;

      // 改行コード
      item.NewLineBreak = LineBreakInfo.ALLDef.FromName(hnxconfig.GetStringValue("変換：改行コード", ref check));
      item.ConvLineBreak = check;

      // ファイル末尾
      item.NewFileTail = LineBreakInfo.FileTailInfo.ALLDef.FromName(hnxconfig.GetStringValue("変換：ファイル末尾", ref check));
      item.ConvFileTail = check;

      // インデント
      item.NewIndent = IndentConvInfo.ALLDef.FromName(hnxconfig.GetStringValue("変換：インデント", ref check));
      item.ConvIndent = check;
      string indentChars = hnxconfig.GetStringValue("変換：インデント文字数");
      // Only a single digit 0 to 9 is accepted. "10", "" or a letter falls back to the preview tab
      // width setting, whose sign only marks tab expansion.
      item.IndentChars = (indentChars.Length == 1 && Char.IsDigit(indentChars, 0)) ? int.Parse(indentChars) : Math.Abs(Properties.Settings.Default.Preview_Tabindent);
      // Booleans saved by the two-argument ToConfigLine are read back with GetBoolValue.
      item.ConvZenkakuSpaceIndent = hnxconfig.GetBoolValue("変換：全角スペース整形");
      item.RemoveTailIndent = hnxconfig.GetBoolValue("変換：行末整形");
      item.EmptyIndentOnly = hnxconfig.GetBoolValue("変換：インデントのみ行整形");

      // 更新日時処理
      item.TimeStampType = TimestampInfo.ALLDef.FromName(hnxconfig.GetStringValue("変換：更新日時設定", ref check));
      item.TimeStampAll = check;
      // Goes through the TimeStampText setter, so an unparsable value ends as DateTime.MinValue.
      item.TimeStampText = hnxconfig.GetStringValue("変換：更新日時値");

      // バックアップ設定
      item.BackupType = BackupInfo.ALLDef.FromName(hnxconfig.GetStringValue("変換：バックアップ設定"));
      item.BackupFolderNameText = hnxconfig.GetStringValue("変換：バックアップフォルダ");

      return item;
    }
  }
}
