/*
 * Rewrites whitespace runs in text toward one of two indentation targets, tabs or spaces. Convert
 * scans the text once, copying characters into a builder while tracking where the current line
 * starts. Each run of tabs, spaces and, when enabled, full-width spaces is measured in columns.
 * The run is then re-emitted as the target indentation, dropped when it ends a line, or copied
 * unchanged. Changes go into the ref state flags and the file's empty-line counter, which
 * ConvertResult passes on to the file.
 */
using System;
using System.Text;
using AlnoRio.data;
using AlnoRio.conv;

namespace AlnoRio.conv {
    class IndentConvInfo : BaseCode {
        internal static readonly IndentConvInfo TAB = new IndentConvInfo("TABに統一", FileStateEnum.INDENT_TAB);
        internal static readonly IndentConvInfo SPACE = new IndentConvInfo("SPACEに統一", FileStateEnum.INDENT_SPACE);
        internal static Def<IndentConvInfo> ALLDef = new Def<IndentConvInfo>(new IndentConvInfo[] { TAB, SPACE });

        internal readonly FileStateEnum IndentState;

        internal IndentConvInfo(string name, FileStateEnum indentState)
            : base(name) {
            IndentState = indentState;
        }

        internal string Convert(FoundFile file, string text, ref FileStateEnum state, bool ConvIndent, int IndentChars, bool ReplaceZenkakuSpace, bool RemoveTailIndent, bool EmptyIndentOnly) {
            // When full-width replacement is off, convSpace is an ordinary space, so full-width
            // spaces then neither start nor extend a run.
            char convSpace = (ReplaceZenkakuSpace ? '　' : ' ');
            StringBuilder result = new StringBuilder(text.Length);
            int i = 0;
            int curLineStart = 0;
            while (i < text.Length) {
                char c = text[i];
                if (c == ' ' || c == '\t' || c==convSpace) {
                    int indentStart = i;
                    bool changed = false;
                    int tabs = 0;
                    // Leading tabs are counted first; a run that starts with a space skips this
                    // phase.
                    if (c == '\t'){
                        do {
                            tabs++;
                            i++;
                            if (i == text.Length) break;
                            c = text[i];
                        }while(c=='\t');
                    }
                    int spaces = 0;
                    if(c == ' ' || c==convSpace){
                        while(true){
                            // A full-width space counts as two columns and marks the run changed.
                            // A tab after spaces folds them into the tab count: with IndentChars
                            // 4, three spaces then a tab add one tab, and five spaces then a tab
                            // add two. IndentChars must be positive for these divisions.
                            if (c == ' ') {
                                spaces++;
                            } else if(c==convSpace){
                                changed = true;spaces+=2;
                            } else if (c == '\t') {
                                changed = true;
                                tabs += (spaces / IndentChars) + 1;
                                spaces = 0;
                            } else break;
                            i++;
                            if (i == text.Length) break;
                            c = text[i];
                        }
                    }
                    // True when the run ends the text or is followed by a line break, so it is
                    // trailing whitespace or a whitespace-only line.
                    bool lineTail = i == text.Length || c == '\r' || c == '\n';
                    // Only a run that starts exactly at the line start is treated as indentation.
                    if (curLineStart == indentStart) {
                        if (ConvIndent) {
                            // The run is rewritten if it held a full-width space or a tab after
                            // spaces. It is also rewritten for SPACE when any tab is present, and
                            // for TAB when there is at least a full tab's width of spaces.
                            if (changed
                                || (this == SPACE && tabs > 0)
                                || (this == TAB && spaces >= IndentChars)
                                ) {
                                state |= FileStateEnum.UPD_Replaced | FileStateEnum.UPD_Updated | FileStateEnum.CONV_Indent;
                                if (lineTail) {
                                    // On a whitespace-only line with EmptyIndentOnly, the run is
                                    // dropped entirely and counted as a changed empty line.
                                    if (EmptyIndentOnly) {
                                        state |= FileStateEnum.CONV_EmptyLineChanged;
                                        file.emptyLines++;
                                        goto EndWhile;
                                    }
                                }
                                // The run becomes a column count and is re-emitted. With
                                // IndentChars 4, one tab plus six spaces make 10 columns: 2 tabs
                                // and 2 spaces for TAB, or 10 spaces for SPACE.
                                spaces += tabs * IndentChars;
                                if (this == TAB && spaces >= IndentChars) {
                                    result.Append('\t', spaces / IndentChars);
                                    spaces %= IndentChars;
                                }
                                if (spaces > 0) result.Append(' ', spaces);
                                goto EndWhile;
                            }
                        }
                    }
                    // Runs not rewritten above are dropped when they trail a non-empty line with
                    // RemoveTailIndent set, or fill a whitespace-only line with EmptyIndentOnly
                    // set; otherwise they are copied verbatim.
                    if (lineTail && RemoveTailIndent && curLineStart < indentStart) {
                        state |= FileStateEnum.UPD_Replaced | FileStateEnum.UPD_Updated | FileStateEnum.CONV_LineTail;
                    } else if (lineTail && EmptyIndentOnly && curLineStart == indentStart) {
                        state |= FileStateEnum.UPD_Replaced | FileStateEnum.UPD_Updated | FileStateEnum.CONV_LineTail | FileStateEnum.CONV_EmptyLineChanged;
                        file.emptyLines++;
                    } else {
                        result.Append(text, indentStart, i - indentStart);
                    }
                }
                // After a run, c holds the character that ended it, and that character is appended
                // below unless the text has ended.
                EndWhile:
                if (i == text.Length) break;
                result.Append(c);
                i++;
                // Either break character moves the line start past it, so CRLF moves it twice and
                // ends after the LF.
                if (c == '\r' || c == '\n') {
                    curLineStart = i;
                }
            }
            // Result is overwritten only when indentation was converted and Result is already
            // non-null.
            if ((state & FileStateEnum.CONV_Indent) == FileStateEnum.CONV_Indent && file.Result != null) {
                file.Result = @">" + Name + @"(" + IndentChars + "文字)";
            }
            return result.ToString();
        }
    }
}
