/*
 * Reads, creates and deletes Windows .lnk shortcut files. Reading and creating go through the
 * private ShortcutHelper, which late-binds to the WScript.Shell COM object, gets a shortcut object
 * for one path and releases both COM objects when disposed. Each public use sits in a using block,
 * so that release also happens when a property call throws. The reading methods fall back to empty
 * strings on failure, while the create and remove methods return null on success and a Japanese
 * error message otherwise.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace AlnoRio.file
{
    internal static class ShortcutFile
    {
        /// <summary>
        /// ショートカットファイルかどうか
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static bool IsShortcutFile(string fullPath)
        {
            // Compares the text after the last '.' with "lnk", ignoring case, so
            // "C:\Apps\Tool.LNK" gives true. With no '.' at all, LastIndexOf returns -1 and the
            // whole path is compared. A dot only in a folder name, as in "C:\a.b\lnk", yields
            // "b\lnk" and therefore false.
            return fullPath.Substring(fullPath.LastIndexOf('.') + 1).Equals("lnk", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// ショートカットファイルの実体を返す
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static string ToRealPath(string fullPath)
        {
            // Every failure ends in the empty-string return below. This covers a missing folder, a
            // COM object that could not be created (the helper's fields then stay null and the
            // property read throws) and an unreadable shortcut.
            try
            {
                using (var shortcut = new ShortcutHelper(fullPath))
                {
                    return shortcut.GetTargetPath();
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// ショートカットファイルの実体を返す
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static string ToRealPath(string fullPath, out string startArgs)
        {
            try
            {
                using (var shortcut = new ShortcutHelper(fullPath))
                {
                    // Arguments is read before TargetPath. If the target read then throws, the
                    // arguments already assigned are overwritten with the empty string below, so
                    // callers get both values or neither.
                    startArgs = shortcut.GetArguments();
                    return shortcut.GetTargetPath();
                }
            }
            catch (Exception)
            {
            }
            startArgs = "";
            return "";
        }

        /// <summary>
        /// ショートカットファイルを作成する
        /// </summary>
        /// <param name="dirname"></param>
        /// <param name="shortcutName"></param>
        /// <param name="execPath"></param>
        /// <param name="iconShortcutNo"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public static string CreateShortcutFile(string dirname, string shortcutName, string execPath, int iconShortcutNo, string description)
        {
            try
            {
                // The name gets ".lnk" appended, so "C:\Desk" and "Tool" give "C:\Desk\Tool.lnk".
                // A missing folder makes the helper's constructor throw
                // DirectoryNotFoundException, which becomes the message below.
                using (var shortcut = new ShortcutHelper(Path.Combine(dirname, shortcutName + ".lnk")))
                {
                    shortcut.SaveShortcut(execPath, iconShortcutNo, description);
                }
                // Null signals success; any non-null return is error text for the user.
                return null;
            }
            catch (Exception ex)
            {
                return "ショートカットを作成できません：" + ex.Message;
            }
        }

        /// <summary>
        /// ショートカットファイルを削除する
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string RemoveShortcutFile(string path)
        {
            try
            {
                FileInfo file = new FileInfo(path);
                if (file.Exists)
                {
                    // A read-only file is first reset to Normal, which clears every attribute,
                    // because FileInfo.Delete fails on a read-only file.
                    if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        file.Attributes = FileAttributes.Normal;
                    }
                    file.Delete();
                    return null;
                }
                else
                {
                    // A missing file still returns a non-null message, so callers see that this
                    // call removed nothing.
                    return "ショートカットファイルは既に削除されています";
                }
            }
            catch (Exception e)
            {
                return "ショートカットを削除できません：" + e.Message;
            }
        }

        private class ShortcutHelper : IDisposable
        {
            /// <summary>
            /// Both fields stay null if WScript.Shell or CreateShortcut failed, because the
            /// constructor swallows that error. The Get and Save methods then throw
            /// NullReferenceException, which the outer methods catch.
            /// </summary>
            private object shortcut;
            private object wshShell;

            public ShortcutHelper(string path)
            {
                // Only the folder has to exist. CreateShortcut also gives an empty shortcut object
                // for a path with no file yet, and Save later writes that file.
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    throw new DirectoryNotFoundException(Path.GetDirectoryName(path));
                }

                try
                {
                    Type type = Type.GetTypeFromProgID("WScript.Shell");
                    wshShell = Activator.CreateInstance(type);
                    shortcut = type.InvokeMember(
                        "CreateShortcut",
                        BindingFlags.InvokeMethod,
                        null,
                        wshShell,
                        new object[] { path });
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// Releases the shortcut before the shell that made it, each with
            /// FinalReleaseComObject. Errors are ignored so that disposal does not throw out of a
            /// using block.
            /// </summary>
            public void Dispose()
            {
                if (shortcut != null)
                {
                    try
                    {
                        Marshal.FinalReleaseComObject(shortcut);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (wshShell != null)
                {
                    try
                    {
                        Marshal.FinalReleaseComObject(wshShell);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            #region

            public string GetTargetPath()
            {
                return shortcut.GetType().InvokeMember(
                    "TargetPath",
                    BindingFlags.GetProperty,
                    null,
                    shortcut,
                    null).ToString();
            }
            public string GetArguments()
            {
                return shortcut.GetType().InvokeMember(
                        "Arguments",
                        BindingFlags.GetProperty,
                        null,
                        shortcut,
                        null).ToString();
            }
            /// <summary>
            /// Sets the properties and then calls Save, which writes the .lnk to the constructor's
            /// path; Save has to stay last or later settings are not stored. The working directory
            /// is this process's current directory at call time, not the target's folder. The icon
            /// location has the form "path,index", so "C:\Apps\a.exe" and 2 give "C:\Apps\a.exe,2".
            /// </summary>
            public void SaveShortcut(string execPath, int iconShortcutNo, string description)
            {
                shortcut.GetType().InvokeMember(
                    "TargetPath",
                    BindingFlags.SetProperty,
                    null,
                    shortcut,
                    new object[] { execPath });

                shortcut.GetType().InvokeMember(
                    "WorkingDirectory",
                    BindingFlags.SetProperty,
                    null,
                    shortcut,
                    new object[] { Environment.CurrentDirectory });

                //WindowStyle    // ウィンドウ サイズ
                //1 = 通常のウィンドウ
                //3 = 最大化されたウィンドウ
                //7 = 最小化されたウィンドウ
                shortcut.GetType().InvokeMember(
                    "WindowStyle",
                    BindingFlags.SetProperty,
                    null,
                    shortcut,
                    new object[] { 1 });

                // 説明
                shortcut.GetType().InvokeMember(
                    "Description",
                    BindingFlags.SetProperty,
                    null,
                    shortcut,
                    new object[] { description });

                // アイコンの位置
                shortcut.GetType().InvokeMember(
                    "IconLocation",
                    BindingFlags.SetProperty,
                    null,
                    shortcut,
                    new object[] { execPath + "," + iconShortcutNo.ToString("0") });

                shortcut.GetType().InvokeMember(
                    "Save",
                    BindingFlags.InvokeMethod,
                    null,
                    shortcut,
                    null);
            }
            #endregion
        }
    }
}
