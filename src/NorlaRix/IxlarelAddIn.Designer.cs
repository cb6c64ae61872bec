using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using QlmLicenseLib;
using RibbonUi;

namespace NorlaRix
{
    public sealed partial class IxlarelAddIn
    {
        internal Microsoft.Office.Interop.PowerPoint.Application Application;
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        private LicenseToggleRibbon.ExportState addInState;
        private static string converterPath;
        private static string converterArguments;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        public IxlarelAddIn(Microsoft.Office.Tools.Factory factory, IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "AddIn", "IxlarelAddIn")
        {
            Globals.SetFactory(factory);
            addInState.ConverterFileDialog = new OpenFileDialog();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
    internal sealed partial class Globals
    {
        private static IxlarelAddIn addIn;
        private static Microsoft.Office.Tools.Factory factory;

        private Globals()
        {
        }

        internal static void SetThisAddIn(IxlarelAddIn value)
        {
            addIn = value;
        }

        internal static Microsoft.Office.Tools.Factory GetFactory()
        {
            return factory;
        }

        internal static void SetFactory(Microsoft.Office.Tools.Factory value)
        {
            factory = value;
        }

        internal static string GetMessage(Exception exception, int key1, int key2)
        {
            return exception.Message;
        }

        internal static string GetMacAddresses(QlmHardware hardware, int key1, int key2)
        {
            return hardware.GetMACAddresses();
        }

        internal static object GetResourceObject(ResourceManager manager, string name, CultureInfo culture, int key1, int key2)
        {
            return manager.GetObject(name, culture);
        }
    }
}
