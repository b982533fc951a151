using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using AlnoRio.ctl;
using AlnoRio.util;

namespace AlnoRio.frm {
    internal partial class VersionInfoForm : FormEx {

        internal VersionInfoForm() {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The icon is disposed after conversion; the picture box keeps the bitmap made by
            // ToBitmap.
            using (var icon = new Icon(Properties.Resources.AlnoRioIconV4_Form, 48, 48)) {
                picAppIcon.Image = icon.ToBitmap();
            }

            // Get Assembly Info
            try{
                Attribute[] attrs = Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly(), true);
                foreach(Attribute attr in attrs) {
                    if(attr.GetType()==typeof(AssemblyDescriptionAttribute)){
                        lblTitle.Text = ((AssemblyDescriptionAttribute)attr).Description;
                    }else if(attr.GetType()==typeof(AssemblyCopyrightAttribute)){
                        lblCopyRight.Text = ((AssemblyCopyrightAttribute)attr).Copyright;
                    }
                }
            }catch(Exception){
            }

            lblVersion.Text = "Version " + UpdateReleaseCheckUtil.ThisAppVersion;
            lnkToPage.Text = "http://support.example/tool/";
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            // Painting first lets the dialog appear complete before the possibly slow version
            // lookup starts.
            Refresh();
            Application.DoEvents();
            ThreadStart start = () => {
                try {
                    if(UpdateReleaseCheckUtil.GetNewestVersionInfo()) {
                        // IsDisposed is tested here and again in the callbacks, because the dialog
                        // may be closed while the lookup is still running.
                        if(IsDisposed) return;
                        this.BeginInvoke((MethodInvoker)showUpdateInfo);
                    } else {
                        if(IsDisposed) return;
                        this.BeginInvoke((MethodInvoker)disableLinkUrl);
                    }
                }catch(Exception e2) {
                    // Errors are only logged, and the update label then stays hidden.
                    Program.LogError(e2);
                }
            };
            Thread thread = new Thread(start);
            thread.Priority = ThreadPriority.BelowNormal;
            thread.Start();
        }

        /// <summary>
        /// Runs on the UI thread when the lookup returns false. It shows a message that the newest
        /// version could not be checked.
        /// </summary>
        private void disableLinkUrl() {
            if(IsDisposed) return;
            lblUpdateInfo.Text = "最新バージョンの確認はできませんでした。";
            lblUpdateInfo.Visible = true;
        }

        private void showUpdateInfo() {
            if(IsDisposed) return;
            // A newer release shows its description, link and a tooltip naming its version;
            // otherwise only the newest published version number is shown.
            if(UpdateReleaseCheckUtil.IsNewerVersionAvailable()) {
                lblUpdateInfo.Text = UpdateReleaseCheckUtil.ReleaseAppDesc;
                lblUpdateInfo.Visible = true;
                lnkToGetNew.Text = UpdateReleaseCheckUtil.ReleaseAppUrl;
                lnkToGetNew.Visible = true;
                toolTip1.SetToolTip(lnkToGetNew,"AlnoRio(" + UpdateReleaseCheckUtil.ReleaseAppVersion + ")のダウンロードページを表示します。");
            } else {
                lblUpdateInfo.Text = "Web上の最新公開バージョンは " + UpdateReleaseCheckUtil.ReleaseAppVersion + " です。";
                lblUpdateInfo.Visible = true;
            }
        }

        private void lnkToPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            FileOpenUtil.OpenUrl("http://support.example/tool/");
        }

        private void lnkToGetNew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            FileOpenUtil.OpenUrl(UpdateReleaseCheckUtil.ReleaseAppUrl);
        }

    }
}
