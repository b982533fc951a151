/*
 * Carries out actions on lists of found files: choosing a viewer by file type, launching external
 * programs with the files as arguments, and deleting, copying and renaming with confirmation and
 * error dialogs. It also builds the Send To context menu. The menu builder adds the enabled
 * viewers from ExtViewerInfo and then scans the user's SendTo folder. For that folder,
 * getExeFileIcon resolves shortcuts through ShortcutFile, accepts only existing .exe targets and
 * gets their small icons from the shell via getFileIcon. Delete and rename record each success on
 * its FoundFile through appendStateInfo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using AlnoRio.frm;
using global::AlnoRio.ctl;
using global::AlnoRio.data;
using global::AlnoRio.@file;
using Microsoft.VisualBasic.FileIO;

namespace AlnoRio.util
{
    /// <summary>
    /// ファイル開く
    /// </summary>
    internal static class FileOpenUtil
    {
        /// <summary>
        /// Clicked text viewer event handler.
        /// </summary>
        /// <param name="extViewer"></param>
        internal delegate void ClickViewerCallback(ExtViewerInfo extViewer);
        /// <summary>
        /// Clicked send to event handler.
        /// </summary>
        /// <param name="exePath"></param>
        /// <param name="option"></param>
        internal delegate void ClickSendToCallback(string exePath, string option);

        /// <summary>
        /// Selects and displays the target window on the console.
        /// </summary>
        /// <param name="hwnd"></param>
        [DllImport("User32.dll")]
        private static extern int SetForegroundWindow(Int32 hwnd);

        /// <summary>
        /// SHGetFileInfo 構造体。
        /// </summary>
        private struct SHFILEINFO
        {
            /// <summary> アイコン </summary>
            public IntPtr hIcon;
            /// <summary> インデックス </summary>
            public IntPtr iIcon;
            /// <summary> ドライバー属性。 </summary>
            public uint dwAttributes;
            /// <summary> ファイル名。 </summary>
            [MarshalAs(UnmanagedType.ByValTStr,
                SizeConst = 260)]
            public string szDisplayName;
            /// <summary> ファイルの種類。 </summary>
            [MarshalAs(UnmanagedType.ByValTStr,
                SizeConst = 80)]
            public string szTypeName;
        };

        /// <summary>
        /// Shell32.dll を呼び出して、
        /// 指定したパスにあるアイコン、
        /// ファイル名などの情報を取得する。
        /// </summary>
        /// <param name="pszPath">対象パス。</param>
        /// <param name="dwFileAttributes">ファイル属性。</param>
        /// <param name="psfi">SHFILEINFO構造体。</param>
        /// <param name="cbSizeFileInfo">構造体サイズを指定。</param>
        /// <param name="uFlags">取得する情報のオプション。</param>
        /// <returns>成否を返す。</returns>
        [DllImport("shell32.dll")]
        private static extern IntPtr SHGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbSizeFileInfo,
            uint uFlags);

        /// <summary>
        /// アイコンの破棄。
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool DestroyIcon(IntPtr handle);

        // SHGetFileInfo の定数値（小さいアイコンを取得）
        private const uint SHGFI_ICON = 0x100;
        /// <summary>
        /// getFileIcon combines this with SHGFI_ICON as 0x101, asking SHGetFileInfo to put a small
        /// icon handle into hIcon.
        /// </summary>
        private const uint SHGFI_SMALLICON = 0x1;

        #region Text Viewer

        /// <summary>
        /// テキストビューワー、またはアプリケーションが存在するか評価
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        internal static bool IsViewerExeOK(string fullPath)
        {
            // The checks short-circuit in order, so File.Exists never sees a null or empty path.
            // The extension test ignores case, so "C:\Tools\Edit.EXE" passes while an existing
            // .bat or .lnk does not.
            return !string.IsNullOrEmpty(fullPath)
                 && File.Exists(fullPath)
                 && Path.GetExtension(fullPath).Equals(".exe", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// urlを標準ブラウザで開く
        /// </summary>
        /// <param name="url"></param>
        internal static void OpenUrl(string url)
        {
            // 拡張子を関連付けたアプリケーションで開く
            Process.Start(url);
        }

        /// <summary>
        /// 適切なビューワーを選択する。
        /// </summary>
        /// <param name="textViewer"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        internal static ExtViewerInfo GetViewer(ExtViewerInfo textViewer, FoundFile file)
        {
            // The caller's text viewer is the fallback and is kept unless a branch below picks
            // another one.
            ExtViewerInfo viewer = textViewer;
            if (file.CharCode is FileType.Image)
            {
                if (ExtViewerInfo.Image.IsEnable())
                {
                    viewer = ExtViewerInfo.Image;
                }
                else
                {
                    // Images never fall back to the text viewer; without an enabled image viewer
                    // they open with the Windows default.
                    viewer = ExtViewerInfo.WindowsDefault;
                }
            }
            else if (file.CharCode == FileType.ZipBinary)
            {
                // A zip file with the zip viewer disabled, like a binary file with the binary
                // viewer disabled, keeps the passed text viewer.
                if (ExtViewerInfo.Zip.IsEnable())
                {
                    viewer = ExtViewerInfo.Zip;
                }
            }
            else if (Xdoc2txtUtil.IsOfficeFile(file.CharCode))
            {
                // Office files, as classified by Xdoc2txtUtil, always open with the Windows
                // default, whatever viewers are enabled.
                viewer = ExtViewerInfo.WindowsDefault;
            }
            else if (file.CharCode is FileType.Bin)
            {
                if (ExtViewerInfo.Binary.IsEnable())
                {
                    viewer = ExtViewerInfo.Binary;
                }
            }

            return viewer;
        }

        /// <summary>
        /// その他ビューワーを開く
        /// </summary>
        /// <param name="sendtoExe"></param>
        /// <param name="option"></param>
        /// <param name="files"></param>
        /// <returns></returns>
        internal static bool execSendTo(string sendtoExe, string option, IList<FoundFile> files)
        {
            if (files == null || files.Count == 0)
            {
                return false;
            }

            string argsText = string.IsNullOrEmpty(option) ? "" : option;
            foreach (var file in files)
            {
                // Each full path is appended in double quotes after a space, so option "-r" with
                // two files gives -r "C:\a.txt" "C:\b.txt".
                argsText += " \"" + file.FileInfo.FullName + "\"";
            }
            // Below 8000 characters for program path plus arguments, the program starts once with
            // every file. Otherwise the user must confirm, and it then starts once per file. For
            // example, a 40-character program path with 100 quoted paths of about 93 characters
            // each comes to over 9300, so the per-file route is taken.
            if (sendtoExe.Length + argsText.Length < 8000)
            {
                return execApp(sendtoExe, argsText);
            }
            else
            {
                if (UIUtil.confirmMessage("確認", "選択したファイル数が多すぎます（" + files.Count + "ファイル）\r\n本当に実行しますか？", true))
                {
                    //コマンド桁数オーバーしそうなとき、1ファイルずつ実行する
                    foreach (var file in files)
                    {
                        // Each launch gets the option, a space and one quoted path. These results
                        // are not checked, so true is returned once the user has agreed.
                        execApp(sendtoExe, (string.IsNullOrEmpty(option) ? "" : option + " ") + "\"" + file.FileInfo.FullName + "\"");
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 外部アプリケーションを開く
        /// </summary>
        /// <param name="exeName"></param>
        /// <param name="argsText"></param>
        /// <returns></returns>
        internal static bool execApp(string exeName, string argsText)
        {
            // A program path that does not exist is the only false result; a started process is
            // not checked further.
            if (!File.Exists(exeName))
            {
                return false;
            }
            var psi = new System.Diagnostics.ProcessStartInfo(exeName, argsText);
            // Disposing the Process object frees only the local handle, and the started program
            // keeps running. Start can return null when no new process was started, and then no
            // window is brought forward.
            using (Process p = Process.Start(psi))
            {
                if (p != null)
                {
                    SetForegroundWindow(p.MainWindowHandle.ToInt32());
                }
            }
            return true;
        }
        #endregion

        #region Del
        internal static bool execDelete(IList<FoundFile> files)
        {
            if (files.Count > 0)
            {
                // Holding Shift at the time of the call switches from the recycle bin to permanent
                // deletion, and the prompt says which of the two happens.
                bool isPermanentlyDelete = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);

                // The prompt names the file in 「」 for a single entry and otherwise gives the
                // count, e.g. 3ファイル.
                if (UIUtil.confirmMessage("削除確認",
                        (files.Count == 1 ? "「" + files[0].Name + "」" : files.Count + "ファイル")
                        + "を" + (isPermanentlyDelete ? "削除" : "ごみ箱に移動") + "しますか？", true))
                {
                    // Files are deleted in list order. A cancelled deletion stops the loop and
                    // returns false, leaving earlier files deleted and already marked UPD_Deleted.
                    for (int i = 0; i < files.Count; i++)
                    {
                        if (execDelete(files[i].FileInfo.FullName, isPermanentlyDelete))
                        {
                            files[i].appendStateInfo(FileStateEnum.UPD_Deleted);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        internal static bool execDelete(string filename, bool perm)
        {
            try
            {
                // Only error dialogs are shown. A cancel there comes back as
                // OperationCanceledException because of ThrowException, and other exceptions are
                // not caught here and reach the caller.
                FileSystem.DeleteFile(filename, UIOption.OnlyErrorDialogs
                        , perm ? RecycleOption.DeletePermanently : RecycleOption.SendToRecycleBin
                        , UICancelOption.ThrowException);
                return true;
            }
            catch (FileNotFoundException)
            {
                // A file that is already gone counts as deleted, so the list version still marks
                // it.
                return true;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }
        #endregion

        #region Ren Cpy
        internal static bool checkAndCreateDirectory(string directoryName, string confirmMessageDirectoryName)
        {
            if (Directory.Exists(directoryName))
            {
                return true;
            }

            // A null title skips the question and creates the directory at once. With a title the
            // user is asked first, and a refusal returns false.
            if (confirmMessageDirectoryName != null
                && !UIUtil.confirmMessage(confirmMessageDirectoryName + "作成確認"
                , "ディレクトリが存在しません。" + Environment.NewLine + directoryName + " を作成しますか？", true))
            {
                return false;
            }
            try
            {
                Directory.CreateDirectory(directoryName);
                return true;
            }
            catch (Exception exc)
            {
                // The error dialog shows the exception text. With a null title the caption is just
                // the suffix, since concatenating null yields an empty string.
                UIUtil.confirmMessage(confirmMessageDirectoryName + "作成失敗"
                    , "ディレクトリが作成できません。" + Environment.NewLine + exc.Message, MessageBoxIcon.Error);
            }
            return false;
        }

        internal static bool execCopy(string filename, string destFileName)
        {
            // The destination folder is created without asking, because null is passed as the
            // title. Trailing TargetPathHelper.DIRECTORY_SEPARATOR characters are trimmed from the
            // folder name first.
            if (!checkAndCreateDirectory(Path.GetDirectoryName(destFileName).TrimEnd(TargetPathHelper.DIRECTORY_SEPARATOR), null))
            {
                return false;
            }
            try
            {
                // File.Copy does not overwrite, so an existing destination makes it throw and
                // sends the copy to the shell fallback below.
                File.Copy(filename, destFileName);
            }
            catch (FileNotFoundException)
            {
                UIUtil.confirmMessage("コピー失敗", "コピー元ファイルが移動または削除されています", MessageBoxIcon.Warning);
                return false;
            }
            catch (Exception)
            {
                try
                {
                    // The shell copy shows all its dialogs, including the question about replacing
                    // an existing file; cancelling any of them returns false.
                    FileSystem.CopyFile(filename, destFileName, UIOption.AllDialogs);
                }
                catch (OperationCanceledException)
                {
                    return false; //Cancel
                }
                catch(Exception ex2)
                {
                    UIUtil.confirmMessage("コピー失敗", "コピーできませんでした。" + Environment.NewLine + ex2.Message, MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }

        internal static bool execRename(IList<FoundFile> files)
        {
            if (files.Count > 0)
            {
                // One rename dialog serves every file in turn; its second argument is true when
                // more than one file is passed.
                using (var frmRename = new RenameForm(false, files.Count > 1))
                {
                    for (int i = 0; i < files.Count; i++)
                    {
                        // The title counts from 1, so the second of five files gets "ファイル名変更 2 /
                        // 5", and a single file gets no counter.
                        string ttl = "ファイル名変更" + (files.Count == 1 ? "" : " " + (i + 1) + " / " + files.Count);
                        DialogResult result = frmRename.ShowDialog(Form.ActiveForm, null, ttl, files[i].FileInfo);
                        // OK marks the file renamed. Abort skips the remaining files and returns
                        // false, leaving earlier renames in place. Any other result skips only
                        // this file.
                        if (result == DialogResult.OK)
                        {
                            files[i].appendStateInfo(FileStateEnum.UPD_Renamed);
                        }
                        else if (result == DialogResult.Abort)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// ファイル名を変更する
        /// </summary>
        /// <param name="file"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        internal static bool execRename(FileInfo file, string newName)
        {
            // newName is a full path whose folder is created without asking, so a rename can also
            // move the file into a new folder.
            if (!checkAndCreateDirectory(Path.GetDirectoryName(newName).TrimEnd(TargetPathHelper.DIRECTORY_SEPARATOR), null))
            {
                return false;
            }
            // retried allows at most two MoveTo attempts with one shell round trip between them,
            // so the loop always ends.
            bool retried = false;
            while (true)
            {
                try
                {
                    file.MoveTo(newName);
                    return true;
                }
                catch (FileNotFoundException)
                {
                    UIUtil.confirmMessage("名前変更失敗", "ファイルが移動または削除されています", MessageBoxIcon.Error);
                    return false;
                }
                catch (Exception)
                {
                    try
                    {
                        // An existing file at the new name is not replaced, and a plain move that
                        // fails again after the round trip is reported; both go to the error
                        // message below.
                        if (retried || File.Exists(newName))
                        {
                            // throw; rethrows the exception from MoveTo, which the catch below
                            // shows in the error dialog.
                            throw;
                        }
                        // The shell moves the file to the new name and back to its old one, so any
                        // error is handled through its dialogs; after that round trip the plain
                        // MoveTo is tried once more.
                        FileSystem.MoveFile(file.FullName, newName, UIOption.OnlyErrorDialogs, UICancelOption.ThrowException);
                        // Moving back makes file.FullName the real location again, which the
                        // repeated MoveTo depends on.
                        FileSystem.MoveFile(newName, file.FullName, UIOption.OnlyErrorDialogs, UICancelOption.ThrowException);
                        retried = true;
                        continue;
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancelling a shell dialog during the round trip ends the rename with
                        // false and no message.
                        return false; //Cancel
                    }
                    catch (Exception ex2)
                    {
                        UIUtil.confirmMessage("名前変更失敗", "リネームできませんでした。" + Environment.NewLine + ex2.Message, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Create a menu for sending to.
        /// </summary>
        /// <param name="cmsSendTo"></param>
        /// <param name="extViewer"></param>
        /// <param name="other"></param>
        internal static void createSendToMenu(ContextMenuStripEx cmsSendTo, ClickViewerCallback extViewer, ClickSendToCallback other)
        {
            // Layout is suspended while the menu is rebuilt from scratch, so calling this again
            // replaces every previous item.
            cmsSendTo.SuspendLayout();
            cmsSendTo.Items.Clear();

            //Text Editor
            if (ExtViewerInfo.Text1.IsEnable())
            {
                // The text and binary viewers are wired to the viewer callback, while the image
                // and zip viewers below get the send-to callback.
                cmsSendTo.Items.Add(ExtViewerInfo.Text1.CreateMenuItem(extViewer));
            }
            if (ExtViewerInfo.Text2.IsEnable())
            {
                cmsSendTo.Items.Add(ExtViewerInfo.Text2.CreateMenuItem(extViewer));
            }
            if (ExtViewerInfo.Text3.IsEnable())
            {
                cmsSendTo.Items.Add(ExtViewerInfo.Text3.CreateMenuItem(extViewer));
            }
            if (ExtViewerInfo.Binary.IsEnable())
            {
                cmsSendTo.Items.Add(ExtViewerInfo.Binary.CreateMenuItem(extViewer));
            }

            //image viewer
            if (ExtViewerInfo.Image.IsEnable())
            {
                cmsSendTo.Items.Add(ExtViewerInfo.Image.CreateMenuItem(other));
            }

            //zip viewer
            if (ExtViewerInfo.Zip.IsEnable())
            {
                cmsSendTo.Items.Add(ExtViewerInfo.Zip.CreateMenuItem(other));
            }

            //Send to
            cmsSendTo.Items.Add(new ToolStripSeparator());
            // Every file in the user's SendTo folder is a candidate; only exes and shortcuts to
            // exes end up in the menu. A system that names no SendTo folder gives none.
            string sendToPath = Environment.GetFolderPath(Environment.SpecialFolder.SendTo);
            System.IO.FileInfo[] files = string.IsNullOrEmpty(sendToPath) ? new System.IO.FileInfo[0] : new System.IO.DirectoryInfo(sendToPath).GetFiles();
            foreach (var file in files)
            {
                // startPath and startArgs are declared inside the loop, so each menu item's lambda
                // captures its own pair rather than the last file's.
                string startPath = file.FullName;
                string startArgs;
                // startPath is replaced with the shortcut's target, possibly switched to the other
                // Program Files folder. startArgs receives the shortcut's arguments.
                Image img = getExeFileIcon(ref startPath, out startArgs);
                if (img != null) //If .exe does not exist or cannot be converted from shortcut, it will not be displayed
                {
                    // The menu text is the SendTo entry's own name without extension, so
                    // "Editor.lnk" shows as Editor even when the target is named differently.
                    cmsSendTo.Items.Add(UIUtil.createMenuItem(Path.GetFileNameWithoutExtension(file.Name), img, null, (_, __) => other(startPath, startArgs)));
                }
            }
            cmsSendTo.ResumeLayout();
        }

        /// <summary>
        /// SendToで送れる.exe（ショートカット先を含める）ならアイコンを返す
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        internal static Image getExeFileIcon(ref string filename, out string args)
        {
            args = "";
            string progFiles1 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string progFiles2 = Environment.GetEnvironmentVariable("ProgramFiles") ?? "";
            // progFiles2 ends up as a Program Files path that differs from progFiles1, taken from
            // the ProgramFiles or ProgramW6432 variable. It is empty when neither differs, and
            // empty turns off the folder swap below.
            if (progFiles1 == progFiles2)
            {
                progFiles2 = Environment.GetEnvironmentVariable("ProgramW6432") ?? "";
            }
            if (progFiles1 == progFiles2)
            {
                progFiles2 = string.Empty;
            }

            if (ShortcutFile.IsShortcutFile(filename))
            {
                //ショートカットはリンク先のパスと引数を取得する
                filename = ShortcutFile.ToRealPath(filename, out args);
            }
                
            bool isFileExist = false;
            // A shortcut that could not be read leaves an empty filename, which fails here and in
            // both retries, so null is returned.
            if (IsViewerExeOK(filename))
            {
                //x64かx86の値で見つかった
                isFileExist = true;
            }
            else if (!string.IsNullOrEmpty(progFiles2))
            {
                //もう一方のProgram Filesフォルダに置き換えてexeを調べる
                filename = filename.Replace(progFiles1 + "\\", progFiles2 + "\\");
                if (IsViewerExeOK(filename))
                {
                    isFileExist = true;
                }
                else
                {
                    //それでもなかったら逆パターンを調べる
                    filename = filename.Replace(progFiles2 + "\\", progFiles1 + "\\");
                    // This replace works on the already swapped path. It either undoes the first
                    // swap or moves a path that started under progFiles2 into progFiles1. With
                    // progFiles1 "C:\Program Files (x86)" and progFiles2 "C:\Program Files", the
                    // target C:\Program Files\App\a.exe is left unchanged by the first swap and
                    // then tried as C:\Program Files (x86)\App\a.exe. Replace compares
                    // case-sensitively.
                    if (IsViewerExeOK(filename))
                    {
                        isFileExist = true;
                    }
                }
            }
            // This program's own executable is left out so it does not list itself. When the
            // checks fail, filename may still hold a swapped path, but the null result tells the
            // caller to ignore it.
            if (isFileExist && !filename.Equals(Application.ExecutablePath, StringComparison.InvariantCultureIgnoreCase))
            {
                return getFileIcon(filename);
            }
            return null;
        }


        internal static Image getFileIcon(String fullPath)
        {
            var shinfo = default(SHFILEINFO);
            // アイコンのハンドル，インデックスなどを取得する．
            SHGetFileInfo(fullPath, 0, ref shinfo
                    , (uint)Marshal.SizeOf(shinfo)
                    , SHGFI_ICON | SHGFI_SMALLICON);
            //shinfo.hIcon  ... アイコンのハンドル名
            //shinfo.iIcon  ... アイコンのインデックス
            //shinfo.szDisplayName  ... ファイル名
            //shinfo.szTypeName ... ファイルの種類
            System.Drawing.Image img = null;
            // Icon.FromHandle does not take ownership of the handle, so disposing the Icon leaves
            // it alive. ToBitmap therefore copies the image first, and then DestroyIcon frees the
            // handle. The caller owns the returned bitmap.
            using (var icon = System.Drawing.Icon.FromHandle(shinfo.hIcon))
            {
                img = icon.ToBitmap();
                DestroyIcon(icon.Handle);
            }
            return img;
        }
    }
}
