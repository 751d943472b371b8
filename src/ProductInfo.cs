/*
 * Shows the add-in's license state and lets the user enter a mail address and key. The constructor
 * fills the read-only user field and the two inputs from the shared LicenseManager. Both the
 * constructor and the key button finish with UpdateText, which picks the status label from that
 * manager.
 */
using System;
using System.Windows.Forms;

namespace PointingOut
{
    public partial class ProductInfo : Form
    {
        public ProductInfo()
        {
            InitializeComponent();
            this.txtKeyUser.Text = Globals.ThisAddIn.License.UserName;
            this.txtKeyMail.Text = Globals.ThisAddIn.License.MailAddr;
            this.txtKeyCode.Text = Globals.ThisAddIn.License.UserCode;
            this.UpdateText();
        }

        private void lnkAppSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.lnkAppSite.LinkVisited = true;
            // Process.Start with a URL passes it to the system's default handler.
            System.Diagnostics.Process.Start("http://www.vendor.example/products/pro-po0/");
        }

        private void lnkKeySite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.lnkKeySite.LinkVisited = true;
            System.Diagnostics.Process.Start("http://www.vendor.example/products/pro-po0-license/");
        }

        private void btnAppInfo_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnKeyInfo_Click(object sender, EventArgs e)
        {
            var license = Globals.ThisAddIn.License;
            if (string.IsNullOrWhiteSpace(this.txtKeyMail.Text))
            {
                MessageBox.Show(this, "メールアドレスを入力してください。", "PointingOut");
            }
            else if (string.IsNullOrWhiteSpace(this.txtKeyCode.Text))
            {
                MessageBox.Show(this, "ライセンスキーを入力してください。", "PointingOut");
            }
            else if (license.Register(this.txtKeyMail.Text.Trim(), this.txtKeyCode.Text.Trim()) == true)
            {
                MessageBox.Show(this, "ライセンスを認証しました。", "PointingOut");
            }
            else
            {
                MessageBox.Show(this, "ライセンスの認証に失敗しました。", "PointingOut");
            }
            this.UpdateText();
        }

        private void UpdateText()
        {
            var license = Globals.ThisAddIn.License;
            // Label rules: a valid license shows nothing, a running trial shows the days left, and
            // otherwise the text depends on whether a mail address and key are stored.
            if (license.Enbaled == true)
            {
                if (license.Licensed == true)
                {
                    this.lblKeyInfo.Text = "";
                }
                else
                {
                    this.lblKeyInfo.Text = string.Format("試用期限 あと{0}日", license.Deadline);
                }
            }
            else
            {
                // Checks the stored values, not the text boxes, so a rejected entry still shows
                // ライセンスが必要 if nothing was stored before.
                if (!string.IsNullOrWhiteSpace(license.MailAddr) &&
                    !string.IsNullOrWhiteSpace(license.UserCode))
                {
                    this.lblKeyInfo.Text = "ライセンスが無効";
                }
                else
                {
                    this.lblKeyInfo.Text = "ライセンスが必要";
                }
            }
        }
    }
}
