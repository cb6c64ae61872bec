/*
 * Checks the rules the ribbon jobs rest on: how the two combo boxes parse typed text, that split
 * button toggles stay exclusive, the zoom, scale and shift numbers, custom XML storage, slide and
 * layout numbering in an export, cancelling, camera settings, the licence, key formatting, e-mail
 * checks and the presentation file round trip. Some tests drive the ribbon through PowerPointHost
 * like JobTests and reuse its Checked and Exported; others call SlideExporter, SlideCapture,
 * Licenser, AboutDialog, DataValidator and Bootstrap directly. Static state shared with other
 * tests, such as the camera settings list and the stored keys, is cleared before or reset after
 * use.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Tools.Ribbon;
using NorlaRix;
using NorlaRix.license;
using NorlaRix.powerpoint;
using NorlaRix.progress;
using NorlaRix.registry;
using RibbonUi;
using Xunit;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;

namespace Tests
{
    /// <summary>The rules, branches and error paths the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void DepthComboCutsAtTheFirstSpaceShowsPresetsByLabelAndFallsBackToLevel()
        {
            PowerPointHost host = new PowerPointHost();
            Shape shape = host.AddShape("Box");
            host.Select(shape);

            // "17 cm" is cut at the first space to "17", which stores a shift of 1.7, the number
            // divided by 10, and adds a twelfth item labelled "17" after the 11 presets.
            RibbonComboBox comboBox = host.Type("FontComboBox", "17 cm");
            float custom = CustomXmlStore.ReadShift(shape);
            string[] items = comboBox.Items.Skip(11).Select(i => i.Label).ToArray();
            // "+20" parses as 20, which matches a preset, so the box shows that preset's label
            // "20".
            host.Type("FontComboBox", "+20");
            string preset = comboBox.Text;
            // "deep" is no number: the box falls back to "0", the shift to 0, and no item is
            // added, so the count stays 12.
            host.Type("FontComboBox", "deep");

            Assert.Equal(1.7f, custom);
            Assert.Equal(new[] { "17" }, items);
            Assert.Equal("20", preset);
            Assert.Equal(new object[] { "0", 0f, 12 }, new object[] { comboBox.Text, CustomXmlStore.ReadShift(shape), comboBox.Items.Count });
        }

        [Fact]
        public void ExtrusionComboTakesPercentsAndFallsBackToNoneOnNegativeOrBadText()
        {
            PowerPointHost host = new PowerPointHost();
            Shape shape = host.AddShape("Box");
            host.Select(shape);

            // "120 percent" is cut to "120", stored as scale 1.2 (percent divided by 100) and
            // added as the last item.
            RibbonComboBox comboBox = host.Type("SizeComboBox", "120 percent");
            float custom = CustomXmlStore.ReadScale(shape);
            // A negative value is treated like bad text: the box shows "0" and the scale is 0.
            host.Type("SizeComboBox", "-5");

            Assert.Equal(1.2f, custom);
            Assert.Equal("120", comboBox.Items.Last().Label);
            Assert.Equal(new object[] { "0", 0f }, new object[] { comboBox.Text, CustomXmlStore.ReadScale(shape) });
        }

        [Fact]
        public void ComboTextWithNothingSelectedChangesNoShape()
        {
            PowerPointHost host = new PowerPointHost();
            Shape shape = host.AddShape("Box");
            // An empty selection; typing must then leave the shape without parts, which read as 0.
            host.Select();

            host.Type("FontComboBox", "30");
            host.Type("SizeComboBox", "50");

            Assert.Equal(new[] { 0f, 0f }, new[] { CustomXmlStore.ReadShift(shape), CustomXmlStore.ReadScale(shape) });
        }

        [Fact]
        public void TogglesLeaveExactlyOneChecked()
        {
            PowerPointHost host = new PowerPointHost();

            // The ribbon toggle unchecks itself before Click, so clicking a checked item again
            // must be undone by the add-in: item 2 stays the only one checked and DisplayMode
            // stays Option2.
            host.Click("ExportSplitButton", 2);
            host.Click("ExportSplitButton", 2);
            host.Click("ImportSplitButton", 3);
            host.Click("ImportSplitButton", 3);
            host.Click("AlignSplitButton", 1);
            // Item 5 inside item 4 of AlignSplitButton clears item 1 at the top level and is
            // itself the only one checked within item 4.
            host.Click("AlignSplitButton", 4, 5);

            Assert.Equal(new[] { 2 }, JobTests.Checked(host, "ExportSplitButton"));
            Assert.Equal(RibbonState.OptionKind.Option2, RibbonState.DisplayMode);
            Assert.Equal(new[] { 3 }, JobTests.Checked(host, "ImportSplitButton"));
            Assert.Empty(JobTests.Checked(host, "AlignSplitButton"));
            Assert.Equal(new[] { 5 }, JobTests.Checked(host, "AlignSplitButton", 4));
        }

        [Fact]
        public void ZoomAndScaleArithmetic()
        {
            PowerPointHost host = new PowerPointHost();
            Shape shape = host.AddShape("Box");
            host.Select(shape);

            // The expected numbers: ImportSplitButton item 3 gives zoom 2.6, AlignSplitButton item
            // 3 scale 0.65, item 5 under item 4 scale 0.04, and LayerSplitButton item 3 under item
            // 6 shift 0.2 with no top-level item checked.
            host.Click("ImportSplitButton", 3);
            float giant = RibbonState.ZoomLevel;
            host.Click("AlignSplitButton", 3);
            float large = CustomXmlStore.ReadScale(shape);
            host.Click("AlignSplitButton", 4, 5);
            float numbered = CustomXmlStore.ReadScale(shape);
            host.Click("LayerSplitButton", 6, 3);

            Assert.Equal(new[] { 2.6f, 0.65f, 0.04f }, new[] { giant, large, numbered });
            Assert.Equal(0.2f, CustomXmlStore.ReadShift(shape));
            Assert.Empty(JobTests.Checked(host, "LayerSplitButton"));
        }

        [Fact]
        public void CustomXmlStoreReplacesAPartAndReadsAMissingOneAsZero()
        {
            PowerPointHost host = new PowerPointHost();
            Shape shape = host.AddShape("Box");

            // A shape with no part reads as a shift of 0 and as null model bytes.
            float missing = CustomXmlStore.ReadShift(shape);
            CustomXmlStore.WriteShift(shape, 1.5f);
            // The second write replaces the first part rather than adding one, so one part remains
            // and it holds the negative value.
            CustomXmlStore.WriteShift(shape, -2.5f);

            Assert.Equal(0f, missing);
            Assert.Null(CustomXmlStore.ReadModelBytes(shape));
            Assert.Equal(-2.5f, CustomXmlStore.ReadShift(shape));
            Assert.Equal(1, shape.CustomerData.Count);
        }

        [Fact]
        public void ExportNumbersLayoutsAndMastersOnceAndSkipsHiddenSlides()
        {
            PowerPointHost host = new PowerPointHost();
            // Layouts A, B, A, C, C over masters M1, M1, M1, M2, M2, with the fourth slide hidden.
            // Layouts are numbered as first seen: A 1, B 2, C 3; masters M1 1, M2 2.
            host.AddSlide("A", "M1");
            host.AddSlide("B", "M1");
            host.AddSlide("A", "M1");
            host.AddSlide("C", "M2", hidden: true);
            host.AddSlide("C", "M2");
            host.AddShape("Box");
            // The exporter writes under PresentationPath, so it is pointed at a folder that
            // exists.
            string folder = Directory.CreateDirectory(Path.Combine(IxlarelAddIn.GetGarlaDorDocumentsFolder(), "export")).FullName;
            RibbonState.PresentationPath = Path.Combine(folder, "deck.xml");

            // The third argument true exports only shown slides: indexes 1, 2, 3, 5 with layout
            // ids 1, 2, 1, 3; false exports all five.
            IxlarelPresentation shown = new SlideExporter().ExportPresentation(host.Deck, null, true);
            IxlarelPresentation all = new SlideExporter().ExportPresentation(host.Deck, null, false);

            Assert.Equal(new[] { 1, 2, 3, 5 }, shown.slides.Select(s => s.SlideIndex));
            Assert.Equal(new[] { 1, 2, 1, 3 }, shown.slides.Select(s => s.SlideCustomLayoutId));
            Assert.Equal(new[] { "A/1", "B/1", "C/2" }, shown.clslides.Select(l => l.Name + "/" + l.SlideMasterId));
            Assert.Equal(new[] { "M1/1", "M2/2" }, shown.mslides.Select(m => m.Name + "/" + m.SlideMasterId));
            Assert.Equal(5, all.slides.Count);
            // After both exports the last slide still has its single shape, and it is still
            // visible.
            Assert.Equal(1, host.Deck.Slides[5].Shapes.Count);
            Assert.Equal(MsoTriState.msoTrue, host.Deck.Slides[5].Shapes[1].Visible);
        }

        [Fact]
        public void CancellingStopsTheExportAndTheProgressWindowsButtonCancels()
        {
            PowerPointHost host = new PowerPointHost();
            Slide slide = host.AddSlide("A", "M1");
            host.AddShape("Box");
            // A progress manager for one step and its window, shown without blocking so the test
            // can press its button.
            ProgressManager progress = new ProgressManager(1);
            ProgressDlg window = new ProgressDlg(progress);
            window.Show();

            ((Button)Host.Field(Host.Field(window, "controls"), "Button")).PerformClick();

            Assert.True(progress.isCanceled());
            // With the manager cancelled, building a slide throws ProgressCancelException and
            // leaves the slide's shape visible.
            Assert.Throws<ProgressCancelException>(() => new SlideCapture().BuildSlide(slide, host.Deck, new IxlarelPresentation(), progress));
            Assert.Equal(MsoTriState.msoTrue, slide.Shapes[1].Visible);
            window.Close();
        }

        [Fact]
        public void CameraSettingsFromTheConverterAreWrittenOntoTheirSlidesAndReadBack()
        {
            PowerPointHost host = new PowerPointHost();
            host.AddSlide("A", "M1");
            Slide second = host.AddSlide("A", "M1");
            // The list is static and may hold entries from earlier tests, such as converter
            // output, so it is cleared before use.
            SlideCapture.ClearCameraSettings();
            SlideCapture.CameraSettingsList.Add(new IxlarelSlide.CameraSettings { SlideIndex = 2, CamPosZ = -7.5f, CamRotY = 90f, FocusDistance = 3f });
            // An entry for slide 9, beyond the two-slide deck, must be passed over without error.
            SlideCapture.CameraSettingsList.Add(new IxlarelSlide.CameraSettings { SlideIndex = 9, CamPosZ = 1f });

            SlideCapture.ApplyCameraSettings(host.Deck);
            IxlarelSlide.CameraSettings read = CustomXmlStore.ReadCamera(second);

            Assert.Equal(new object[] { -7.5f, 90f, 3f, true }, new object[] { read.CamPosZ, read.CamRotY, read.FocusDistance, read.CamRotSet });
            // Slide 1 had no entry, so its camera reads back with CamRotSet false.
            Assert.False(CustomXmlStore.ReadCamera(host.Deck.Slides[1]).CamRotSet);
        }

        [Fact]
        public void LicenceCheckStaysInForceWhateverKeysAreStored()
        {
            Licenser licenser = new Licenser();
            licenser.SetLicenseKey("ABCDE-FGHIJ-KLMNO");
            licenser.SetActivationKey("PQRST-UVWXY");
            // Keys stored by one Licenser are read back by a new one, yet the status stays not
            // activated, online activation is refused and remaining days are -1.
            licenser.StoreKeys();
            Licenser nextRun = new Licenser();

            try
            {
                Assert.Equal(new[] { "ABCDE-FGHIJ-KLMNO", "PQRST-UVWXY" }, new[] { nextRun.GetLicenseKey(), nextRun.GetActivationKey() });
                Assert.False(nextRun.GetCurrentActivationStatus());
                Assert.False(nextRun.CanActivateOnline());
                Assert.False(nextRun.ActivateOnline("user", "user@example.org"));
                Assert.Equal(-1, nextRun.GetRemainingDays());
            }
            finally
            {
                // Clearing the stored activation in finally keeps these keys from reaching later
                // tests, even when an assertion fails.
                nextRun.ResetActivation();
            }
        }

        [Fact]
        public void KeysAreShownUpperCaseInGroupsOfFive()
        {
            // The naked key drops dashes and spaces and upper-cases: "ab-cd 1" gives "ABCD1". The
            // display key groups it in fives with dashes, without a trailing dash: "ABCDEFGHIJKL"
            // gives "ABCDE-FGHIJ-KL".
            Assert.Equal("ABCD1", AboutDialog.GetNakedKey("ab-cd 1"));
            Assert.Equal("ABCDE-FGHIJ", AboutDialog.GetDisplayKey("abcde-fghij-"));
            Assert.Equal("ABCDE-FGHIJ-KL", AboutDialog.GetDisplayKey("ABCDEFGHIJKL"));
            // Five copies of a 15-letter group give 75 letters, but the naked key comes back at
            // 60.
            Assert.Equal(60, AboutDialog.GetNakedKey(string.Concat(Enumerable.Repeat("ABCDEFGHIJKLMNO-", 5))).Length);
        }

        [Fact]
        public void EmailCheckRejectsEmptyTextAndMatchesItsPattern()
        {
            DataValidator validator = new DataValidator();

            // Null and empty text are rejected before any pattern match; the valid address is a
            // decoded string.
            Assert.False(validator.IsValidEmail(null));
            Assert.False(validator.IsValidEmail(""));
            Assert.True(validator.IsValidEmail(ModifyRegistry.DecodeString(1322398265, 7)));
        }

        [Fact]
        public void ThePresentationFileReadsBackWhole()
        {
            // The working folder must exist before the file is written into it.
            Directory.CreateDirectory(IxlarelAddIn.GetGarlaDorDocumentsFolder());
            RibbonState.PresentationPath = Path.Combine(IxlarelAddIn.GetGarlaDorDocumentsFolder(), "roundtrip.xml");
            IxlarelPresentation written = new IxlarelPresentation { Name = "deck", Width = 960, Height = 540, DisplayMode = 4, AutoScale = 1 };
            IxlarelSlide slide = new IxlarelSlide { SlideIndex = 2, SlideCustomLayoutId = 1, FaceFilePath = "face.png", camera = new IxlarelSlide.CameraSettings { CamOriW = 0.5f, CamRotSet = true } };
            slide.shapes.Add(new IxlarelShape { Name = "Box", ShapeType = IxlarelShapeType.PST_TEXT_SHAPE, OutlineType = IxlarelShapeOutlineType.PSO_SIMPLE, ZDepth = -2f, Extrudness = 0.35f, StereoPairPath = "m.obj" });
            written.slides.Add(slide);
            written.clslides.Add(new IxlarelSlideCustomLayout { Name = "A", SlideMasterId = 1 });
            written.mslides.Add(new IxlarelSlideMaster { Name = "M1", SlideMasterId = 1 });

            // Writes the presentation to RibbonState.PresentationPath, where Exported reads it
            // back.
            Bootstrap.SetCurrentPresentation(written);
            IxlarelPresentation read = JobTests.Exported();

            // Width was set from the integer 960 and reads back as the float 960.
            Assert.Equal(new object[] { "deck", 960f, 4, 1 }, new object[] { read.Name, read.Width, read.DisplayMode, read.AutoScale });
            IxlarelSlide readSlide = read.slides.Single();
            Assert.Equal(new object[] { 2, 1, "face.png", 0.5f, true }, new object[] { readSlide.SlideIndex, readSlide.SlideCustomLayoutId, readSlide.FaceFilePath, readSlide.camera.CamOriW, readSlide.camera.CamRotSet });
            IxlarelShape shape = readSlide.shapes.Single();
            Assert.Equal(new object[] { "Box", IxlarelShapeType.PST_TEXT_SHAPE, IxlarelShapeOutlineType.PSO_SIMPLE, -2f, 0.35f, "m.obj" },
                new object[] { shape.Name, shape.ShapeType, shape.OutlineType, shape.ZDepth, shape.Extrudness, shape.StereoPairPath });
            Assert.Equal("A/1", read.clslides.Single().Name + "/" + read.clslides.Single().SlideMasterId);
            Assert.Equal("M1/1", read.mslides.Single().Name + "/" + read.mslides.Single().SlideMasterId);
        }
    }
}
