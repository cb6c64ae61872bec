/*
 * Shows an export's progress in a fixed, top-most window that has no control box and polls the
 * shared progress object every 100 ms. Each tick copies the passed steps and the text into the bar
 * and the label. Once any caller has cancelled, whether through this window's button or elsewhere,
 * the tick stops the timer and closes the window. The class also keeps static helpers that forward
 * single calls: user registration, directory name, type lookup and type name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using QlmLicenseLib;
using RibbonUi;

namespace NorlaRix.progress
{
    /// <summary>
    /// The progress window of an export. It follows the progress on a timer, its button cancels the
    /// export, and it closes once the progress is cancelled.
    /// </summary>
    public class ProgressDlg : Form
    {
        private SlideExporter.ProgressControls controls;
        private Timer timer;

        /// <summary>
        /// The progress object has to be stored before InitializeComponent runs, because the bar's
        /// Maximum is read from its total steps.
        /// </summary>
        internal ProgressDlg(IProgressManager progress)
        {
            this.controls.ProgressManager = progress;
            this.InitializeComponent();
        }

        /// <summary>
        /// The bar's Maximum is kept at 1 or more, so a total of 0 steps gives a Maximum of 1. The
        /// timer is created inside the Components container, so disposing the form disposes the
        /// timer too.
        /// </summary>
        private void InitializeComponent()
        {
            this.controls.Components = new System.ComponentModel.Container();
            this.controls.PictureBox = new PictureBoxEx();
            this.controls.TitleLabel = new Label();
            this.controls.StatusLabel = new Label();
            this.controls.ProgressBar = new ProgressBar();
            this.controls.Button = new Button();
            this.timer = new Timer(this.controls.Components);
            this.SuspendLayout();
            this.controls.PictureBox.Image = ImageResources.BitmapResource27();
            this.controls.PictureBox.Location = new System.Drawing.Point(12, 12);
            this.controls.PictureBox.Size = new System.Drawing.Size(120, 62);
            this.controls.PictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.controls.TitleLabel.AutoSize = true;
            this.controls.TitleLabel.Location = new System.Drawing.Point(144, 12);
            this.controls.TitleLabel.Text = "Exporting the slides";
            this.controls.StatusLabel.Location = new System.Drawing.Point(144, 34);
            this.controls.StatusLabel.Size = new System.Drawing.Size(330, 18);
            this.controls.ProgressBar.Location = new System.Drawing.Point(144, 56);
            this.controls.ProgressBar.Size = new System.Drawing.Size(330, 18);
            this.controls.ProgressBar.Maximum = Math.Max(1, this.controls.ProgressManager.getTotalSteps());
            this.controls.Button.Location = new System.Drawing.Point(399, 84);
            this.controls.Button.Size = new System.Drawing.Size(75, 25);
            this.controls.Button.Text = "Cancel";
            this.controls.Button.Click += new EventHandler(this.Button_Click);
            this.timer.Interval = 100;
            this.timer.Tick += new EventHandler(this.Timer_Tick);
            this.timer.Start();
            this.ClientSize = new System.Drawing.Size(486, 121);
            this.Controls.Add(this.controls.PictureBox);
            this.Controls.Add(this.controls.TitleLabel);
            this.Controls.Add(this.controls.StatusLabel);
            this.Controls.Add(this.controls.ProgressBar);
            this.Controls.Add(this.controls.Button);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Export";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// This only sets the cancel flag; the window closes on the next timer tick, at most about
        /// 100 ms later.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            this.controls.ProgressManager.cancelProgress();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (this.controls.ProgressManager.isCanceled())
            {
                this.timer.Stop();
                this.Close();
                return;
            }
            // ProgressBar.Value throws when it is set above Maximum, so the value is clamped: 12
            // passed steps of 10 shows 10.
            this.controls.ProgressBar.Value = Math.Min(this.controls.ProgressBar.Maximum, this.controls.ProgressManager.getPassedSteps());
            this.controls.StatusLabel.Text = this.controls.ProgressManager.getProgressText();
        }

        /// <summary>
        /// Disposing Components also disposes the timer that was registered with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.controls.Components != null))
            {
                this.controls.Components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The reply from the registration call comes back through the ref response parameter.
        /// </summary>
        internal static void RegisterUser(QlmLicense license, string webServiceUrl, string userName, string email, string company, string phone, string address1, string address2, string city, string state, string zip, string country, string fax, string comments, string userData, string licenseKey, bool notify, ref string response, int key1, int key2)
        {
            license.RegisterUser(webServiceUrl, userName, email, company, phone, address1, address2, city, state, zip, country, fax, comments, userData, licenseKey, notify, ref response);
        }

        internal static string GetDirectoryName(string path, int key1, int key2)
        {
            return Path.GetDirectoryName(path);
        }

        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle, int key1, int key2)
        {
            return Type.GetTypeFromHandle(handle);
        }

        internal static string GetFullName(Type type, int key1, int key2)
        {
            return type.FullName;
        }
    }
}
