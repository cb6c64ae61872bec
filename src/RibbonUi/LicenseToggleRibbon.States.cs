/*
 * Static helpers that forward to MessageBox.Show, string equality, Form.ControlBox and
 * Process.StandardOutput. Each one acts only when the XOR of its last two int arguments equals the
 * constant written in it; otherwise it returns the type's default or does nothing. The partial
 * class also holds value-type bundles of the fields used by an activation form, a registry lookup
 * and an export. These structs have no methods, so callers fill and read their fields directly.
 */
namespace RibbonUi {
    using System;
    using System.IO;
    using System.Security;
    using System.Windows.Forms;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using reg = Microsoft.Win32.Registry;
    using QlmLicenseLib;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using NorlaRix.license;
    using NorlaRix.registry;
    using System.Diagnostics;
    using Microsoft.Office.Interop.PowerPoint;
    using System.Runtime.InteropServices;

    internal sealed partial class LicenseToggleRibbon {

        /// <summary>
        /// The message box appears only when check XOR key is 83, for example key 80 and check 3,
        /// since 80 XOR 3 is 83. Any other pair shows nothing and returns default(DialogResult),
        /// which is DialogResult.None.
        /// </summary>
        [SecuritySafeCritical]
        internal static DialogResult ShowMessage(IWin32Window owner, string text, string caption, int key, int check) {
            return ((check ^ key) == 83) ? MessageBox.Show(owner, text, caption) : default(DialogResult);
        }

        /// <summary>
        /// When check XOR key is 66, the strings are compared with the == operator, which is
        /// ordinal and treats two nulls as equal. Any other pair gives false, whatever the strings
        /// are.
        /// </summary>
        [SecuritySafeCritical]
        internal static bool AreEqual(string left, string right, int key, int check) {
            return ((check ^ key) == 66) ? left == right : default(bool);
        }

        /// <summary>
        /// ControlBox is set only when check XOR key is 48; any other pair leaves the form
        /// unchanged and raises no error.
        /// </summary>
        [SecuritySafeCritical]
        internal static void SetControlBox(Form form, bool value, int key, int check) {
            if ((check ^ key) == 48) form.ControlBox = value;
        }

        /// <summary>
        /// When check XOR key is 68, this reads Process.StandardOutput, which throws if the process
        /// was not started with its output redirected. Any other pair returns null.
        /// </summary>
        [SecuritySafeCritical]
        internal static StreamReader GetStandardOutput(Process process, int key, int check) {
            return ((check ^ key) == 68) ? process.StandardOutput : default(StreamReader);
        }
    }

    internal sealed partial class LicenseToggleRibbon {
        /// <summary>
        /// Copying this struct copies the references it holds, not the form controls, so two copies
        /// share the same controls.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct ActivationFormState {
            internal NorlaRix.license.Licenser LicenseService;
            internal NorlaRix.license.AboutDialog AboutForm;
            internal System.ComponentModel.IContainer Components;
            internal NorlaRix.progress.PictureBoxEx Logo;
            internal System.Windows.Forms.Label TitleLabel;
            internal System.Windows.Forms.Button OkButton;
            internal System.Windows.Forms.Button WebsiteButton;
            internal System.Windows.Forms.Button CloseButton;
            internal System.Windows.Forms.Button BuyNowButton;
            internal System.Windows.Forms.TextBox ActivationKeyTextBox;
            internal System.Windows.Forms.TextBox ActivationRequestTextBox;
            internal System.Windows.Forms.TextBox LicenseKeyTextBox;
            internal System.Windows.Forms.Label ActivationKeyLabel;
            internal System.Windows.Forms.Label ActivationRequestLabel;
            internal System.Windows.Forms.Label LicenseKeyLabel;
        }

        /// <summary>
        /// Holds a registry key next to a subkey name and a flag; nothing here opens, reads or
        /// writes the registry.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct RegistryEntry {
            internal bool ShowError;
            internal string SubKey;
            internal Microsoft.Win32.RegistryKey Key;
        }

        /// <summary>
        /// As a value type, this must be changed through the field or variable that stores it;
        /// changes made to a copy, such as one returned from a property, are lost.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct ExportState {
            internal System.Windows.Forms.SaveFileDialog SaveDialog;
            internal System.Windows.Forms.OpenFileDialog ConverterFileDialog;
            internal NorlaRix.GarlaDor Ribbon;
            internal Microsoft.Office.Interop.PowerPoint.SlideRange TemplateSlides;
            internal IxlarelRibbon MainRibbon;
            internal RibbonToggleController ToggleController;
            internal RibbonController DistanceController;
            internal RibbonController2 SizeController;
            internal RibbonHandler HelpHandler;
            internal LicenseToggleRibbon GridToggle;
            internal NorlaRix.registry.ModifyRegistry Registry;
            internal System.Object Context;
        }
    }
}
