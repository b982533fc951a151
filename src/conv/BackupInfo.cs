/*
 * Defines a fixed set of backup modes, each pairing one function that disposes of the original
 * file with one that gives the path the converted file takes. The backup function returns a path
 * to move the original to, null when nothing is left to move, or an empty string on failure. The
 * five-argument UpdateFile moves the original to its backup path and then renames a finished new
 * file into place, while the four-argument UpdateFile only copies or retimes a file. The static
 * Validate overloads check a chosen folder and colour a text box, and the dialog and drag-and-drop
 * handlers call them.
 */
using System;
using System.Windows.Forms;
using System.IO;
using AlnoRio.util;
using AlnoRio.data;
using AlnoRio.@file;

namespace AlnoRio.conv {
  class BackupInfo : BaseCode {
    private delegate string GetDestPathDelegate(FoundFile file, string specifiedFolder);
    /// <summary>
    /// True for the modes that need a folder chosen; the instance Validate skips checking for the
    /// others.
    /// </summary>
    internal readonly bool NeedSpecify;
    /// <summary>
    /// Returns the backup path for the original, null when the original needs no move, or
    /// string.Empty to make UpdateFile fail.
    /// </summary>
    private readonly GetDestPathDelegate GetBackupDest;
    /// <summary>
    /// Gives the final path of the converted file; every mode except BACKUP_OUTPUTTO keeps the
    /// original's own path.
    /// </summary>
    private readonly GetDestPathDelegate GetNewFileDest;

    /// <summary>
    /// Deletes the original through execDelete with the false flag and returns null, so UpdateFile
    /// skips the backup rename and the new file takes the freed path.
    /// </summary>
    internal static readonly BackupInfo BACKUP_RECYCLE = new BackupInfo("ごみ箱へ", false, 
        (file, specifiedFolder) => {
          if (!FileOpenUtil.execDelete(file.FileInfo.FullName, false)) {
            // An empty string tells UpdateFile to stop before touching the new file.
            return string.Empty;
          }
          return null;
        },
        originalPath
        );

    /// <summary>
    /// Backup and new paths are both the original path, so UpdateFile sees them equal and adds a
    /// suffix: "a.txt" is kept as "a.txt.bak", or as "a.txt.bak2" if that exists.
    /// </summary>
    internal static readonly BackupInfo BACKUP_SAMEFOLDER = new BackupInfo("同一フォルダへ", false,
        originalPath,
        originalPath
        );

    /// <summary>
    /// Moves the original into the chosen folder by file name only, so same-named files from
    /// different folders run into the .bak numbering in UpdateFile.
    /// </summary>
    internal static readonly BackupInfo BACKUP_OTHERFOLDER = new BackupInfo("別フォルダへ退避", true,
        (file, specifiedFolder)=> { return Path.Combine(specifiedFolder, file.Name); }, 
        originalPath
        );

    internal static readonly BackupInfo BACKUP_OTHERFOLDERTREE = new BackupInfo("別フォルダへ退避(階層)", true,
        specifiedPath,
        originalPath
        );

    /// <summary>
    /// Same shape as BACKUP_RECYCLE, but calls execDelete with the true flag.
    /// </summary>
    internal static readonly BackupInfo BACKUP_NONE = new BackupInfo("バックアップしない", false,
        (file, specifiedFolder) => {
          if (!FileOpenUtil.execDelete(file.FileInfo.FullName, true)) {
            return string.Empty;
          }
          return null;
        },
        originalPath
        );

    /// <summary>
    /// Leaves the original in place: it deletes through execDelete whatever is at the mirrored
    /// output path, returns null so no backup rename happens, and the new file is renamed to that
    /// mirrored path.
    /// </summary>
    internal static readonly BackupInfo BACKUP_OUTPUTTO = new BackupInfo("別フォルダへ結果出力", true,
        (file, specifiedFolder) => { 
          if (!FileOpenUtil.execDelete(specifiedPath(file, specifiedFolder), false)) {
            return string.Empty;
          }
          return null;
        },
        specifiedPath
        );

    internal static Def<BackupInfo> ALLDef = new Def<BackupInfo>(
      BACKUP_RECYCLE, 
      BACKUP_SAMEFOLDER,
      BACKUP_OTHERFOLDER,
      BACKUP_OTHERFOLDERTREE,
      BACKUP_OUTPUTTO,
      BACKUP_NONE
    );

    /// <summary>
    /// Ignores the folder and returns the original full path, meaning the file stays where it is.
    /// </summary>
    private static string originalPath(FoundFile file, string specifiedFolder) {
      return file.FileInfo.FullName;
    }

    private static string specifiedPath(FoundFile file, string specifiedFolder) {
      // Rebuilds the source folder from its non-empty segments under the chosen folder, so a
      // doubled separator such as "a\\b" becomes "a\b"; a file with no folder goes directly in it.
      return Path.Combine(specifiedFolder, String.Join("\\", file.FolderName.Split(TargetPathHelper.DIRECTORY_SEPARATOR, StringSplitOptions.RemoveEmptyEntries)), file.Name);
    }

    private BackupInfo(string name, bool need, GetDestPathDelegate backup, GetDestPathDelegate newfile)
      : base(name) {
      NeedSpecify = need;
      GetBackupDest = backup;
      GetNewFileDest = newfile;
    }

    /// <summary>
    /// Appends a fixed suffix to the final output path, so the work file sits beside the file it
    /// will replace.
    /// </summary>
    internal string GetTempFileName(FoundFile file, string specifiedFolder) {
      return GetNewFileDest(file, specifiedFolder) + ".AlnoRioTmp";
    }
    
    /// <summary>
    /// Puts the unchanged original at the output path: it is copied only when that path differs
    /// from the original, as with BACKUP_OUTPUTTO, then its write time is set for CURRENT or
    /// SPECIFY and the file is flagged UPD_TimeStamp.
    /// </summary>
    internal bool UpdateFile(FoundFile file, string specifiedFolder, TimestampInfo timestamp, DateTime timestampValue) {
      var dest = GetNewFileDest(file, specifiedFolder);
      if (dest != file.FileInfo.FullName && !FileOpenUtil.execCopy(file.FileInfo.FullName, dest)) {
        return false;
      }
      // Any other timestamp type returns true without changes; an exception while setting the time
      // becomes false.
      try {
        if (timestamp == TimestampInfo.CURRENT) {
          File.SetLastWriteTime(dest, DateTime.Now);
          file.FileInfo.Refresh();
          file.appendStateInfo(FileStateEnum.UPD_TimeStamp);
        } else if (timestamp == TimestampInfo.SPECIFY) {
          File.SetLastWriteTime(dest, timestampValue);
          file.FileInfo.Refresh();
          file.appendStateInfo(FileStateEnum.UPD_TimeStamp);
        }
        return true;
      } catch (Exception) {
        return false;
      }
    }

    internal bool UpdateFile(FoundFile file, FileInfo newFile, string specifiedFolder, TimestampInfo timestamp, DateTime timestampValue) {
      var srcFile = new FileInfo(file.FileInfo.FullName);
      var newDest = GetNewFileDest(file, specifiedFolder);
      var backupDest = GetBackupDest(file, specifiedFolder);

      // An empty string means the delete inside the backup function failed, so nothing has been
      // changed yet.
      if (backupDest == string.Empty) { return false; }

      // Null means the mode already removed the original or keeps it; a missing original also
      // skips the backup rename.
      if (backupDest != null && srcFile.Exists) {
        // A taken backup path, or one equal to the output path, is replaced by the first free name
        // among .bak, .bak2, .bak3 and so on.
        if (File.Exists(backupDest) || backupDest == newDest) {
          for (int i = 1; i < 9999; i++) {
            string tryTo = backupDest + ".bak";
            if (i > 1) { tryTo += i.ToString(); }
            if (!File.Exists(tryTo)) {
              backupDest = tryTo;
              break;
            }
          }
        }
        // Must happen before the rename below, because every mode that reaches it puts the new
        // file at the original's path.
        if (!FileOpenUtil.execRename(srcFile, backupDest)) {
          return false;
        }
        srcFile.LastAccessTime = DateTime.Now;
      }

      if (!FileOpenUtil.execRename(newFile, newDest)) {
        return false;
      }

      // OLDFILE copies the original's last write time, read before the Refresh below. Any other
      // type marks the file UPD_TimeStamp, and SPECIFY also sets the given time.
      if (timestamp == TimestampInfo.OLDFILE) {
        File.SetLastWriteTime(newDest, file.FileInfo.LastWriteTime);
      } else {
        if (timestamp == TimestampInfo.SPECIFY) {
          File.SetLastWriteTime(newDest, timestampValue);
        }
        file.appendStateInfo(FileStateEnum.UPD_TimeStamp);
      }
      file.FileInfo.Refresh();

      return true;
    }

    /// <summary>
    /// Modes without a folder always pass; the others need the static check to return a path.
    /// </summary>
    internal bool Validate(string folderName) {
      if (!NeedSpecify) { return true; }
      return Validate(folderName, false) != null;
    }

    /// <summary>
    /// Returns null for invalid path characters, for a name that is an existing file, or for a
    /// missing folder whose parent is also missing, so only one new level can be created. Otherwise
    /// it returns the text, or with needFormat a form built from TargetPathHelper.PathRoot.
    /// </summary>
    internal static string Validate(string specifiedFolder, bool needFormat) {
      string validParentDir = null;
      if (specifiedFolder.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || File.Exists(specifiedFolder)) {
        return null;
      }
      if (!Directory.Exists(specifiedFolder)) {
        try {
          // Separators are trimmed first so that "C:\work\new\" yields the parent "C:\work" rather
          // than "C:\work\new"; an exception here counts as invalid.
          validParentDir = Path.GetDirectoryName(specifiedFolder.TrimEnd(TargetPathHelper.DIRECTORY_SEPARATOR));
          if (!Directory.Exists(validParentDir)) {
            return null;
          }
        } catch (Exception) {
          return null;
        }
      }
      if (needFormat) {
        using (var tph = new TargetPathHelper(validParentDir == null ? specifiedFolder : validParentDir)) {
          // For a missing folder, its last level is appended to the parent's PathRoot with one
          // trailing backslash, so "C:\work\new" under an existing "C:\work" becomes that root
          // plus "new\".
          return validParentDir == null ? tph.PathRoot : tph.PathRoot + specifiedFolder.Substring(validParentDir.Length).Trim(TargetPathHelper.DIRECTORY_SEPARATOR) + "\\";
        }
      }
      return specifiedFolder;
    }

    /// <summary>
    /// Colours the box with the error setting when the folder is invalid, and otherwise with one of
    /// two settings depending on whether the folder exists yet; with needFormat the box text is
    /// replaced by the formatted path.
    /// </summary>
    internal static bool Validate(Control textbox, bool needFormat) {
      var backupFolder = BackupInfo.Validate(textbox.Text, needFormat);
      if (backupFolder == null) {
        textbox.ForeColor = Properties.Settings.Default.CondColor_Error;
        return false;
      } else {
        textbox.ForeColor = Directory.Exists(backupFolder) ? Properties.Settings.Default.CondColor_OptionBase : Properties.Settings.Default.CondColor_IgnoreZenHan;
        if (needFormat) { textbox.Text = backupFolder; }
        return true;
      }
    }

    internal static void TextBoxFolderSelectDialog(TextBox dest) {
      using (var dialog = new FolderBrowserDialog()) {
        dialog.Description = "フォルダ選択";
        if (dialog.ShowDialog() == DialogResult.OK) {
          dest.Text = dialog.SelectedPath;
          Validate(dest, true);
        }
      }
    }
    internal static void TextBoxDragOver(Object sender, DragEventArgs e) {
      if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
        string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
        // Offers a copy effect only when the first dropped item is an existing folder; otherwise
        // the effect is left as it came.
        if (files != null && files.Length > 0 && Directory.Exists(files[0])) {
          e.Effect = DragDropEffects.Copy;
        }
      }
    }
    internal static void TextBoxDragDrop(Object sender, DragEventArgs e) {
      var files = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, false);
      // Only the first dropped path is used, and only when it is a folder and the sender is a
      // Control.
      if (files != null && files.Length > 0 && Directory.Exists(files[0]) && sender is System.Windows.Forms.Control) {
        (sender as System.Windows.Forms.Control).Text = files[0];
        Validate(sender as System.Windows.Forms.Control, true);
      }
    }
  }
}
