/*
 * Scans a file's text line by line. It records indentation and line-ending styles, line counts and
 * the latest bracketed heading line, and it builds FoundMatch results from regex matches. Execute
 * resets all per-file state, converts the text with ConvZenHanUtil when asked, and calls the
 * virtual grepMain; the base version only walks the lines, and subclasses override it to search.
 * createFoundLine must be called while lineStartPos and location still describe the line that
 * holds the match. Line statistics are stored on the file only when the whole text was consumed
 * and the file is not binary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoRio.data;
using AlnoRio.file;
using System.Text.RegularExpressions;
using AlnoRio.util;

namespace AlnoRio.grep {
    internal class GrepBase : IDisposable {
        #region 定数

        protected const char CR = '\r';
        protected const char LF = '\n';
        protected const char SPACE = ' ';
        protected const char TAB = '\t';
        protected const char NUL = '\0';

        #endregion

        #region メンバ

        protected readonly Regex regex;
        protected readonly bool ignoreZenHan;
        protected readonly bool canSkipEmptyLine;
        protected readonly bool needCapture;

        #endregion

        /// <summary>
        /// Per-file scan state, reset by Execute. nextPos is the read cursor. lineStartPos,
        /// indentEndPos and lineEndPos mark the current line's start, the end of its leading
        /// whitespace, and its end before the terminator.
        /// </summary>
        protected FoundFile file;
        protected string text;
        protected string originalText;
        protected int textsize = 0;
        protected FileStateEnum indentEol;
        protected int totalLines = 0;
        protected int realLines = 0;
        protected int emptyLines = 0;
        protected int nextPos = 0;

        protected int lineStartPos = 0;
        protected int indentEndPos = 0;
        protected int lineEndPos = 0;

        /// <summary>
        /// The last heading line seen, copied into each new match as its default location.
        /// </summary>
        protected string location = "";

        protected GrepBase(GrepCond cond) {
            regex = cond.Keyword.GetRegexObject(cond.GrepMode);
            ignoreZenHan = cond.Keyword.KeywordIgnoreZenHan;
            string regexStr = regex.ToString();
            canSkipEmptyLine = (regexStr.IndexOf('\t') == -1 && regexStr.IndexOf(' ') == -1 &&
                regexStr.IndexOf("\\t") == -1 && regexStr.IndexOf("\\s") == -1 &&
                regexStr.IndexOf("\\x09") == -1 && regexStr.IndexOf("\\x20") == -1 &&
                regexStr.IndexOf("\\u0009") == -1 && regexStr.IndexOf("\\u0020") == -1);
            // Any named group in the pattern turns on the capture-group lookups in
            // createFoundLine.
            needCapture=regexStr.Contains("(?<");
        }

        /// <summary>
        /// Leaves regex and the pattern flags unset; this is used by subclasses that do not run a
        /// regex search.
        /// </summary>
        internal GrepBase() { }

        public void Dispose() {
        }


        /// <summary>
        /// GrepExec
        /// </summary>
        internal void Execute(FoundFile file, string text) {
            this.file = file;
            // Scanning runs on the converted text, while originalText keeps the input for captures
            // and heading detection.
            this.text = ignoreZenHan ? ConvZenHanUtil.ToHankaku(text, false) : text;
            this.originalText = text;  // キャプチャ用
            // A null text gives a size of -1, so the scan loop never runs and the line info below
            // is not stored.
            this.textsize = (text == null) ? -1 : text.Length;
            indentEol = FileStateEnum.none;
            totalLines = 0; realLines = 0; emptyLines = 0;
            nextPos = 0;
            location = "";
            if(file.Matches == null) file.Matches = new List<FoundMatch>(0);
            grepMain();
            // Line statistics are saved only after a complete scan of non-binary text.
            if(nextPos == textsize && file.CharCode is FileType.Bin == false) {
                file.setLinesInfo(indentEol, totalLines, realLines, emptyLines);
            }
        }

        protected virtual void grepMain() {
            while(nextPos < textsize) {
                detectLine();
            }
        }

        protected FoundMatch createFoundLine(Match match, string lineText, int lineNo) {
            // The match span defaults to the whole match. If a group named T, then 合致, then 合致文字列
            // succeeded, the first one that did narrows the span.
            int mPos = match.Index;
            int mLen = match.Length;
            Group matchGroup;
            if(needCapture) {
                matchGroup = match.Groups["T"];
                if(!matchGroup.Success) matchGroup = match.Groups["合致"];
                if(!matchGroup.Success) matchGroup = match.Groups["合致文字列"];
                if(matchGroup.Success) {
                    mPos = matchGroup.Index;
                    mLen = matchGroup.Length;
                }
            }
            // The column is measured from the current line's start. For example, a match at offset
            // 105 in a line that starts at 100 gives column 5.
            var fl = new FoundMatch(file, mPos, lineNo, mPos - lineStartPos, mLen, lineText);
            // 事前情報（直前の見出し行を設定）
            fl.Location = location;
            // 正規表現キャプチャグループ（名前付き）から情報取得
            if(needCapture) {
                // A successful L or 位置 group replaces the heading location, and an R or 備考 group
                // fills Remarks.
                Group g = match.Groups["L"];
                if(!g.Success) g = match.Groups["位置"];
                if(g.Success) fl.Location = g.ToString();
                g = match.Groups["R"];
                if(!g.Success) g = match.Groups["備考"];
                if(g.Success) fl.Remarks = g.ToString();
            }
            return fl;
        }

        // バッファから1行だけ取り出し、該当あれば検索・格納する
        protected void detectLine() {                        // 該当行1回処理
            lineStartPos = nextPos;                          // 行開始位置を記録
            if(nextPos == textsize) {// 残り０
                lineEndPos = nextPos;
                return;
            }

            char cur = text[nextPos];
            // Leading spaces followed by a tab, or leading tabs then spaces then a tab, add
            // INDENT_MIXED. Tabs followed only by spaces do not. For example, "\t  x" sets
            // INDENT_TAB alone, while "  \tx" sets INDENT_SPACE and INDENT_MIXED.
            if(cur == SPACE) {                      // first char is 'SP' | 00
                indentEol |= FileStateEnum.INDENT_SPACE;  // 行頭インデント情報記憶
                nextPos++;
                while(nextPos < textsize && text[nextPos] == SPACE) nextPos++;    // space ( '  ' ) [ -- if    ]       // 連続space読み飛ばし
                if(nextPos < textsize && text[nextPos] == TAB) {                  //           [ TAB ]        // spaceの後にtab(ちゃんぽん検査)
                    indentEol |= FileStateEnum.INDENT_MIXED;
                    while(nextPos < textsize && (text[nextPos] == SPACE || text[nextPos] == TAB)) nextPos++;  // 連続space・tab読み飛ばし
                }
            }else if(cur == TAB) {                  // first char is 'TAB'
                indentEol |= FileStateEnum.INDENT_TAB;
                nextPos++;
                while(nextPos < textsize) {                                       // tab ( --   <- with) if    ]       // 連続tab読み飛ばし
                    if(text[nextPos] != TAB) break;
                    nextPos++;
                }
                while(nextPos < textsize && text[nextPos] == SPACE) nextPos++;    // tab (      <- without) [ -- if ]  // tabの後のspace薄み飛ばし
                if(nextPos < textsize && text[nextPos] == TAB) {                  //           [ SP  ]       // tabとspaceのちゃんぽん(test_else+mix用)
                    indentEol |= FileStateEnum.INDENT_MIXED;
                    while(nextPos < textsize && (text[nextPos] == SPACE || text[nextPos] == TAB)) nextPos++;  // 連続読み飛ばし
                }
            }
            // Marks where content starts. foundLineEnd compares it with the line end to tell
            // content lines, whitespace-only lines and empty lines apart.
            indentEndPos = nextPos;                      // インデント末位置を記憶→空行判断に使用

            // 次の行ターミネータ・ファイル終端まで： \n | \0 | \r\n | \r
            while(nextPos < textsize) {
                switch(cur = text[nextPos]) {                                           // line-detection
                    case LF:   //  \n
                        foundLineEnd();
                        indentEol |= FileStateEnum.EOL_LF;
                        nextPos++;
                        return;

                    case NUL:  // \0
                        foundLineEnd();
                        while(nextPos < textsize && text[nextPos]==NUL) nextPos++;
                        indentEol |= FileStateEnum.EOL_NUL;
                        return;

                    case CR:   // \r
                        foundLineEnd();
                        if(nextPos + 1 < textsize && text[nextPos + 1] == LF) {
                            // Only CRLF-terminated lines are checked for headings. A line in
                            // originalText that starts with '[' and ends with ']', has no other
                            // bracket of either kind and contains no tab becomes the location, for
                            // example "[Setup]".
                            if(originalText[lineStartPos]=='[' &&
                                originalText[lineEndPos-1]==']' ){
                                string lineStr=originalText.Substring(lineStartPos,lineEndPos - lineStartPos);
                                if(lineStr.IndexOf('[',1)==-1 && 
                                    lineStr.IndexOf(']',0,lineStr.Length-1)==-1 &&
                                    lineStr.IndexOf(TAB)==-1){
                                    location = lineStr;
                                }
                            }
                            indentEol |= FileStateEnum.EOL_CRLF;
                            nextPos += 2;
                            return;
                        }
                        // A CR not followed by LF ends the line on its own.
                        indentEol |= FileStateEnum.EOL_CR;
                        nextPos++;
                        return;
                }
                nextPos++;
            }
            // 行終端なしの行だった。改行無しファイルであることの記憶
            foundLineEnd();
            // End of text was reached with no terminator; the last line still counts in the
            // totals.
            indentEol |= FileStateEnum.EOF_NotEOL;
        }

        private void foundLineEnd() {
            lineEndPos = nextPos;                     // この行終わり位置を記憶
            totalLines++;
            // A line with content after its indent is a real line; an empty line has neither
            // indent nor content. A whitespace-only line counts only in totalLines: for "  \n",
            // start is 0 and both indent end and line end are 2.
            if( lineEndPos > indentEndPos ) realLines++;
            else if( indentEndPos == lineStartPos ) emptyLines++;
        }
    }
}
