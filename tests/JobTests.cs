/*
 * Drives the add-in end to end: each test builds a PowerPointHost, which starts the add-in with
 * its ribbon, then clicks or types on ribbon controls by name and checks the effect in
 * RibbonState, in the deck's or a shape's custom XML via CustomXmlStore, in the presentation file
 * the add-in writes, or in its log. Windows the add-in opens are met by Dialogs.Answer tasks
 * started before the click, so they are already polling when the window comes up. RibbonState, the
 * add-in's static dice, the working folder and the log outlive each test, which is why Host.cs
 * turns off parallel test runs. RuleTests reuses Exported and Checked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;
using NorlaRix;
using NorlaRix.license;
using NorlaRix.powerpoint;
using NorlaRix.progress;
using RibbonUi;
using Xunit;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;

namespace Tests
{
    /// <summary>One test a job of the add-in, each through the ribbon as the host drives it.</summary>
    public class JobTests
    {
        /// <summary>
        /// Reads back the presentation the add-in last wrote to RibbonState.PresentationPath;
        /// StreamReader throws FileNotFoundException if nothing has been written there yet, so call
        /// it only after an export.
        /// </summary>
        internal static IxlarelPresentation Exported()
        {
            using (StreamReader reader = new StreamReader(RibbonState.PresentationPath))
            {
                return (IxlarelPresentation)new XmlSerializer(typeof(IxlarelPresentation)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Gives the 1-based positions of the checked toggle buttons among the items of the control
        /// host.Control finds for name and items. Items that are not toggle buttons are skipped but
        /// still count for positions: items [unchecked toggle, checked toggle, plain button,
        /// checked toggle] give {2, 4}.
        /// </summary>
        internal static int[] Checked(PowerPointHost host, string name, params int[] items)
        {
            RibbonControl control = host.Control(name, items);
            var list = PowerPointHost.Items(control);
            // Range starts at 1 so the positions match the item numbers the tests pass to
            // host.Click.
            return Enumerable.Range(1, list.Count).Where(i => list[i - 1] is RibbonToggleButton && ((RibbonToggleButton)list[i - 1]).Checked).ToArray();
        }

        /// <summary>The log's lines of one kind: a line is the placeholder of its format, whatever else other threads log.</summary>
        internal static int LogLines(string format)
        {
            // FileShare.ReadWrite lets the log be read while the add-in still has it open for
            // writing; without it the open can fail with a sharing error.
            using (var reader = new StreamReader(new FileStream(IxlarelAddIn.GetLogPath(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // Splitting on '\n' keeps any '\r' at line ends, so a line matches only if it is
                // exactly the format text; the empty piece after a final newline never matches a
                // non-empty format.
                return reader.ReadToEnd().Split('\n').Count(line => line == format);
            }
        }

        [Fact]
        public void StartCreatesTheWorkingFolderReadsTheConverterPathAndBuildsTheRibbon()
        {
            // The converter path is written before the host is built because the add-in reads it
            // at startup, as the check on RibbonState.ConverterPath shows. CreateSubKey opens the
            // key or creates it.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RibbonHandler.DecodeString(1497726034, 3)))
            {
                key.SetValue(LicenseToggleRibbon.DecodeString(1381111338, 3), "/opt/viewer/run");
            }
            // Deleting the working folder with its contents makes the next assertion prove that
            // startup creates it, not an earlier test.
            if (Directory.Exists(IxlarelAddIn.GetGarlaDorDocumentsFolder()))
            {
                Directory.Delete(IxlarelAddIn.GetGarlaDorDocumentsFolder(), true);
            }

            PowerPointHost host = new PowerPointHost();

            Assert.True(Directory.Exists(IxlarelAddIn.GetGarlaDorDocumentsFolder()));
            Assert.Equal("/opt/viewer/run", RibbonState.ConverterPath);
            // The defaults after startup: item 1 of ExportSplitButton and item 2 of
            // ImportSplitButton are checked, and the two combo boxes hold 11 and 9 preset items.
            Assert.Equal(new[] { 1 }, Checked(host, "ExportSplitButton"));
            Assert.Equal(new[] { 2 }, Checked(host, "ImportSplitButton"));
            Assert.Equal(11, ((RibbonComboBox)host.Control("FontComboBox")).Items.Count);
            Assert.Equal(9, ((RibbonComboBox)host.Control("SizeComboBox")).Items.Count);
        }

        [Fact]
        public void PreviewExportsTheShownSlidesWithAProgressWindowAndLaunchesTheConverter()
        {
            // Three slides with the middle one hidden, so the export of shown slides must skip
            // index 2.
            PowerPointHost host = new PowerPointHost();
            host.AddSlide("Title", "Office");
            host.AddShape("Box");
            host.AddSlide("Content", "Office", hidden: true);
            host.AddSlide("Content", "Office");
            // A converter that exits at once; its last line, where camera settings start, comes a second later.
            RibbonState.ConverterPath = "/viewer/run";
            // The converter file sits at a path made of two decoded pieces around ConverterPath;
            // its folder is created first so WriteAllText does not fail.
            string converter = ProgressManager.DecryptString(41555491, 4) + RibbonState.ConverterPath + ProgressManager.DecryptString(41555490, 5);
            Directory.CreateDirectory(Path.GetDirectoryName(converter));
            // The script prints "first" and exits at once, while a background subshell waits a
            // second and then prints an empty line and a decoded line. The test thus sees output
            // arrive after the converter has already exited.
            File.WriteAllText(converter, "#!/bin/sh\n(sleep 1; echo; echo '" + LazyStringDecoder.DecodeString(2030990934, 4) + "') &\nprintf first\n");
            // WaitForExit makes sure the file is executable before the click starts it.
            Process.Start("chmod", "+x " + converter).WaitForExit();
            // Picks a seed for which no nag window follows the conversion, since this test answers
            // only the progress window.
            Host.NagAfterConversion(false);
            // Reads the ProgressBar's Maximum through the window's private "controls" field; the
            // answer then closes the window.
            var progress = Dialogs.Answer(f => f is ProgressDlg, f => ((ProgressBar)Host.Field(Host.Field(f, "controls"), "ProgressBar")).Maximum);

            host.Click("PreviewButton");
            // The count of warning lines right after the click is the baseline; the late line from
            // the script must raise it later.
            string warning = LicenseToggleRibbon.DecodeString(1381111346, 4);
            int warnings = LogLines(warning);

            IxlarelPresentation exported = Exported();
            // Slide 2 is hidden, so only indexes 1 and 3 are exported.
            Assert.Equal(new[] { 1, 3 }, exported.slides.Select(s => s.SlideIndex));
            Assert.True(File.Exists(exported.slides[0].FaceFilePath));
            // Result waits for the answer task; if no progress window showed within 60 seconds it
            // throws, wrapping the TimeoutException.
            Assert.Equal(1, progress.Result);
            // Both values come from private fields of the add-in, read after the converter was
            // launched.
            Assert.Contains(RibbonState.PresentationPath, (string)Host.Field(host.AddIn, "converterArguments"));
            Assert.Contains("/viewer/run", (string)Host.Field(host.AddIn, "converterPath"));
            // The placeholder start tag opens no camera settings that parse, so reading it is logged as a warning.
            Assert.True(SpinWait.SpinUntil(() => LogLines(warning) > warnings, 30000));
        }

        [Fact]
        public void InsertExportsTheFirstSlideWhenNoTemplateIsSet()
        {
            PowerPointHost host = new PowerPointHost();
            // Here the first slide is hidden yet is the one exported: with no template set, Insert
            // takes slide 1 whatever its hidden flag, unlike Preview.
            host.AddSlide("Title", "Office", hidden: true);
            host.AddSlide("Content", "Office");
            RibbonState.ConverterPath = "/opt/viewer/run";
            Host.NagAfterConversion(false);

            host.Click("InsertButton");

            Assert.Equal(new[] { 1 }, Exported().slides.Select(s => s.SlideIndex));
        }

        [Fact]
        public void CheckForUpdateSaysItCannotWhenOfflineOrServedNoVersion()
        {
            PowerPointHost host = new PowerPointHost();
            // The handler must be running before the click, as the message box opens during it;
            // the first check runs with the default proxy, and the same text is expected as when a
            // non-version is served.
            var seen = Dialogs.Answer(Dialogs.IsMessageBox, f => f.Text);

            host.Click("ResetButton");

            Assert.Equal(LicenseToggleRibbon.DecodeString(1381110924, 6), seen.Result);

            // A proxy on this machine answers the version file with text that is no version number.
            TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            // Only one connection is accepted. The handler reads request lines up to the blank
            // line that ends the HTTP headers, then sends an HTTP/1.0 reply whose six-byte body
            // "beta 2" is no version number.
            proxy.AcceptTcpClientAsync().ContinueWith(client =>
            {
                using (NetworkStream stream = client.Result.GetStream())
                using (StreamReader request = new StreamReader(stream))
                {
                    while (request.ReadLine() != "")
                    {
                    }
                    byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 6\r\n\r\nbeta 2");
                    stream.Write(answer, 0, answer.Length);
                }
            });
            IWebProxy direct = WebRequest.DefaultWebProxy;
            // WebRequest.DefaultWebProxy is process-wide, so requests that use the default proxy
            // now go to the local listener.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)proxy.LocalEndpoint).Port);
            try
            {
                seen = Dialogs.Answer(Dialogs.IsMessageBox, f => f.Text);

                host.Click("ResetButton");

                Assert.Equal(LicenseToggleRibbon.DecodeString(1381110924, 6), seen.Result);
            }
            finally
            {
                // Restoring the proxy and stopping the listener in finally keeps later tests off
                // the listener even when an assertion fails.
                WebRequest.DefaultWebProxy = direct;
                proxy.Stop();
            }
        }

        [Fact]
        public void AboutShowsVersionAndStatusAndActivateRefusesATypedKey()
        {
            PowerPointHost host = new PowerPointHost();
            // Answers nest: the About answer registers a handler for the activation window, then
            // clicks Activate; that handler types a key, registers one for the refusal message,
            // then clicks OK. Each handler is set up before the click that opens its window.
            var seen = Dialogs.Answer(f => f is AboutDialog, f =>
            {
                var activation = Dialogs.Answer(a => a is OfflineActivationDialog, a =>
                {
                    TextBox key = (TextBox)Host.Field(a, "ActivationKeyTextBox");
                    key.Text = "abcde12345xyz";
                    var refusal = Dialogs.Answer(Dialogs.IsMessageBox, m => m.Text);
                    ((Button)Host.Field(a, "OkButton")).PerformClick();
                    // key.Text is read after OK, so it shows how the dialog reformatted the typed
                    // key: "abcde12345xyz" comes back as "ABCDE-12345-XYZ", upper-cased in groups
                    // of five.
                    return key.Text + "|" + refusal.Result;
                });
                ((Button)Host.Field(f, "m_buttonActivate")).PerformClick();
                return ((Label)Host.Field(f, "m_labelVersion")).Text + "|" + ((Label)Host.Field(f, "m_labelActivationStatus")).Text + "|" + activation.Result;
            });

            host.Click("ApplyButton");

            Assert.Equal("1.0.0.0|Not activated until web activation|ABCDE-12345-XYZ|" + LicenseToggleRibbon.DecodeString(1381110927, 5), seen.Result);
            // The refused key is not what the licenser holds afterwards.
            Assert.NotEqual("ABCDE12345XYZ", new Licenser().GetActivationKey());
        }

        [Fact]
        public void DisplayModeChecksOneOptionAndStoresItInTheDeck()
        {
            PowerPointHost host = new PowerPointHost();

            // Clicks item 3 of the split button; the deck must then carry exactly one custom XML
            // part, as Single requires, whose text is "Option3".
            host.Click("ExportSplitButton", 3);

            Assert.Equal(new[] { 3 }, Checked(host, "ExportSplitButton"));
            Assert.Equal("Option3", host.Deck.CustomerData.Cast<CustomXMLPart>().Single().DocumentElement.Text);
        }

        [Fact]
        public void ZoomSizeSetsTheExportZoom()
        {
            PowerPointHost host = new PowerPointHost();

            // Item 1 of ImportSplitButton gives zoom 1; RuleTests shows item 3 giving 2.6.
            host.Click("ImportSplitButton", 1);

            Assert.Equal(new[] { 1 }, Checked(host, "ImportSplitButton"));
            Assert.Equal(1f, RibbonState.ZoomLevel);
        }

        [Fact]
        public void DepthStoresTheShiftOnTheSelectedShapes()
        {
            PowerPointHost host = new PowerPointHost();
            Shape shape = host.AddShape("Box");
            Shape other = host.AddShape("Other");
            host.Select(shape);

            // Item 2 of LayerSplitButton stores a shift of 2 on the selected shape only; the
            // unselected one has no part and reads as 0.
            host.Click("LayerSplitButton", 2);

            Assert.Equal(2f, CustomXmlStore.ReadShift(shape));
            Assert.Equal(0f, CustomXmlStore.ReadShift(other));
            Assert.Equal(new[] { 2 }, Checked(host, "LayerSplitButton"));
        }

        [Fact]
        public void ExtrusionStoresTheScaleOnTheSelectedShapes()
        {
            PowerPointHost host = new PowerPointHost();
            Shape shape = host.AddShape("Box");
            host.Select(shape);

            // Item 2 of AlignSplitButton stores a scale of 0.35 on the selected shape.
            host.Click("AlignSplitButton", 2);

            Assert.Equal(0.35f, CustomXmlStore.ReadScale(shape));
            Assert.Equal(new[] { 2 }, Checked(host, "AlignSplitButton"));
        }

        [Fact]
        public void AttachAModelStoresTheChosenFileInEachSelectedShape()
        {
            PowerPointHost host = new PowerPointHost();
            Shape first = host.AddShape("Box");
            Shape second = host.AddShape("Other");
            host.Select(first, second);
            string model = Path.Combine(IxlarelAddIn.GetGarlaDorDocumentsFolder(), "model.obj");
            // The byte 250 checks that a value above 127 reads back unchanged.
            File.WriteAllBytes(model, new byte[] { 1, 2, 3, 250 });
            // The add-in's FileDialog is reached through private fields, addInState, HelpHandler,
            // state and Dialog, so the answer can fill in its file name box and press its open
            // button.
            FileDialog dialog = (FileDialog)Host.Field(Host.Field(Host.Field(Host.Field(host.AddIn, "addInState"), "HelpHandler"), "state"), "Dialog");
            // The dialog window is matched by its type name, as FileDialog is no Form; the answer
            // returns true once the name is entered and open is clicked.
            var chosen = Dialogs.Answer(f => f.GetType().Name == "DialogForm", f =>
            {
                ((ComboBox)Host.Field(dialog, "fileNameComboBox")).Text = model;
                ((Button)Host.Field(dialog, "openSaveButton")).PerformClick();
                return true;
            });

            host.Click("HelpButton");

            Assert.True(chosen.Result);
            foreach (Shape shape in new[] { first, second })
            {
                Assert.Equal(new byte[] { 1, 2, 3, 250 }, CustomXmlStore.ReadModelBytes(shape));
                // Each selected shape gets the file's bytes and only its bare name, not the
                // folder.
                Assert.Equal("model.obj", CustomXmlStore.ReadFileName(shape));
            }
        }

        [Fact]
        public void AutoScaleFollowsTheToggle()
        {
            PowerPointHost host = new PowerPointHost();

            // The ribbon toggle flips its Checked state before Click, so the first click turns
            // auto-scale on (1) and the second off (0).
            host.Click("GridToggleButton");
            int on = RibbonState.AutoScale;
            host.Click("GridToggleButton");

            Assert.Equal(new[] { 1, 0 }, new[] { on, RibbonState.AutoScale });
        }

        [Fact]
        public void SelectionShowsTheShapesScaleAndShiftOrTheMixedText()
        {
            PowerPointHost host = new PowerPointHost();
            Shape raised = host.AddShape("Raised");
            Shape flat = host.AddShape("Flat");
            CustomXmlStore.WriteScale(raised, 0.35f);
            CustomXmlStore.WriteShift(raised, 2f);
            RibbonComboBox size = (RibbonComboBox)host.Control("SizeComboBox");
            // FontComboBox shows the shift and SizeComboBox the scale, whatever the variable names
            // say.
            RibbonComboBox depth = (RibbonComboBox)host.Control("FontComboBox");

            host.Select(raised);
            // For one shape: scale 0.35 shows as "35" and shift 2 as "20", the scale times 100 and
            // the shift times 10 (RuleTests parses "17" back to 1.7).
            string[] one = { size.Text, depth.Text };
            host.Select(raised, flat);
            // Two shapes with different values show decoded placeholder texts instead of a number.
            string[] both = { size.Text, depth.Text };
            host.Select();

            Assert.Equal(new[] { "35", "20" }, one);
            Assert.Equal(new[] { ProgressManager.DecryptString(41555636, 3), ProgressManager.DecryptString(41555633, 6) }, both);
            // With nothing selected both boxes show "0" and are disabled.
            Assert.Equal(new object[] { "0", "0", false, false }, new object[] { size.Text, depth.Text, size.Enabled, depth.Enabled });
        }

        [Fact]
        public void NagAfterAConversionOpensAboutAndItsCloseButtonClosesIt()
        {
            PowerPointHost host = new PowerPointHost();
            host.AddSlide("Title", "Office");
            RibbonState.ConverterPath = "/opt/viewer/run";
            // Picks a seed for which the nag window does open after the conversion.
            Host.NagAfterConversion(true);
            // Inside the nag answer the About handler is set first; after moreInfo the nag is
            // still visible, and only closeButton hides it, giving [true, true, false].
            var nag = Dialogs.Answer(f => f is Nag, f =>
            {
                var about = Dialogs.Answer(a => a is AboutDialog, a => true);
                ((Button)Host.Field(f, "moreInfoButton")).PerformClick();
                bool openAfterAbout = f.Visible;
                ((Button)Host.Field(f, "closeButton")).PerformClick();
                return new[] { about.Result, openAfterAbout, f.Visible };
            });

            host.Click("PreviewButton");

            Assert.Equal(new[] { true, true, false }, nag.Result);
        }

        [Fact]
        public void TracingIsSwitchedByEveryFifthClickOnTheAboutLogo()
        {
            // The host is built only for its side effect of starting the add-in and its log; the
            // object itself is not used.
            new PowerPointHost();
            // The About dialog is never shown; its logo's protected OnClick is called by
            // reflection, as a real click would.
            AboutDialog about = new AboutDialog();
            PictureBoxEx logo = (PictureBoxEx)Host.Field(about, "m_pictureBoxLogo");
            var click = typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Func<int> lines = () => LogLines(LicenseToggleRibbon.DecodeString(1381111329, 5));

            // Counts log lines equal to one decoded text: the "off" message adds none, the message
            // after five clicks adds one, and after one more click the next message again adds
            // none, giving [before, before + 1, before + 1].
            int before = lines();
            TraceLog.Instance().LogInfo("off");
            int afterOff = lines();
            for (int i = 0; i < 5; i++)
            {
                click.Invoke(logo, new object[] { EventArgs.Empty });
            }
            TraceLog.Instance().LogInfo("on");
            int afterOn = lines();
            click.Invoke(logo, new object[] { EventArgs.Empty });
            TraceLog.Instance().LogInfo("off again");

            Assert.Equal(new[] { before, before + 1, before + 1 }, new[] { afterOff, afterOn, lines() });
        }

        [Fact]
        public void SettingsKeepTheLoggingLevelForTheNextExport()
        {
            // The level is written through the shared settings instance; a second instance made
            // through the non-public constructor stands for the next run reading from storage.
            UserSettings.Instance().Write(ProgressManager.DecryptString(41554274, 7), "2");
            UserSettings nextRun = (UserSettings)Activator.CreateInstance(typeof(UserSettings), true);
            PowerPointHost host = new PowerPointHost();
            host.AddSlide("Title", "Office");
            RibbonState.ConverterPath = "/opt/viewer/run";
            Host.NagAfterConversion(false);

            host.Click("PreviewButton");

            Assert.Equal("2", nextRun.Read(ProgressManager.DecryptString(41554274, 7)));
            // The exported presentation carries the stored level as the number 2.
            Assert.Equal(2, Exported().LoggingLevel);
        }
    }
}
