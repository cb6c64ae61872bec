using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using NorlaRix.license;
using NorlaRix.powerpoint;
using NorlaRix.progress;
using NorlaRix.registry;
using RibbonUi;
using MessageBox = System.Windows.Forms.MessageBox;

namespace NorlaRix
{
    [StartupObject(0)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class IxlarelAddIn : Microsoft.Office.Tools.AddInBase
    {
        private static Presentation active_presentation = null;
        private static object windowLock = new object();
        private static IxlarelAddIn instance = null;
        private static Random random = new Random();

        public GarlaDor getGuiInstance()
        {
            return addInState.Ribbon;
        }

        private void AddIn_Startup(object sender, EventArgs e)
        {
            instance = this;
            if (LicenseToggleRibbon.DecodeString(1381110973, 2) == CreateGarlaDorWorkingFolder(GetGarlaDorDocumentsFolder(), false))
            {
                return;
            }
            addInState.Registry = new ModifyRegistry();
            addInState.Registry.SubKey = RibbonHandler.DecodeString(1497726034, 3);
            addInState.Registry.ShowError = true;
            RibbonState.ConverterPath = addInState.Registry.Read(LicenseToggleRibbon.DecodeString(1381111338, 3));
            TraceLog.Instance().LogError(LicenseToggleRibbon.DecodeString(1381111366, 0) + RibbonState.ConverterPath);
            startVersionUpdateChecker(false);
        }

        private void AddIn_Shutdown(object sender, EventArgs e)
        {

        }

        private void checkVersion(bool forceCheck = true)
        {
            NativeWindow window = GetPowerPointNativeWindow();
            if (window == null)
            {
                return;
            }
            // Fetches the version available online (skip if impossible to access the Internet)
            WebClient web = new WebClient();
            string onlineFile = RibbonHandler.DecodeString(1497725965, 2);
            string onlineVersionString = LicenseToggleRibbon.DecodeString(1381110974, 1);
            System.Version onlineVersion;
            try {
                using (var stream = web.OpenRead(onlineFile))
                using (var stream_reader = new StreamReader(stream))
                {
                    onlineVersionString = stream_reader.ReadToEnd();
                }
                // Text that is no version number is taken as a failed check.
                onlineVersion = new System.Version(onlineVersionString);
            }
            catch(Exception) {
                if (forceCheck) {
                    MessageBox.Show(window, ProgressManager.DecryptString(41555859, 4), LicenseToggleRibbon.DecodeString(1381110924, 6));
                }
                return;
            }
            finally {
                web.Dispose();
            }

            System.Version publishedVersion = GetPublishedVersion();
            TraceLog.Instance().LogError(RibbonHandler.DecodeString(1497725988, 0) + publishedVersion.ToString() + ModifyRegistry.DecodeString(1322397754, 5) + onlineVersion.ToString());

            string version = (string)UserSettings.Instance().Read(ProgressManager.DecryptString(41555927, 3));
            if (version == null)
            {
                version = RibbonHandler.DecodeString(1497726927, 5);
            }
            var lastVersion = new System.Version(version);

            if (onlineVersion > lastVersion)
            {
                UserSettings.Instance().Write(ProgressManager.DecryptString(41555925, 1), onlineVersion.ToString());
            }

            if (onlineVersion > publishedVersion)
            {
                if (forceCheck || onlineVersion != lastVersion)
                {
                    string message = string.Concat(new string[] {
                        ModifyRegistry.DecodeString(1322397709, 2),
                        publishedVersion.ToString(),
                        ModifyRegistry.DecodeString(1322397793, 0),
                        onlineVersion.ToString(),
                        ModifyRegistry.DecodeString(1322397783, 5) });
                    DialogResult resUpdate = MessageBox.Show(window, message, LicenseToggleRibbon.DecodeString(1381110922, 0), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    if (resUpdate == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start(LazyStringDecoder.DecodeString(2030990881, 1));
                        return;
                    }
                }
            }
            else if (forceCheck)
            {
                MessageBox.Show(window, ModifyRegistry.DecodeString(1322398111, 8), LicenseToggleRibbon.DecodeString(1381110925, 7));
            }
        }

        private void startVersionUpdateChecker(bool forceCheck = true)
        {
            Thread t = new Thread(new ParameterizedThreadStart(runVersionUpdateCheckerThreadWrapper));
            t.Start(forceCheck);
        }

        public void runVersionUpdateCheckerThreadWrapper(object data)
        {
            bool forceCheck = (bool)data;
            if (!forceCheck)
            {
                Thread.Sleep(20000);
            }
            checkVersion(forceCheck);
        }

        private void launchConverter()
        {
            if (RibbonState.ConverterPath == null)
            {
                DialogResult dialogRes = addInState.ConverterFileDialog.ShowDialog();
                if (dialogRes != DialogResult.OK)
                {
                    return;
                }
                RibbonState.ConverterPath = addInState.ConverterFileDialog.FileName;
            }

            converterPath = ProgressManager.DecryptString(41555491, 4) + RibbonState.ConverterPath + ProgressManager.DecryptString(41555490, 5);
            converterArguments = ProgressManager.DecryptString(41555495, 0) + RibbonState.PresentationPath + ProgressManager.DecryptString(41555492, 3);

            Thread t = new Thread(new ThreadStart(IxlarelAddIn.runConverter));
            t.Start();
        }

        private static void parseConverterOutput(string output)
        {
            SlideCapture.ClearCameraSettings();

            int startIndex = output.IndexOf(LazyStringDecoder.DecodeString(2030990934, 4), 0);
            while (startIndex != -1)
            {
                string endTag = LicenseToggleRibbon.DecodeString(1381111420, 2);
                int endIndex = output.IndexOf(endTag, startIndex);
                string cameraXml = output.Substring(startIndex, endIndex + endTag.Length - startIndex);

                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(cameraXml);
                XmlNode root = doc.FirstChild;

                XmlNode indexNode = root.FirstChild;
                string slideIndex = indexNode.InnerText;

                XmlNode cameraNode = indexNode.NextSibling;

                // Position
                XmlNode positionNode = cameraNode.FirstChild;
                XmlNode node = positionNode.FirstChild;
                string posX = node.InnerText;
                node = node.NextSibling;
                string posY = node.InnerText;
                node = node.NextSibling;
                string posZ = node.InnerText;

                // Orientation
                XmlNode orientationNode = positionNode.NextSibling;
                node = orientationNode.FirstChild;
                string oriX = node.InnerText;
                node = node.NextSibling;
                string oriY = node.InnerText;
                node = node.NextSibling;
                string oriZ = node.InnerText;
                node = node.NextSibling;
                string oriW = node.InnerText;

                // Rotation
                XmlNode rotationNode = orientationNode.NextSibling;
                node = rotationNode.FirstChild;
                string rotX = node.InnerText;
                node = node.NextSibling;
                string rotY = node.InnerText;
                node = node.NextSibling;
                string rotZ = node.InnerText;

                string focusDistance = rotationNode.NextSibling.InnerText;

                NorlaRix.powerpoint.IxlarelSlide.CameraSettings cameraSettings = new NorlaRix.powerpoint.IxlarelSlide.CameraSettings();
                cameraSettings.SlideIndex = int.Parse(slideIndex);
                cameraSettings.CamPosX = float.Parse(posX, CultureInfo.InvariantCulture);
                cameraSettings.CamPosY = float.Parse(posY, CultureInfo.InvariantCulture);
                cameraSettings.CamPosZ = float.Parse(posZ, CultureInfo.InvariantCulture);

                cameraSettings.CamRotX = float.Parse(rotX, CultureInfo.InvariantCulture);
                cameraSettings.CamRotY = float.Parse(rotY, CultureInfo.InvariantCulture);
                cameraSettings.CamRotZ = float.Parse(rotZ, CultureInfo.InvariantCulture);

                cameraSettings.CamOriX = float.Parse(oriX, CultureInfo.InvariantCulture);
                cameraSettings.CamOriY = float.Parse(oriY, CultureInfo.InvariantCulture);
                cameraSettings.CamOriZ = float.Parse(oriZ, CultureInfo.InvariantCulture);
                cameraSettings.CamOriW = float.Parse(oriW, CultureInfo.InvariantCulture);

                cameraSettings.FocusDistance = float.Parse(focusDistance, CultureInfo.InvariantCulture);

                SlideCapture.CameraSettingsList.Add(cameraSettings);

                startIndex = output.IndexOf(LazyStringDecoder.DecodeString(2030990938, 8), endIndex);
            }

            SlideCapture.ApplyCameraSettings(active_presentation);
        }

        private static void runConverter()
        {
            try
            {
                TraceLog.Instance().LogError(ProgressManager.DecryptString(41555493, 6) + converterPath + converterArguments);

                Process converterProcess = new Process();
                ProcessStartInfo converterProcessInfo = new ProcessStartInfo(converterPath, converterArguments);
                converterProcessInfo.UseShellExecute = false;
                converterProcessInfo.RedirectStandardOutput = true;
                converterProcess.StartInfo = converterProcessInfo;
                converterProcess.Start();

                StringBuilder outputBuilder = new StringBuilder();
                try
                {
                    // Read to the end of the output, which may still hold lines after the converter has exited.
                    string line;
                    while ((line = converterProcess.StandardOutput.ReadLine()) != null)
                    {
                        outputBuilder.Append(line);
                    }
                }
                catch (Exception ex)
                {
                    TraceLog.Instance().LogError(LazyStringDecoder.DecodeString(2030990947, 3) + ex.Message);
                }

                converterProcess.Close();
                string output = outputBuilder.ToString();
                TraceLog.Instance().LogError(LicenseToggleRibbon.DecodeString(1381111397, 8) + output);
                parseConverterOutput(output);
                TraceLog.Instance().LogError(ModifyRegistry.DecodeString(1322398168, 6));
            }
            catch (Exception ex)
            {
                TraceLog.Instance().LogWarning(ex.Message);
            }

            // Runs periodical Nag screen for users without activation
            if (random.Next(0, 5) == 3)
            {
                Licenser licenser = new Licenser();
                if (!licenser.GetCurrentActivationStatus())
                {
                    NativeWindow window = GetPowerPointNativeWindow();
                    if (window != null)
                    {
                        Nag nag = new Nag();
                        nag.ShowDialog(window);
                    }
                }
            }
        }

        public string CreateGarlaDorWorkingFolder(string workingFolder, bool bDelete = false)
        {
            if (bDelete)
            {
                try
                {
                    if (Directory.Exists(workingFolder))
                    {
                        Directory.Delete(workingFolder, true);
                    }
                }
                catch (Exception) { }
            }

            try
            {
                Directory.CreateDirectory(workingFolder);
            }
            catch (Exception)
            {
                if (!Directory.Exists(workingFolder))
                {
                    MessageBox.Show(GetPowerPointNativeWindow(), LazyStringDecoder.DecodeString(2030990737, 8) + workingFolder + ModifyRegistry.DecodeString(1322397999, 0), LicenseToggleRibbon.DecodeString(1381110922, 0));
                    return LicenseToggleRibbon.DecodeString(1381110972, 3);
                }
            }

            // Returns the working directory
            return workingFolder;
        }

        public static string GetLogPath()
        {
            string documentsFolder = GetGarlaDorDocumentsFolder();
            string logName = ModifyRegistry.DecodeString(1322398024, 8);
            string logPath = documentsFolder + ProgressManager.DecryptString(41555466, 6) + logName;
            return logPath;
        }

        private void prepareWorkingFolder()
        {
            string dirName = CreateGarlaDorWorkingFolder(GetGarlaDorDocumentsFolder() + LicenseToggleRibbon.DecodeString(1381111711, 7), true);
            if (LicenseToggleRibbon.DecodeString(1381110967, 8) == dirName)
            {
                return;
            }

            string dosLikePath = ProgressManager.DecryptString(41555466, 2);
            string workingPath = dirName + dosLikePath;
            RibbonState.PresentationPath = workingPath;
            RibbonState.WorkingFolder = dirName;

            TraceLog.Instance().LogError(RibbonHandler.DecodeString(1497726932, 8) + workingPath);
        }

        public static string GetGarlaDorDocumentsFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + ProgressManager.DecryptString(41555473, 4);
        }

        private void InsertButton_Click(object sender, RibbonControlEventArgs e)
        {
            if (addInState.TemplateSlides == null)
            {
                if (Application.ActivePresentation.Slides.Count <= 0)
                {
                    return;
                }
                addInState.TemplateSlides = Application.ActivePresentation.Slides.Range(1);
            }

            prepareWorkingFolder();

            Presentation presentation = Application.ActivePresentation;
            active_presentation = presentation;

            bool copyTemplates = addInState.TemplateSlides[1].SlideID < 0;
            SlideRange templates = null;
            int nb_slides = presentation.Slides.Count;
            int index = 0;

            if (copyTemplates)
            {
                List<int> copiedSlides = new List<int>();
                for (int i = 1; i <= addInState.TemplateSlides.Count; i++)
                {
                    try
                    {
                        presentation.Slides.AddSlide(presentation.Slides.Count + 1, addInState.TemplateSlides[i].CustomLayout);
                        copiedSlides.Add(presentation.Slides.Count);
                        index++;
                    }
                    catch (Exception ex) {
                        TraceLog.Instance().LogWarning(LicenseToggleRibbon.DecodeString(1381111694, 1) + ex.Message);
                    }
                }
                templates = presentation.Slides.Range(copiedSlides.ToArray());
            }
            else
            {
                templates = addInState.TemplateSlides;
            }

            TraceLog.Instance().LogError(LazyStringDecoder.DecodeString(2030990798, 8));
            TraceLog.Instance().LogError(LazyStringDecoder.DecodeString(2030990829, 3) + addInState.TemplateSlides.Count.ToString());

            IxlarelPresentation result = new SlideExporter().ExportPresentation(presentation, templates, false);
            if (copyTemplates)
            {
                while (presentation.Slides.Count > nb_slides)
                {
                    presentation.Slides[presentation.Slides.Count].Delete();
                }
            }

            if (result == null)
            {
                return;
            }

            Bootstrap.SetCurrentPresentation(result);
            if (result.slides.Count != 0)
            {
                this.launchConverter();
                return;
            }

            MessageBox.Show(GetPowerPointNativeWindow(), ProgressManager.DecryptString(41555566, 5), ProgressManager.DecryptString(41555538, 7));
        }

        private void PreviewButton_Click(object sender, RibbonControlEventArgs e)
        {
            this.prepareWorkingFolder();

            Presentation presentation = Application.ActivePresentation;
            active_presentation = presentation;
            TraceLog.Instance().LogError(ProgressManager.DecryptString(41555629, 5) + active_presentation.FullName);

            IxlarelPresentation result = new SlideExporter().ExportPresentation(presentation, (SlideRange)null, true);

            if (result == null)
            {
                return;
            }

            Bootstrap.SetCurrentPresentation(result);
            if (result.slides.Count != 0)
            {
                launchConverter();
                return;
            }

            MessageBox.Show(GetPowerPointNativeWindow(), ProgressManager.DecryptString(41555565, 6), ProgressManager.DecryptString(41555537, 4));
        }

        private void setTemplateSlides(SlideRange slides)
        {
            addInState.TemplateSlides = slides;
        }

        public void InitSelectionHandler()
        {
            Application.WindowSelectionChange += new EApplication_WindowSelectionChangeEventHandler(onSelectionChanged);
            Application.AfterPresentationOpen += new EApplication_AfterPresentationOpenEventHandler(updateShapeSizes);
            Application.AfterNewPresentation += new EApplication_AfterNewPresentationEventHandler(refreshShapeSizes);
        }

        private void updateShapeSizes(Presentation presentation)
        {
            addInState.SizeController.CollectShapeSizes(presentation);
            addInState.DistanceController.CollectShapeSizes(presentation);
        }

        private void refreshShapeSizes(Presentation presentation)
        {
            addInState.SizeController.CollectShapeSizes(presentation);
            addInState.DistanceController.CollectShapeSizes(presentation);
        }

        private void onSelectionChanged(Microsoft.Office.Interop.PowerPoint.Selection selection)
        {
            switch (selection.Type)
            {
                case PpSelectionType.ppSelectionNone:
                case PpSelectionType.ppSelectionSlides:
                    addInState.Ribbon.SizeComboBox.Text = 0f.ToString(CultureInfo.InvariantCulture);
                    addInState.Ribbon.FontComboBox.Text = 0f.ToString(CultureInfo.InvariantCulture);
                    addInState.Ribbon.SizeComboBox.Enabled = false;
                    addInState.Ribbon.FontComboBox.Enabled = false;
                    return;

                default:
                    break;
            }

            addInState.Ribbon.SizeComboBox.Enabled = true;
            addInState.Ribbon.FontComboBox.Enabled = true;
            ShapeRange selectedShapes = selection.ShapeRange;

            // checks for selected shape scale
            int scal1 = 0;
            // checks for selected shape dist
            int dist1 = 0;

            foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in selectedShapes)
            {
                scal1 = (int)((CustomXmlStore.ReadScale(shape) + 0.005f) * 100f);
                addInState.Ribbon.SizeComboBox.Text = addInState.SizeController.GetSizeLabel(scal1);

                float dist = CustomXmlStore.ReadShift(shape);
                int mult = dist > 0f ? 1 : -1;
                dist1 = (int)((dist + mult * 0.05f) * 10f);
                addInState.Ribbon.FontComboBox.Text = addInState.DistanceController.GetLabelForValue(dist1);
                break;
            }

            foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in selectedShapes)
            {
                int scal = (int)((CustomXmlStore.ReadScale(shape) + 0.005f) * 100f);
                if (scal != scal1)
                {
                    addInState.Ribbon.SizeComboBox.Text = ProgressManager.DecryptString(41555636, 3);
                    break;
                }
            }

            foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in selectedShapes)
            {
                float dist = CustomXmlStore.ReadShift(shape);
                int mult = dist > 0f ? 1 : -1;
                int dist2 = (int)((dist + mult * 0.05f) * 10f);

                if (dist1 != dist2)
                {
                    addInState.Ribbon.FontComboBox.Text = ProgressManager.DecryptString(41555633, 6);
                    break;
                }
            }
        }

        public static NativeWindow GetPowerPointNativeWindow()
        {
            NativeWindow window = new NativeWindow();
            bool found = false;

            int attempt = 0;
            while (attempt < 100)
            {
                try
                {
                    lock (windowLock)
                    {
                        window.AssignHandle(new IntPtr(instance.Application.HWND));
                    }
                }
                catch (Exception)
                {
                    Thread.Sleep(3000);
                    attempt++;
                    continue;
                }

                found = true;
                break;
            }

            return found ? window : null;
        }

        public static Version GetPublishedVersion()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            Assembly assembly = Assembly.GetExecutingAssembly();
            string assemblyPath = new Uri(assembly.GetName().CodeBase).LocalPath;
            doc.Load(assemblyPath + LicenseToggleRibbon.DecodeString(1381111768, 2));

            string raw_version_string = string.Empty;
            if (doc.HasChildNodes)
            {
                raw_version_string = doc.ChildNodes[1].ChildNodes[0].Attributes.GetNamedItem(RibbonHandler.DecodeString(1497726964, 0)).Value.ToString();
                TraceLog.Instance().LogError(LazyStringDecoder.DecodeString(2030990592, 5) + raw_version_string);
            }

            return new System.Version(raw_version_string);
        }

        public void CheckForUpdate_handler(object sender, RibbonControlEventArgs e)
        {
            startVersionUpdateChecker(true);
        }

        public void About_handler(object sender, RibbonControlEventArgs e)
        {
            NativeWindow window = GetPowerPointNativeWindow();
            AboutDialog aboutbox = new AboutDialog();
            aboutbox.ShowDialog(window);
        }

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            addInState.MainRibbon = new IxlarelRibbon(this);
            addInState.ToggleController = new RibbonToggleController(this);
            addInState.DistanceController = new RibbonController(this);
            addInState.SizeController = new RibbonController2(this);
            addInState.HelpHandler = new RibbonHandler(this);
            addInState.GridToggle = new LicenseToggleRibbon(this);
            GarlaDor ribbon = new GarlaDor();
            ribbon.PreviewButton.Click += new RibbonControlEventHandler(PreviewButton_Click);
            ribbon.InsertButton.Click += new RibbonControlEventHandler(InsertButton_Click);
            ribbon.ResetButton.Click += new RibbonControlEventHandler(CheckForUpdate_handler);
            ribbon.ApplyButton.Click += new RibbonControlEventHandler(About_handler);
            addInState.MainRibbon.AddControls(ribbon.ExportSplitButton.Items);
            addInState.ToggleController.BuildButtons(ribbon.ImportSplitButton.Items);
            addInState.ToggleController.SelectLargeButton();
            addInState.DistanceController.ConfigureComboBox(ribbon.FontComboBox);
            addInState.DistanceController.BuildRibbonControls(ribbon.LayerSplitButton.Items);
            addInState.SizeController.InitializeSizeComboBox(ribbon.SizeComboBox);
            addInState.SizeController.AddRibbonButtons(ribbon.AlignSplitButton);
            addInState.HelpHandler.BindButtonClick(ribbon.HelpButton);
            addInState.GridToggle.HookToggleClick(ribbon.GridToggleButton);
            ribbon.setAddIn(this);
            this.addInState.Ribbon = ribbon;
            return Globals.GetFactory().GetRibbonFactory().CreateRibbonManager(new IRibbonExtension[] { ribbon });
        }

        #region VSTO generated code

        private void InitializeStartup()
        {
            this.Startup += new System.EventHandler(this.AddIn_Startup);
            this.Shutdown += new System.EventHandler(this.AddIn_Shutdown);
        }

        #endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        protected override void Initialize()
        {
            base.Initialize();
            Application = base.GetHostItem<Microsoft.Office.Interop.PowerPoint.Application>(typeof(Microsoft.Office.Interop.PowerPoint.Application), LazyStringDecoder.DecodeString(2030990627, 7));
            Globals.SetThisAddIn(this);
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            InitializeControls();
            InitializeComponents();
            InitializeData();
        }

        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InitializeStartup();
            OnStartup();
        }

        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            BeginInitialization();
            BindToData();
            EndInitialization();
        }

        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            if (this.DataHost == null)
            {
                return;
            }
            if (((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).IsCacheInitialized)
            {
                ((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).FillCachedData(this);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        private void InitializeData()
        {
        }

        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private void StartCaching(string memberName)
        {
            ((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).StartCaching(this, memberName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private void StopCaching(string memberName)
        {
            ((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).StopCaching(this, memberName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool IsCached(string memberName)
        {
            return ((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).IsCached(this, memberName);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        private void BeginInitialization()
        {
            this.BeginInit();
            CustomTaskPanes.BeginInit();
        }

        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void EndInitialization()
        {
            CustomTaskPanes.EndInit();
            this.EndInit();
        }

        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            CustomTaskPanes = Globals.GetFactory().CreateCustomTaskPaneCollection(null, null, ModifyRegistry.DecodeString(1322399409, 2), ModifyRegistry.DecodeString(1322399410, 1), this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        private void InitializeComponents()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool NeedsFill(string memberName)
        {
            return ((Microsoft.Office.Tools.ICachedDataProvider)this.DataHost).NeedsFill(this, memberName);
        }

        [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            ((IDisposable)(CustomTaskPanes)).Dispose();
            base.OnShutdown();
        }
    }
}
