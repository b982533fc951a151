using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AlnoRio.conv;
using AlnoRio.data;
using AlnoRio.frm;
using AlnoRio.Properties;
using Xunit;

namespace AlnoRio.Tests
{
    [Collection(DialogAnswer.Windows)]
    public class ConvertTests
    {
        [Theory]
        [InlineData(true, "\tx\r\n")]
        [InlineData(false, "　　x\r\n")]
        public void IndentToTabs_RewritesFullWidthSpacesOnlyWhenAsked(bool zenkakuSpace, string expected)
        {
            using (var folder = new TempFolder())
            {
                string path = folder.Write("a.txt", Encoding.UTF8.GetBytes("　　x\r\n"));
                FoundFile file = GrepTests.Grep(folder.Path, "x", SearchFileTypeInfo.TEXT).Files.Values.Single();
                ConvertCond cond = ConvertCond.FromText("");
                cond.ConvIndent = true;
                cond.NewIndent = IndentConvInfo.TAB;
                cond.IndentChars = 4;
                cond.ConvZenkakuSpaceIndent = zenkakuSpace;
                cond.BackupType = BackupInfo.ALLDef.AllItems.Single(b => b.Name == "バックアップしない");

                Assert.True(new ConvertResult(new[] { file }, cond).Execute(file));

                Assert.Equal(expected, File.ReadAllText(path, new UTF8Encoding(false)));
            }
        }

        [Theory]
        [InlineData("別フォルダへ退避(階層)", "　　x\r\n")]
        [InlineData("別フォルダへ結果出力", "\tx\r\n")]
        public void FolderTreeBackup_KeepsTheSubfoldersAndPutsTopLevelFilesDirectlyInTheChosenFolder(string backupType, string expected)
        {
            using (var folder = new TempFolder())
            using (var backup = new TempFolder())
            {
                Directory.CreateDirectory(Path.Combine(folder.Path, "sub"));
                foreach (string name in new[] { "a.txt", "sub/b.txt" }) folder.Write(name, Encoding.UTF8.GetBytes("　　x\r\n"));
                FoundFile[] files = GrepTests.Grep(folder.Path, "x", SearchFileTypeInfo.TEXT).Files.Values.ToArray();
                ConvertCond cond = ConvertCond.FromText("");
                cond.ConvIndent = true;
                cond.NewIndent = IndentConvInfo.TAB;
                cond.IndentChars = 4;
                cond.ConvZenkakuSpaceIndent = true;
                cond.BackupType = BackupInfo.ALLDef.FromName(backupType);
                cond.BackupFolderNameText = backup.Path;
                var conversion = new ConvertResult(files, cond);

                Assert.All(files, file => Assert.True(conversion.Execute(file)));

                Assert.Equal(expected, File.ReadAllText(Path.Combine(backup.Path, "a.txt"), new UTF8Encoding(false)));
                Assert.Equal(expected, File.ReadAllText(Path.Combine(backup.Path, "sub", "b.txt"), new UTF8Encoding(false)));
                Assert.Equal(new[] { "a.txt", "sub" }, Directory.GetFileSystemEntries(backup.Path).Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        [Fact]
        public void LineBreakConversion_RereadsTheFileWithTheLanguageProfileOfTheSettings()
        {
            string lang = Settings.Default.Lang_EucCode;
            try
            {
                Settings.Default.Lang_EucCode = "中国語簡体字";
                using (var folder = new TempFolder())
                {
                    Encoding gbk = Encoding.GetEncoding(936);
                    string path = folder.Write("g.txt", gbk.GetBytes("简体中文测试\n关键词在这里\n最后一行\n"));
                    FoundFile file = GrepTests.Grep(folder.Path, "关键词", SearchFileTypeInfo.TEXT).Files.Values.Single();
                    ConvertCond cond = ConvertCond.FromText("");
                    cond.ConvLineBreak = true;
                    cond.NewLineBreak = LineBreakInfo.CRLF;
                    cond.BackupType = BackupInfo.ALLDef.AllItems.Single(b => b.Name == "バックアップしない");

                    Assert.True(new ConvertResult(new[] { file }, cond).Execute(file));

                    Assert.Equal("简体中文测试\r\n关键词在这里\r\n最后一行\r\n", File.ReadAllText(path, gbk));
                }
            }
            finally
            {
                Settings.Default.Lang_EucCode = lang;
            }
        }

        [Fact]
        public void ConvertForm_UpdatesTheTimestampOfTextFilesWhenNothingIsConverted()
        {
            using (var folder = new TempFolder())
            {
                string path = folder.Write("a.txt", Encoding.ASCII.GetBytes("x\r\n"));
                File.SetLastWriteTime(path, new DateTime(2001, 2, 3));
                FoundFile file = GrepTests.Grep(folder.Path, "x", SearchFileTypeInfo.TEXT).Files.Values.Single();
                using (var form = new ConvertForm(new[] { file }, "変換：更新日時設定:on実行時刻どおり\r\n変換：バックアップ設定:バックアップしない\r\n"))
                using (var dialogs = new DialogAnswer(DialogResult.Yes))
                {
                    form.Show();
                    ((Button)typeof(ConvertForm).GetField("btnOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();

                    Assert.Equal(new[] { "変換実行", "変換完了" }, dialogs.Titles);
                }
                Assert.True(File.GetLastWriteTime(path) > DateTime.Now.AddMinutes(-1));
            }
        }

        [Fact]
        public void DefaultIndentWidth_IsTheSizeOfTheExpandingPreviewTab()
        {
            int tabindent = Settings.Default.Preview_Tabindent;
            try
            {
                Settings.Default.Preview_Tabindent = -3;
                Assert.Equal(3, ConvertCond.FromText("").IndentChars);
            }
            finally
            {
                Settings.Default.Preview_Tabindent = tabindent;
            }
        }
    }
}
