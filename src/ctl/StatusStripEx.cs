/*
 * Status strip whose WndProc lets the base handle each message first, then turns a result of 2 for
 * message 0x21 into 1.
 */
using System;
using System.Windows.Forms;
using AlnoRio.ctl;

namespace AlnoRio.ctl {
    // http://stackoverflow.com/questions/16721884/disable-tooltip-in-a-disabled-toolstriplabel-in-a-statusstrip
    class StatusStripEx : StatusStrip {
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
            if (m.Msg == 0x21 && (int)m.Result == 2) {
                m.Result = (IntPtr)1;
            }
        }
    }
}
