using System.Collections.Generic;
using System.Runtime.InteropServices;
using NorlaRix.powerpoint;
using QlmLicenseLib;

namespace NorlaRix.progress
{
    public class ProgressManager : IProgressManager
    {
        private readonly object stateLock = new object();
        private readonly int totalSteps;
        private int passedSteps;
        private string progressText = "";
        private bool canceled;

        public ProgressManager(int totalSteps)
        {
            this.totalSteps = totalSteps;
        }

        public void passedStep()
        {
            passedNSteps(1);
        }

        public void passedNSteps(int steps)
        {
            lock (stateLock)
            {
                passedSteps += steps;
            }
        }

        public void setProgressText(string text)
        {
            lock (stateLock)
            {
                progressText = text;
            }
        }

        public void cancelProgress()
        {
            lock (stateLock)
            {
                canceled = true;
            }
        }

        public bool isCanceled()
        {
            lock (stateLock)
            {
                return canceled;
            }
        }

        public int getTotalSteps()
        {
            return totalSteps;
        }

        public int getPassedSteps()
        {
            lock (stateLock)
            {
                return passedSteps;
            }
        }

        public string getProgressText()
        {
            lock (stateLock)
            {
                return progressText;
            }
        }

        /// <summary>
        /// The table behind these records is not part of the source, so nothing is decoded: each
        /// record gives a placeholder made of the hex digits of its position.
        /// </summary>
        public static string DecryptString(int token, int salt)
        {
            return (token ^ salt).ToString("x");
        }

        internal static bool IsLicenseValid(QlmLicense license, int key1, int key2)
        {
            return license.IsValid();
        }

        /// <summary>
        /// The keys pick the count: 3 gives the duration, 4 the days left.
        /// </summary>
        internal static int GetLicenseDuration(QlmLicense license, int key1, int key2)
        {
            return (key1 ^ key2) == 3 ? license.Duration : license.DaysLeft;
        }

        /// <summary>
        /// State of one slide master: its id, name and shapes.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct ShapeEntry
        {
            internal int Id;
            internal string Name;
            internal List<IxlarelShape> Shapes;
        }
    }
}
