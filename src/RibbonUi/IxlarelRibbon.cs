/*
 * Builds eight toggle buttons on a PowerPoint ribbon and makes them act as one single-choice group
 * for the display mode. AddControls creates and configures each button, stores its OptionKind as
 * text in the Tag, and appends the buttons to the caller's control list. A click goes to
 * OnButtonClick, which parses the tag back into an OptionKind and passes it to SelectOption.
 * SelectOption clears every button, checks the matching one, updates the shared static
 * RibbonState.DisplayMode and writes the mode into the active presentation through CustomXmlStore.
 * AddControls must run before any click or SelectOption call, because the button fields stay null
 * until then.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Tools.Ribbon;
using PowerPointPresentation = Microsoft.Office.Interop.PowerPoint.Presentation;
using NorlaRix.progress;
using NorlaRix.registry;
using NorlaRix.settings;


namespace RibbonUi
{
internal sealed partial class IxlarelRibbon
{
    /// <summary>
    /// Used only to reach the application's active presentation when a selection is saved.
    /// </summary>
    private NorlaRix.IxlarelAddIn addIn;
    /// <summary>
    /// Each of the eight toggle fields stays null until AddControls assigns it, and SelectOption
    /// touches all eight, so all of them must be set first.
    /// </summary>
    private RibbonToggleButton option1Button;
    private RibbonToggleButton option2Button;
    private RibbonToggleButton option3Button;
    private RibbonToggleButton option4Button;
    private RibbonToggleButton option5Button;
    private RibbonToggleButton option6Button;
    private RibbonToggleButton option7Button;
    private RibbonToggleButton option8Button;

    /// <summary>
    /// Stores the add-in only; no buttons exist until AddControls is called.
    /// </summary>
    public IxlarelRibbon(NorlaRix.IxlarelAddIn addIn)
    {
      this.addIn = addIn;
    }
        /// <summary>
        /// Every button shares OnButtonClick and is told apart only by its Tag, which holds its
        /// OptionKind as text. Labels, descriptions and tags come from the two-key helper calls.
        /// Returns true in every case.
        /// </summary>
        public bool AddControls(IList<RibbonControl> controls)
        {
            this.option1Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
            this.option1Button.Label = ProgressManager.DecryptString(41554031, 2);
            // OnButtonClick turns this text back into an OptionKind, so it has to name Option1 for
            // this button to select its own mode.
            this.option1Button.Tag = ProgressCancelException.ObjectToText(RibbonState.OptionKind.Option1, 77, 81);
            this.option1Button.Click += new RibbonControlEventHandler(this.OnButtonClick);
            // Only this first button sets ShowImage and a Description; the others just get an
            // image.
            this.option1Button.Image = ImageResources.BitmapResource33();
            this.option1Button.ShowImage = true;
            this.option1Button.Description = LicenseToggleRibbon.DecodeString(1381109848, 8);
            this.option2Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
            this.option2Button.Label = RibbonHandler.DecodeString(1497726599, 6);
            this.option2Button.Tag = ProgressCancelException.ObjectToText(RibbonState.OptionKind.Option2, 441, 421);
            this.option2Button.Click += new RibbonControlEventHandler(this.OnButtonClick);
            this.option2Button.Image = ImageResources.BitmapResource32();
            this.option3Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
            this.option3Button.Label = LicenseToggleRibbon.DecodeString(1381109838, 3);
            this.option3Button.Tag = ProgressCancelException.ObjectToText(RibbonState.OptionKind.Option3, 414, 386);
            this.option3Button.Click += new RibbonControlEventHandler(this.OnButtonClick);
            this.option3Button.Image = ImageResources.BitmapResource03();
            this.option4Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
            this.option4Button.Label = LazyStringDecoder.DecodeString(2030990140, 4);
            this.option4Button.Tag = ProgressCancelException.ObjectToText(RibbonState.OptionKind.Option4, 237, 241);
            this.option4Button.Click += new RibbonControlEventHandler(this.OnButtonClick);
            this.option4Button.Image = ImageResources.BitmapResource25();
            this.option5Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
            this.option5Button.Label = ProgressManager.DecryptString(41554016, 6);
            this.option5Button.Tag = ProgressCancelException.ObjectToText(RibbonState.OptionKind.Option5, 871, 891);
            this.option5Button.Click += new RibbonControlEventHandler(this.OnButtonClick);
            this.option5Button.Image = ImageResources.BitmapResource04();
            // Option5 is enabled explicitly, while options 6 through 8 below start disabled and so
            // cannot be clicked until something else enables them.
            this.option5Button.Enabled = true;
            this.option6Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
            this.option6Button.Label = ProgressManager.DecryptString(41554033, 8);
            this.option6Button.Tag = ProgressCancelException.ObjectToText(RibbonState.OptionKind.Option6, 126, 98);
            this.option6Button.Click += new RibbonControlEventHandler(this.OnButtonClick);
            this.option6Button.Image = ImageResources.BitmapResource08();
            this.option6Button.Enabled = false;
            this.option7Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
            this.option7Button.Label = ProgressManager.DecryptString(41554033, 2);
            this.option7Button.Tag = ProgressCancelException.ObjectToText(RibbonState.OptionKind.Option7, 1006, 1010);
            this.option7Button.Click += new RibbonControlEventHandler(this.OnButtonClick);
            this.option7Button.Image = ImageResources.BitmapResource37();
            this.option7Button.Enabled = false;
            this.option8Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
            this.option8Button.Label = ProgressManager.DecryptString(41553999, 8);
            this.option8Button.Tag = ProgressCancelException.ObjectToText(RibbonState.OptionKind.Option8, 761, 741);
            this.option8Button.Click += new RibbonControlEventHandler(this.OnButtonClick);
            this.option8Button.Image = ImageResources.BitmapResource35();
            this.option8Button.Enabled = false;
            // Buttons are appended only after all eight are configured, and in option order.
            controls.Add(this.option1Button);
            controls.Add(this.option2Button);
            controls.Add(this.option3Button);
            controls.Add(this.option4Button);
            controls.Add(this.option5Button);
            controls.Add(this.option6Button);
            controls.Add(this.option7Button);
            controls.Add(this.option8Button);
            // Checked directly rather than through SelectOption, so loading the ribbon writes
            // nothing into the presentation. This matches the starting value of
            // RibbonState.DisplayMode.
            this.option1Button.Checked = true;
            return true;
        }
/// <summary>
/// Works like a radio group: all eight buttons are cleared first, so at most one ends up checked. A
/// value outside the eight cases leaves every button unchecked, but it is still stored and written.
/// </summary>
private void SelectOption(RibbonState.OptionKind option)
{
  this.option1Button.Checked = false;
  this.option2Button.Checked = false;
  this.option3Button.Checked = false;
  this.option4Button.Checked = false;
  this.option5Button.Checked = false;
  this.option6Button.Checked = false;
  this.option7Button.Checked = false;
  this.option8Button.Checked = false;
  // The shared mode is set before the switch, so the later write saves the requested value even
  // when the default case is taken.
  RibbonState.DisplayMode = option;
  switch (option)
  {
    case RibbonState.OptionKind.Option1:
      this.option1Button.Checked = true;
      break;
    case RibbonState.OptionKind.Option2:
      this.option2Button.Checked = true;
      break;
    case RibbonState.OptionKind.Option3:
      this.option3Button.Checked = true;
      break;
    case RibbonState.OptionKind.Option4:
      this.option4Button.Checked = true;
      break;
    case RibbonState.OptionKind.Option5:
      this.option5Button.Checked = true;
      break;
    case RibbonState.OptionKind.Option6:
      this.option6Button.Checked = true;
      break;
    case RibbonState.OptionKind.Option7:
      this.option7Button.Checked = true;
      break;
    case RibbonState.OptionKind.Option8:
      this.option8Button.Checked = true;
      break;
    default:
      break;
  }
  // Saves the choice into the active presentation itself, so every click writes it again,
  // including a click on the option that is already current.
  CustomXmlStore.WriteDisplayMode(this.addIn.Application.ActivePresentation, RibbonState.DisplayMode);
}

        public void OnButtonClick(object sender, RibbonControlEventArgs e)
        {
            // The cast assumes the sender is one of the toggle buttons wired up in AddControls.
            RibbonToggleButton toggleButton = (RibbonToggleButton)sender;
            string tag = (string)toggleButton.Tag;
            // Recovers the option from the tag text that AddControls stored, so the tag, not the
            // label, decides which mode is selected.
            RibbonState.OptionKind option = (RibbonState.OptionKind)RibbonToggleController.ParseEnumValue(typeof(RibbonState.OptionKind), tag, 659, 728);
            this.SelectOption(option);
            // Records the chosen tag by appending it to a decoded prefix and sending it through
            // TraceLog's LogError, after the selection has already been saved.
            TraceLog.Instance().LogError(ModifyRegistry.DecodeString(1322399585, 1) + tag);
        }

        /// <summary>
        /// Both key arguments are ignored, and the result is always the invariant culture.
        /// </summary>
        internal static System.Globalization.CultureInfo GetInvariantCulture(int key1, int key2)
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Returns the extended window style from the given parameters unchanged; the two keys play
        /// no part.
        /// </summary>
        internal static int GetExtendedStyle(System.Windows.Forms.CreateParams createParams, int key1, int key2)
        {
            return createParams.ExStyle;
        }

        /// <summary>
        /// Auto layout lets the runtime arrange the struct's fields in memory, so the struct cannot
        /// be marshaled to unmanaged code.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct SettingsContainer
        {
            /// <summary>
            /// Holds settings as values of any type under string keys.
            /// </summary>
            internal SerializableDictionary<string, object> Values;
        }
    }
}
