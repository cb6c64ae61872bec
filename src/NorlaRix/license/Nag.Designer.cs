using System;
using System.Drawing;
using System.Windows.Forms;
using NorlaRix.progress;
using NorlaRix.registry;
using NorlaRix.powerpoint;
using RibbonUi;

namespace NorlaRix.license
{
    /// <summary>
    /// Activation Nag dialog box
    /// </summary>
    public class Nag : System.Windows.Forms.Form
    {
        public Nag()
        {
            InitializeComponent();
        }

        void Nag_Load(object sender, EventArgs e)
        {
        }

        #region Web site hyperlink events
        void websiteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PictureBoxEx.StartProcess(LicenseToggleRibbon.DecodeString(1381110817, 0), 790, 863);
        }

        void messageLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PictureBoxEx.StartProcess(LicenseToggleRibbon.DecodeString(1381110817, 0), 188, 245);
        }

        void buyNowButton_Click(object sender, EventArgs e)
        {
            PictureBoxEx.StartProcess(LicenseToggleRibbon.DecodeString(1381110819, 2), 988, 917);
        }
        #endregion

        #region More Information and Close button events
        void moreInfoButton_Click(object sender, EventArgs e)
        {
            // Display the About box
            AboutDialog about = new AboutDialog();
            IxlarelPresentation.ShowFormDialog(about, 459, 478);

            // Close the Nag box as long as valid license key was entered in About box
            Licenser licenser = new Licenser();
            if (licenser.GetCurrentActivationStatus())
            {
                Close();
            }
        }

        void closeButton_Click(object sender, EventArgs e)
        {
            SlideCopier.CloseForm(this, 456, 447);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.companyLogo = new PictureBoxEx();
            this.headerLabel = new System.Windows.Forms.Label();
            this.messageLinkLabel = new System.Windows.Forms.LinkLabel();
            this.messageLabel = new System.Windows.Forms.Label();
            this.contactLabel = new System.Windows.Forms.Label();
            this.detailLabel = new System.Windows.Forms.Label();
            this.websiteLinkLabel = new System.Windows.Forms.LinkLabel();
            this.copyrightLabel2 = new System.Windows.Forms.Label();
            this.buyNowButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.moreInfoButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.companyLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // companyLogo
            // 
            this.companyLogo.Image = ImageResources.BitmapResource27();
            this.companyLogo.Location = new System.Drawing.Point(-15, 9);
            this.companyLogo.Name = ProgressManager.DecryptString(41555330, 3);
            this.companyLogo.Size = new System.Drawing.Size(238, 122);
            this.companyLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.companyLogo.TabIndex = 2;
            this.companyLogo.TabStop = false;
            // 
            // headerLabel
            // 
            this.headerLabel.AutoSize = true;
            this.headerLabel.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991301, 2), 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            Bootstrap.SetForeColor(this.headerLabel, ProgressHelper.GetLabelColor(251, 194), 956, 904);
            this.headerLabel.Location = new System.Drawing.Point(317, 11);
            this.headerLabel.Name = LicenseToggleRibbon.DecodeString(1381110849, 4);
            this.headerLabel.Size = new System.Drawing.Size(476, 25);
            this.headerLabel.TabIndex = 3;
            this.headerLabel.Text = ProgressManager.DecryptString(41555346, 5);
            // 
            // messageLinkLabel
            // 
            this.messageLinkLabel.AutoSize = true;
            this.messageLinkLabel.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991298, 5), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.messageLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.messageLinkLabel.Location = new System.Drawing.Point(355, 45);
            this.messageLinkLabel.Name = RibbonHandler.DecodeString(1497726395, 7);
            this.messageLinkLabel.Size = new System.Drawing.Size(61, 20);
            this.messageLinkLabel.TabIndex = 4;
            this.messageLinkLabel.TabStop = true;
            this.messageLinkLabel.Text = RibbonHandler.DecodeString(1497726287, 3);
            this.messageLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.messageLinkLabel_LinkClicked);
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991297, 6), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.messageLabel.Location = new System.Drawing.Point(413, 45);
            this.messageLabel.Name = ModifyRegistry.DecodeString(1322398701, 7);
            this.messageLabel.Size = new System.Drawing.Size(417, 20);
            this.messageLabel.TabIndex = 5;
            this.messageLabel.Text = LicenseToggleRibbon.DecodeString(1381110898, 3);
            // 
            // contactLabel
            // 
            this.contactLabel.AutoSize = true;
            this.contactLabel.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991300, 3), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.contactLabel.Location = new System.Drawing.Point(278, 45);
            this.contactLabel.Name = ModifyRegistry.DecodeString(1322398717, 3);
            this.contactLabel.Size = new System.Drawing.Size(80, 20);
            this.contactLabel.TabIndex = 6;
            this.contactLabel.Text = RibbonHandler.DecodeString(1497726273, 6);
            // 
            // detailLabel
            // 
            this.detailLabel.AutoSize = true;
            this.detailLabel.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991296, 7), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.detailLabel.Location = new System.Drawing.Point(354, 65);
            this.detailLabel.Name = ProgressManager.DecryptString(41555407, 5);
            this.detailLabel.Size = new System.Drawing.Size(44, 20);
            this.detailLabel.TabIndex = 7;
            this.detailLabel.Text = ModifyRegistry.DecodeString(1322398659, 1);
            // 
            // websiteLinkLabel
            // 
            this.websiteLinkLabel.AutoSize = true;
            this.websiteLinkLabel.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991298, 5), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.websiteLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.websiteLinkLabel.Location = new System.Drawing.Point(395, 65);
            this.websiteLinkLabel.Name = LicenseToggleRibbon.DecodeString(1381111176, 1);
            this.websiteLinkLabel.Size = new System.Drawing.Size(226, 20);
            this.websiteLinkLabel.TabIndex = 8;
            this.websiteLinkLabel.TabStop = true;
            this.websiteLinkLabel.Text = LicenseToggleRibbon.DecodeString(1381110822, 7);
            this.websiteLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.websiteLinkLabel_LinkClicked);
            // 
            // copyrightLabel2
            // 
            this.copyrightLabel2.AutoSize = true;
            this.copyrightLabel2.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991299, 4), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.copyrightLabel2.Location = new System.Drawing.Point(615, 65);
            this.copyrightLabel2.Name = LicenseToggleRibbon.DecodeString(1381111205, 5);
            this.copyrightLabel2.Size = new System.Drawing.Size(120, 20);
            this.copyrightLabel2.TabIndex = 9;
            this.copyrightLabel2.Text = ModifyRegistry.DecodeString(1322398681, 3);
            // 
            // buyNowButton
            // 
            this.buyNowButton.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991298, 5), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buyNowButton.Location = new System.Drawing.Point(709, 103);
            this.buyNowButton.Name = ProgressManager.DecryptString(41555414, 0);
            this.buyNowButton.Size = new System.Drawing.Size(180, 29);
            this.buyNowButton.TabIndex = 11;
            this.buyNowButton.Text = LazyStringDecoder.DecodeString(2030991320, 8);
            this.buyNowButton.UseVisualStyleBackColor = true;
            this.buyNowButton.Click += new System.EventHandler(this.buyNowButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991299, 4), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.closeButton.Location = new System.Drawing.Point(229, 103);
            this.closeButton.Name = LicenseToggleRibbon.DecodeString(1381111257, 5);
            this.closeButton.Size = new System.Drawing.Size(180, 29);
            this.closeButton.TabIndex = 12;
            this.closeButton.Text = RibbonHandler.DecodeString(1497726298, 2);
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // moreInfoButton
            // 
            this.moreInfoButton.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991302, 1), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.moreInfoButton.Location = new System.Drawing.Point(414, 103);
            this.moreInfoButton.Name = ModifyRegistry.DecodeString(1322398508, 7);
            this.moreInfoButton.Size = new System.Drawing.Size(180, 29);
            this.moreInfoButton.TabIndex = 13;
            this.moreInfoButton.Text = ProgressManager.DecryptString(41554983, 1);
            this.moreInfoButton.UseVisualStyleBackColor = true;
            this.moreInfoButton.Click += new System.EventHandler(this.moreInfoButton_Click);
            // 
            // Nag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(894, 136);
            this.ControlBox = false;
            this.Controls.Add(this.moreInfoButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.buyNowButton);
            this.Controls.Add(this.copyrightLabel2);
            this.Controls.Add(this.websiteLinkLabel);
            this.Controls.Add(this.detailLabel);
            this.Controls.Add(this.contactLabel);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.messageLinkLabel);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.companyLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = LazyStringDecoder.DecodeString(2030991329, 4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ProgressManager.DecryptString(41554945, 4);
            this.Load += new System.EventHandler(this.Nag_Load);
            ((System.ComponentModel.ISupportInitialize)(this.companyLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region wrapper methods
        [System.Security.SecuritySafeCritical]
        internal static void ActivateLicense(QlmLicenseLib.QlmLicense qlmLicense, string value1, string value2, string value3, string value4, string value5, string value6, string value7, string value8, ref string response, int token1, int token2)
        {
            qlmLicense.ActivateLicenseForUser(value1, value2, value3, value4, value5, value6, value7, value8, ref response);
        }

        [System.Security.SecuritySafeCritical]
        internal static string ReadAllText(System.IO.TextReader reader, int token1, int token2)
        {
            return reader.ReadToEnd();
        }

        [System.Security.SecuritySafeCritical]
        internal static DateTime GetExpiryDate(QlmLicenseLib.QlmLicense qlmLicense, int token1, int token2)
        {
            DateTime expiryDate = qlmLicense.ExpiryDate;
            return expiryDate;
        }

        [System.Security.SecuritySafeCritical]
        internal static void SetControlTop(System.Windows.Forms.Control control, int top, int token1, int token2)
        {
            control.Top = top;
        }

        [System.Security.SecuritySafeCritical]
        internal static void SetButtonDialogResult(System.Windows.Forms.Button button, System.Windows.Forms.DialogResult result, int token1, int token2)
        {
            button.DialogResult = result;
        }

        [System.Security.SecuritySafeCritical]
        internal static void ReadXmlEndElement(System.Xml.XmlReader reader, int token1, int token2)
        {
            reader.ReadEndElement();
        }

        [System.Security.SecuritySafeCritical]
        internal static System.Reflection.Assembly GetOwnAssembly(int token1, int token2)
        {
            return System.Reflection.Assembly.GetExecutingAssembly();
        }

        [System.Security.SecuritySafeCritical]
        internal static System.Reflection.AssemblyName GetAssemblyName(System.Reflection.Assembly assembly, int token1, int token2)
        {
            return assembly.GetName();
        }

        [System.Security.SecuritySafeCritical]
        internal static string ConcatObjects(object first, object second, int token1, int token2)
        {
            return string.Concat(first, second);
        }
        #endregion wrapper methods

        #region nested struct
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal struct LicenseFlag
        {
            #region variables
            internal bool IsActive;
            #endregion variables
        }
        #endregion nested struct

        [System.Security.SecuritySafeCritical]
        static Nag()
        {
            Bootstrap.Initialize();
        }

        private System.ComponentModel.IContainer components = null;
        private PictureBoxEx companyLogo;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.LinkLabel messageLinkLabel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Label contactLabel;
        private System.Windows.Forms.Label detailLabel;
        private System.Windows.Forms.LinkLabel websiteLinkLabel;
        private System.Windows.Forms.Label copyrightLabel2;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button moreInfoButton;
        private System.Windows.Forms.Button buyNowButton;
    }
}
