/*
 * Converts a file's text to one line-break style and applies a file-tail rule, recording each
 * change as flags in a caller-supplied FileStateEnum. Convert first normalises every break to
 * "\n", then rewrites it to this instance's EolText. It then adds, collapses or strips trailing
 * breaks, using TrimFileTail to adjust the FoundFile's line counts.
 */
using System;
using System.Runtime.CompilerServices;
using AlnoRio.data;
using AlnoRio.util;

namespace AlnoRio.conv
{
    class LineBreakInfo: BaseCode
    {
        internal readonly string EolText;
        internal readonly FileStateEnum EolState;

        /// <summary>
        /// Choices for the file tail: ADDEOL ensures a final break, ADDEOL2 also collapses trailing
        /// blank lines into one break, and REMOVEEOL strips trailing breaks.
        /// </summary>
        internal class FileTailInfo: BaseCode
        {
            internal FileTailInfo(string name): base(name) { }
            internal static readonly LineBreakInfo.FileTailInfo ADDEOL = new FileTailInfo("改行終わりに統一");
            internal static readonly LineBreakInfo.FileTailInfo ADDEOL2 = new FileTailInfo("改行終わり(空行除去)");
            internal static readonly LineBreakInfo.FileTailInfo REMOVEEOL = new FileTailInfo("改行除去");

            internal static Def<LineBreakInfo.FileTailInfo> ALLDef = new Def<LineBreakInfo.FileTailInfo>(new LineBreakInfo.FileTailInfo[] {
                ADDEOL, ADDEOL2, REMOVEEOL
            });
        }
        internal static readonly LineBreakInfo CRLF = new LineBreakInfo("CRLF", "\r\n", FileStateEnum.EOL_CRLF);
        internal static readonly LineBreakInfo LF = new LineBreakInfo("LF", "\n", FileStateEnum.EOL_LF);
        internal static readonly LineBreakInfo CR = new LineBreakInfo("CR", "\r", FileStateEnum.EOL_CR);

        internal static Def<LineBreakInfo> ALLDef = new Def<LineBreakInfo>(new LineBreakInfo[] {
            CRLF, LF, CR
        });

        private LineBreakInfo(string name, string eolText, FileStateEnum eolState)
            : base(name) {
            EolText = eolText;
            EolState = eolState;
        }

        /// <summary>
        /// Flags are only OR-ed into state, so earlier flags are kept.
        /// </summary>
        internal string Convert(FoundFile file, string text, ref FileStateEnum state, FileTailInfo filetail) {
            string ret = text.Replace("\r\n", "\n").Replace('\r', '\n');
            if (this != LF) {
                ret = ret.Replace("\n", this.EolText);
            }
            // A length change means break counts changed width, e.g. "a\r\nb" to LF gives 4→3
            // characters, so the text counts as updated.
            if (ret.Length != text.Length) {
                state |= FileStateEnum.CONV_LineBreak | this.EolState | FileStateEnum.UPD_Replaced | FileStateEnum.UPD_Updated;
            } else if (EolText.Length == 1 && ret != text) {
                state |= FileStateEnum.CONV_LineBreak | this.EolState | FileStateEnum.UPD_Replaced;
            }

            // 改行が付加／集約されるなら、その旨表示する。
            if (filetail == FileTailInfo.REMOVEEOL) {
                if (ret.EndsWith(EolText)) {
                    ret = TrimFileTail(file, ret, ref state);
                    state |= FileStateEnum.EOF_NotEOL;
                }
            } else if (!ret.EndsWith(this.EolText)) {
                ret += this.EolText;
                state |= FileStateEnum.UPD_Replaced | FileStateEnum.CONV_FileTail;
            } else if (filetail == FileTailInfo.ADDEOL2 && ret.EndsWith(this.EolText + this.EolText)) {
                // Trims every trailing break and then re-adds exactly one.
                ret = TrimFileTail(file, ret, ref state) + this.EolText;
            }
            return ret;
        }

        string TrimFileTail(FoundFile file, string text, ref FileStateEnum state) {
            int preLen = text.Length;
            string ret = text.TrimEnd(ConfigHelper.NEWLINE_CHAR);
            state |= FileStateEnum.UPD_Replaced | FileStateEnum.CONV_FileTail;

            // The -1 leaves out the break that ends the last content line, e.g. CRLF text ending
            // "x\r\n\r\n\r\n" trims 6 characters, so 6/2-1 = 2 blank lines are removed.
            int shrinkLines = (preLen - ret.Length) / this.EolText.Length - 1;
            if (shrinkLines > 0) {
                file.TotalLines -= shrinkLines;
                file.emptyLines -= shrinkLines;
                state |= FileStateEnum.CONV_EmptyLineChanged | FileStateEnum.CONV_TotalLineChanged;
            }
            return ret;
        }
    }
}
