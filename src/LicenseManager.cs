/*
 * Decides whether the add-in may run: either a mail address and key that match a hash of Word's
 * user name, or a 14-day trial counted from a stored date. LicenseManager keeps one
 * LicenseContext, which LoadFile and SaveFile read and write as XML in a fixed folder under local
 * application data. Validate() recomputes Licensed and Deadline from it, and Register checks a new
 * pair and stores it in memory only.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;

namespace PointingOut
{
    [Serializable()]
    public class LicenseContext
    {
        public DateTime DateTime;
        public string MailAddr;
        public string UserCode;

        public LicenseContext()
        {
            // A fresh context starts the trial now, so without a loaded file the full 14 days
            // remain.
            this.DateTime = System.DateTime.Now;
            this.MailAddr = string.Empty;
            this.UserCode = string.Empty;
        }
    }

    public class LicenseManager
    {
        private LicenseContext Context = new LicenseContext();

        public bool Enbaled
        {
            // True when a license is valid or at least one trial day remains.
            get { return Licensed || Deadline > 0; }
        }

        public bool Licensed
        {
            get;
            private set;
        }

        public int Deadline
        {
            get;
            private set;
        }

        public DateTime DateTime
        {
            get { return Context.DateTime; }
        }

        public string UserName
        {
            get { return Globals.ThisAddIn.Application.UserName; }
        }

        public string MailAddr
        {
            get { return Context.MailAddr; }
        }

        public string UserCode
        {
            get { return Context.UserCode; }
        }

        public LicenseManager()
        {
        }

        public bool Register(string mailAddr, string userCode)
        {
            var result = this.Validate(mailAddr, userCode);
            if (result == true)
            {
                this.Context.MailAddr = mailAddr;
                this.Context.UserCode = userCode;
                this.Licensed = true;
            }
            return result;
        }

        public bool Validate()
        {
            // Deadline is recomputed from the stored date on each call; Register alone does not
            // change it.
            this.Licensed = this.Validate(this.Context.MailAddr, this.Context.UserCode);
            this.Deadline = this.Validate(this.Context.DateTime);
            return this.Enbaled;
        }

        public bool Validate(string mailAddr, string userCode)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(mailAddr) == false &&
                string.IsNullOrWhiteSpace(userCode) == false)
            {
                var mds = new MD5CryptoServiceProvider();

                const string strSeed = @"ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
                const string strProduct = @"TalsaZa.PointingOut";

                var userName = Globals.ThisAddIn.Application.UserName;
                // Whitespace is stripped and case is folded, so spacing and letter case in the
                // name, mail address or key do not affect the result.
                userName = Regex.Replace(userName, @"\s", "").ToLower();
                mailAddr = Regex.Replace(mailAddr, @"\s", "").ToLower();
                userCode = Regex.Replace(userCode, @"\s", "").ToUpper();

                // Uses Word's UserName at check time, so changing that name invalidates a stored
                // key.
                var targetCode = string.Format(@"{0}:{1}/{2}", strProduct, userName, mailAddr);
                var targetData = Encoding.UTF8.GetBytes(targetCode);

                var targetHash = mds.ComputeHash(targetData);
                var normalCode = "";
                foreach (var hashByte in targetHash)
                {
                    // Each of the 16 MD5 bytes picks one of 36 characters by remainder; byte 200
                    // gives 200 % 36 = 20, the letter U, so a valid key is 16 characters long.
                    normalCode += strSeed[(hashByte % (strSeed.Length))];
                }

                if (normalCode == userCode)
                {
                    result = true;
                }
            }
            return result;
        }

        public int Validate(DateTime dateTime)
        {
            var remDay = 0;
            var difDateTime = System.DateTime.Now - dateTime;
            // Whole elapsed days are subtracted: 3.5 days gives 11 and 13.9 days gives 1, while a
            // future date or one more than 14 days old gives 0.
            if (difDateTime.TotalDays >= 0 && difDateTime.TotalDays <= 14)
            {
                remDay = 14 - (int)difDateTime.TotalDays;
            }
            return remDay;
        }

        public void LoadFile()
        {
            var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            appDataPath = System.IO.Path.Combine(appDataPath, @"TalsaZa\PointingOut");
            var targetPath = appDataPath + @"\PointingOut.pok";

            if (File.Exists(targetPath))
            {
                try
                {
                    using (var fs = new FileStream(targetPath, FileMode.Open, FileAccess.Read))
                    using (var xr = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        var xs = new XmlSerializer(typeof(LicenseContext));
                        // The context is replaced only when deserialization succeeds; a missing or
                        // unreadable file keeps the current one.
                        var data = xs.Deserialize(xr) as LicenseContext;
                        if (data != null)
                        {
                            this.Context = data;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        public void SaveFile()
        {
            var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            appDataPath = System.IO.Path.Combine(appDataPath, @"TalsaZa\PointingOut");
            var targetPath = appDataPath + @"\PointingOut.pok";

            try
            {
                if (Directory.Exists(appDataPath) == false)
                {
                    Directory.CreateDirectory(appDataPath);
                }

                // FileMode.Create overwrites any earlier file, and any I/O or serialization error
                // is swallowed, so a failed save is not reported.
                using (var fs = new FileStream(targetPath, FileMode.Create, FileAccess.Write))
                {
                    var xs = new XmlSerializer(typeof(LicenseContext));
                    xs.Serialize(fs, this.Context);
                }
            }
            catch
            {
            }
        }
    }
}
