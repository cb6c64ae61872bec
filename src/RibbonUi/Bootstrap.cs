using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Serialization;
using NorlaRix.powerpoint;

namespace RibbonUi
{
    internal static class Bootstrap
    {
        /// <summary>
        /// Runs first in the static constructors of the classes that hold the string tables and the
        /// images. Those tables need nothing prepared outside themselves, so there is nothing to set
        /// up here.
        /// </summary>
        internal static void Initialize()
        {
        }

        /// <summary>
        /// Writes the exported presentation into the presentation file, the one the converter is
        /// started on.
        /// </summary>
        internal static void SetCurrentPresentation(IxlarelPresentation presentation)
        {
            using (StreamWriter writer = new StreamWriter(RibbonState.PresentationPath))
            {
                new XmlSerializer(typeof(IxlarelPresentation)).Serialize(writer, presentation);
            }
        }

        internal static string ConcatValues(object[] values, int key1, int key2)
        {
            return string.Concat(values);
        }

        internal static byte[] ComputeHash(SHA256 sha256, byte[] data, int key1, int key2)
        {
            return sha256.ComputeHash(data);
        }

        internal static void SetForeColor(Control control, Color color, int key1, int key2)
        {
            control.ForeColor = color;
        }
    }
}
