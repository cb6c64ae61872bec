/*
 * Thin static wrappers that pass straight through to Path.GetInvalidFileNameChars and
 * Assembly.Location; each ignores both of its integer arguments.
 */
using System.IO;
using System.Reflection;

namespace RibbonUi
{
    internal static class FrameworkShims
    {
        internal static char[] GetInvalidFileNameChars(int key1, int key2)
        {
            return Path.GetInvalidFileNameChars();
        }

        internal static string GetAssemblyLocation(Assembly assembly, int key1, int key2)
        {
            return assembly.Location;
        }
    }
}
