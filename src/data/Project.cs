/*
 * Holds the previous search condition, three history strings and a text viewer setting, and stores
 * them in or loads them from an XML file with XmlSerializer. ToFile reports failure through a
 * returned message and FromFile through a null result.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace AlnoRio.data
{
    /// <summary>
	/// プロジェクト情報（シリアライズ対象モデル）
	/// </summary>
	[Serializable]
    public class Project
	{
        #region カプセル化プロパティ
        public string PrevCond { get; set; }
        public string PathHistories { get; set; }
        public string FilemaskHistories { get; set; }
        public string KeywordHistories { get; set; }

        /// <summary>
        /// An XML file lacking this element leaves the field at its initial empty string.
        /// </summary>
        [System.Runtime.Serialization.OptionalField(VersionAdded = 2)]
        public string TextViewer = string.Empty;

        #endregion

        internal Project()
        {
            // Every string starts empty, so a new Project has no null fields.
            PrevCond = string.Empty;    //== Condクラス以下の内部構造から empty 以外になる
            PathHistories = string.Empty;
            FilemaskHistories = string.Empty;
            KeywordHistories = string.Empty;
        }

        // プロジェクトファイルに記録する
        // 返値：エラーメッセージ
        internal string ToFile(string filename)
        {
            try
            {
                var serializer = new XmlSerializer(this.GetType());

                // FileMode.Create replaces any existing file, so a failed write can leave it
                // truncated.
                using (var fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
                {
                    serializer.Serialize(fs, this);
                    fs.Close();
                }
                // Null means the write succeeded; otherwise the caller gets the exception message.
                return null;

            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        // プロジェクトファイルから読み込む
        internal static Project FromFile(string filename)
        {
            Project project = null;
            // A missing file returns null without raising an exception.
            if (File.Exists(filename))
            {
                try
                {
                    var serializer = new XmlSerializer(typeof(Project));
                    using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (XmlTextReader reader = new XmlTextReader(fs))
                    {
                        // With DTDs prohibited and no resolver, the reader neither processes a DTD
                        // nor loads external resources.
                        reader.DtdProcessing = DtdProcessing.Prohibit;
                        reader.XmlResolver = null;
                        project = serializer.Deserialize(reader) as Project;
                    }
                }
                catch (Exception)
                {
                    // Any read or parse failure gives the same null as a missing file.
                    return null;
                }
            }

            return project;
        }


    }
}
