/*
 * Holds a struct for one slide's camera (position, rotation, orientation quaternion, focus
 * distance and slide index), plus a helper that writes a byte array to a file in one call.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace NorlaRix.powerpoint
{
    internal static class MessageHelper
    {
        /// <summary>
        /// State of one slide's camera: position, rotation, orientation, focus and slide index.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct Camera
        {
            internal float camPosX;
            internal float camPosY;
            internal float camPosZ;
            internal float camRotX;
            internal float camRotY;
            internal float camRotZ;
            internal bool camRotSet;
            internal float camOriX;
            internal float camOriY;
            internal float camOriZ;
            internal float camOriW;
            internal float focusDistance;
            internal int slideIndex;
        }

        /// <summary>
        /// File.WriteAllBytes creates the file, or overwrites it if it already exists.
        /// </summary>
        internal static void WriteAllBytes(string path, byte[] bytes, int key1, int key2)
        {
            File.WriteAllBytes(path, bytes);
        }
    }
}
