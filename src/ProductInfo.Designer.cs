using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PointingOut
{
    public partial class ProductInfo : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnAppInfo is the CancelButton, so Esc closes the dialog just as OK does.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAppInfo0 = new System.Windows.Forms.Label();
            this.lblAppInfo1 = new System.Windows.Forms.Label();
            this.lblAppInfo2 = new System.Windows.Forms.Label();
            this.lblKeyInfo = new System.Windows.Forms.Label();
            this.txtKeyMail = new System.Windows.Forms.TextBox();
            this.txtKeyCode = new System.Windows.Forms.TextBox();
            this.lblKeyMail = new System.Windows.Forms.Label();
            this.lblKeyCode = new System.Windows.Forms.Label();
            this.btnAppInfo = new System.Windows.Forms.Button();
            this.btnKeyInfo = new System.Windows.Forms.Button();
            this.lblKeyNote = new System.Windows.Forms.Label();
            this.lnkAppSite = new System.Windows.Forms.LinkLabel();
            this.lnkKeySite = new System.Windows.Forms.LinkLabel();
            this.txtKeyUser = new System.Windows.Forms.TextBox();
            this.lblKeyUser = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblAppInfo0
            // 
            this.lblAppInfo0.AutoSize = true;
            this.lblAppInfo0.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAppInfo0.Location = new System.Drawing.Point(13, 14);
            this.lblAppInfo0.Name = "lblAppInfo0";
            this.lblAppInfo0.Size = new System.Drawing.Size(169, 16);
            this.lblAppInfo0.TabIndex = 0;
            this.lblAppInfo0.Text = "PointingOut for Word";
            // 
            // lblAppInfo1
            // 
            this.lblAppInfo1.AutoSize = true;
            this.lblAppInfo1.Location = new System.Drawing.Point(188, 18);
            this.lblAppInfo1.Name = "lblAppInfo1";
            this.lblAppInfo1.Size = new System.Drawing.Size(70, 12);
            this.lblAppInfo1.TabIndex = 1;
            this.lblAppInfo1.Text = "Version 0.1.0";
            // 
            // lblAppInfo2
            // 
            this.lblAppInfo2.AutoSize = true;
            this.lblAppInfo2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAppInfo2.Location = new System.Drawing.Point(149, 37);
            this.lblAppInfo2.Name = "lblAppInfo2";
            this.lblAppInfo2.Size = new System.Drawing.Size(113, 12);
            this.lblAppInfo2.TabIndex = 2;
            this.lblAppInfo2.Text = "© 2017 TalsaZa LP.";
            // 
            // lblKeyInfo
            // 
            this.lblKeyInfo.AutoSize = true;
            this.lblKeyInfo.Location = new System.Drawing.Point(13, 239);
            this.lblKeyInfo.Name = "lblKeyInfo";
            this.lblKeyInfo.Size = new System.Drawing.Size(89, 12);
            this.lblKeyInfo.TabIndex = 13;
            this.lblKeyInfo.Text = "xxxxxxxxxxxxxx";
            // 
            // txtKeyMail
            // 
            this.txtKeyMail.Location = new System.Drawing.Point(98, 183);
            this.txtKeyMail.Name = "txtKeyMail";
            this.txtKeyMail.Size = new System.Drawing.Size(160, 19);
            this.txtKeyMail.TabIndex = 10;
            // 
            // txtKeyCode
            // 
            this.txtKeyCode.Location = new System.Drawing.Point(98, 208);
            this.txtKeyCode.Name = "txtKeyCode";
            this.txtKeyCode.Size = new System.Drawing.Size(160, 19);
            this.txtKeyCode.TabIndex = 12;
            // 
            // lblKeyMail
            // 
            this.lblKeyMail.AutoSize = true;
            this.lblKeyMail.Location = new System.Drawing.Point(13, 186);
            this.lblKeyMail.Name = "lblKeyMail";
            this.lblKeyMail.Size = new System.Drawing.Size(69, 12);
            this.lblKeyMail.TabIndex = 9;
            this.lblKeyMail.Text = "メールアドレス";
            // 
            // lblKeyCode
            // 
            this.lblKeyCode.AutoSize = true;
            this.lblKeyCode.Location = new System.Drawing.Point(13, 211);
            this.lblKeyCode.Name = "lblKeyCode";
            this.lblKeyCode.Size = new System.Drawing.Size(70, 12);
            this.lblKeyCode.TabIndex = 11;
            this.lblKeyCode.Text = "ライセンスキー";
            // 
            // btnAppInfo
            // 
            this.btnAppInfo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAppInfo.Location = new System.Drawing.Point(187, 59);
            this.btnAppInfo.Name = "btnAppInfo";
            this.btnAppInfo.Size = new System.Drawing.Size(75, 24);
            this.btnAppInfo.TabIndex = 3;
            this.btnAppInfo.Text = "OK";
            this.btnAppInfo.UseVisualStyleBackColor = true;
            this.btnAppInfo.Click += new System.EventHandler(this.btnAppInfo_Click);
            // 
            // btnKeyInfo
            // 
            this.btnKeyInfo.Location = new System.Drawing.Point(183, 234);
            this.btnKeyInfo.Name = "btnKeyInfo";
            this.btnKeyInfo.Size = new System.Drawing.Size(75, 23);
            this.btnKeyInfo.TabIndex = 14;
            this.btnKeyInfo.Text = "設定";
            this.btnKeyInfo.UseVisualStyleBackColor = true;
            this.btnKeyInfo.Click += new System.EventHandler(this.btnKeyInfo_Click);
            // 
            // lblKeyNote
            // 
            this.lblKeyNote.AutoSize = true;
            this.lblKeyNote.Location = new System.Drawing.Point(14, 106);
            this.lblKeyNote.MaximumSize = new System.Drawing.Size(250, 0);
            this.lblKeyNote.Name = "lblKeyNote";
            this.lblKeyNote.Size = new System.Drawing.Size(242, 24);
            this.lblKeyNote.TabIndex = 5;
            this.lblKeyNote.Text = "継続してご利用いただく場合は、弊社ウェブサイトで発行したライセンスキーが必要となります。";
            // 
            // lnkAppSite
            // 
            this.lnkAppSite.AutoSize = true;
            this.lnkAppSite.Location = new System.Drawing.Point(14, 65);
            this.lnkAppSite.Name = "lnkAppSite";
            this.lnkAppSite.Size = new System.Drawing.Size(94, 12);
            this.lnkAppSite.TabIndex = 4;
            this.lnkAppSite.TabStop = true;
            this.lnkAppSite.Text = "オンラインマニュアル";
            this.lnkAppSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAppSite_LinkClicked);
            // 
            // lnkKeySite
            // 
            this.lnkKeySite.AutoSize = true;
            this.lnkKeySite.Location = new System.Drawing.Point(14, 138);
            this.lnkKeySite.Name = "lnkKeySite";
            this.lnkKeySite.Size = new System.Drawing.Size(104, 12);
            this.lnkKeySite.TabIndex = 6;
            this.lnkKeySite.TabStop = true;
            this.lnkKeySite.Text = "ライセンスキーの発行";
            this.lnkKeySite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkKeySite_LinkClicked);
            // 
            // txtKeyUser
            // 
            this.txtKeyUser.Location = new System.Drawing.Point(98, 158);
            this.txtKeyUser.Name = "txtKeyUser";
            this.txtKeyUser.ReadOnly = true;
            this.txtKeyUser.Size = new System.Drawing.Size(160, 19);
            this.txtKeyUser.TabIndex = 8;
            // 
            // lblKeyUser
            // 
            this.lblKeyUser.AutoSize = true;
            this.lblKeyUser.Location = new System.Drawing.Point(13, 161);
            this.lblKeyUser.Name = "lblKeyUser";
            this.lblKeyUser.Size = new System.Drawing.Size(57, 12);
            this.lblKeyUser.TabIndex = 7;
            this.lblKeyUser.Text = "ユーザー名";
            // 
            // ProductInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAppInfo;
            this.ClientSize = new System.Drawing.Size(270, 267);
            this.Controls.Add(this.lnkKeySite);
            this.Controls.Add(this.lnkAppSite);
            this.Controls.Add(this.lblKeyCode);
            this.Controls.Add(this.lblKeyInfo);
            this.Controls.Add(this.lblKeyNote);
            this.Controls.Add(this.btnKeyInfo);
            this.Controls.Add(this.txtKeyUser);
            this.Controls.Add(this.txtKeyMail);
            this.Controls.Add(this.btnAppInfo);
            this.Controls.Add(this.lblKeyUser);
            this.Controls.Add(this.lblAppInfo2);
            this.Controls.Add(this.txtKeyCode);
            this.Controls.Add(this.lblAppInfo1);
            this.Controls.Add(this.lblKeyMail);
            this.Controls.Add(this.lblAppInfo0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProductInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PointingOut";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblAppInfo0;
        private System.Windows.Forms.Label lblAppInfo1;
        private System.Windows.Forms.Label lblAppInfo2;
        private System.Windows.Forms.Label lblKeyInfo;
        private System.Windows.Forms.TextBox txtKeyMail;
        private System.Windows.Forms.TextBox txtKeyCode;
        private System.Windows.Forms.Label lblKeyMail;
        private System.Windows.Forms.Label lblKeyCode;
        private System.Windows.Forms.Button btnAppInfo;
        private System.Windows.Forms.Button btnKeyInfo;
        private System.Windows.Forms.Label lblKeyNote;
        private System.Windows.Forms.LinkLabel lnkAppSite;
        private System.Windows.Forms.LinkLabel lnkKeySite;
        private System.Windows.Forms.TextBox txtKeyUser;
        private System.Windows.Forms.Label lblKeyUser;
    }
}
