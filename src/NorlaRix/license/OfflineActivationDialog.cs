/*
 * Presents a modal Windows Forms dialog for activating a license offline, built around one
 * Licenser passed in by the caller. When the form loads it fills two read-only boxes from that
 * Licenser: the license key, reformatted through AboutDialog's key helpers, and the activation
 * request. Every edit to the activation key box is normalized in place and pushed straight into
 * the same Licenser, so OK only has to ask it for the current status before storing the keys and
 * closing. Buy Now is forwarded to the AboutDialog passed in, and the website button hands a
 * string to Process.Start. Three static helpers at the end ignore their two int arguments and
 * simply forward to Control.Text, CommonDialog.ShowDialog and XmlDocument.LoadXml.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;

namespace NorlaRix.license
{
    /// <summary>
    /// Summary description for OfflineActivationDialog.
    /// </summary>
    public class OfflineActivationDialog : Form
    {
        private Label TitleLabel;
        private Button OkButton;
        private Button WebsiteButton;
        private Button CloseButton;
        private Button BuyNowButton;
        private NorlaRix.progress.PictureBoxEx Logo;
        /// <summary>
        /// Shared with the caller: Load reads the license key and activation request from it, the
        /// activation key box writes into it on every change, and OK reads the status from it and
        /// stores the keys through it.
        /// </summary>
        private Licenser LicenseService;
        TextBox ActivationKeyTextBox;
        TextBox ActivationRequestTextBox;
        TextBox LicenseKeyTextBox;
        Label ActivationKeyLabel;
        Label ActivationRequestLabel;
        Label LicenseKeyLabel;
        /// <summary>
        /// Only used to forward the Buy Now click, so that handling stays in AboutDialog.
        /// </summary>
        private AboutDialog AboutForm;
        private System.ComponentModel.IContainer Components;

        /// <summary>
        /// The fields are set before InitializeForm, and the Load handler reads LicenseService only
        /// when the form is shown, so the Licenser must be non-null by then.
        /// </summary>
        public OfflineActivationDialog(Licenser lic, AboutDialog dlgAbout)
        {
            LicenseService = lic;
            AboutForm = dlgAbout;
            InitializeForm();
        }

        /// <summary>
        /// Closes the dialog without storing anything.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        void OfflineActivationDialog_Load(object sender, EventArgs e)
        {
            // The stored key is stripped with GetNakedKey and then rebuilt with GetDisplayKey, so
            // it appears in the same form the activation key box produces as the user types.
            this.LicenseKeyTextBox.Text = AboutDialog.GetDisplayKey(AboutDialog.GetNakedKey(this.LicenseService.GetLicenseKey()));

            // The request box is read-only; its text is only read here and not written back.
            this.ActivationRequestTextBox.Text = this.LicenseService.GetActivationRequest();

            // If the box held text, clearing it raises TextChanged, so the Licenser also receives
            // a key derived from the empty box and drops any earlier entry.
            ActivationKeyTextBox.Text = String.Empty;

            // Focus goes to the request text, which the user needs to copy out before an
            // activation key can be typed in.
            this.ActivationRequestTextBox.Select();
        }

        void txtActivationKey_TextChanged(object sender, EventArgs e)
        {
            // Normalizes whatever was typed or pasted: the text is stripped to its bare form, then
            // rebuilt into the display form.
            string nakedKey = AboutDialog.GetNakedKey(this.ActivationKeyTextBox.Text);
            string displayKey = AboutDialog.GetDisplayKey(nakedKey);
            // Assigning Text inside its own TextChanged handler can raise the event again; the
            // second pass reformats already formatted text, so the loop only settles when
            // formatting that text gives back the same string.
            this.ActivationKeyTextBox.Text = displayKey;
            // The assignment moves the caret, so it is put back at the end; an edit in the middle
            // of the key therefore jumps the caret to the end.
            this.ActivationKeyTextBox.SelectionStart = displayKey.Length;
            // The bare key, not the display form, is handed over on every change, so the Licenser
            // always holds the latest entry when OK is pressed.
            this.LicenseService.SetActivationKey(nakedKey);
        }

        void button_BuyNow_Click(object sender, EventArgs e)
        {
            // Passes the same sender and arguments on, so the result matches pressing Buy Now in
            // the About dialog.
            this.AboutForm.button_BuyNow_Click(sender, e);
        }


        void btnWebsite_Click(object sender, EventArgs e)
        {
            // Process.Start runs on the UI thread; if the target can't be started, its exception
            // leaves this click handler uncaught.
            Process.Start(RibbonUi.LicenseToggleRibbon.DecodeString(1381110822, 7));
        }

        void btnValidate_Click(object sender, EventArgs e)
        {
            // The status is worked out from the activation key already handed over by the
            // TextChanged handler, so nothing from the text boxes is read here.
            if (LicenseService.GetCurrentActivationStatus())
            {
                //license valid; store license key / activation key
                this.LicenseService.StoreKeys();
                // The keys are stored before the message is shown, so they are kept even if the
                // user closes the box by any means.
                MessageBox.Show(this, NorlaRix.registry.ModifyRegistry.DecodeString(1322398527, 6), RibbonUi.LicenseToggleRibbon.DecodeString(1381110923, 1));
                Close();
            }
            else
            {
                // On failure nothing is stored and the dialog stays open, so the user can correct
                // the key and press OK again.
                MessageBox.Show(this, RibbonUi.LazyStringDecoder.DecodeString(2030991353, 6), RibbonUi.LicenseToggleRibbon.DecodeString(1381110927, 5));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components is released only on an explicit Dispose; on the finalizer path (disposing
            // false) only the base class runs.
            if (disposing)
            {
                if (Components != null)
                    Components.Dispose();
            }
            // The base Form disposes the child controls added to Controls in InitializeForm.
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls, wires the Click, TextChanged and Load handlers and lays out three
        /// rows of label plus text box above one row of four buttons.
        /// </summary>
        private void InitializeForm()
        {
            this.TitleLabel = new System.Windows.Forms.Label();
            this.OkButton = new System.Windows.Forms.Button();
            this.WebsiteButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.BuyNowButton = new System.Windows.Forms.Button();
            this.Logo = new NorlaRix.progress.PictureBoxEx();
            this.ActivationKeyTextBox = new System.Windows.Forms.TextBox();
            this.ActivationRequestTextBox = new System.Windows.Forms.TextBox();
            this.LicenseKeyTextBox = new System.Windows.Forms.TextBox();
            this.ActivationKeyLabel = new System.Windows.Forms.Label();
            this.ActivationRequestLabel = new System.Windows.Forms.Label();
            this.LicenseKeyLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).BeginInit();
            // Layout is suspended while positions and sizes are set and resumed once at the end,
            // so the form lays out once instead of after each property.
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            this.TitleLabel.AutoSize = true;
            this.TitleLabel.Font = new System.Drawing.Font(RibbonUi.LazyStringDecoder.DecodeString(2030991301, 2), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            // Labels sit at x 301 and text boxes at x 499; the rows are 32 pixels apart, at y
            // 80/78, 112/110 and 144/142.
            this.TitleLabel.Location = new System.Drawing.Point(301, 20);
            this.TitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.TitleLabel.Name = NorlaRix.registry.ModifyRegistry.DecodeString(1322398467, 5);
            this.TitleLabel.Size = new System.Drawing.Size(674, 18);
            this.TitleLabel.TabIndex = 0;
            this.TitleLabel.Text = RibbonUi.LicenseToggleRibbon.DecodeString(1381111242, 5);
            // 
            // OkButton
            // 
            this.OkButton.Font = new System.Drawing.Font(RibbonUi.LazyStringDecoder.DecodeString(2030991298, 5), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            // All four buttons are 267 wide on y 185, at x 8, 321, 600 and 917; the last ends at
            // 1184, inside the 1192 client width.
            this.OkButton.Location = new System.Drawing.Point(321, 185);
            this.OkButton.Margin = new System.Windows.Forms.Padding(4);
            this.OkButton.Name = RibbonUi.LicenseToggleRibbon.DecodeString(1381111087, 6);
            this.OkButton.Size = new System.Drawing.Size(267, 36);
            // Tab order runs license key label and box (1, 2), request label and box (3, 4),
            // activation key label and box (5, 6), then Buy Now, OK, Website and Close (7 to 10).
            this.OkButton.TabIndex = 8;
            this.OkButton.Text = NorlaRix.progress.ProgressManager.DecryptString(41555071, 1);
            this.OkButton.UseVisualStyleBackColor = true;
            // OK is wired to the validation handler, which stores and closes only on success.
            this.OkButton.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // WebsiteButton
            // 
            this.WebsiteButton.Font = new System.Drawing.Font(RibbonUi.LazyStringDecoder.DecodeString(2030991302, 1), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.WebsiteButton.Location = new System.Drawing.Point(600, 185);
            this.WebsiteButton.Margin = new System.Windows.Forms.Padding(4);
            this.WebsiteButton.Name = NorlaRix.progress.ProgressManager.DecryptString(41555022, 7);
            this.WebsiteButton.Size = new System.Drawing.Size(267, 36);
            this.WebsiteButton.TabIndex = 9;
            this.WebsiteButton.Text = RibbonUi.LazyStringDecoder.DecodeString(2030991185, 6);
            this.WebsiteButton.UseVisualStyleBackColor = true;
            // The web site opens and the dialog stays open.
            this.WebsiteButton.Click += new System.EventHandler(this.btnWebsite_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Font = new System.Drawing.Font(RibbonUi.LazyStringDecoder.DecodeString(2030991298, 5), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CloseButton.Location = new System.Drawing.Point(917, 185);
            this.CloseButton.Margin = new System.Windows.Forms.Padding(4);
            this.CloseButton.Name = RibbonUi.LicenseToggleRibbon.DecodeString(1381111262, 2);
            this.CloseButton.Size = new System.Drawing.Size(267, 36);
            this.CloseButton.TabIndex = 10;
            this.CloseButton.Text = RibbonUi.LicenseToggleRibbon.DecodeString(1381111117, 3);
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // BuyNowButton
            // 
            this.BuyNowButton.Font = new System.Drawing.Font(RibbonUi.LazyStringDecoder.DecodeString(2030991297, 6), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BuyNowButton.Location = new System.Drawing.Point(8, 185);
            this.BuyNowButton.Margin = new System.Windows.Forms.Padding(4);
            this.BuyNowButton.Name = NorlaRix.progress.ProgressManager.DecryptString(41555414, 0);
            this.BuyNowButton.Size = new System.Drawing.Size(267, 36);
            this.BuyNowButton.TabIndex = 7;
            this.BuyNowButton.Text = RibbonUi.LazyStringDecoder.DecodeString(2030991315, 3);
            this.BuyNowButton.UseVisualStyleBackColor = true;
            this.BuyNowButton.Click += new System.EventHandler(this.button_BuyNow_Click);
            // 
            // Logo
            // 
            this.Logo.Image = RibbonUi.ImageResources.BitmapResource27();
            // The negative x places part of the stretched 317 by 150 image past the left edge of
            // the client area.
            this.Logo.Location = new System.Drawing.Point(-24, 20);
            this.Logo.Margin = new System.Windows.Forms.Padding(4);
            this.Logo.Name = NorlaRix.progress.ProgressManager.DecryptString(41555335, 6);
            this.Logo.Size = new System.Drawing.Size(317, 150);
            this.Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.Logo.TabIndex = 1;
            // TabStop is off, so its TabIndex of 1 never receives focus.
            this.Logo.TabStop = false;
            // 
            // ActivationKeyTextBox
            // 
            this.ActivationKeyTextBox.Font = new System.Drawing.Font(RibbonUi.RibbonHandler.DecodeString(1497726310, 1), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ActivationKeyTextBox.Location = new System.Drawing.Point(499, 142);
            this.ActivationKeyTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.ActivationKeyTextBox.Name = NorlaRix.progress.ProgressManager.DecryptString(41555114, 5);
            this.ActivationKeyTextBox.Size = new System.Drawing.Size(684, 26);
            this.ActivationKeyTextBox.TabIndex = 6;
            this.ActivationKeyTextBox.Text = RibbonUi.RibbonHandler.DecodeString(1497726325, 0);
            // Wired after the initial Text is set just above, so that assignment doesn't run the
            // normalizing handler during construction.
            this.ActivationKeyTextBox.TextChanged += new System.EventHandler(this.txtActivationKey_TextChanged);
            // 
            // ActivationRequestTextBox
            // 
            this.ActivationRequestTextBox.Font = new System.Drawing.Font(RibbonUi.RibbonHandler.DecodeString(1497726310, 1), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ActivationRequestTextBox.Location = new System.Drawing.Point(499, 110);
            this.ActivationRequestTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.ActivationRequestTextBox.Name = RibbonUi.RibbonHandler.DecodeString(1497726210, 6);
            // Read-only: the request is produced by the Licenser and shown only for copying.
            this.ActivationRequestTextBox.ReadOnly = true;
            this.ActivationRequestTextBox.Size = new System.Drawing.Size(684, 26);
            this.ActivationRequestTextBox.TabIndex = 4;
            this.ActivationRequestTextBox.Text = RibbonUi.LicenseToggleRibbon.DecodeString(1381111154, 3);
            // 
            // LicenseKeyTextBox
            // 
            this.LicenseKeyTextBox.Font = new System.Drawing.Font(RibbonUi.RibbonHandler.DecodeString(1497726311, 0), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.LicenseKeyTextBox.Location = new System.Drawing.Point(499, 78);
            this.LicenseKeyTextBox.Margin = new System.Windows.Forms.Padding(4);
            // MaxLength limits only what the user types; the text assigned in the Load handler
            // isn't cut to it.
            this.LicenseKeyTextBox.MaxLength = 128;
            this.LicenseKeyTextBox.Name = RibbonUi.LazyStringDecoder.DecodeString(2030991229, 3);
            this.LicenseKeyTextBox.ReadOnly = true;
            this.LicenseKeyTextBox.Size = new System.Drawing.Size(684, 26);
            this.LicenseKeyTextBox.TabIndex = 2;
            this.LicenseKeyTextBox.Text = NorlaRix.progress.ProgressManager.DecryptString(41555124, 3);
            this.LicenseKeyTextBox.WordWrap = false;
            // 
            // ActivationKeyLabel
            // 
            this.ActivationKeyLabel.AutoSize = true;
            this.ActivationKeyLabel.Font = new System.Drawing.Font(RibbonUi.LazyStringDecoder.DecodeString(2030991299, 4), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ActivationKeyLabel.Location = new System.Drawing.Point(301, 144);
            this.ActivationKeyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ActivationKeyLabel.Name = RibbonUi.LicenseToggleRibbon.DecodeString(1381111150, 4);
            this.ActivationKeyLabel.Size = new System.Drawing.Size(104, 18);
            // A label's TabIndex right before a text box lets its mnemonic move focus to that box.
            this.ActivationKeyLabel.TabIndex = 5;
            this.ActivationKeyLabel.Text = RibbonUi.LazyStringDecoder.DecodeString(2030990989, 4);
            // 
            // ActivationRequestLabel
            // 
            this.ActivationRequestLabel.AutoSize = true;
            this.ActivationRequestLabel.Font = new System.Drawing.Font(RibbonUi.LazyStringDecoder.DecodeString(2030991302, 1), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ActivationRequestLabel.Location = new System.Drawing.Point(301, 112);
            this.ActivationRequestLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ActivationRequestLabel.Name = RibbonUi.RibbonHandler.DecodeString(1497726255, 7);
            this.ActivationRequestLabel.Size = new System.Drawing.Size(134, 18);
            this.ActivationRequestLabel.TabIndex = 3;
            this.ActivationRequestLabel.Text = RibbonUi.LazyStringDecoder.DecodeString(2030990998, 1);
            // 
            // LicenseKeyLabel
            // 
            this.LicenseKeyLabel.AutoSize = true;
            this.LicenseKeyLabel.Font = new System.Drawing.Font(RibbonUi.LazyStringDecoder.DecodeString(2030991297, 6), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.LicenseKeyLabel.Location = new System.Drawing.Point(301, 80);
            this.LicenseKeyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LicenseKeyLabel.Name = RibbonUi.RibbonHandler.DecodeString(1497726242, 1);
            this.LicenseKeyLabel.Size = new System.Drawing.Size(92, 18);
            this.LicenseKeyLabel.TabIndex = 1;
            this.LicenseKeyLabel.Text = RibbonUi.LicenseToggleRibbon.DecodeString(1381111451, 8);
            // 
            // OfflineActivationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // AutoSize lets the form grow past ClientSize if the scaled controls need more room.
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1192, 226);
            // There is no system menu or title-bar close box, so the buttons are the visible way
            // to close the dialog.
            this.ControlBox = false;
            this.Controls.Add(this.ActivationKeyTextBox);
            this.Controls.Add(this.ActivationRequestTextBox);
            this.Controls.Add(this.LicenseKeyTextBox);
            this.Controls.Add(this.ActivationKeyLabel);
            this.Controls.Add(this.ActivationRequestLabel);
            this.Controls.Add(this.LicenseKeyLabel);
            this.Controls.Add(this.BuyNowButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.WebsiteButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.Logo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = NorlaRix.registry.ModifyRegistry.DecodeString(1322398490, 5);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = RibbonUi.RibbonHandler.DecodeString(1497726266, 0);
            // TopMost and CenterParent keep the dialog above other windows, centered on its owner.
            this.TopMost = true;
            // Load is hooked last, so the handler fills the boxes only after every control exists.
            this.Load += new System.EventHandler(this.OfflineActivationDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Both int arguments are ignored; a null control throws when Text is read.
        /// </summary>
        internal static string GetControlText(Control control, int key1, int key2)
        {
            return control.Text;
        }

        internal static DialogResult ShowDialogResult(CommonDialog dialog, int key1, int key2)
        {
            // Returns the result of the common dialog's own ShowDialog, typically OK or Cancel;
            // the int arguments are ignored.
            return dialog.ShowDialog();
        }

        internal static void LoadXmlDocument(XmlDocument document, string xml, int key1, int key2)
        {
            // Replaces the document's contents with the parsed string; malformed XML makes LoadXml
            // throw an XmlException, and the int arguments are ignored.
            document.LoadXml(xml);
        }
    }
}
