/*
 * Defines an exception for cancelled progress plus static helpers wrapping web, encoding,
 * directory, license and string calls; only ReadLicenseValue uses its key arguments.
 */
using System;
using NorlaRix.registry;

namespace NorlaRix.progress
{
    public class ProgressCancelException : SystemException
    {
        /// <summary>
        /// The default message comes from ModifyRegistry.DecodeString with fixed arguments, not a
        /// literal.
        /// </summary>
        public ProgressCancelException() : base(ModifyRegistry.DecodeString(1322399480, 3)) { }
        public ProgressCancelException(string msg) : base(msg) { }

        internal static System.IO.Stream OpenRemoteStream(System.Net.WebClient client, string address, int key1, int key2)
        {
            // The caller owns the returned stream and must close it.
            return client.OpenRead(address);
        }

        internal static System.Text.Encoding PickEncoding(int key1, int key2)
        {
            return System.Text.Encoding.UTF8;
        }

        internal static bool DirectoryExists(string path, int key1, int key2)
        {
            return System.IO.Directory.Exists(path);
        }

        internal static System.IO.DirectoryInfo EnsureDirectory(string path, int key1, int key2)
        {
            // Also succeeds when the directory already exists, returning its info.
            return System.IO.Directory.CreateDirectory(path);
        }

        /// <summary>
        /// The keys pick the count: 84 gives the features, 85 the number of licences.
        /// </summary>
        internal static int ReadLicenseValue(QlmLicenseLib.QlmLicense license, int key1, int key2)
        {
            // The keys combine by XOR, so 80 and 4 give 84 and Features; any other result returns
            // NumberOfLicenses.
            return (key1 ^ key2) == 84 ? license.Features : license.NumberOfLicenses;
        }

        internal static string ObjectToText(object value, int key1, int key2)
        {
            // A null value throws NullReferenceException here.
            return value.ToString();
        }
    }
}
