using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Win32;
using RibbonUi;

namespace NorlaRix.registry
{
    /// <summary>
    /// Reads string values under SubKey of the current user's registry.
    /// </summary>
    public class ModifyRegistry
    {
        private LicenseToggleRibbon.RegistryEntry entry;

        public ModifyRegistry()
        {
            this.entry.Key = Registry.CurrentUser;
        }

        public bool ShowError
        {
            get { return this.entry.ShowError; }
            set { this.entry.ShowError = value; }
        }

        public string SubKey
        {
            get { return this.entry.SubKey; }
            set { this.entry.SubKey = value; }
        }

        /// <summary>
        /// Returns null when the key or the value is missing, or when reading fails; a failure is
        /// shown to the user while ShowError is set.
        /// </summary>
        public string Read(string keyName)
        {
            try
            {
                using (RegistryKey subKey = this.entry.Key.OpenSubKey(this.entry.SubKey))
                {
                    return subKey == null ? null : (string)subKey.GetValue(keyName);
                }
            }
            catch (Exception ex)
            {
                if (this.entry.ShowError)
                {
                    MessageBox.Show(ex.Message, keyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return null;
            }
        }

        /// <summary>
        /// The table behind these records is not part of the source, so nothing is decoded: each
        /// record gives a placeholder made of the hex digits of its position.
        /// </summary>
        internal static string DecodeString(int token, int salt)
        {
            return (token ^ salt).ToString("x");
        }

        internal static Type GetDeclaringType(MethodBase method, int key1, int key2)
        {
            return method.DeclaringType;
        }

        internal static CSharpArgumentInfo CreateArgumentInfo(CSharpArgumentInfoFlags flags, string name, int key1, int key2)
        {
            return CSharpArgumentInfo.Create(flags, name);
        }
    }
}
