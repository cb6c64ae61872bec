using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using QlmLicenseLib;

namespace NorlaRix.progress
{
    public class ProgressHelper
    {
        /// <summary>
        /// Shows the progress window on a UI thread of its own, so that it keeps painting while the
        /// caller's thread exports. The window closes itself once the progress is cancelled.
        /// </summary>
        public void StartProgressWithUIInSeparateThread(IProgressManager progress)
        {
            Thread thread = new Thread(() => System.Windows.Forms.Application.Run(new ProgressDlg(progress)));
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        internal static ELicenseType GetLicenseType(QlmLicense license, int key1, int key2)
        {
            return license.LicenseType;
        }

        internal static Color GetLabelColor(int key1, int key2)
        {
            return SystemColors.HotTrack;
        }
    }
}
