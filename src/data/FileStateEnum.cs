/*
 * Bit flags describing a file's state, grouped by prefix into line-ending, indentation, update and
 * conversion bits, so several can be combined in one value.
 */
using System;

namespace AlnoRio.data
{
    [Flags]
    enum FileStateEnum
    {
        none = 0x00,
        EOL_CR = 0x01,
        EOL_LF = 0x02,
        EOL_CRLF = 0x04,
        EOL_NUL = 0x08,
        EOF_NotEOL = 0x10,
        INDENT_TAB = 0x20,
        INDENT_SPACE = 0x40,
        INDENT_MIXED = 0x80,
        UPD_Deleted = 0x100,
        UPD_Renamed = 0x200,
        UPD_Replaced = 0x400,
        UPD_Updated = 0x800,
        UPD_TimeStamp = 0x1000,
        /// <summary>
        /// The conversion group starts at 0x10000, so 0x2000 to 0x8000 stay unassigned.
        /// </summary>
        CONV_CharCode = 0x10000,
        CONV_LineBreak = 0x20000,
        CONV_FileTail = 0x40000,
        CONV_Indent = 0x80000,
        CONV_LineTail = 0x100000,
        CONV_EmptyLineChanged = 0x200000,
        CONV_TotalLineChanged = 0x400000,
    }
}
