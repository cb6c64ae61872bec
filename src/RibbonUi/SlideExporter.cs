using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Office.Core;
using QlmLicenseLib;
using NorlaRix;
using NorlaRix.license;
using NorlaRix.powerpoint;
using NorlaRix.progress;
using NorlaRix.registry;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace RibbonUi
{ 
    
    /// <summary> 
    /// Contains the code of the converter and the additional conversion functions
    /// </summary>
    internal sealed class SlideExporter
    {
        /// <summary>
        /// Count how many shapes exist in all slides and masters (regular/layout)
        /// </summary>
        public static int CountShapes(PowerPoint.SlideRange slideRange)
        {
            // Each slide adds its own shapes plus those of its layout and master, so a layout or
            // master shared by several slides is counted once per slide. ExportSlides reports the
            // same steps for repeats and hidden slides, so the progress total is reached.
            int count = 0;
            foreach (PowerPoint.Slide slide in slideRange)
            {
                count += slide.Shapes.Count;

                if (slide.CustomLayout != null)
                {
                    count += slide.CustomLayout.Shapes.Count;
                }

                if (slide.Design.SlideMaster != null)
                {
                    count += slide.Design.SlideMaster.Shapes.Count;
                }
            }
            TraceLog.Instance().LogError(ActivationDialog.Concatenate(ProgressManager.DecryptString(41554176, 8), count.ToString(), 762, 766));
            return count;
        }
        /// <summary>
        /// Create the ixlarel presentation from the powerpoint presentation.
        /// </summary>
        public IxlarelPresentation ExportPresentation(PowerPoint.Presentation presentation, PowerPoint.SlideRange slideRange, bool skipHiddenSlides = true)
        {
            PowerPoint.SlideRange slides;
            IxlarelPresentation ixlarelPresentation = new IxlarelPresentation();

            TraceLog.Instance().LogError(SlideMasterImporter.JoinObjects(LicenseToggleRibbon.DecodeString(1381111618, 0), slideRange, ProgressManager.DecryptString(41554194, 1), 221, 232));
            this.CopyPresentationProperties(ixlarelPresentation, presentation);

            slides = slideRange;
            if (slides == null)
            {
                // A null range means the whole deck is exported.
                slides = presentation.Slides.Range(Missing.Value);
            }

            //count the amount of shapes for the progress
            int shapeCount = CountShapes(slides);
            // The total step count must be fixed before the progress window starts.
            IProgressManager progress = new ProgressManager(shapeCount);

            // Start the progress bar in a seperate thread.
            ProgressHelper progressHelper = new ProgressHelper();
            progressHelper.StartProgressWithUIInSeparateThread(progress);

            // write all slides and its contents to the ixlarelppt file
            try
            {
                this.ExportSlides(presentation, ixlarelPresentation, slides, progress, skipHiddenSlides);
            }
            catch (Exception ex)
            { 
                TraceLog.Instance().LogError(ActivationDialog.Concatenate(LicenseToggleRibbon.DecodeString(1381111674, 6), Globals.GetMessage(ex, 552, 545), 72, 76)); 
                // Any failure while exporting slides aborts the whole export and the caller gets
                // null instead of a partial presentation.
                return null; 
            }
            finally 
            { 
                // The pause keeps the progress window visible for a moment before it closes, on
                // success and on failure alike.
                Thread.Sleep(1000);
                progress.cancelProgress(); 
            }

            // Get the configured Logging level if available or 0 if not
            string loggingValue = (string)UserSettings.Instance().Read(ProgressManager.DecryptString(41554274, 7));

            // Stays 0 when the value is missing or cannot be read.
            int loggingLevel = 0;
            if (loggingValue != null)
            {
                try
                {
                    loggingLevel = PictureBoxEx.ToIntOrLength(loggingValue, 610, 611);

                    // Make sure we store a valid value, anything 1-3 should pass
                    if (loggingLevel >= 1)
                    {
                        if (loggingLevel > 3)
                        {
                            loggingLevel = 0;
                        }
                    }
                    else
                        loggingLevel = 0;
                }
                catch (Exception ex)
                {
                    TraceLog.Instance().LogWarning(ProgressManager.DecryptString(41554293, 1) + ex.Message);
                }
            }

            ixlarelPresentation.LoggingLevel = loggingLevel;


            return ixlarelPresentation;
        }
        /// <summary>
        /// Create the presentation in the pp file with the information of the ixlarel presentation
        /// </summary>
        protected void CopyPresentationProperties(IxlarelPresentation ixlarelPresentation, PowerPoint.Presentation presentation)
        {
            ixlarelPresentation.FullName = presentation.FullName;
            ixlarelPresentation.Path = RibbonState.WorkingFolder;
            ixlarelPresentation.Name = presentation.Name;
            // Height and width come from the deck's page setup, in PowerPoint points, not from any
            // single slide.
            ixlarelPresentation.Height = presentation.PageSetup.SlideHeight;
            ixlarelPresentation.Width = presentation.PageSetup.SlideWidth;
            ixlarelPresentation.AutoScale = RibbonState.AutoScale;
            ixlarelPresentation.DisplayMode = (int)RibbonState.DisplayMode;
        }


        /// <summary>
        /// Convert every slide to the ixlarel format.
        /// </summary>
        protected void ExportSlides(PowerPoint.Presentation presentation, IxlarelPresentation ixlarelPresentation, PowerPoint.SlideRange slides, IProgressManager progress, bool skipHiddenSlides)
        {
            HashSet<string> masters = new HashSet<string>(); // save unique slidemasters (to optimize filesize in pptx)
            HashSet<string> layouts = new HashSet<string>(); // save unique slidelayouts (to optimize filesize in pptx) 
            
            // PowerPoint collections are 1-based, so the loop runs from 1 to Count inclusive.
            for (int index = 1; index <= slides.Count; ++index)
            {
                //skip hidden slides if requested, passing their steps in the progress
                if (slides[index].SlideShowTransition.Hidden != MsoTriState.msoFalse && skipHiddenSlides)
                {
                    progress.passedNSteps(slides[index].Shapes.Count);
                    progress.passedNSteps(slides[index].CustomLayout.Shapes.Count);
                    progress.passedNSteps(slides[index].Design.SlideMaster.Shapes.Count);
                    continue;
                }

                progress.setProgressText(string.Concat(ProgressManager.DecryptString(41554339, 2), index.ToString(), LazyStringDecoder.DecodeString(2030990437, 6), slides[index].Name));

                //Doing the actual conversion here.
                SlideCapture capture = new SlideCapture();
                IxlarelSlide slide = capture.BuildSlide(slides[index], presentation, ixlarelPresentation, progress);

                //create the CustomLayout
                if (slides[index].CustomLayout != null)
                {
                    // The key joins the layout name and the master name, so equal layout names
                    // under different masters stay separate entries.
                    string layoutKey = slides[index].CustomLayout.Name;
                    layoutKey = ActivationDialog.Concatenate(layoutKey, RibbonHandler.DecodeString(1497726037, 0), 585, 589);
                    layoutKey = ActivationDialog.Concatenate(layoutKey, slides[index].Design.SlideMaster.Name, 525, 521);

                    //add the layout to the presentation if its unique
                    if (layouts.Add(layoutKey))
                    {
                        progress.setProgressText(ActivationDialog.Concatenate(RibbonHandler.DecodeString(1497726665, 6), layoutKey, 557, 553));
                        SlideCopier copier = new SlideCopier();
                        IxlarelSlideCustomLayout customLayout = copier.CopySlideLayout(slides[index], presentation, ixlarelPresentation, progress);

                        // Ids are 1-based. Right after Add, the set's count is the new key's id:
                        // the first layout gets 1, the second 2.
                        slide.SlideCustomLayoutId = layouts.Count;
                        customLayout.SlideCustomLayoutId = layouts.Count;

                        //create the SlideMaster
                        if (slides[index].Design.SlideMaster != null)
                        {
                            string masterName = slides[index].Design.SlideMaster.Name;

                            //add the master if its unique
                            if (masters.Add(masterName))
                            {
                                progress.setProgressText(ActivationDialog.Concatenate(ModifyRegistry.DecodeString(1322399303, 8), masterName, 463, 459));
                                SlideMasterImporter importer = new SlideMasterImporter();
                                IxlarelSlideMaster slideMaster = importer.ImportSlideMaster(slides[index], presentation, ixlarelPresentation, progress);

                                // Master ids follow the same rule as layout ids: the count right
                                // after Add.
                                customLayout.SlideMasterId = masters.Count;
                                slideMaster.SlideMasterId = masters.Count;
                                ixlarelPresentation.mslides.Add(slideMaster);
                            }
                            else
                            { // if its not unique we get its index
                                // The master was already imported, so its shapes only advance the
                                // progress.
                                progress.passedNSteps(slides[index].Design.SlideMaster.Shapes.Count);
                                customLayout.SlideMasterId = FindIndexOf(masters, masterName) + 1; // + 1 to match it with the list in the template
                            }
                        }
                        else
                        {
                            TraceLog.Instance().LogWarning(SlideMasterImporter.JoinObjects(RibbonHandler.DecodeString(1497726684, 7), slides[index], ModifyRegistry.DecodeString(1322399325, 8), 856, 877));

                            //Something went wrong. Should always have a SlideMaster.
                            customLayout.SlideMasterId = -1; // Not specified - this is empty BlankDesign
                        }

                        ixlarelPresentation.clslides.Add(customLayout);
                    }
                    else
                    { // if its not unique we get its index
                        // Layout and master were both copied before, so only their steps are
                        // passed to keep the progress total consistent.
                        progress.passedNSteps(slides[index].CustomLayout.Shapes.Count);
                        progress.passedNSteps(slides[index].Design.SlideMaster.Shapes.Count);

                        // Turns the 0-based position into the 1-based id. A value not found gives
                        // -1 + 1 = 0.
                        slide.SlideCustomLayoutId = FindIndexOf(layouts, layoutKey) + 1; // + 1 to match it with the list in the template
                    }
                }
                else
                {
                    TraceLog.Instance().LogWarning(SlideMasterImporter.JoinObjects(RibbonHandler.DecodeString(1497726683, 0), slides[index], LazyStringDecoder.DecodeString(2030990454, 8), 596, 609));

                    // -1 marks a slide with no layout, as for a layout with no master.
                    slide.SlideCustomLayoutId = -1; // Not specified - this is empty BlankLayout
                }

                ixlarelPresentation.slides.Add(slide);
            }
        }

        /// <summary>
        /// Gets the position of a value in the set, or -1 if it is not there.
        /// </summary>
        public static int FindIndexOf(HashSet<string> set, string value)
        {
            // Position is counted in the set's enumeration order. ElementAt walks from the start
            // on every step, so the lookup grows quadratically with the number of entries.
            for (int i = 0; i < set.Count; i++)
            {
                if (LazyStringDecoder.StringEquals(set.ElementAt(i), value, 967, 999))
                {
                    return i;
                }
            }
            return -1;
        }

        internal static string ReadVolumeSerial(QlmHardware hardware, string drive, int key1, int key2)
        {
            return hardware.GetVolumeSerialNumber(drive);
        }

        internal static Assembly ResolveAssembly(Type type, int key1, int key2)
        {
            return type.Assembly;
        }

        internal static void ApplyMargin(Control control, Padding margin, int key1, int key2)
        {
            control.Margin = margin;
        }

        internal static void SetProgressMinimum(ProgressBar progressBar, int minimum, int key1, int key2)
        {
            progressBar.Minimum = minimum;
        }

        internal static string EncodeBase64(byte[] data, int key1, int key2)
        {
            return Convert.ToBase64String(data);
        }

        internal static Stream OpenManifestResource(Assembly assembly, string name, int key1, int key2)
        {
            return assembly.GetManifestResourceStream(name);
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct ProgressControls
        {
            /// <summary>
            /// Groups the controls of the progress window. LayoutKind.Auto lets the runtime choose
            /// the field order, so this struct must not be passed to native code expecting a fixed
            /// layout.
            /// </summary>
            internal IProgressManager ProgressManager;
            internal System.ComponentModel.IContainer Components;
            internal PictureBoxEx PictureBox;
            internal Button Button;
            internal ProgressBar ProgressBar;
            internal Label StatusLabel;
            internal Label TitleLabel;
        }

    }
}
