/*
 * Declares the ribbon controls that the designer half of GarlaDor creates and places on one tab in
 * InitializeComponent. It also holds three static helpers and the ShapeState record. Two helpers
 * forward to a single library call, and the third picks one of two values from the XOR of two
 * keys. ShapeState pairs a shape with its copy and keeps the image path, export folder, pixel
 * size, rotation, zoom, stacking position and presentation alongside them.
 */
using System;
using System.Xml.Serialization;
using System.Configuration.Assemblies;
using System.Resources;
using System.Drawing.Design;
using System.Security;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Microsoft;
using Microsoft.Win32;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.PowerPoint;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace NorlaRix
{
  public partial class GarlaDor
  {
    /// <summary>
    /// InitializeComponent assigns these fields and adds them to the tab's five groups, and the
    /// constructor runs it first, so they are set before any event handler sees them.
    /// </summary>
    internal RibbonGroup SlideGroup;
    internal RibbonGroup ViewGroup;
    internal RibbonButton InsertButton;
    internal RibbonButton PreviewButton;
    internal RibbonGroup OptionsGroup;
    internal RibbonComboBox FontComboBox;
    internal RibbonComboBox SizeComboBox;
    internal RibbonSplitButton ExportSplitButton;
    internal RibbonSplitButton ImportSplitButton;
    internal RibbonButton StartButton;
    internal RibbonButton StopButton;
    internal RibbonGroup SettingsGroup;
    internal RibbonSplitButton ColorSplitButton;
    internal RibbonSplitButton StyleSplitButton;
    internal RibbonButton HelpButton;
    internal RibbonButton ResetButton;
    internal RibbonButton ApplyButton;
    internal RibbonSplitButton AlignSplitButton;
    internal RibbonSplitButton LayerSplitButton;
    internal RibbonGroup CameraGroup;
    internal RibbonToggleButton GridToggleButton;

    internal static string RemoveFrom(string text, int startIndex, int key1, int key2)
    {
      // Keeps only the characters before startIndex. A startIndex equal to the length returns the
      // whole string, and a negative or larger one makes string.Remove throw
      // ArgumentOutOfRangeException.
      return text.Remove(startIndex);
    }

    /// <summary>
    /// The keys pick the part: 11 gives the year, 12 the month.
    /// </summary>
    internal static int GetDateComponent(ref DateTime date, int key1, int key2)
    {
      // Example: key1 5 and key2 14 give 5 ^ 14 = 11, so the year comes back; any other XOR
      // result, not only 12, returns the month.
      return (key1 ^ key2) == 11 ? date.Year : date.Month;
    }

    internal static void StoreLicenseKeys(QlmLicenseLib.QlmLicense license, string activationKey, string computerKey, int key1, int key2)
    {
      license.StoreKeys(activationKey, computerKey);
    }

    /// <summary>
    /// With LayoutKind.Auto the runtime may reorder these fields, so this struct cannot be
    /// marshalled to unmanaged code.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct ShapeState
    {
      internal PowerPoint.Shape Copy;
      internal PowerPoint.Shape Original;
      internal string ImagePath;
      internal string ExportFolder;
      internal float PixelWidth;
      internal float PixelHeight;
      internal float Rotation;
      internal float Zoom;
      internal int ZOrderPosition;
      internal powerpoint.IxlarelPresentation Presentation;
    }
  }
}
