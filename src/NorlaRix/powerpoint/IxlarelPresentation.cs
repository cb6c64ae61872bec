using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NorlaRix.powerpoint
{
    /// <summary>
    /// Model of the exported deck, written with XmlSerializer into the presentation file that the
    /// converter opens.
    /// </summary>
    public class IxlarelPresentation
    {
        public string FullName { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
        public float Height { get; set; }
        public float Width { get; set; }
        public int AutoScale { get; set; }
        public int DisplayMode { get; set; }
        public int LoggingLevel { get; set; }
        public List<IxlarelSlide> slides { get; set; }
        public List<IxlarelSlideCustomLayout> clslides { get; set; }
        public List<IxlarelSlideMaster> mslides { get; set; }

        public IxlarelPresentation()
        {
            slides = new List<IxlarelSlide>();
            clslides = new List<IxlarelSlideCustomLayout>();
            mslides = new List<IxlarelSlideMaster>();
        }

        /// <summary>
        /// State of one custom layout: its id, its master's id, name, background flag and shapes.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct LayoutEntry
        {
            internal int Id;
            internal int SlideMasterId;
            internal string Name;
            internal int FollowMasterBackground;
            internal List<IxlarelShape> Shapes;
        }

        internal static void WriteTrace(string message, int key1, int key2)
        {
            Trace.WriteLine(message);
        }

        internal static DialogResult ShowFormDialog(Form form, int key1, int key2)
        {
            return form.ShowDialog();
        }
    }
}
