/*
 * Gathers fixed lists of named choices for a split-panel option, the copy dialog's operations and
 * the hash algorithm selection. Each list is a Def of BaseCode items built only from display
 * strings, so the items carry no behaviour beyond their names.
 */
using AlnoRio.util;
using AlnoRio.@file;
using AlnoRio.data;

namespace AlnoRio.data {
  class Def {
    /// <summary>
    /// メイン画面の画面分割時固定対象設定
    /// </summary>
    internal static readonly Def<BaseCode> MainForm_FixSplitPanel = new Def<BaseCode>(
      new BaseCode("比率で拡大縮小"),
      new BaseCode("一覧幅を固定"),
      new BaseCode("プレビュー幅を固定")
      );
    /// <summary>
    /// 「コピー対象ファイル」選択ダイアログの種別定義
    /// </summary>
    internal static readonly Def<BaseCode> List_Copy_Operation = new Def<BaseCode>(
      new BaseCode("フルパスをコピー"),
      new BaseCode("ファイル名をコピー"),
      new BaseCode("選択ファイル自体をコピー"),
      new BaseCode("UnixGrep形式でコピー"),
      new BaseCode("TSVタブ区切り形式でコピー"),
      new BaseCode("TSV(列ヘッダ付き)でコピー")
      );
    /// <summary>
    /// 検索画面「ハッシュ値対象」選択の参照接頭辞定義
    /// </summary>
    internal static readonly Def<BaseCode> HashAlgorithm = new Def<BaseCode>(
      new BaseCode("MD5"),
      new BaseCode("SHA1"),
      new BaseCode("SHA256"),
      new BaseCode("SHA384"),
      new BaseCode("SHA512")
      );
  }
}
