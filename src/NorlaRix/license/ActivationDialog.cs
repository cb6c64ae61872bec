using System.IO;
using System.Runtime.InteropServices;
using QlmLicenseLib;

namespace NorlaRix.license
{
    /// <summary>
    /// The activation dialog itself is OfflineActivationDialog; this class keeps the helpers and the
    /// logger state that other classes read.
    /// </summary>
    internal static class ActivationDialog
    {
        internal static string Concatenate(string first, string second, int key1, int key2)
        {
            return string.Concat(first, second);
        }

        internal static ELicenseStatus GetLicenseStatus(QlmLicense license, int key1, int key2)
        {
            return license.GetStatus();
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct WriterState
        {
            internal StreamWriter Writer;
            internal bool Active;
        }
    }
}
