/*
 * Tracks one conversion run over a list of found files and processes them one at a time. The
 * constructor counts all files and the text files. CanConvert and CanUpdate use those counts and
 * the conditions to decide what work is possible, and StatusText renders the four outcome counters
 * as a progress line. The caller invokes Execute once per file: it reads the newest file, rewrites
 * indentation, line breaks and character code as configured, writes the text to a path from the
 * backup type and has the backup type place it, or else only updates the timestamp. Every error is
 * put to the user, whose answer decides whether to retry, count the file as failed or skipped, or
 * stop the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AlnoRio.conv;
using AlnoRio.data;
using AlnoRio.file;
using AlnoRio.util;

namespace AlnoRio.conv {
    class ConvertResult {
        internal readonly IList<FoundFile> Files;
        internal readonly int TextFileCount;
        internal readonly int TotalFileCount;
        internal readonly ConvertCond Cond;

        /// <summary>
        /// Each call of Execute that returns true adds exactly one to one of these four counters,
        /// and a call that returns false adds to none.
        /// </summary>
        internal int ConvertedFileCount = 0;
        internal int UpdatedFileCount = 0;
        internal int FailedFileCount = 0;
        internal int SkippedFileCount = 0;

        /// <summary>
        /// This equals TotalFileCount once every file has returned true from Execute, which
        /// switches StatusText from the running label to the finished label.
        /// </summary>
        internal int ProgressedFileCount {
            get { return ConvertedFileCount + UpdatedFileCount + FailedFileCount + SkippedFileCount; }
        }

        /// <summary>
        /// Example: with 1234 of 5000 files done, conversion possible and no timestamp update, this
        /// gives the running label, "1,234 / 5,000", then the conversion, skipped and error counts
        /// in brackets; the converted and updated parts appear only when CanConvert and CanUpdate
        /// hold.
        /// </summary>
        internal string StatusText {
            get {
                return (ProgressedFileCount == TotalFileCount ? "変換完了" : "実行中") + " " + addComma(ProgressedFileCount) + " / " + addComma(TotalFileCount) + " ファイル" +
                    "（" + (CanConvert ? "変換:" + addComma(ConvertedFileCount) + " " : "") + (CanUpdate ? "日時更新:" + addComma(UpdatedFileCount) + " " : "")
                    + "無変換:" + addComma(SkippedFileCount) + " エラー:" + addComma(FailedFileCount) + "）";
            }
        }

        /// <summary>
        /// The custom format groups thousands with commas, so 1234567 becomes "1,234,567" and 0
        /// stays "0".
        /// </summary>
        string addComma(int value) {
            return value.ToString(@"#,##0");
        }

        /// <summary>
        /// Both counts are taken once here from the list as given, and the list itself is kept by
        /// reference.
        /// </summary>
        internal ConvertResult(IList<FoundFile> files, ConvertCond cond) {
            Files = files;
            foreach (FoundFile file in files) {
                TotalFileCount++;
                if (file.CharCode is CharCode.Text) TextFileCount++;
            }
            Cond = cond;
        }
        /// <summary>
        /// True only with at least one text file and at least one of the five content options on;
        /// with no text files it is false whatever the options.
        /// </summary>
        internal bool CanConvert {
            get {
                return TextFileCount > 0 && (Cond.ConvCharCode || Cond.ConvLineBreak || Cond.ConvIndent || Cond.RemoveTailIndent || Cond.EmptyIndentOnly);
            }
        }
        /// <summary>
        /// A timestamp-only update needs at least one file and a timestamp type other than OLDFILE.
        /// The timestamp text must pass that type's Validate. Either the apply-to-all option is set
        /// or the list has no text files.
        /// </summary>
        internal bool CanUpdate {
            get {
                return TotalFileCount > 0 && Cond.TimeStampType != TimestampInfo.OLDFILE && Cond.TimeStampType.Validate(Cond.TimeStampText) && (Cond.TimeStampAll || TextFileCount == 0);
            }
        }

        /// <summary>
        /// Returns false only when the user cancels or aborts the whole run, and true after the
        /// file was counted as converted, updated, skipped or failed.
        /// </summary>
        internal bool Execute(FoundFile file) {
            FileInfo fileinfo = file.getNewestFileInfo();
            FileStateEnum convAction = FileStateEnum.none;
            string text = null;
            // The loop repeats only on Retry. For files that are not convertible text, no reading
            // happens and text stays null; the loop then leaves through the break with no error.
            while (text == null) {
                string errorText = null;
                if (!fileinfo.Exists) {
                    errorText = "ファイルが削除または移動されています。";
                } else if (file.CharCode is CharCode.Text && CanConvert) {
                    using (FileReader reader = new FileReader(fileinfo)) {
                        if (reader.Read(fileinfo) == FileType.READERROR) {
                            errorText = "ファイルをオープンできません。";
                        } else if ((text = reader.Text) == null) {
                            errorText = "ファイルからテキストを読み出しできません。";
                        } else if (fileinfo.CreationTime != file.FileInfo.CreationTime || fileinfo.LastWriteTime != file.FileInfo.LastWriteTime) {
                            DialogResult dialogResult = UIUtil.confirmMessage("変換確認",
                                "検索実行後にファイルが更新されています。" + Environment.NewLine + file.FolderName + file.Name + Environment.NewLine + "ファイル変換を行いますか？",
                                MessageBoxButtons.YesNoCancel);
                            switch (dialogResult) {
                                case DialogResult.Yes: break;
                                case DialogResult.No:
                                    SkippedFileCount++;
                                    return true;
                                default: return false;
                            }
                        }
                    }
                }
                if (errorText == null) break;
                switch (UIUtil.confirmMessage("ファイル変換エラー",
                    errorText + Environment.NewLine + file.FolderName + file.Name,
                    MessageBoxButtons.AbortRetryIgnore)) {
                    // Retry fetches the newest file info again before the next attempt.
                    case DialogResult.Retry:
                        fileinfo = file.getNewestFileInfo();
                        break;
                    case DialogResult.Ignore:
                        FailedFileCount++;
                        return true;
                    default: return false;
                }
            }
            // newCharCode stays null unless a character-code change is both requested and due for
            // this file.
            CharCode newCharCode = null;
            if (text != null) {
                // Indentation runs before line-break conversion, and each step records what it
                // changed in convAction through the ref parameter.
                if (Cond.ConvIndent || Cond.RemoveTailIndent || Cond.EmptyIndentOnly) {
                    text = Cond.NewIndent.Convert(file, text, ref convAction, Cond.ConvIndent, Cond.IndentChars, Cond.ConvZenkakuSpaceIndent, Cond.RemoveTailIndent, Cond.EmptyIndentOnly);
                }
                if (Cond.ConvLineBreak) {
                    text = Cond.NewLineBreak.Convert(file, text, ref convAction, Cond.ConvFileTail ? Cond.NewFileTail : null);
                }
                if (Cond.ConvCharCode && Cond.NewCharCode != file.CharCode) {
                    // A file detected as ASCII gets no new code when the target writes "a" as one
                    // byte and has no preamble. For example, a UTF-16 target (two bytes for "a")
                    // or an encoding with a byte-order mark still sets newCharCode.
                    if (file.CharCode != CharCode.ASCII || Cond.NewCharCode.GetEncoding().GetByteCount("a") > 1 || Cond.NewCharCode.GetEncoding().GetPreamble().Length > 0) {
                        newCharCode = Cond.NewCharCode;
                    }
                }
            }
            // The file is rewritten only when some step flagged a change or a new code is due;
            // otherwise it may still get a timestamp-only update.
            if (convAction != FileStateEnum.none || newCharCode != null) {
                // The text is written to a path chosen by the backup type, and UpdateFile in the
                // next loop places that file.
                string newFilePath = Cond.BackupType.GetTempFileName(file, Cond.BackupFolderNameText);
                while (true) {
                    try {
                        var diPath = new DirectoryInfo(Path.GetDirectoryName(newFilePath));
                        // Missing folders on the write path are created first.
                        if (!diPath.Exists) diPath.Create();
                        // Without a new code, the file's current character code is used for
                        // encoding.
                        File.WriteAllText(newFilePath, text, (newCharCode ?? file.CharCode).GetEncoding());
                        break;
                    } catch (System.Text.EncoderFallbackException eEncode) {
                        string charInfo = eEncode.IsUnknownSurrogate()
                            ? @"サロゲートペア文字[" + eEncode.CharUnknownHigh + eEncode.CharUnknownLow + "]"
                            : @"文字[" + eEncode.CharUnknown + "]";
                        switch (UIUtil.confirmMessage("文字コード変換エラー",
                            newCharCode.Name + "で出力できない" + charInfo + "などが含まれているため、変換後ファイルを作成できません。" + Environment.NewLine + file.FolderName + file.Name + Environment.NewLine +
                                (convAction != FileStateEnum.none ? file.CharCode.Name + "で出力しますか？" : ""),
                            (convAction != FileStateEnum.none) ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.OK)) {
                            case DialogResult.Cancel: return false;
                            case DialogResult.Yes: newCharCode = null; break;
                            default:
                                SkippedFileCount++;
                                return true;
                        }
                    } catch (Exception eIO) {
                        switch (UIUtil.confirmMessage("ファイル変換エラー",
                            "変換後ファイルを出力できません：" + eIO.Message + Environment.NewLine + file.FolderName + file.Name,
                            MessageBoxButtons.AbortRetryIgnore)) {
                            case DialogResult.Abort: return false;
                            case DialogResult.Ignore:
                                FailedFileCount++;
                                return true;
                        }
                    }
                }
                // If UpdateFile returns false, the user can abort, ignore, or retry placing the
                // same written file.
                while (true) {
                    if (Cond.BackupType.UpdateFile(file, new FileInfo(newFilePath), Cond.BackupFolderNameText,
                            Cond.TimeStampType, Cond.getTimeStampValue())) break;
                    switch (UIUtil.confirmMessage("ファイル変換エラー",
                        "変換後ファイルを配置できません。" + Environment.NewLine + file.FolderName + file.Name,
                        MessageBoxButtons.AbortRetryIgnore)) {
                        case DialogResult.Abort: return false;
                        case DialogResult.Ignore:
                            FailedFileCount++;
                            return true;
                    }
                }
                // The file's recorded code and the code-change flags are updated only after
                // placement succeeded.
                if (newCharCode != null) {
                    convAction |= FileStateEnum.UPD_Replaced | FileStateEnum.CONV_CharCode;
                    file.CharCode = newCharCode;
                }
                file.appendStateInfo(convAction);
                ConvertedFileCount++;
            } else if (CanUpdate) {
                while (true) {
                    if (Cond.BackupType.UpdateFile(file,
                        Cond.BackupFolderNameText, Cond.TimeStampType, Cond.getTimeStampValue())) break;
                    switch (UIUtil.confirmMessage("ファイル変換エラー",
                        "ファイルのタイムスタンプを更新できません。" + Environment.NewLine + file.FolderName + file.Name,
                        MessageBoxButtons.AbortRetryIgnore)) {
                        case DialogResult.Abort: return false;
                        case DialogResult.Ignore:
                            FailedFileCount++;
                            return true;
                    }
                }
                UpdatedFileCount++;
            } else {
                SkippedFileCount++;
            }
            return true;
        }
    }
}
