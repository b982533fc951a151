/*
 * Defines the file-type choices as three fixed instances, each with a display colour taken from
 * application settings and exposed through ForeColor for the colour combobox; ALLDef lists them so
 * that saved conditions can find one by name.
 */
using System;
using System.Drawing;

namespace AlnoRio.data {
	class SearchFileTypeInfo : BaseCode, ctl.WatermarkComboBox.ColorComboboxItem {
		Color color;
		private SearchFileTypeInfo(String name, Color color)  : base(name) {
			this.color = color;
		}
		public Color ForeColor {
			get { return color; }
		}
		internal static readonly SearchFileTypeInfo TEXT = new SearchFileTypeInfo("テキストのみ", Properties.Settings.Default.CondColor_OptionBase);
        internal static readonly SearchFileTypeInfo BINARY = new SearchFileTypeInfo("バイナリ含む", Properties.Settings.Default.CondColor_Error);
        internal static readonly SearchFileTypeInfo OFFICE = new SearchFileTypeInfo("Office等含む", Properties.Settings.Default.CondColor_IgnoreZenHan);
        internal static readonly Def<SearchFileTypeInfo> ALLDef = new Def<SearchFileTypeInfo> (TEXT, BINARY, OFFICE);
    }
}
