/*
 * Defines three timestamp choices for converted files and validates their date text. Only SPECIFY
 * needs text, so the instance Validate accepts the other two without parsing. The static overload
 * parses a control's text and colors it with the option or error setting. On success it can
 * rewrite the text as yyyy/MM/dd HH:mm:ss.
 */
using System;
using System.Windows.Forms;
using AlnoRio.data;
using AlnoRio.util;

namespace AlnoRio.conv {
    class TimestampInfo : BaseCode {
        internal static readonly TimestampInfo CURRENT = new TimestampInfo("実行時刻どおり", false);
        internal static readonly TimestampInfo SPECIFY = new TimestampInfo("指定日時", true);
        internal static readonly TimestampInfo OLDFILE = new TimestampInfo("変換前ファイルの更新日時", false);
        internal static Def<TimestampInfo> ALLDef = new Def<TimestampInfo>(new TimestampInfo[] { CURRENT, SPECIFY, OLDFILE });

        internal readonly bool NeedSpecify;

        private TimestampInfo(string name, bool need)
            : base(name) {
            NeedSpecify = need;
        }

        internal bool Validate(string text) {
            DateTime date = default(DateTime);
            // Parsing uses DateTime.TryParse with the current culture.
            return !NeedSpecify || DateTime.TryParse(text, out date);
        }
        internal static bool Validate(Control textbox, bool needFormat) {
            DateTime date = default(DateTime);
            bool result = DateTime.TryParse(textbox.Text, out date);
            textbox.ForeColor = result ? Properties.Settings.Default.CondColor_OptionBase : Properties.Settings.Default.CondColor_Error;
            if (result) {
                if (needFormat) {
                    textbox.Text = date.ToString(@"yyyy/MM/dd HH:mm:ss");
                }
            }
            return result;
        }
    }
}
