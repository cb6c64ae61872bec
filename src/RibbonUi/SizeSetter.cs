using System.IO;
using NorlaRix.powerpoint;
using QlmLicenseLib;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace RibbonUi
{
    internal static class SizeSetter
    {
        internal static string ConcatStrings(string first, string second, string third, string fourth, int key1, int key2)
        {
            return string.Concat(first, second, third, fourth);
        }

        internal static bool IsEvaluation(QlmLicense license, int key1, int key2)
        {
            return license.EvaluationLicense;
        }

        /// <summary>
        /// Beside the thumbnail, exports the slide at the deck's full slide size as the slide's
        /// background picture. A failed export is only logged, and the path is set as for the
        /// thumbnail.
        /// </summary>
        internal static void ApplySlideSize(IxlarelSlide ixlarelSlide, PowerPoint.Slide slide, PowerPoint.Presentation presentation)
        {
            string path = Path.Combine(Path.GetDirectoryName(ixlarelSlide.FaceFilePath), "bg" + Path.GetFileName(ixlarelSlide.FaceFilePath));
            try
            {
                // The same picture format as the thumbnail.
                slide.Export(path, NorlaRix.registry.ModifyRegistry.DecodeString(1322399351, 2), (int)presentation.PageSetup.SlideWidth, (int)presentation.PageSetup.SlideHeight);
            }
            catch (System.Exception exception)
            {
                TraceLog.Instance().LogWarning(exception.Message);
            }
            ixlarelSlide.BgFilePath = path;
        }
    }
}
