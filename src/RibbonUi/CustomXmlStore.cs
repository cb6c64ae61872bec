/*
 * Stores add-in values as small custom XML parts on PowerPoint shapes, slides and presentations,
 * one part per key, with the encoded key as the root element name and the value as its text. Every
 * write goes through WriteXmlPart, which replaces any existing part for that key. Every read goes
 * through FindXmlPart, which returns the first part whose root name matches. Floats are written
 * and parsed with the invariant culture, so values round-trip across locales. A model file is kept
 * as Base64 text next to its file name, and camera settings are kept as eleven separate parts on a
 * slide.
 */
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Globalization;
using System.IO;
using System.Security;

using NorlaRix.powerpoint;

using CustomXMLPart = Microsoft.Office.Core.CustomXMLPart;

namespace RibbonUi
{
    internal sealed class CustomXmlStore
    {
        /// <summary>
        /// These keys, encoded as XML names (a leading digit is escaped), become the root element
        /// names of the stored parts. Changing one stops
        /// existing documents from finding their values, and two properties sharing a key would
        /// overwrite each other.
        /// </summary>
        static string ScaleKey;
        static string ShiftKey;
        static string FileNameKey;
        static string ModelKey;
        static string DisplayModeKey;
        static string CamPosXkey;
        static string CamPosYkey;
        static string CamPosZkey;
        static string CamPosRotXkey;
        static string CamPosRotYkey;
        static string CamPosRotZkey;
        static string CamPosOriXkey;
        static string CamPosOriYkey;
        static string CamPosOriZkey;
        static string CamPosOriWkey;
        static string FocusKey;

        [SecuritySafeCritical]
        static CustomXmlStore()
        {
            // Shape keys, the presentation key and slide keys sit in different CustomerData
            // collections, but FindXmlPart compares only names, so each key must be unique among
            // the parts stored on the same object.
            ScaleKey =                                  "8D34A272";
            ShiftKey =                                  "91175AAF";
            FileNameKey =                               "91175AB0";
            ModelKey =                                  "91175ACE";
            DisplayModeKey =                            "91175AB1";
            CamPosXkey =                                "91175AB5";
            CamPosYkey =                                "91175AB6";
            CamPosZkey =                                "91175AB7";
            CamPosRotXkey =                             "91175AB8";
            CamPosRotYkey =                             "91175AB9";
            CamPosRotZkey =                             "91175ABA";
            CamPosOriXkey =                             "91175ABE";
            CamPosOriYkey =                             "91175ABD";
            CamPosOriZkey =                             "91175ABC";
            CamPosOriWkey =                             "91175AB3";
            FocusKey =                                  "91175ABF";
        }

        /// <summary>
        /// Callers use this to tell a missing part from a stored zero, which ReadFloat alone cannot
        /// show.
        /// </summary>
        public static bool HasXmlPart( CustomerData _custData, string _key )
        {
            return null != FindXmlPart( _custData, _key );
        }

        /// <summary>
        /// A missing key yields 0.0f. Text that is not a valid invariant-culture float makes
        /// float.Parse throw, and nothing here catches it. Stored text "1.5" reads as 1.5 even
        /// under a comma-decimal culture.
        /// </summary>
        public static float ReadFloat( CustomerData _custData, string _key )
        {
            CustomXMLPart myXmlPart = FindXmlPart( _custData, _key );
            if( null == myXmlPart )
            {
                return 0.0f;
            }

            return float.Parse( myXmlPart.DocumentElement.Text, CultureInfo.InvariantCulture );
        }

        public static void WriteScale( Shape _shp, float _val )
        {
            WriteXmlPart( _shp.CustomerData, ScaleKey, _val.ToString( CultureInfo.InvariantCulture ) );
        }

        public static float ReadScale( Shape _shp )
        {
            CustomXMLPart scaleValueXmlPart = FindXmlPart( _shp.CustomerData, ScaleKey );
            // Same lookup as ReadFloat, with the scale key: a shape that never had a scale written
            // reads as 0.
            return null != scaleValueXmlPart ? float.Parse( scaleValueXmlPart.DocumentElement.Text, CultureInfo.InvariantCulture ) : 0.0f;
        }

        public static void WriteShift( Shape _shp, float _val )
        {
            WriteXmlPart( _shp.CustomerData, ShiftKey, _val.ToString( CultureInfo.InvariantCulture ) );
        }

        public static float ReadShift( Shape _shp )
        {
            CustomXMLPart shiftValueXmlPart = FindXmlPart( _shp.CustomerData, ShiftKey );
            return null != shiftValueXmlPart ? float.Parse( shiftValueXmlPart.DocumentElement.Text, CultureInfo.InvariantCulture ) : 0.0f;
        }

        public static void SaveModelFile( Shape _shp, string _val )
        {
            // The whole file is read into memory before anything is written, so a missing file
            // throws here and neither part is stored. Base64 grows the data by a third, turning
            // each 3 bytes into 4 characters.
            WriteXmlPart( _shp.CustomerData, ModelKey, Convert.ToBase64String( File.ReadAllBytes( _val ) ) );
            // Only the name is kept: a path ending in "models\a.obj" is stored as "a.obj".
            // WriteXmlPart only logs its own failures, so this part can still be written if
            // storing the model part failed.
            WriteXmlPart( _shp.CustomerData, FileNameKey, Path.GetFileName( _val ) );
        }

        public static byte[] ReadModelBytes( Shape _shp )
        {
            CustomXMLPart xmlPart = FindXmlPart( _shp.CustomerData, ModelKey );
            if( null != xmlPart )
            {
                // Malformed stored text makes FromBase64String throw a FormatException. A missing
                // part returns null instead.
                return Convert.FromBase64String( xmlPart.DocumentElement.Text );
            }
            return null;
        }

        public static string ReadFileName( Shape _shp )
        {
            CustomXMLPart xmlPart = FindXmlPart( _shp.CustomerData, FileNameKey );
            if( null != xmlPart )
            {
                return xmlPart.DocumentElement.Text;
            }
            return null;
        }

        public static void WriteDisplayMode( Microsoft.Office.Interop.PowerPoint.Presentation _pres, RibbonState.OptionKind _mode )
        {
            // The enum member's name is stored, so renaming a member changes the stored text.
            WriteXmlPart( _pres.CustomerData, DisplayModeKey, _mode.ToString() );
        }

        public static void WriteCamera( Slide _slide, IxlarelSlide.CameraSettings _camSettings )
        {
            // Each value gets its own part, and each call rescans the slide's collection and
            // replaces that one part.
            WriteXmlPart( _slide.CustomerData, CamPosXkey, _camSettings.CamPosX.ToString( CultureInfo.InvariantCulture ) );
            WriteXmlPart( _slide.CustomerData, CamPosYkey, _camSettings.CamPosY.ToString( CultureInfo.InvariantCulture ) );
            WriteXmlPart( _slide.CustomerData, CamPosZkey, _camSettings.CamPosZ.ToString( CultureInfo.InvariantCulture ) );
            WriteXmlPart( _slide.CustomerData, CamPosRotXkey, _camSettings.CamRotX.ToString( CultureInfo.InvariantCulture ) );
            WriteXmlPart( _slide.CustomerData, CamPosRotYkey, _camSettings.CamRotY.ToString( CultureInfo.InvariantCulture ) );
            WriteXmlPart( _slide.CustomerData, CamPosRotZkey, _camSettings.CamRotZ.ToString( CultureInfo.InvariantCulture ) );
            WriteXmlPart( _slide.CustomerData, CamPosOriXkey, _camSettings.CamOriX.ToString( CultureInfo.InvariantCulture ) );
            WriteXmlPart( _slide.CustomerData, CamPosOriYkey, _camSettings.CamOriY.ToString( CultureInfo.InvariantCulture ) );
            WriteXmlPart( _slide.CustomerData, CamPosOriZkey, _camSettings.CamOriZ.ToString( CultureInfo.InvariantCulture ) );
            WriteXmlPart( _slide.CustomerData, CamPosOriWkey, _camSettings.CamOriW.ToString( CultureInfo.InvariantCulture ) );
            WriteXmlPart( _slide.CustomerData, FocusKey, _camSettings.FocusDistance.ToString( CultureInfo.InvariantCulture ) );
        }

        public static IxlarelSlide.CameraSettings ReadCamera( Slide _slide )
        {
            IxlarelSlide.CameraSettings _found = new IxlarelSlide.CameraSettings();
            _found.CamPosX = ReadFloat( _slide.CustomerData, CamPosXkey );
            _found.CamPosY = ReadFloat( _slide.CustomerData, CamPosYkey );
            _found.CamPosZ = ReadFloat( _slide.CustomerData, CamPosZkey );
            // Only the X rotation part decides whether rotation counts as set. If it exists but Y
            // or Z is missing, those read as 0. Position, orientation and focus have no such flag,
            // so any missing value silently reads 0.
            if( HasXmlPart( _slide.CustomerData, CamPosRotXkey ) )
            {
                _found.CamRotX = ReadFloat( _slide.CustomerData, CamPosRotXkey );
                _found.CamRotY = ReadFloat( _slide.CustomerData, CamPosRotYkey );
                _found.CamRotZ = ReadFloat( _slide.CustomerData, CamPosRotZkey );
                _found.CamRotSet = true;
            }
            else
            {
                _found.CamRotSet = false;
            }
            _found.CamOriX = ReadFloat( _slide.CustomerData, CamPosOriXkey );
            _found.CamOriY = ReadFloat( _slide.CustomerData, CamPosOriYkey );
            _found.CamOriZ = ReadFloat( _slide.CustomerData, CamPosOriZkey );
            _found.CamOriW = ReadFloat( _slide.CustomerData, CamPosOriWkey );
            _found.FocusDistance = ReadFloat( _slide.CustomerData, FocusKey );
            return _found;
        }

        /// <summary>
        /// The old part is deleted before the new one is added, so if Add or LoadXML fails, the key
        /// is left with no part or an empty one. The failure is only logged, and the caller never
        /// learns of it.
        /// </summary>
        public static void WriteXmlPart( CustomerData _custData, string _key, string val )
        {
            CustomXMLPart myXmlPart = FindXmlPart( _custData, _key );
            string name = System.Xml.XmlConvert.EncodeLocalName( _key );
            // EncodeLocalName turns the key into a legal element name; a leading digit becomes an
            // _xHHHH_ escape. SecurityElement.Escape replaces &, <, >, " and ', so the text "a<b"
            // is stored as "a&lt;b".
            string xml = "<" + name + ">" + SecurityElement.Escape( val ) + "</" + name + ">";
            try
            {
                if( myXmlPart != null )
                {
                    // Removing the old part keeps at most one part per key, so FindXmlPart's first
                    // match is always the latest value.
                    _custData.Delete( myXmlPart.Id );
                    myXmlPart = null;
                }

                myXmlPart = _custData.Add();

                myXmlPart.LoadXML( xml );
            }
            catch( Exception ex )
            {
                // The logged XML includes the full value, which for a model part is the entire
                // Base64 file.
                TraceLog.Instance().LogWarning( "Could not store custom XML part '" + _key + "' with content '" + xml + "': " + ex.Message );
            }
        }

        /// <summary>
        /// Scans every part in the collection, including ones this class never wrote, and compares
        /// the root element's local name without prefix. Returns null when the collection is empty
        /// or nothing matches.
        /// </summary>
        public static CustomXMLPart FindXmlPart( CustomerData _custData, string _key )
        {
            foreach( CustomXMLPart xmlPart in _custData )
            {
                try
                {
                    // The key is encoded the same way WriteXmlPart encodes it, so the two sides
                    // agree on names that begin with a digit.
                    if( xmlPart.DocumentElement != null && xmlPart.DocumentElement.BaseName == System.Xml.XmlConvert.EncodeLocalName( _key ) )
                    {
                        return xmlPart;
                    }
                }
                catch( Exception ex )
                {
                    // A part whose root cannot be read is logged and skipped, and the search goes
                    // on with the next part.
                    TraceLog.Instance().LogWarning( "Could not read custom XML part while looking for '" + _key + "': " + ex.Message );
                }
            }
            return null;
        }
    }
}
