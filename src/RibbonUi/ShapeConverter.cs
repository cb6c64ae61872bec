/*
 * Renders one PowerPoint shape to a PNG file and describes it as an IxlarelShape. The constructor
 * duplicates the shape and hides the original. Render then works only on the copy: it builds a
 * unique image path beside the presentation, computes a pixel size from the parent's dimensions
 * and RibbonState.ZoomLevel, removes rotation, shadow, text shadow and glow, exports the image,
 * and fills in the result object. All per-shape data lives in the state field, so each step relies
 * on fields set by earlier steps. Render's finally deletes the copy and then makes the original
 * visible again. Dynamic call sites are cached in static nested classes and shared by all
 * instances.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using NorlaRix;
using NorlaRix.license;
using NorlaRix.powerpoint;
using NorlaRix.progress;
using NorlaRix.registry;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;
using TextFrame2 = Microsoft.Office.Interop.PowerPoint.TextFrame2;

namespace RibbonUi
{
    /// <summary>
    /// Each instance is meant for one Render call. The constructor creates the copy, and Render
    /// deletes it in its finally block, so a later call would work on a deleted shape.
    /// </summary>
    internal sealed class ShapeConverter
    {
        /// <summary>
        /// Shared by all instances and incremented once per CreateUniquePath call, so two exports
        /// of shapes with the same name and Id still get different file names. It starts at 0, and
        /// post-increment means the first export uses 0. Being a uint in an unchecked context, it
        /// wraps to 0 after its maximum.
        /// </summary>
        private static uint exportCounter;
        /// <summary>
        /// Holds the copy, the original, the paths, the pixel size, the zoom and the saved
        /// rotation. It is assigned member by member without construction, so it is a value type.
        /// Every method reads and writes it in place.
        /// </summary>
        private NorlaRix.GarlaDor.ShapeState state;

        /// <summary>
        /// Duplicates the shape and hides the original. PixelWidth, PixelHeight and Zoom start at
        /// 1 until ComputeScale sets them.
        /// </summary>
        public ShapeConverter(Shape shape, IxlarelPresentation presentation)
        {
            // CreateUniquePath replaces both values on success. If it fails, Render returns before
            // either value is read.
            this.state.ImagePath = LicenseToggleRibbon.DecodeString(1381110968, 7);
            this.state.ExportFolder = LicenseToggleRibbon.DecodeString(1381110970, 5);
            this.state.PixelWidth = 1f;
            this.state.PixelHeight = 1f;
            this.state.Zoom = 1f;
            // Duplicate returns a range. Index 1 is its first element, because COM collections are
            // 1-based.
            this.state.Copy = shape.Duplicate()[1];
            this.state.Original = shape;
            // Moves the copy onto the original's position, so the geometry exported and reported
            // later matches where the original sits.
            this.state.Copy.Left = this.state.Original.Left;
            this.state.Copy.Top = this.state.Original.Top;
            // The original stays hidden while the copy is altered and exported. Render's finally
            // shows it again.
            this.state.Original.Visible = MsoTriState.msoFalse;
            this.state.ZOrderPosition = this.state.Original.ZOrderPosition;
            this.state.Presentation = presentation;
        }

        /// <summary>
        /// Returns the slide's own 1-based index for a Slide parent. For a CustomLayout parent it
        /// returns the current count of presentation.clslides plus one, and for a Master parent the
        /// count of mslides plus one. For example, a layout shape with 3 entries already in
        /// clslides gets 4. Any other parent is logged and gives -1, which CreateUniquePath treats
        /// as failure.
        /// </summary>
        private int GetSlideIndex()
        {
            if (this.state.Copy.Parent is Slide)
            {
                if (SlideParentSites.SlideParentSite == null)
                {
                    // Built once per process on first use. It converts the weakly typed Parent
                    // object to Slide so that SlideIndex can be read.
                    SlideParentSites.SlideParentSite = CallSite<Func<CallSite, object, Slide>>.Create(RibbonHandler.CreateConvertBinder(CSharpBinderFlags.None, ProgressDlg.GetTypeFromHandle(typeof(Slide).TypeHandle, 414, 484), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 368, 266), 921, 996));
                }
                Slide slide = SlideParentSites.SlideParentSite.Target(SlideParentSites.SlideParentSite, this.state.Copy.Parent);
                return slide.SlideIndex;
            }
            if (this.state.Copy.Parent is CustomLayout)
            {
                return (this.state.Presentation.clslides.Count + 1);
            }
            if (this.state.Copy.Parent is Master)
            {
                return (this.state.Presentation.mslides.Count + 1);
            }
            TraceLog.Instance().LogWarning(LazyStringDecoder.DecodeString(2030990217, 4));
            return -1;
        }

        private bool CreateUniquePath()
        {
            try
            {
                // The FileInfo constructor throws on a null, empty or malformed path. The catch
                // below turns that into a false result.
                FileInfo presentationFile = new FileInfo(RibbonState.PresentationPath);
                // The export root is the presentation's directory joined with a fixed segment.
                string path = ActivationDialog.Concatenate(RibbonHandler.GetDirectoryName(presentationFile, 644, 666), ProgressManager.DecryptString(41555470, 2), 824, 828);
                // The index is fetched before the kind-specific segment is added, because an
                // unknown parent must stop here.
                int index = this.GetSlideIndex();
                if (index == -1)
                {
                    string message = ModifyRegistry.DecodeString(1322399672, 4);
                    TraceLog.Instance().LogWarning(message);
                    // The throw lands in this method's own catch, so the message is logged a
                    // second time there and the method returns false.
                    throw new Exception(message);
                }
                // Adds a different segment for each parent kind, so images from slides, layouts
                // and masters do not share folder names.
                if (this.state.Copy.Parent is Slide)
                {
                    path = ActivationDialog.Concatenate(path, ProgressManager.DecryptString(41554228, 7), 766, 762);
                }
                else if (this.state.Copy.Parent is CustomLayout)
                {
                    path = ActivationDialog.Concatenate(path, ModifyRegistry.DecodeString(1322399628, 1), 731, 735);
                }
                else if (this.state.Copy.Parent is Master)
                {
                    path = ActivationDialog.Concatenate(path, ProgressManager.DecryptString(41554312, 4), 862, 858);
                }
                // Puts the index into the path, so each slide, layout or master gets its own
                // place.
                path = RibbonHandler.ReplaceOrJoin(path, index.ToString(), ProgressManager.DecryptString(41555464, 4), 901, 897);

                // Only the directory part of this path is used from here on: it is created, it
                // prefixes ImagePath, and it becomes ExportFolder.
                FileInfo info = new FileInfo(path);
                char[] invalidChars = FrameworkShims.GetInvalidFileNameChars(478, 448);
                string name = this.state.Copy.Name;
                // Replaces each character not allowed in a file name, so the shape name can form
                // part of ImagePath.
                foreach (char invalidChar in invalidChars)
                {
                    name = RibbonHandler.ReplaceOrJoin(name, invalidChar.ToString(), LazyStringDecoder.DecodeString(2030990227, 4), 855, 850);
                }
                // Creates the directory before ExportImage or SaveStereoModel writes into it.
                ProgressCancelException.EnsureDirectory(RibbonHandler.GetDirectoryName(info, 227, 253), 845, 803);

                // Joins the directory, the counter, the sanitized shape name, the shape Id and a
                // fixed suffix. The counter and the Id together keep names distinct even when the
                // sanitized names collide.
                this.state.ImagePath = string.Concat(new string[]
                {
                    RibbonHandler.GetDirectoryName(info, 759, 745),
                    ProgressManager.DecryptString(41555471, 3),
                    (exportCounter++).ToString(),
                    LazyStringDecoder.DecodeString(2030990228, 3),
                    name,
                    this.state.Copy.Id.ToString(),
                    ModifyRegistry.DecodeString(1322399350, 4)
                });
                // SaveStereoModel later confines stereo files to the export directory.
                this.state.ExportFolder = info.DirectoryName;
            }
            catch (Exception exception)
            {
                // Any failure, including an unknown parent and IO errors while creating the
                // directory, ends here. Render then returns null.
                TraceLog.Instance().LogWarning(exception.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Computes the export pixel size from the parent's dimensions, read through dynamic call
        /// sites, and the zoom level. On failure it logs, returns false, and PixelWidth and
        /// PixelHeight keep their defaults of 1.
        /// </summary>
        private bool ComputeScale()
        {
            try
            {
                float width = 0f;
                float height = 0f;
                // Zoom is set before any dimension is read, so it keeps this value even when the
                // reads below throw.
                this.state.Zoom = RibbonState.ZoomLevel;

                // Each parent kind gets width and height from its own chain of dynamically bound
                // member reads. The innermost site is applied to Copy.Parent first, and the outer
                // site converts the final result to float. The member read by each site comes from
                // the string given to Binder.GetMember, not from the site's field name.
                if (this.state.Copy.Parent is Slide)
                {
                    // Each site is created only while its static field is null. Every later call,
                    // from any instance, reuses the cached binder.
                    if (PropertySites.FloatReadSite == null)
                    {
                        PropertySites.FloatReadSite = CallSite<Func<CallSite, object, float>>.Create(RibbonHandler.CreateConvertBinder(CSharpBinderFlags.None, ProgressDlg.GetTypeFromHandle(typeof(float).TypeHandle, 280, 354), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 897, 1019), 57, 68));
                    }
                    if (PropertySites.WidthSite == null)
                    {
                        PropertySites.WidthSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ProgressManager.DecryptString(41554316, 5), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 988, 934), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 688, 640) }));
                    }
                    if (PropertySites.HeightSite == null)
                    {
                        PropertySites.HeightSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, LicenseToggleRibbon.DecodeString(1381111659, 2), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 978, 936), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 921, 937) }));
                    }
                    if (PropertySites.ParentSite == null)
                    {
                        PropertySites.ParentSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ModifyRegistry.DecodeString(1322399630, 8), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 218, 160), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 583, 631) }));
                    }
                    // Evaluation runs ParentSite on Copy.Parent, then HeightSite, then WidthSite,
                    // and FloatReadSite converts the last result to float. A failed bind or
                    // conversion throws a RuntimeBinderException, which the catch below handles.
                    width = PropertySites.FloatReadSite.Target(PropertySites.FloatReadSite, PropertySites.WidthSite.Target(PropertySites.WidthSite, PropertySites.HeightSite.Target(PropertySites.HeightSite, PropertySites.ParentSite.Target(PropertySites.ParentSite, this.state.Copy.Parent))));

                    if (PropertySites.DepthFloatSite == null)
                    {
                        PropertySites.DepthFloatSite = CallSite<Func<CallSite, object, float>>.Create(RibbonHandler.CreateConvertBinder(CSharpBinderFlags.None, ProgressDlg.GetTypeFromHandle(typeof(float).TypeHandle, 565, 591), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 572, 582), 629, 520));
                    }
                    if (PropertySites.ShadowSizeSite == null)
                    {
                        PropertySites.ShadowSizeSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, LazyStringDecoder.DecodeString(2030990226, 1), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 580, 574), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 867, 851) }));
                    }
                    if (PropertySites.ShadowVisibleSite == null)
                    {
                        PropertySites.ShadowVisibleSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, LicenseToggleRibbon.DecodeString(1381111662, 7), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 96, 26), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 366, 350) }));
                    }
                    if (PropertySites.GlowRadiusSite == null)
                    {
                        PropertySites.GlowRadiusSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ModifyRegistry.DecodeString(1322399618, 4), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 237, 151), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 553, 537) }));
                    }
                    // Same pattern for height: GlowRadiusSite, then ShadowVisibleSite, then
                    // ShadowSizeSite, with DepthFloatSite converting the last result to float.
                    height = PropertySites.DepthFloatSite.Target(PropertySites.DepthFloatSite, PropertySites.ShadowSizeSite.Target(PropertySites.ShadowSizeSite, PropertySites.ShadowVisibleSite.Target(PropertySites.ShadowVisibleSite, PropertySites.GlowRadiusSite.Target(PropertySites.GlowRadiusSite, this.state.Copy.Parent))));
                }
                else if (this.state.Copy.Parent is CustomLayout)
                {
                    // Layout parents use their own set of sites. A call site caches bindings for
                    // the receiver types it has seen, and each parent kind uses a separate set.
                    if (PropertySites.FloatWriteSite == null)
                    {
                        PropertySites.FloatWriteSite = CallSite<Func<CallSite, object, float>>.Create(RibbonHandler.CreateConvertBinder(CSharpBinderFlags.None, ProgressDlg.GetTypeFromHandle(typeof(float).TypeHandle, 110, 20), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 309, 335), 859, 806));
                    }
                    if (PropertySites.RotationSite == null)
                    {
                        PropertySites.RotationSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ProgressManager.DecryptString(41554305, 8), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 531, 617), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 647, 695) }));
                    }
                    if (PropertySites.LeftSite == null)
                    {
                        PropertySites.LeftSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, LicenseToggleRibbon.DecodeString(1381111661, 4), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 23, 109), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 226, 210) }));
                    }
                    if (PropertySites.TopSite == null)
                    {
                        PropertySites.TopSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ModifyRegistry.DecodeString(1322399616, 6), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 521, 627), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 437, 389) }));
                    }
                    if (PropertySites.NameSite == null)
                    {
                        PropertySites.NameSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ModifyRegistry.DecodeString(1322399622, 0), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 1011, 905), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 173, 157) }));
                    }
                    // Applies NameSite, TopSite, LeftSite and RotationSite in that order to
                    // Copy.Parent, then converts the result to float.
                    width = PropertySites.FloatWriteSite.Target(PropertySites.FloatWriteSite, PropertySites.RotationSite.Target(PropertySites.RotationSite, PropertySites.LeftSite.Target(PropertySites.LeftSite, PropertySites.TopSite.Target(PropertySites.TopSite, PropertySites.NameSite.Target(PropertySites.NameSite, this.state.Copy.Parent)))));

                    if (PropertySites.FloatReadSiteTwo == null)
                    {
                        PropertySites.FloatReadSiteTwo = CallSite<Func<CallSite, object, float>>.Create(RibbonHandler.CreateConvertBinder(CSharpBinderFlags.None, ProgressDlg.GetTypeFromHandle(typeof(float).TypeHandle, 383, 261), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 836, 830), 134, 251));
                    }
                    if (PropertySites.TextSite == null)
                    {
                        PropertySites.TextSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, LazyStringDecoder.DecodeString(2030990226, 1), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 495, 405), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 710, 758) }));
                    }
                    if (PropertySites.FontSite == null)
                    {
                        PropertySites.FontSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, LicenseToggleRibbon.DecodeString(1381111649, 8), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 466, 424), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 691, 643) }));
                    }
                    if (PropertySites.LineSite == null)
                    {
                        PropertySites.LineSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ModifyRegistry.DecodeString(1322399616, 6), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 343, 301), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 260, 308) }));
                    }
                    if (PropertySites.ForeColorSite == null)
                    {
                        PropertySites.ForeColorSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ModifyRegistry.DecodeString(1322399621, 3), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 135, 253), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 811, 795) }));
                    }
                    // Applies ForeColorSite, LineSite, FontSite and TextSite in that order, then
                    // converts the result to float.
                    height = PropertySites.FloatReadSiteTwo.Target(PropertySites.FloatReadSiteTwo, PropertySites.TextSite.Target(PropertySites.TextSite, PropertySites.FontSite.Target(PropertySites.FontSite, PropertySites.LineSite.Target(PropertySites.LineSite, PropertySites.ForeColorSite.Target(PropertySites.ForeColorSite, this.state.Copy.Parent)))));
                }
                else if (this.state.Copy.Parent is Master)
                {
                    if (PropertySites.FloatGlowSite == null)
                    {
                        PropertySites.FloatGlowSite = CallSite<Func<CallSite, object, float>>.Create(RibbonHandler.CreateConvertBinder(CSharpBinderFlags.None, ProgressDlg.GetTypeFromHandle(typeof(float).TypeHandle, 833, 827), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 644, 766), 318, 323));
                    }
                    if (PropertySites.GlowSite == null)
                    {
                        PropertySites.GlowSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ProgressManager.DecryptString(41554312, 1), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 670, 740), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 433, 385) }));
                    }
                    if (PropertySites.TransparencySite == null)
                    {
                        PropertySites.TransparencySite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, LicenseToggleRibbon.DecodeString(1381111660, 5), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 637, 519), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 921, 937) }));
                    }
                    if (PropertySites.RadiusSite == null)
                    {
                        PropertySites.RadiusSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ModifyRegistry.DecodeString(1322399617, 7), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 428, 470), new CSharpArgumentInfo[] { ModifyRegistry.CreateArgumentInfo(CSharpArgumentInfoFlags.None, null, 758, 710) }));
                    }
                    // Master parents: RadiusSite, TransparencySite and GlowSite are applied in
                    // turn, then the result is converted to float.
                    width = PropertySites.FloatGlowSite.Target(PropertySites.FloatGlowSite, PropertySites.GlowSite.Target(PropertySites.GlowSite, PropertySites.TransparencySite.Target(PropertySites.TransparencySite, PropertySites.RadiusSite.Target(PropertySites.RadiusSite, this.state.Copy.Parent))));

                    if (PropertySites.FloatOpacitySite == null)
                    {
                        PropertySites.FloatOpacitySite = CallSite<Func<CallSite, object, float>>.Create(RibbonHandler.CreateConvertBinder(CSharpBinderFlags.None, ProgressDlg.GetTypeFromHandle(typeof(float).TypeHandle, 884, 782), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 608, 538), 205, 176));
                    }
                    if (PropertySites.TypeSite == null)
                    {
                        PropertySites.TypeSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, LazyStringDecoder.DecodeString(2030990230, 5), ProgressDlg.GetTypeFromHandle(typeof(ShapeConverter).TypeHandle, 169, 211), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (PropertySites.ClassSite == null)
                    {
                        PropertySites.ClassSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, LicenseToggleRibbon.DecodeString(1381111660, 5), typeof(ShapeConverter), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (PropertySites.ValueSite == null)
                    {
                        PropertySites.ValueSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, ModifyRegistry.DecodeString(1322399616, 6), typeof(ShapeConverter), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    // Applies ValueSite, ClassSite and TypeSite in that order, then converts the
                    // result to float.
                    height = PropertySites.FloatOpacitySite.Target(PropertySites.FloatOpacitySite, PropertySites.TypeSite.Target(PropertySites.TypeSite, PropertySites.ClassSite.Target(PropertySites.ClassSite, PropertySites.ValueSite.Target(PropertySites.ValueSite, this.state.Copy.Parent))));
                }

                // Float division does not throw. A zero height gives an infinite ratio, and so a
                // PixelHeight of 0. If the parent matched no branch, both values stay 0 and the
                // ratio is NaN. That branch is not reached from Render, because CreateUniquePath
                // already fails for such parents.
                float ratio = width / height;
                // Scales the parent's width by the zoom factor and derives the height from the
                // aspect ratio. For example, width 960, height 540 and zoom 2 give ratio 1.78,
                // a pixel size of 1920 by 1080.
                this.state.PixelWidth = width * this.state.Zoom;
                this.state.PixelHeight = this.state.PixelWidth / ratio;
                // Caps the width at 2700 pixels and shrinks the height by the same ratio. For
                // example, width 1920 and zoom 2 give 3840 by 2160 at ratio 1.78. The excess of
                // 1140 removes 641.25 from the height, leaving 2700 by 1518.75. Height has no cap
                // of its own, so a tall parent can still exceed 2700 in height.
                if (this.state.PixelWidth > 2700f)
                {
                    float excessWidth = this.state.PixelWidth - 2700f;
                    float excessHeight = excessWidth / ratio;
                    this.state.PixelWidth = this.state.PixelWidth - excessWidth;
                    this.state.PixelHeight = this.state.PixelHeight - excessHeight;
                }
            }
            catch (Exception exception)
            {
                // The method returns false, and Render stops before any effect is changed or any
                // image is written.
                TraceLog.Instance().LogWarning(LazyStringDecoder.DecodeString(2030990240, 5) + exception.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Turns the copy back to 0 degrees so the exported image is unrotated. Render ignores the
        /// result, so a failure only leaves the copy rotated.
        /// </summary>
        private bool ResetRotation()
        {
            try
            {
                // The rotation is saved before the reset below and later reported as the shape's
                // Rotation.
                this.state.Rotation = this.state.Copy.Rotation;
                // Rotating by the negative of the current angle brings it to zero. For example, 30
                // degrees gets an increment of -30.
                this.state.Copy.IncrementRotation(-1f * this.state.Copy.Rotation);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Acts only when the copy's stored scale, the same value reported as Extrudness, is above
        /// 0. Returns true only when a shadow was actually shrunk. Returns false when the scale is
        /// 0 or below, when the shadow is already hidden, or when an error is logged.
        /// </summary>
        private bool RemoveShadow()
        {
            try
            {
                if (CustomXmlStore.ReadScale(this.state.Copy) > 0f)
                {
                    // Anything but msoFalse counts as a visible shadow, including the mixed state.
                    // The shadow's size is set to 0 instead of hiding it.
                    if (this.state.Copy.Shadow.Visible != MsoTriState.msoFalse)
                    {
                        this.state.Copy.Shadow.Size = 0f;
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                TraceLog.Instance().LogWarning(ActivationDialog.Concatenate(ModifyRegistry.DecodeString(1322399641, 6), Globals.GetMessage(exception, 588, 581), 221, 217));
            }
            return false;
        }

        /// <summary>
        /// Like RemoveShadow, it needs a positive stored scale. Unlike RemoveShadow, it returns
        /// true whenever the scale is positive, even when nothing was changed.
        /// </summary>
        private bool RemoveGlow()
        {
            try
            {
                if (CustomXmlStore.ReadScale(this.state.Copy) > 0f)
                {
                    // Radius and transparency are zeroed only when
                    // RibbonToggleController.IsNegativeInfiniteValue accepts the glow's current
                    // Transparency.
                    if (RibbonToggleController.IsNegativeInfiniteValue(this.state.Copy.Glow.Transparency, 157, 216))
                    {
                        this.state.Copy.Glow.Radius = 0f;
                        this.state.Copy.Glow.Transparency = 0f;
                    }
                    return true;
                }
            }
            catch (Exception exception)
            {
                TraceLog.Instance().LogWarning(ActivationDialog.Concatenate(ProgressManager.DecryptString(41554334, 0), Globals.GetMessage(exception, 167, 174), 540, 536));
            }
            return false;
        }

        /// <summary>
        /// Shrinks the shadow on the copy's text, with the same scale condition as RemoveShadow. It
        /// walks the TextFrame2 and TextRange chain with null checks, and any exception on the way
        /// is logged and gives false.
        /// </summary>
        private bool RemoveTextShadow()
        {
            try
            {
                if (CustomXmlStore.ReadScale(this.state.Copy) > 0f)
                {
                    TextFrame2 textFrame = this.state.Copy.TextFrame2;
                    if (textFrame != null)
                    {
                        TextRange2 textRange = textFrame.TextRange;
                        if (textRange != null)
                        {
                            if (textRange.Font.Shadow.Visible != MsoTriState.msoFalse)
                            {
                                // Reaches the same font through the shape again, rather than
                                // through the local textRange.
                                this.state.Copy.TextFrame2.TextRange.Font.Shadow.Size = 0f;
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                TraceLog.Instance().LogWarning(ActivationDialog.Concatenate(RibbonHandler.DecodeString(1497726682, 8), Globals.GetMessage(exception, 933, 940), 44, 40));
            }
            return false;
        }

        /// <summary>
        /// Exports the copy through reflection. It invokes a non-public instance method of the
        /// Shape interop type, named by a decoded string. The arguments, in order, are ImagePath,
        /// the Png format, PixelWidth and PixelHeight.
        /// </summary>
        private bool ExportImage()
        {
            Type declaringType = ProgressDlg.GetTypeFromHandle(typeof(Shape).TypeHandle, 200, 178);
            // The pixel size comes from ComputeScale, and is 1 by 1 if that step never ran.
            object[] arguments = new object[] { this.state.ImagePath, ShapeExportFormat.Png, this.state.PixelWidth, this.state.PixelHeight };
            RibbonHandler.FindMethod(declaringType, ModifyRegistry.DecodeString(1322399728, 8), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, 893, 877);
            try
            {
                // Exceptions thrown by the invoked method arrive wrapped in
                // TargetInvocationException. Only the outer message is logged below.
                RibbonHandler.InvokeMethod(declaringType, ModifyRegistry.DecodeString(1322399738, 2), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, this.state.Copy, arguments, 1000, 1002);
                return true;
            }
            catch (Exception exception)
            {
                // On failure Render returns null, and its finally still deletes the copy and
                // restores the original.
                TraceLog.Instance().LogWarning(LicenseToggleRibbon.DecodeString(1381109919, 2) + this.state.Copy.Name + ProgressManager.DecryptString(41554401, 0) + exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes the model bytes stored on the copy to a file in ExportFolder and records that
        /// file's path on the result. It does nothing when either the bytes or the stored file name
        /// is missing. It also does nothing when the name resolves outside the folder: for example,
        /// a stored name of "..\m.bin" under C:\a\out resolves to C:\a\m.bin and is skipped. In
        /// both cases StereoPairPath stays unset.
        /// </summary>
        private void SaveStereoModel(IxlarelShape ixlarelShape)
        {
            byte[] bytes = CustomXmlStore.ReadModelBytes(this.state.Copy);
            string fileName = CustomXmlStore.ReadFileName(this.state.Copy);
            if (bytes == null || fileName == null)
            {
                return;
            }
            string path = RibbonHandler.ReplaceOrJoin(this.state.ExportFolder, ModifyRegistry.DecodeString(1322399731, 2), fileName, 418, 422);
            if (!IsInsideDirectory(path, this.state.ExportFolder))
            {
                return;
            }
            MessageHelper.WriteAllBytes(path, bytes, 213, 207);
            ixlarelShape.StereoPairPath = path;
        }

        /// <summary>
        /// Resolves both paths to absolute form and compares them by prefix. A trailing separator
        /// is appended to the root, so a sibling such as C:\a\outer does not pass for root
        /// C:\a\out. Case is ignored, as on Windows file systems. If GetFullPath throws, the
        /// exception propagates to Render's catch.
        /// </summary>
        private static bool IsInsideDirectory(string path, string directory)
        {
            string root = Path.GetFullPath(directory);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                root += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds the result from the prepared copy. The geometry is read after the rotation reset
        /// and effect removal, so Width, Height, Left and Top describe the unrotated copy.
        /// </summary>
        private IxlarelShape CreateIxlarelShape()
        {
            IxlarelShape shape = new IxlarelShape();
            MsoLineStyle regularShapeLineStyle = MsoLineStyle.msoLineStyleMixed;
            MsoLineStyle textLineStyle = MsoLineStyle.msoLineStyleMixed;
            // Text boxes become text shapes; every other shape type, including placeholders
            // holding text, becomes a regular shape.
            if (this.state.Copy.Type == MsoShapeType.msoTextBox)
            {
                shape.ShapeType = IxlarelShapeType.PST_TEXT_SHAPE;
            }
            else
            {
                shape.ShapeType = IxlarelShapeType.PST_REGULAR_SHAPE;
            }
            // The outline defaults to none. Both styles set gives none. Only the shape line set
            // gives a simple outline in the line's colour. Only the text line set gives a simple
            // outline in the text line's colour. Both mixed leaves none.
            shape.OutlineType = IxlarelShapeOutlineType.PSO_NO_OUTLINE;
            try
            {
                regularShapeLineStyle = this.state.Copy.Line.Style;
                // A shape without text throws here. The empty catch then skips every branch, so
                // the outline stays none even when the shape's own line has a style.
                textLineStyle = this.state.Copy.TextFrame2.TextRange.Font.Line.Style;
                if ((regularShapeLineStyle != MsoLineStyle.msoLineStyleMixed) && (textLineStyle != MsoLineStyle.msoLineStyleMixed))
                {
                    shape.OutlineType = IxlarelShapeOutlineType.PSO_NO_OUTLINE;
                }
                else if (regularShapeLineStyle != MsoLineStyle.msoLineStyleMixed)
                {
                    shape.OutlineType = IxlarelShapeOutlineType.PSO_SIMPLE;
                    shape.OutlineColor = this.state.Copy.Line.ForeColor.RGB;
                }
                else if (textLineStyle != MsoLineStyle.msoLineStyleMixed)
                {
                    shape.OutlineType = IxlarelShapeOutlineType.PSO_SIMPLE;
                    shape.OutlineColor = this.state.Copy.TextFrame2.TextRange.Font.Line.ForeColor.RGB;
                }
            }
            catch (Exception)
            {
            }
            shape.Name = this.state.Copy.Name;
            shape.Left = this.state.Copy.Left;
            shape.Top = this.state.Copy.Top;
            shape.Width = this.state.Copy.Width;
            shape.Height = this.state.Copy.Height;
            shape.Rotation = this.state.Rotation;
            shape.FilePath = this.state.ImagePath;
            // Taken from the original, because the copy is a separate shape with its own place in
            // the stacking order.
            shape.ZOrder = this.state.Original.ZOrderPosition;
            // Read from the copy's custom XML store: the same scale that gates the shadow and glow
            // removal, and a separate shift value.
            shape.Extrudness = CustomXmlStore.ReadScale(this.state.Copy);
            shape.ZDepth = CustomXmlStore.ReadShift(this.state.Copy);
            shape.ID = this.state.Copy.Id;
            // Runs last because it needs ExportFolder from CreateUniquePath. An exception there
            // reaches Render's catch, and no shape is returned.
            this.SaveStereoModel(shape);
            return shape;
        }

        /// <summary>
        /// Returns null when path building, scaling or export fails, or when any step throws.
        /// Rotation and effect removal are best effort, and their results are ignored. Early
        /// returns skip the final warning, but the finally block runs on every path out of the try.
        /// </summary>
        public IxlarelShape Render()
        {
            try
            {
                try
                {
                    TraceLog.Instance().LogError(RibbonHandler.ReplaceOrJoin(ModifyRegistry.DecodeString(1322399687, 7), this.state.Copy.Name, ModifyRegistry.DecodeString(1322399243, 3), 1000, 1004));
                    // The path comes first because ExportImage writes to ImagePath.
                    if (!this.CreateUniquePath())
                    {
                        return null;
                    }
                    TraceLog.Instance().LogError(RibbonHandler.ReplaceOrJoin(LicenseToggleRibbon.DecodeString(1381109943, 7), this.state.ExportFolder, ModifyRegistry.DecodeString(1322399240, 0), 613, 609));
                    if (!this.ComputeScale())
                    {
                        return null;
                    }
                    TraceLog.Instance().LogError(RibbonHandler.ConcatStrings(new string[]
                    {
                        LicenseToggleRibbon.DecodeString(1381109929, 6),
                        this.state.PixelWidth.ToString(),
                        RibbonHandler.DecodeString(1497726723, 3),
                        this.state.PixelHeight.ToString(),
                        ModifyRegistry.DecodeString(1322399247, 7)
                    }, 613, 623));
                    // Must run before CreateIxlarelShape, because that method reports the Rotation
                    // saved here.
                    this.ResetRotation();
                    TraceLog.Instance().LogError(ActivationDialog.Concatenate(LazyStringDecoder.DecodeString(2030990273, 0), this.state.Rotation.ToString(), 623, 619));
                    this.RemoveShadow();
                    TraceLog.Instance().LogError(ProgressManager.DecryptString(41554422, 4));
                    this.RemoveTextShadow();
                    TraceLog.Instance().LogError(LazyStringDecoder.DecodeString(2030990311, 8));
                    this.RemoveGlow();
                    TraceLog.Instance().LogError(LicenseToggleRibbon.DecodeString(1381109952, 6));
                    if (!this.ExportImage())
                    {
                        return null;
                    }
                    return this.CreateIxlarelShape();
                }
                catch (Exception exception)
                {
                    TraceLog.Instance().LogWarning(ActivationDialog.Concatenate(ModifyRegistry.DecodeString(1322399535, 7), Globals.GetMessage(exception, 9, 0), 253, 249));
                }
            }
            finally
            {
                // Removes the temporary duplicate whether or not the export succeeded. The written
                // image file is left in place.
                this.state.Copy.Delete();
                TraceLog.Instance().LogError(LicenseToggleRibbon.DecodeString(1381109960, 3));
                // Undoes the hiding done in the constructor.
                this.state.Original.Visible = MsoTriState.msoTrue;
            }
            // Reached only when the inner catch handled an exception.
            TraceLog.Instance().LogWarning(LazyStringDecoder.DecodeString(2030990307, 1) + this.state.Original.Name + ModifyRegistry.DecodeString(1322399245, 5));
            return null;
        }

        /// <summary>
        /// The values are passed to the reflected export method. Only Png is used.
        /// </summary>
        private enum ShapeExportFormat
        {
            Gif = 0,
            Jpg = 1,
            Png = 2
        }

        /// <summary>
        /// Static holders, so each dynamic call site is built once per process and shared by every
        /// instance.
        /// </summary>
        private static class SlideParentSites
        {
            public static CallSite<Func<CallSite, object, Slide>> SlideParentSite;
        }

        /// <summary>
        /// One field per dynamic member read or float conversion in ComputeScale. The member each
        /// site binds to is fixed by the string passed when it is created, not by the field's name.
        /// </summary>
        private static class PropertySites
        {
            public static CallSite<Func<CallSite, object, float>> FloatReadSite;
            public static CallSite<Func<CallSite, object, object>> WidthSite;
            public static CallSite<Func<CallSite, object, object>> HeightSite;
            public static CallSite<Func<CallSite, object, object>> ParentSite;
            public static CallSite<Func<CallSite, object, float>> DepthFloatSite;
            public static CallSite<Func<CallSite, object, object>> ShadowSizeSite;
            public static CallSite<Func<CallSite, object, object>> ShadowVisibleSite;
            public static CallSite<Func<CallSite, object, object>> GlowRadiusSite;
            public static CallSite<Func<CallSite, object, float>> FloatWriteSite;
            public static CallSite<Func<CallSite, object, object>> RotationSite;
            public static CallSite<Func<CallSite, object, object>> LeftSite;
            public static CallSite<Func<CallSite, object, object>> TopSite;
            public static CallSite<Func<CallSite, object, object>> NameSite;
            public static CallSite<Func<CallSite, object, float>> FloatReadSiteTwo;
            public static CallSite<Func<CallSite, object, object>> TextSite;
            public static CallSite<Func<CallSite, object, object>> FontSite;
            public static CallSite<Func<CallSite, object, object>> LineSite;
            public static CallSite<Func<CallSite, object, object>> ForeColorSite;
            public static CallSite<Func<CallSite, object, float>> FloatGlowSite;
            public static CallSite<Func<CallSite, object, object>> GlowSite;
            public static CallSite<Func<CallSite, object, object>> TransparencySite;
            public static CallSite<Func<CallSite, object, object>> RadiusSite;
            public static CallSite<Func<CallSite, object, float>> FloatOpacitySite;
            public static CallSite<Func<CallSite, object, object>> TypeSite;
            public static CallSite<Func<CallSite, object, object>> ClassSite;
            public static CallSite<Func<CallSite, object, object>> ValueSite;
        }
    }
}
