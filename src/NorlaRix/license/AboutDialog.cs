/*
 * Shows the add-in version, the stored license and activation keys, and the activation status, and
 * lets the user start offline activation or open the purchase target. On load and after the
 * activation dialog closes, UpdateActivationStatusFields rereads the keys through the shared
 * Licenser and refills every field. Keys are shown in a normalised form: GetNakedKey upper-cases
 * them and strips separators, then SplitString regroups them with hyphens. The logo counts clicks
 * to switch tracing on or off.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using NorlaRix.progress;
using NorlaRix.registry;
using RibbonUi;

namespace NorlaRix.license
{
    public class AboutDialog : Form
    {
        static protected Regex m_regex_supportedSymbols   = new Regex(@"[^A-Z0-9]", System.Text.RegularExpressions.RegexOptions.Compiled);   // everything that is not alphanumerical, i.e. remove all hyphens
        static protected Regex m_regex_noTrailingHyphens  = new Regex(@"-+$",       System.Text.RegularExpressions.RegexOptions.Compiled);            // no hyphens at the end of a string

        /// <summary>
        /// Input longer than this is cut before normalising; the key text boxes use the same limit
        /// of 64 through MaxLength.
        /// </summary>
        static protected int m_nMaxKeyLen = 64;
        /// <summary>
        /// Number of characters per hyphen-separated group in displayed keys.
        /// </summary>
        static protected int m_nSplitPart = 5;

        protected int m_nClicks = 0;  // Clicks on the logo; every fifth one switches tracing on

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One Licenser per dialog; it is also handed to OfflineActivationDialog, so activation
        /// done there is seen here on the next refresh.
        /// </summary>
        private Licenser m_licenser;
        private Label m_labelStatusCaption;
        private Label m_labelLicenseKeyCaption;
        private Label m_labelActivationRequestCaption;
        private Label m_labelActivationKeyCaption;
        private TextBox m_textBoxLicenseKey;
        private TextBox m_textBoxActivationRequest;
        private TextBox m_textBoxActivationKey;
        private Button m_buttonActivate;
        private Button m_buttonClose;
        private Button m_buttonBuyNow;
        private Label m_labelVersionCaption;
        private Label m_labelVersion;
        private Label m_labelActivationStatus;
        private PictureBoxEx m_pictureBoxLogo;

        public AboutDialog()
        {
            // Must exist before the Load handler runs, because that handler and every refresh read
            // from it.
            m_licenser = new Licenser();

            InitializeComponent();
        }

        private void PS_ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PS_OnLoad_UpdateStatus(object sender, EventArgs e)
        {
            // The published version is converted to text with Convert.ToString before display.
            m_labelVersion.Text = Convert.ToString(IxlarelAddIn.GetPublishedVersion());

            UpdateActivationStatusFields();

            // An activated install focuses Close; otherwise Buy Now is selected so Enter goes to
            // purchase.
            if (m_licenser.GetCurrentActivationStatus())
            {
                m_buttonClose.Focus();
            }
            else
            {
                m_buttonBuyNow.Select();
            }
        }

        public void button_BuyNow_Click(object sender, EventArgs e)
        {
            // The decoded string is passed to Process.Start, which opens it with the system's
            // associated handler.
            Process.Start(LicenseToggleRibbon.DecodeString(1381110823, 6));
        }

        // Convert to upper case and remove everything that is not alphanumerical (i.e. all hyphens)
        public static string GetNakedKey(string strInput)
        {
            // Truncation happens before stripping, so separators inside the first 64 characters
            // count toward the limit.
            int nLenRaw = strInput.Length;
            if (m_nMaxKeyLen < nLenRaw)
            {
                // Limit the length we process
                strInput = strInput.Substring(0, m_nMaxKeyLen);
            }
            // Upper-casing must come first because the pattern only keeps A–Z and 0–9; lower-case
            // letters would otherwise be removed. Example: "ab-12 cd" becomes "AB12CD".
            strInput = strInput.ToUpper();
            // Remove all hyphens
            strInput = m_regex_supportedSymbols.Replace(strInput, "");
            return strInput;
        }

        // Return string formatted for display, i.e. with the correct grouping of characters and the correct hyphens
        public static string GetDisplayKey(string strInput)
        {
            strInput = GetNakedKey(strInput); // Remove possible single or multiple hyphens

            // Insert a hyphen every m_nSplitPart characters
            strInput = SplitString(strInput, m_nSplitPart);

            return strInput;
        }

        // Insert a hyphen every nComponentLen characters
        protected static string SplitString(string strInput, int nComponentLen)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < strInput.Length; i++)
            {
                sb.Append(strInput.Substring(i,1));
                // True after every nComponentLen-th character. With 5 and "ABCDEFGHIJ" this gives
                // "ABCDE-FGHIJ-"; the trailing hyphen is removed below, giving "ABCDE-FGHIJ". An
                // empty input yields an empty string.
                if ( nComponentLen-1 == i % nComponentLen)
                    sb.Append("-");
            }

            return m_regex_noTrailingHyphens.Replace(sb.ToString(), ""); // Remove trailing hyphens, which we could have picked up above
        }

        // Refresh all text fields that display license, activation key, and status
        protected void UpdateActivationStatusFields()
        {
            m_licenser.ReReadKeys();      // License key has to be reread from the OS in case it changed from the outside
            m_licenser.GetCurrentActivationStatus(); // Force a read from the license key to catch possible activation changes from the outside

            String strLicenseKey = m_licenser.GetLicenseKey();
            // Null and empty keys both show the placeholder text instead of an empty box.
            if(strLicenseKey != null && 0 < strLicenseKey.Length)
            {
                m_textBoxLicenseKey.Text = GetDisplayKey(strLicenseKey);
            }
            else
            {
                m_textBoxLicenseKey.Text = "No current license key";
            }

            String strActivationKey = m_licenser.GetActivationKey();
            if(strActivationKey != null && 0 < strActivationKey.Length)
            {
                m_textBoxActivationKey.Text = GetDisplayKey(strActivationKey);
            }
            else
            {
                m_textBoxActivationKey.Text = "No current activation key";
            }

            // The activation request is only fetched when both keys are non-empty.
            if ( strLicenseKey != null && 0 < strLicenseKey.Length && strActivationKey != null && 0 < strActivationKey.Length)
            {
                m_textBoxActivationRequest.Text = m_licenser.GetActivationRequest();
            }
            else
            {
                m_textBoxActivationRequest.Text = "No current activation key";
            }

            // The status label is built last, after the keys have been reread above.
            m_labelActivationStatus.Text = GetActivationStatus();
        }

        // Return the current activation status as text
        private string GetActivationStatus()
        {
            string strRet;

            if (true == m_licenser.GetCurrentActivationStatus())
            {
                strRet = "Activated subscription";

                // Days and date limits can both apply; both are then shown, joined by ", ".
                bool daysBased      = m_licenser.IsDaysBased();      // Limit by number of days
                bool dateBased      = m_licenser.IsDateBased();      // Limit by date

                if (daysBased || dateBased)
                {
                    if (daysBased)
                    {
                        // Only a certain number of days are left
                        strRet += (m_licenser.GetRemainingDays() + " days left");
                    }

                    if (dateBased)
                    {
                        if (daysBased)
                        {
                            strRet += ", ";
                        }

                        // Each date part gets its own copy of the expiration date, because
                        // GetDateComponent takes its argument by reference.
                        DateTime firstDate  = m_licenser.GetExpirationDate();
                        DateTime secondDate = m_licenser.GetExpirationDate();
                        DateTime dayDate    = m_licenser.GetExpirationDate();
                        strRet += ("Valid until " + GarlaDor.GetDateComponent(ref firstDate, 399, 388)
                            + RibbonHandler.DecodeString(1497726205, 5) + GarlaDor.GetDateComponent(ref secondDate, 683, 679)
                            + RibbonHandler.DecodeString(1497726202, 2) + dayDate.Day);
                    }
                }
                else
                {
                    strRet += ModifyRegistry.DecodeString(1322397920, 1);
                }

                // Appended whether or not a limit applied.
                strRet += ")";
            }
            else
            {
                strRet = "Not activated until web activation";
            }

            return strRet;
        }

        //---------------------------------------------------
        // Activation status dialog
        private void PS_ButtonActivate_Click(object sender, EventArgs e)
        {
            OfflineActivationDialog dialog = new OfflineActivationDialog(m_licenser, this);
            // Modal; the refresh below runs only after the activation dialog has closed.
            dialog.ShowDialog();

            // Picks up any keys or status the activation dialog changed through the shared
            // Licenser.
            UpdateActivationStatusFields();
        }

        // Every fifth click on the logo switches tracing on, any other click switches it off
        private void PS_PictureLogo_Click(object sender, EventArgs e)
        {
            m_nClicks += 1;

            // Clicks 5, 10, 15 and so on enable tracing; click 6 disables it again.
            if (0 == (m_nClicks % 5))
            {
                TraceLog.Instance().SetEnabled(true);
            }
            else
            {
                TraceLog.Instance().SetEnabled(false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and disposal comes from Dispose
            // rather than a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout; the form has no control box, is fixed-size, stays on top, centres on
        /// its parent, and hooks the Load handler that fills the fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelStatusCaption = new System.Windows.Forms.Label();
            this.m_labelLicenseKeyCaption = new System.Windows.Forms.Label();
            this.m_labelActivationRequestCaption = new System.Windows.Forms.Label();
            this.m_labelActivationKeyCaption = new System.Windows.Forms.Label();
            this.m_textBoxLicenseKey = new System.Windows.Forms.TextBox();
            this.m_textBoxActivationRequest = new System.Windows.Forms.TextBox();
            this.m_textBoxActivationKey = new System.Windows.Forms.TextBox();
            this.m_buttonActivate = new System.Windows.Forms.Button();
            this.m_buttonClose = new System.Windows.Forms.Button();
            this.m_buttonBuyNow = new System.Windows.Forms.Button();
            this.m_labelVersionCaption = new System.Windows.Forms.Label();
            this.m_labelVersion = new System.Windows.Forms.Label();
            this.m_labelActivationStatus = new System.Windows.Forms.Label();
            this.m_pictureBoxLogo = new NorlaRix.progress.PictureBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_labelStatusCaption
            // 
            this.m_labelStatusCaption.AutoSize = true;
            this.m_labelStatusCaption.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991297, 6), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelStatusCaption.Location = new System.Drawing.Point(226, 37);
            this.m_labelStatusCaption.Name = RibbonHandler.DecodeString(1497726243, 0);
            this.m_labelStatusCaption.Size = new System.Drawing.Size(98, 15);
            this.m_labelStatusCaption.TabIndex = 2;
            this.m_labelStatusCaption.Text = LazyStringDecoder.DecodeString(2030991089, 3);
            // 
            // m_labelLicenseKeyCaption
            // 
            this.m_labelLicenseKeyCaption.AutoSize = true;
            this.m_labelLicenseKeyCaption.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991297, 6), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelLicenseKeyCaption.Location = new System.Drawing.Point(226, 65);
            this.m_labelLicenseKeyCaption.Name = ModifyRegistry.DecodeString(1322398471, 1);
            this.m_labelLicenseKeyCaption.Size = new System.Drawing.Size(76, 15);
            this.m_labelLicenseKeyCaption.TabIndex = 4;
            this.m_labelLicenseKeyCaption.Text = LicenseToggleRibbon.DecodeString(1381111446, 5);
            // 
            // m_labelActivationRequestCaption
            // 
            this.m_labelActivationRequestCaption.AutoSize = true;
            this.m_labelActivationRequestCaption.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991303, 0), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelActivationRequestCaption.Location = new System.Drawing.Point(226, 91);
            this.m_labelActivationRequestCaption.Name = RibbonHandler.DecodeString(1497726249, 1);
            this.m_labelActivationRequestCaption.Size = new System.Drawing.Size(110, 15);
            this.m_labelActivationRequestCaption.TabIndex = 6;
            this.m_labelActivationRequestCaption.Text = LazyStringDecoder.DecodeString(2030990993, 6);
            // 
            // m_labelActivationKeyCaption
            // 
            this.m_labelActivationKeyCaption.AutoSize = true;
            this.m_labelActivationKeyCaption.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991300, 3), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelActivationKeyCaption.Location = new System.Drawing.Point(226, 117);
            this.m_labelActivationKeyCaption.Name = LicenseToggleRibbon.DecodeString(1381111146, 0);
            this.m_labelActivationKeyCaption.Size = new System.Drawing.Size(84, 15);
            this.m_labelActivationKeyCaption.TabIndex = 8;
            this.m_labelActivationKeyCaption.Text = LazyStringDecoder.DecodeString(2030990986, 3);
            // 
            // m_textBoxLicenseKey
            // 
            this.m_textBoxLicenseKey.Font = new System.Drawing.Font(RibbonHandler.DecodeString(1497726308, 3), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_textBoxLicenseKey.Location = new System.Drawing.Point(374, 63);
            this.m_textBoxLicenseKey.MaxLength = 64;
            this.m_textBoxLicenseKey.Name = LazyStringDecoder.DecodeString(2030991226, 4);
            this.m_textBoxLicenseKey.ReadOnly = true;
            this.m_textBoxLicenseKey.Size = new System.Drawing.Size(514, 22);
            this.m_textBoxLicenseKey.TabIndex = 5;
            this.m_textBoxLicenseKey.Text = ProgressManager.DecryptString(41555123, 4);
            // 
            // m_textBoxActivationRequest
            // 
            this.m_textBoxActivationRequest.Font = new System.Drawing.Font(RibbonHandler.DecodeString(1497726307, 4), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_textBoxActivationRequest.Location = new System.Drawing.Point(374, 89);
            this.m_textBoxActivationRequest.MaxLength = 64;
            this.m_textBoxActivationRequest.Name = RibbonHandler.DecodeString(1497726213, 1);
            this.m_textBoxActivationRequest.ReadOnly = true;
            this.m_textBoxActivationRequest.Size = new System.Drawing.Size(514, 22);
            this.m_textBoxActivationRequest.TabIndex = 7;
            this.m_textBoxActivationRequest.Text = LicenseToggleRibbon.DecodeString(1381111158, 7);
            // 
            // m_textBoxActivationKey
            // 
            this.m_textBoxActivationKey.Font = new System.Drawing.Font(RibbonHandler.DecodeString(1497726310, 1), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_textBoxActivationKey.Location = new System.Drawing.Point(374, 115);
            this.m_textBoxActivationKey.MaxLength = 64;
            this.m_textBoxActivationKey.Name = ProgressManager.DecryptString(41555113, 6);
            this.m_textBoxActivationKey.ReadOnly = true;
            this.m_textBoxActivationKey.Size = new System.Drawing.Size(514, 22);
            this.m_textBoxActivationKey.TabIndex = 9;
            this.m_textBoxActivationKey.Text = RibbonHandler.DecodeString(1497726324, 1);
            // 
            // m_buttonActivate
            // 
            this.m_buttonActivate.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991311, 8), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonActivate.Location = new System.Drawing.Point(374, 150);
            this.m_buttonActivate.Name = ModifyRegistry.DecodeString(1322398510, 5);
            this.m_buttonActivate.Size = new System.Drawing.Size(200, 29);
            this.m_buttonActivate.TabIndex = 11;
            this.m_buttonActivate.Text = ProgressManager.DecryptString(41555830, 0);
            this.m_buttonActivate.UseVisualStyleBackColor = true;
            this.m_buttonActivate.Click += new System.EventHandler(this.PS_ButtonActivate_Click);
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991298, 5), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonClose.Location = new System.Drawing.Point(688, 150);
            this.m_buttonClose.Name = LicenseToggleRibbon.DecodeString(1381111261, 1);
            this.m_buttonClose.Size = new System.Drawing.Size(200, 29);
            this.m_buttonClose.TabIndex = 14;
            this.m_buttonClose.Text = LicenseToggleRibbon.DecodeString(1381111112, 6);
            this.m_buttonClose.UseVisualStyleBackColor = true;
            this.m_buttonClose.Click += new System.EventHandler(this.PS_ButtonClose_Click);
            // 
            // m_buttonBuyNow
            // 
            this.m_buttonBuyNow.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991302, 1), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonBuyNow.Location = new System.Drawing.Point(12, 150);
            this.m_buttonBuyNow.Name = ProgressManager.DecryptString(41555412, 2);
            this.m_buttonBuyNow.Size = new System.Drawing.Size(200, 29);
            this.m_buttonBuyNow.TabIndex = 10;
            this.m_buttonBuyNow.Text = LazyStringDecoder.DecodeString(2030991320, 8);
            this.m_buttonBuyNow.UseVisualStyleBackColor = true;
            this.m_buttonBuyNow.Click += new System.EventHandler(this.button_BuyNow_Click);
            // 
            // m_labelVersionCaption
            // 
            this.m_labelVersionCaption.AutoSize = true;
            this.m_labelVersionCaption.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991303, 0), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelVersionCaption.Location = new System.Drawing.Point(226, 16);
            this.m_labelVersionCaption.Name = ProgressManager.DecryptString(41555780, 6);
            this.m_labelVersionCaption.Size = new System.Drawing.Size(210, 15);
            this.m_labelVersionCaption.TabIndex = 0;
            this.m_labelVersionCaption.Text = RibbonHandler.DecodeString(1497726081, 0);
            // 
            // m_labelVersion
            // 
            this.m_labelVersion.AutoSize = true;
            this.m_labelVersion.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991301, 2), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelVersion.Location = new System.Drawing.Point(460, 16);
            this.m_labelVersion.Name = ProgressManager.DecryptString(41555807, 4);
            this.m_labelVersion.Size = new System.Drawing.Size(118, 15);
            this.m_labelVersion.TabIndex = 1;
            this.m_labelVersion.Text = ModifyRegistry.DecodeString(1322397907, 8);
            // 
            // m_labelActivationStatus
            // 
            this.m_labelActivationStatus.AutoSize = true;
            this.m_labelActivationStatus.Font = new System.Drawing.Font(LazyStringDecoder.DecodeString(2030991297, 6), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelActivationStatus.Location = new System.Drawing.Point(460, 37);
            this.m_labelActivationStatus.Name = LazyStringDecoder.DecodeString(2030990876, 1);
            this.m_labelActivationStatus.Size = new System.Drawing.Size(103, 15);
            this.m_labelActivationStatus.TabIndex = 3;
            this.m_labelActivationStatus.Text = ProgressManager.DecryptString(41555885, 6);
            // 
            // m_pictureBoxLogo
            // 
            this.m_pictureBoxLogo.Image = ImageResources.BitmapResource27();
            this.m_pictureBoxLogo.Location = new System.Drawing.Point(-18, 16);
            this.m_pictureBoxLogo.Name = ProgressManager.DecryptString(41555328, 1);
            this.m_pictureBoxLogo.Size = new System.Drawing.Size(238, 122);
            this.m_pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxLogo.TabIndex = 1;
            this.m_pictureBoxLogo.TabStop = false;
            this.m_pictureBoxLogo.Click += new System.EventHandler(this.PS_PictureLogo_Click);
            // 
            // AboutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(894, 184);
            this.ControlBox = false;
            this.Controls.Add(this.m_labelActivationStatus);
            this.Controls.Add(this.m_labelVersion);
            this.Controls.Add(this.m_labelVersionCaption);
            this.Controls.Add(this.m_buttonBuyNow);
            this.Controls.Add(this.m_buttonClose);
            this.Controls.Add(this.m_buttonActivate);
            this.Controls.Add(this.m_textBoxActivationKey);
            this.Controls.Add(this.m_textBoxActivationRequest);
            this.Controls.Add(this.m_textBoxLicenseKey);
            this.Controls.Add(this.m_labelActivationKeyCaption);
            this.Controls.Add(this.m_labelActivationRequestCaption);
            this.Controls.Add(this.m_labelLicenseKeyCaption);
            this.Controls.Add(this.m_pictureBoxLogo);
            this.Controls.Add(this.m_labelStatusCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = LazyStringDecoder.DecodeString(2030990895, 1);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = ProgressManager.DecryptString(41555891, 4);
            this.TopMost = true;
            this.Load += new System.EventHandler(this.PS_OnLoad_UpdateStatus);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
