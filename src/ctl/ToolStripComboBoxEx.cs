/*
 * Hosts a WatermarkComboBox on tool and status strips with popup flat style, editable drop-down
 * style and up to twenty visible drop-down items. FlatStyle and DropDownStyle pass straight
 * through to the hosted box. Their designer defaults match the values set in the constructor.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace AlnoRio.ctl {
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class ToolStripComboBoxEx : ToolStripControlHost {
        internal readonly WatermarkComboBox ComboBox;
        public ToolStripComboBoxEx()
            : base(new WatermarkComboBox()) {
            // Control returns the box given to the base constructor, so this cast yields that same
            // WatermarkComboBox.
            ComboBox = Control as WatermarkComboBox;
            ComboBox.FlatStyle = FlatStyle.Popup;
            ComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            ComboBox.MaxDropDownItems = 20;
        }
        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            // Enabled changes repaint the whole parent strip, when the item sits on one.
            if (Parent != null) Parent.Invalidate();
        }
        [Description("コントロールの表示を決定します。")]
        [DefaultValue(FlatStyle.Popup)]
        [Category("表示")]
        public FlatStyle FlatStyle { 
            get { return ComboBox.FlatStyle; }
            set { ComboBox.FlatStyle = value; }
        }
        [Category("表示")]
        [DefaultValue(ComboBoxStyle.DropDown)]
        [Description("コンボボックスの外観と機能を決定します。")]
        public ComboBoxStyle DropDownStyle {
            get { return ComboBox.DropDownStyle; }
            set { ComboBox.DropDownStyle = value; }
        }
    }
}
