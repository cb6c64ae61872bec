/*
 * Holds per-slide data: the slide's index, number and custom layout id, two file paths, its shapes
 * and an optional set of camera values. Every integer id starts at -1 and both paths start at
 * null. The constructor also creates an empty shape list, while the camera stays null until a
 * caller assigns a CameraSettings. CameraSettings exposes each field of one wrapped
 * MessageHelper.Camera as a read-write property. LicenseFormControls groups the controls of a form
 * that shows the slide index, the background and face files, and version details.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using NorlaRix.license;
using NorlaRix.progress;

namespace NorlaRix.powerpoint
{
    /// <summary>
    /// Every property is a direct get or set of a backing field with no checks, so negative ids or
    /// null values are stored exactly as given.
    /// </summary>
    public class IxlarelSlide
    {
        #region member
        /// <summary>
        /// Backing fields for SlideIndex, SlideNumber and SlideCustomLayoutId; the constructor
        /// writes -1 again through those properties, so a new slide reads -1 either way.
        /// </summary>
        private int slide = -1;
        private int number = -1;
        private int customlayoutid = -1;
        /// <summary>
        /// Both paths stay null until set, and nothing here checks that the named files exist.
        /// </summary>
        private string bgFile = null;
        private string faceFile = null;

        /// <summary>
        /// Never created in this class, so the camera property returns null on a newly constructed
        /// slide.
        /// </summary>
        private CameraSettings cam;

        public string BgFilePath
        {
            get { return bgFile; }
            set { bgFile = value; }
        }

        public string FaceFilePath
        {
            get { return faceFile; }
            set { faceFile = value; }
        }

        #region Internal ClassDeclaration CameraSettings
        /// <summary>
        /// Each property reads or writes the matching field of the single camera value held below;
        /// the parameterless constructor leaves that field at its default.
        /// </summary>
        public class CameraSettings
        {
            private MessageHelper.Camera camera;

            public CameraSettings()
            {
            }

            public float CamPosX
            {
                get { return camera.camPosX; }
                set { camera.camPosX = value; }
            }

            public float CamPosY
            {
                get { return camera.camPosY; }
                set { camera.camPosY = value; }
            }

            public float CamPosZ
            {
                get { return camera.camPosZ; }
                set { camera.camPosZ = value; }
            }

            public float CamRotX
            {
                get { return camera.camRotX; }
                set { camera.camRotX = value; }
            }

            public float CamRotY
            {
                get { return camera.camRotY; }
                set { camera.camRotY = value; }
            }

            public float CamRotZ
            {
                get { return camera.camRotZ; }
                set { camera.camRotZ = value; }
            }

            /// <summary>
            /// A separate flag: setting CamRotX, CamRotY or CamRotZ does not change it, so whoever
            /// writes the angles must update it too.
            /// </summary>
            public bool CamRotSet
            {
                get { return camera.camRotSet; }
                set { camera.camRotSet = value; }
            }

            /// <summary>
            /// CamOriX through CamOriW are stored independently; nothing here normalizes them or
            /// keeps them in step with the three rotation angles.
            /// </summary>
            public float CamOriX
            {
                get { return camera.camOriX; }
                set { camera.camOriX = value; }
            }

            public float CamOriY
            {
                get { return camera.camOriY; }
                set { camera.camOriY = value; }
            }

            public float CamOriZ
            {
                get { return camera.camOriZ; }
                set { camera.camOriZ = value; }
            }

            public float CamOriW
            {
                get { return camera.camOriW; }
                set { camera.camOriW = value; }
            }

            public float FocusDistance
            {
                get { return camera.focusDistance; }
                set { camera.focusDistance = value; }
            }

            /// <summary>
            /// This is separate from the outer IxlarelSlide.SlideIndex, and nothing here keeps the
            /// two equal.
            /// </summary>
            public int SlideIndex
            {
                get { return camera.slideIndex; }
                set { camera.slideIndex = value; }
            }

            /// <summary>
            /// The keys pick the part: 56 gives the major version, 57 the minor.
            /// </summary>
            internal static int GetLicenseVersion(QlmLicenseLib.QlmLicense license, int key1, int key2)
            {
                // Example: key1 48 and key2 8 give 48 ^ 8 = 56, so the major version comes back;
                // every other XOR result returns the minor version.
                return (key1 ^ key2) == 56 ? license.MajorVersion : license.MinorVersion;
            }

            internal static System.Diagnostics.StackFrame GetStackFrame(System.Diagnostics.StackTrace trace, int index, int key1, int key2)
            {
                // StackTrace.GetFrame returns null when index is negative or not below the trace's
                // frame count, so callers get null rather than an exception.
                return trace.GetFrame(index);
            }
        }
#endregion

        /// <summary>
        /// The same list instance that the shapes property returns, so adding to shapes changes the
        /// slide directly.
        /// </summary>
        private List<IxlarelShape> shapeList;
        #endregion

        #region getter/setter
        public int SlideIndex
        {
            get { return slide; }
            set { slide = value; }
        }
        public int SlideNumber
        {
            get { return number; }
            set { number = value; }
        }
        public int SlideCustomLayoutId
        {
            get { return customlayoutid; }
            set { customlayoutid = value; }
        }
        public IxlarelSlide.CameraSettings camera
        {
            get { return cam; }
            set { cam = value; }
        }
        /// <summary>
        /// The setter accepts null, after which shapes returns null instead of the list the
        /// constructor made.
        /// </summary>
        public List<IxlarelShape> shapes
        {
            get { return shapeList; }
            set { shapeList = value; }
        }
        #endregion

        /// <summary>
        /// Passes exactly two arguments, so a placeholder of {2} or higher in format makes
        /// string.Format throw FormatException, and a null format throws ArgumentNullException.
        /// </summary>
        internal static string FormatText(string format, object arg0, object arg1, int key1, int key2)
        {
            return string.Format(format, arg0, arg1);
        }

        #region Constructor
        /// <summary>
        /// Gives each slide its own empty shape list, so two slides never share one unless a caller
        /// assigns the same list to both.
        /// </summary>
        public IxlarelSlide()
        {
            shapes = new List<IxlarelShape>();
            SlideIndex = -1;
            SlideNumber = -1;
            SlideCustomLayoutId = -1;
        }
#endregion

        /// <summary>
        /// Copying this struct copies the control references, not the controls, so every copy
        /// points at the same form controls.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct LicenseFormControls
        {
            internal Licenser lic1;
            internal IContainer components;
            internal Label labelWatermark;
            internal PictureBoxEx pictureBox;
            /// <summary>
            /// A Label field, unrelated to the SlideIndex properties of IxlarelSlide and
            /// CameraSettings.
            /// </summary>
            internal Label slideIndex;
            internal Label labelBgFile;
            internal Label labelFaceFile;
            internal TextBox textBoxBgFile;
            internal TextBox textBoxFaceFile;
            internal TextBox textBoxSlideIndex;
            internal Button buttonBackgroundFile;
            internal Button buttonFaceFile;
            internal Button buttonOK;
            internal Label labelSlideNumber;
            internal Label labelLogicSlideNumber;
            internal Label labelVersionInfo;
        }
    }

}
