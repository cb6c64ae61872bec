/*
 * Turns the visible, non-placeholder shapes on a slide's master into an IxlarelSlideMaster while
 * reporting progress. ImportSlideMaster logs the master's name and copies the design's name. It
 * then walks every master shape, checking for cancellation first and converting each qualifying
 * shape with ShapeConverter. Non-null results are kept, a shape whose conversion throws is logged
 * and skipped, and progress advances once per shape.
 */
namespace RibbonUi
{
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.PowerPoint;
    using NorlaRix.license;
    using NorlaRix.powerpoint;
    using NorlaRix.progress;
    using NorlaRix.registry;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Builds a IxlarelSlideMaster from the master design of one slide, one progress step per
    /// master shape.
    /// </summary>
    internal sealed class SlideMasterImporter
    {
        public IxlarelSlideMaster ImportSlideMaster(Slide slide, Presentation presentation, IxlarelPresentation ixlarelPresentation, IProgressManager progressManager)
        {
            IxlarelSlideMaster master = new IxlarelSlideMaster();
            // The logged name comes from the slide master, but the stored Name is the design's
            // name.
            TraceLog.Instance().LogError(ActivationDialog.Concatenate(ModifyRegistry.DecodeString(1322399430, 0), slide.Design.SlideMaster.Name, 328, 332));
            this.CopySlideMasterName(master, slide);
            foreach (Shape shape in slide.Design.SlideMaster.Shapes)
            {
                // Checked before each shape, so a cancel ends the import by exception and no
                // partial master is returned.
                if (progressManager.isCanceled())
                {
                    throw new ProgressCancelException();
                }
                if (shape.Visible == MsoTriState.msoTrue)
                {
                    if (!LazyStringDecoder.IsPlaceholder(shape.Type))
                    {
                        try
                        {
                            IxlarelShape shape2 = new ShapeConverter(shape, ixlarelPresentation).Render();
                            // Render may return null, which drops the shape without any warning.
                            if (shape2 != null)
                            {
                                master.shapes.Add(shape2);
                            }
                        }
                        catch (Exception)
                        {
                            // Conversion failures are swallowed after a warning naming the shape
                            // and slide, so one bad shape does not abort the whole master.
                            TraceLog.Instance().LogWarning(SizeSetter.ConcatStrings(LazyStringDecoder.DecodeString(2030990654, 8), shape.Name, ModifyRegistry.DecodeString(1322399467, 5), slide.Name, 680, 671));
                        }
                    }
                }
                // Also runs for hidden, placeholder and failed shapes, so the step count equals
                // the master's shape count: 5 shapes including 2 placeholders still pass 5 steps.
                progressManager.passedStep();
            }
            return master;
        }

        protected void CopySlideMasterName(IxlarelSlideMaster master, Slide slide)
        {
            master.Name = slide.Design.Name;
        }

        /// <summary>
        /// key1 and key2 are ignored; value joins through its string form, so ("a", 3, "b") gives
        /// "a3b".
        /// </summary>
        internal static string JoinObjects(string first, object value, string last, int key1, int key2)
        {
            return string.Concat(first, value, last);
        }

        /// <summary>
        /// Auto layout lets the runtime reorder these fields, so this struct cannot be marshaled to
        /// native code that expects a fixed layout.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct ShapeInfo
        {
            internal string Label;
            internal float Left;
            internal float Top;
            internal float Width;
            internal float Height;
            internal float Rotation;
            internal string Title;
            internal string Description;
            internal int Flags;
            internal float Opacity;
            internal float Depth;
            internal int Order;
            internal IxlarelShapeType ShapeType;
            internal IxlarelShapeOutlineType OutlineType;
            internal int Weight;
        }
    }
}
