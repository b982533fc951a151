/*
 * Runs a regular expression over a text buffer line by line or across the whole text, and adds
 * each hit to file.Matches; a fourth class scans indentation and line terminators and writes a
 * summary instead. Each class overrides grepMain and loops while nextPos < textsize, calling
 * detectLine to move lineStartPos, indentEndPos, lineEndPos and nextPos to the next line. Matching
 * runs on text, but the shown line text is cut from originalText at the same offsets, so the two
 * strings must share index positions.
 */
using System;
using System.Text.RegularExpressions;

using AlnoRio.data;

namespace AlnoRio.grep
{
  /// <summary>
  /// 行単位のGrep
  /// </summary>
  class LineGrep : GrepBase
  {
    internal LineGrep(GrepCond cond) : base(cond) { }

    protected override void grepMain()
    {
      // indentEndPos < lineEndPos means something follows the indentation. With canSkipEmptyLine
      // false, any line with at least one character is searched, but a zero-length line never is.
      while (nextPos < textsize)
      {
        //行の位置情報
        detectLine();

        //空行でないか「空行スキップ無し」なら
        if (indentEndPos < lineEndPos || !canSkipEmptyLine && lineStartPos < lineEndPos)
        {
          //行全体を検索対象とする
          Match m = regex.Match(text, lineStartPos, lineEndPos - lineStartPos);
          //マッチした場合
          if (m != null && m.Success)
          {
            // Match(text, start, length) limits the search to this line, so a hit never crosses
            // the terminator; only the first hit per line is recorded.
            string lineText = originalText.Substring(lineStartPos, lineEndPos - lineStartPos);
            file.Matches.Add(createFoundLine(m, lineText, totalLines));
          }
        }
      }
    }

  }

  /// <summary>
  /// 行単位のOnlyMatch時用のGrep
  /// </summary>
  class LineAllGrep : GrepBase
  {
    internal LineAllGrep(GrepCond cond) : base(cond) { }

    protected override void grepMain()
    {
      while (nextPos < textsize)
      {
        //行の位置情報
        detectLine();

        //空行でないか「空行スキップ無し」なら
        if (indentEndPos < lineEndPos || !canSkipEmptyLine && lineStartPos < lineEndPos)
        {
          //行全体を検索対象とする
          Match m = regex.Match(text, lineStartPos, lineEndPos - lineStartPos);
          //マッチした場合
          if (m != null && m.Success)
          {
            string lineText = originalText.Substring(lineStartPos, lineEndPos - lineStartPos);
            // NextMatch stays within the same line range, so each further hit becomes its own
            // entry with the same lineText and line number.
            while (m.Success)
            {
              file.Matches.Add(createFoundLine(m, lineText, totalLines));
              m = m.NextMatch();
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// 行区切りのインデントの調査用GREP
  /// </summary>
  class LineInspectGrep : GrepBase
  {
    /// <summary>
    /// When true, only the line scan and the Remarks count run; Matches is nulled and Result is
    /// left unset.
    /// </summary>
    private bool isPreRead;

    internal LineInspectGrep(bool isScan)
    {
      isPreRead = isScan;
    }

    protected override void grepMain()
    {
      // Non-text files get null Matches and a remark, and no counts are computed.
      if (!(file.CharCode is AlnoRio.file.CharCode.Text))
      {
        file.Matches = null;
        file.Remarks = "非テキストファイル";
        return;
      }

      // インデントのみ行数
      int indentOnly = 0;
      // インデント文字幅の先行読み
      int[] indentCount = new int[10];
      // 行区切りの先行読み
      int prevSeqLen = 0;

      // indentCount[0] counts lines whose indent starts with a tab; indentCount[i] for 1..9 counts
      // other indented lines whose width is divisible by i, so slot 1 holds all of them. Example:
      // width 8 adds to slots 1, 2, 4 and 8.
      while (nextPos < textsize)
      {
        //行の位置情報
        detectLine();
        
        if (lineEndPos == indentEndPos && indentEndPos > lineStartPos)
        {
          indentOnly++;
        }

        //行頭インデント文字カウント
        if (indentEndPos > lineStartPos)
        {
          if (text[lineStartPos] == '\t')
          {
            indentCount[0]++;
          }
          else
          {
            int width = indentEndPos - lineStartPos;
            for(int i = 1; i < 10; i++)
            {
              if (width % i == 0)
              {
                indentCount[i]++;
              }
            }
          }
        }

        //行内インデント文字混在
        if (indentEndPos > lineStartPos
          && (indentEol & FileStateEnum.INDENT_MIXED) == FileStateEnum.INDENT_MIXED)
        { 
          // Runs only when indentEol carries INDENT_MIXED, and flags a space that comes before the
          // indent's last tab. LastIndexOf searches backward over the indent only and gives -1
          // when there is no tab, so the test then fails.
          int spacePos = text.IndexOf(' ', lineStartPos, indentEndPos - lineStartPos);
          if (spacePos >= 0 && spacePos < text.LastIndexOf('\t', indentEndPos-1, indentEndPos - lineStartPos))
          {
            var lineText = originalText.Substring(lineStartPos, lineEndPos - lineStartPos);
            var f = new FoundMatch(file,
                            lineStartPos, totalLines, 0,
                            indentEndPos - lineStartPos, lineText, location,
                            "行内インデント文字混在");
            file.Matches.Add(f);
          }
        }

        // 現在行の行区切り長
        int curSeqLen = nextPos - lineEndPos;
        // 改行文字不一致
        if (prevSeqLen > 0 && curSeqLen > 0
          && ! (prevSeqLen == curSeqLen && text[lineStartPos-1] == text[nextPos-1]))
        {
          // The gap from lineEndPos to nextPos is the terminator length, and a change in that
          // length or in its last char is reported. Example: CRLF then LF alone gives lengths 2
          // and 1, labelled LF. A first line or an unterminated line has no previous length and is
          // skipped.
          string crlf = "【"
                      + (text[nextPos - curSeqLen] == '\r' ? "CR" : "")
                      + (text[nextPos - 1] == '\n' ? "LF" : (text[nextPos - 1] == '\0' ? "NUL":""))
                      + "】";
          var lineText = originalText.Substring(lineStartPos, lineEndPos - lineStartPos + curSeqLen);
          var f = new FoundMatch(file,
                          lineEndPos, totalLines, lineEndPos - lineStartPos,
                          curSeqLen, lineText, location,
                          "改行文字不一致" + crlf);
          file.Matches.Add(f);
        }
        // A zero here makes the next line skip the comparison.
        prevSeqLen = curSeqLen;
      }

      file.Remarks = "インデントのみ行数=" + indentOnly;

      //先読みの場合はリターン
      if (isPreRead)
      {
        file.Matches = null;
        return;
      }

      // Mixed indent wins, then any tab lines, then space only. Example: 30 tab and 10 space lines
      // give TAB at 100*30/40 = 75%.
      if ((indentEol & FileStateEnum.INDENT_MIXED) != 0)
      {
        file.Result = "SPACE/TAB混在インデント行あり";
      }
      else if (indentCount[0] > 0)
      {
        if (indentCount[1] == 0)
        {
          file.Result = "TABインデント";
        }
        else
        {
          if (indentCount[0] > indentCount[1])
          {
            file.Result = "TABインデント(SPACE行あり),TAB率" + (100 * indentCount[0] / (indentCount[0] + indentCount[1])) + "%";
          }
          else
          {
            file.Result = "SPACEインデント(TAB行あり),SPACE率" + (100 * indentCount[1] / (indentCount[0] + indentCount[1])) + "%";
          }
        }
      }
      else if (indentCount[1] > 0)
      {
        string category = "";
        // Width 6 is dropped when 4 fits more lines than 3, and width 8 (or 4) is dropped when
        // lines not fitting it outnumber eight times those not fitting 4 (or 2).
        if (indentCount[3] < indentCount[4])
        {
          indentCount[6] = 0;
        }
        if ((indentCount[1] - indentCount[4])*8 < indentCount[1] - indentCount[8])
        {
          indentCount[8] = 0;
        }
        if ((indentCount[1] - indentCount[2])*8 < indentCount[1] - indentCount[4])
        {
          indentCount[4] = 0;
        }
        // Later widths overwrite category, so the largest width above 75% wins. Example: 100 lines
        // that are all multiples of 4, half of them of 8: slot 8 is cleared (0 < 50), slot 4 is
        // kept, and the result is 4 characters at 100%.
        for (int i = 2; i < 10; i++)
        {
          int rate = 100 * indentCount[i] / indentCount[1];
          if (rate > 75)
          {
            category = "(" + i + "文字)," + rate + "%";
          }
        }
        if (!string.IsNullOrEmpty(category))
        {
          file.Result = "SPACEインデント" + category;
        }
        else
        {
          file.Result = "SPACEインデント";
        }
      }
      else
      {
        file.Result = "インデントなし";
      }
    }
  }

  /// <summary>
  /// マルチラインモードのGrep
  /// </summary>
  class MultiLineGrep : GrepBase
  {
    internal MultiLineGrep(GrepCond cond) : base(cond) { }

    protected override void grepMain()
    {
      //Matchオブジェクト
      Match m = regex.Match(text);
      // A single regex pass covers the whole text. Each match is reported on the line where it
      // starts, because match positions only increase.
      while (nextPos < textsize)
      {
        //行の位置情報
        detectLine();

        //行内で始まる一致箇所がある間
        while (m != null && m.Success && m.Index >= lineStartPos && m.Index < nextPos)
        {
          int mLastIndex = m.Index + m.Length;
          // A match that starts inside the terminator is extended at least to nextPos, so the
          // following line is shown too.
          if (m.Index >= lineEndPos)
          {
            //一致箇所が改行文字から始まる場合は次の行まで含める
            mLastIndex = Math.Max(mLastIndex, nextPos);
          }

          //一致箇所の行末位置
          int matchEndIndex = text.IndexOfAny(new char[] { '\r', '\n', '\0' }, mLastIndex);
          if (matchEndIndex == -1)
            matchEndIndex = textsize;

          string lineText = originalText.Substring(lineStartPos, matchEndIndex - lineStartPos);
          file.Matches.Add(createFoundLine(m, lineText, totalLines));

          m = m.NextMatch();
        }
      }
    }
  }
}
