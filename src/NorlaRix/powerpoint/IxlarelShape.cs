/*
 * Defines the model of one exported shape: two enums for its kind and outline, and a class of
 * read-write properties for its picture, place, outline, depth and extrusion. The class also holds
 * static helpers that each forward to a single library call and return its result: license
 * activation, parsing the license result, getting a path root, trimming text and adding a trace
 * listener.
 */
using System.Diagnostics;
using System.IO;
using QlmLicenseLib;

namespace NorlaRix.powerpoint
{
    /// <summary>
    /// Tells a plain shape from a text shape.
    /// </summary>
    public enum IxlarelShapeType
    {
        PST_REGULAR_SHAPE,
        PST_TEXT_SHAPE
    }

    public enum IxlarelShapeOutlineType
    {
        PSO_NO_OUTLINE,
        PSO_SIMPLE
    }

    /// <summary>
    /// Model of one exported shape: its picture, place, outline, depth and extrusion.
    /// </summary>
    public class IxlarelShape
    {
        /// <summary>
        /// Each value is a public read-write property, the form XmlSerializer needs to write and
        /// read a member.
        /// </summary>
        public IxlarelShapeType ShapeType { get; set; }
        public IxlarelShapeOutlineType OutlineType { get; set; }
        public int OutlineColor { get; set; }
        public string Name { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float Rotation { get; set; }
        public string FilePath { get; set; }
        public int ZOrder { get; set; }
        public float Extrudness { get; set; }
        public float ZDepth { get; set; }
        public int ID { get; set; }
        public string StereoPairPath { get; set; }

        /// <summary>
        /// The library call fills response through the ref parameter, so the caller's string holds
        /// the activation reply afterwards.
        /// </summary>
        internal static void ActivateLicense(QlmLicense license, string webServiceUrl, string activationKey, string computerId, string computerName, string version, string userData, string affiliateId, ref string response, int key1, int key2)
        {
            license.ActivateLicense(webServiceUrl, activationKey, computerId, computerName, version, userData, affiliateId, ref response);
        }

        /// <summary>
        /// Returns the drive or share part of the path, for example "C:\\" for "C:\\dir\\a.png".
        /// </summary>
        internal static string GetPathRoot(string path, int key1, int key2)
        {
            return Path.GetPathRoot(path);
        }

        /// <summary>
        /// ParseResults fills licenseInfo and message through their ref parameters from the
        /// response text.
        /// </summary>
        internal static void ParseLicenseResponse(QlmLicense license, string response, ref ILicenseInfo licenseInfo, ref string message, int key1, int key2)
        {
            license.ParseResults(response, ref licenseInfo, ref message);
        }

        internal static string TrimText(string text, int key1, int key2)
        {
            return text.Trim();
        }

        /// <summary>
        /// Returns the index at which the listener was added to the collection.
        /// </summary>
        internal static int AddTraceListener(TraceListenerCollection listeners, TraceListener listener, int key1, int key2)
        {
            return listeners.Add(listener);
        }
    }
}
