/*
 * Stores a shift value on PowerPoint shapes from a ribbon group of five toggle buttons, an
 * eleven-item menu and a combo box of preset values, all reading and writing the one ShiftState
 * field. A toggle or menu click goes through HandleButtonClick, and typing in the combo box goes
 * through OnShiftTextChanged. Both turn the choice into a shift and, when the active window's
 * selection holds shapes or text, write it on each selected shape through CustomXmlStore.
 * Combo-box values are whole tenths, so 25 stands for a shift of 2.5. ConfigureComboBox must add
 * the 11 presets first, because RemoveExtraItems and CollectShapeSizes treat every item past the
 * eleventh as a custom value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Interop.PowerPoint;
using NorlaRix.license;
using NorlaRix.powerpoint;
using NorlaRix.progress;
using NorlaRix.registry;
using Microsoft.Office.Tools.Ribbon;

namespace RibbonUi {
internal sealed partial class RibbonController {
    /// <summary>
    /// Tags of the five toggles, which HandleButtonClick compares against these members; menu items
    /// carry the unnamed values 5 to 15 cast to this type.
    /// </summary>
    private enum ShiftStep
    {
        Level,
        Up2,
        Up4,
        Down2,
        Down4
    }

    /// <summary>
    /// The shift toggles and menus, the 11 presets (values in tenths from -50 to 50 with their
    /// images and labels), the images of the ranges between presets, the custom values and the
    /// add-in.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    private struct ShiftState
    {
        internal RibbonToggleButton LevelButton;
        internal RibbonToggleButton Up2Button;
        internal RibbonToggleButton Up4Button;
        internal RibbonToggleButton Down2Button;
        internal RibbonToggleButton Down4Button;
        internal RibbonMenu ShiftMenu;
        internal RibbonMenu NumberMenu;
        internal List<Image> PresetImages;
        internal List<string> PresetLabels;
        internal List<int> PresetValues;
        internal List<Image> RangeImages;
        internal List<int> CustomValues;
        internal NorlaRix.IxlarelAddIn AddIn;
    }

    /// <summary>
    /// Because this is a field and not a local copy, assignments such as state.LevelButton = ...
    /// change the stored struct in place; copying it to a local first would lose those changes.
    /// </summary>
    private ShiftState state;

    /// <summary>
    /// A preset's label is its value in the invariant culture, so typing a label parses back to
    /// the preset. Index 5 is the level value, 0.
    /// </summary>
    public RibbonController(NorlaRix.IxlarelAddIn addIn)
    {
        state.AddIn = addIn;
        state.PresetValues = new List<int>();
        state.PresetLabels = new List<string>();
        // Builds 11 presets in steps of 10 (-50, -40 ... 50), so a preset's index is (value + 50)
        // / 10, for example 20 gives index 7.
        for (int value = -50; value <= 50; value += 10)
        {
            state.PresetValues.Add(value);
            state.PresetLabels.Add(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        // Each preset image matches the toggle or end image of the same value.
        state.PresetImages = new List<Image>
        {
            ImageResources.BitmapResource46(), ImageResources.BitmapResource45(), ImageResources.BitmapResource44(),
            ImageResources.BitmapResource43(), ImageResources.BitmapResource42(), ImageResources.BitmapResource39(),
            ImageResources.BitmapResource47(), ImageResources.BitmapResource40(), ImageResources.BitmapResource48(),
            ImageResources.BitmapResource41(), ImageResources.BitmapResource52()
        };
        // A value between two presets shows the image of the lower one.
        state.RangeImages = state.PresetImages.GetRange(0, 10);
        // Starts empty and is filled by CollectShapeSizes and by typed values that match no
        // preset.
        state.CustomValues = new List<int>();
    }

    public void BuildRibbonControls(IList<RibbonControl> controls)
    {
        // Each toggle is made through the add-in's ribbon factory, and its Tag is the ShiftStep
        // that HandleButtonClick reads. Its image is the preset image for its shift in tenths:
        // Up2, a shift of 2 or 20 tenths, uses BitmapResource40, the image at preset index 7.
        state.LevelButton = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
        state.LevelButton.Label = LazyStringDecoder.DecodeString(2030990191, 1);
        state.LevelButton.Tag = ShiftStep.Level;
        state.LevelButton.Click += this.HandleButtonClick;
        state.LevelButton.Image = ImageResources.BitmapResource39();
        state.LevelButton.ShowImage = true;
        state.LevelButton.Description = LicenseToggleRibbon.DecodeString(1381110238, 4);

        state.Up2Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
        state.Up2Button.Label = RibbonHandler.DecodeString(1497726479, 2);
        state.Up2Button.Tag = ShiftStep.Up2;
        state.Up2Button.Click += this.HandleButtonClick;
        state.Up2Button.Image = ImageResources.BitmapResource40();
        state.Up2Button.ShowImage = true;
        state.Up2Button.Description = NorlaRix.progress.ProgressManager.DecryptString(41554099, 1);

        state.Up4Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
        state.Up4Button.Label = LazyStringDecoder.DecodeString(2030989994, 5);
        state.Up4Button.Tag = ShiftStep.Up4;
        state.Up4Button.Click += this.HandleButtonClick;
        state.Up4Button.Image = ImageResources.BitmapResource41();
        state.Up4Button.ShowImage = true;
        state.Up4Button.Description = RibbonHandler.DecodeString(1497726493, 0);

        state.Down2Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
        state.Down2Button.Label = NorlaRix.registry.ModifyRegistry.DecodeString(1322399147, 0);
        state.Down2Button.Tag = ShiftStep.Down2;
        state.Down2Button.Click += this.HandleButtonClick;
        state.Down2Button.Image = ImageResources.BitmapResource43();
        state.Down2Button.ShowImage = true;
        state.Down2Button.Description = NorlaRix.progress.ProgressManager.DecryptString(41554106, 8);

        state.Down4Button = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
        state.Down4Button.Label = LicenseToggleRibbon.DecodeString(1381110215, 4);
        state.Down4Button.Tag = ShiftStep.Down4;
        state.Down4Button.Click += this.HandleButtonClick;
        state.Down4Button.Image = ImageResources.BitmapResource45();
        state.Down4Button.ShowImage = true;
        state.Down4Button.Description = RibbonHandler.DecodeString(1497726493, 0);

        // The toggles are appended in this order, and BuildShiftMenu then adds the menu after
        // them.
        controls.Add(state.LevelButton);
        controls.Add(state.Up2Button);
        controls.Add(state.Up4Button);
        controls.Add(state.Down2Button);
        controls.Add(state.Down4Button);
        this.BuildShiftMenu(controls);
    }
    private void BuildShiftMenu(IList<RibbonControl> controls)
    {
        RibbonMenu menu = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonMenu();
        // Dynamic lets the menu's item list be changed after the ribbon has loaded.
        menu.Dynamic = true;
        menu.Label = NorlaRix.registry.ModifyRegistry.DecodeString(1322399575, 3);
        menu.Image = ImageResources.BitmapResource52();

        state.ShiftMenu = menu;

        // Eleven items labelled 0 to 10. Through HandleButtonClick, item n gives a shift of n /
        // 10, so the range runs from 0.0 to 1.0.
        for (int index = 0; index <= 10; index++) {
            menu.Items.Add(NorlaRix.Globals.GetFactory().
                GetRibbonFactory().CreateRibbonToggleButton());
            ((RibbonToggleButton)menu.Items.Last()).Label = index.ToString();
            // A menu item labelled n carries step n + 5, past the five toggles' steps.
            ((RibbonToggleButton)menu.Items.Last()).
                Tag = (ShiftStep)(index + 5);
            ((RibbonToggleButton)menu.Items.Last()).Click += this.HandleButtonClick;
        }

        controls.Add(menu);
        // ShiftMenu and NumberMenu both refer to this same menu.
        state.NumberMenu = menu;
    }
    public void HandleButtonClick(object sender, RibbonControlEventArgs e)
    {
        // Named steps give whole shifts of 0, 2, 4, -2 or -4. The menu item labelled 3 has tag 8,
        // so it gives (8 - 5) / 10 = 0.3.
        ShiftStep step = ShiftStep.Level;
        float shift = 0f;
        // All five toggles are cleared first, so at most one ends up checked. A menu click reaches
        // the final branch, which checks none, so all five stay unchecked.
        state.LevelButton.Checked = state.Up2Button.Checked = state.Up4Button.Checked = state.Down2Button.Checked = state.Down4Button.Checked = false;
        // The sender must be a toggle whose Tag holds a ShiftStep, or this cast throws.
        step = (ShiftStep)((RibbonToggleButton)sender).Tag;

        if (step == ShiftStep.Level)
        {
            shift = 0;
            state.LevelButton.Checked = true;
        }
        else if (step == ShiftStep.Up2)
        {
            shift = 2f;
            state.Up2Button.Checked = true;
        }
        else if (step == ShiftStep.Up4)
        {
            shift = 4;
            state.Up4Button.Checked = true;
        }
        else if (step == ShiftStep.Down2)
        {
            shift = -2;
            state.Down2Button.Checked = true;
        }
        else if (step == ShiftStep.Down4)
        {
            shift = -4;
            state.Down4Button.Checked = true;
        }
        else
        {
            // A menu item labelled n gives n tenths, as typing n in the combo box does.
            shift = ((int)step - 5) / 10f;
        }

        // Only a selection of shapes or of text inside shapes is shifted; for any other selection
        // type, such as slides, an error is logged and nothing is written.
        var presentation = state.AddIn.Application.ActivePresentation;
        var selectionType = presentation.Application.ActiveWindow.Selection.Type;
        switch (selectionType)
        {
            case PpSelectionType.ppSelectionShapes:
            case PpSelectionType.ppSelectionText:
                this.ApplyShift(presentation.Application.ActiveWindow.Selection.ShapeRange, shift);
                break;
            default:
                TraceLog.Instance().LogError(NorlaRix.progress.ProgressManager.DecryptString(41554053, 7));
                break;
        }
    }
    public void ConfigureComboBox(RibbonComboBox comboBox)
    {
        comboBox.TextChanged += this.OnShiftTextChanged;
        comboBox.Text = RibbonHandler.DecodeString(1497726652, 2);

        TraceLog.Instance().LogError(NorlaRix.license.Nag.ConcatObjects
            (NorlaRix.progress.ProgressManager.DecryptString(41554722, 8), 11, 548, 632));

        // The presets go in first and in order, so items 0 to 10 are always the presets, and
        // RemoveExtraItems keeps exactly these.
        for (int index = 0; index < 11; index++)
        {
            this.AddDropDownItem(comboBox, state.PresetImages[index], state.PresetLabels[index]);
        }
    }
    public void CollectShapeSizes(Presentation presentation)
    {
        // Earlier custom items are dropped, then every shape on every slide is read, and its
        // stored shift is listed when it is not a preset.
        Microsoft.Office.Tools.Ribbon.RibbonComboBox comboBox
            = state.AddIn.getGuiInstance().FontComboBox;
        this.RemoveExtraItems(comboBox);

        foreach (Slide slide in presentation.Slides)
        {
            foreach (Shape shape in slide.Shapes)
            {
                float shapeShift = CustomXmlStore.ReadShift(shape);
                // Rounds the stored shift to whole tenths by adding 0.05 away from zero and
                // truncating. For example, 1.26 becomes 13.1 and so 13, and -0.37 becomes -4.2 and
                // so -4. A stored 0 takes the negative branch, giving -0.5, which truncates to 0.
                int value = ((int)((shapeShift + ((shapeShift <= 0) ? -1 : 1) * 0.05f) * 10f));

                // A value that matches a preset already has an item. Each other shape adds its
                // value, so two shapes holding 13 add 13 twice.
                if (this.IndexOfPreset(value) == -1)
                    state.CustomValues.Add(value);
            }
        }

        this.AddCustomItems(comboBox);
    }
    private void AddDropDownItem(RibbonComboBox comboBox, Image image, string label)
    {
        RibbonDropDownItem item = NorlaRix.Globals.GetFactory().GetRibbonFactory().CreateRibbonDropDownItem();
        item.Image = image;
        item.Label = label;
        comboBox.Items.Add(item);
    }
    /// <summary>
    /// Returns the preset label for a preset value; any other value is formatted with the culture
    /// from IxlarelRibbon.GetInvariantCulture, the same way custom items are labelled.
    /// </summary>
    public string GetLabelForValue(int value)
    {
        for (int index = 0; index < 11; index++)
            if (value == state.PresetValues[index]) return state.PresetLabels[index];

        return value.ToString(IxlarelRibbon.GetInvariantCulture(73, 120));
    }
    private int IndexOfPreset(int value)
    {
        // A linear scan over the 11 presets, returning the matching index or -1 when none matches.
        for (int index = 0; index < 11; index++)
            if (value == state.PresetValues[index]) return index;
        return -1;
    }
    private void RemoveExtraItems(RibbonComboBox comboBox)
    {
        // Removes items from the end until only the 11 presets remain; a box holding 11 or fewer
        // items is left as it is.
        while (comboBox.Items.Count > 11)
            comboBox.Items.Remove(comboBox.Items.Last());
    }
    private void AddCustomItems(RibbonComboBox comboBox)
    {
        // Each custom value gets the image from GetImageForValue and its own number as its label.
        foreach (int value in state.CustomValues)
            this.AddDropDownItem(comboBox, this.GetImageForValue(value), value.ToString(IxlarelRibbon.GetInvariantCulture(957, 908)));
    }
    private System.Drawing.Image GetImageForValue(int value)
    {
        // Values at or past either end take that end's preset image. Otherwise (value + 50) / 10
        // runs from 0 to 9 over -49..49: 13 gives 6, the image for 10, and -13 gives 3, the image
        // for -20.
        if (value <= -50)
            return ImageResources.BitmapResource46();
        if (value >= 50)
            return ImageResources.BitmapResource52();

        return state.RangeImages[(value + 50) / 10];
    }
    private void OnShiftTextChanged(object sender, RibbonControlEventArgs e)
    {
        RibbonComboBox comboBox = (RibbonComboBox)sender;
        int value = 0;

        try
        {
            int spaceIndex = -1;
            // The text is trimmed and, when a space is found, passed to RemoveFrom at that space's
            // index before it is parsed.
            string text = NorlaRix.powerpoint.IxlarelShape.TrimText(comboBox.Text, 148, 213);
            if ((spaceIndex = RibbonToggleController.FindCharIndex(text, ' ', 812, 822)) != -1)
                text = NorlaRix.GarlaDor.RemoveFrom(text, spaceIndex, 212, 169);

            // Any exception from parsing, or from the list updates after it, lands in the catch
            // below.
            value = RibbonToggleController.ParseInt(text, IxlarelRibbon.GetInvariantCulture(833, 880), 137, 252);

            // A value that is not a preset is appended to CustomValues and the extra items are
            // rebuilt so it appears in the drop-down. A preset value instead has the text replaced
            // by that preset's label.
            if (this.IndexOfPreset(value) == -1)
            {
                state.CustomValues.Add(value);
                this.RemoveExtraItems(comboBox);
                this.AddCustomItems(comboBox);
            }
            else
            {
                for (int index = 0; index < 11; index++)
                    if (value == state.PresetValues[index])
                    {
                        comboBox.Text = state.PresetLabels[index];
                        break;
                    }
            }
        }
        catch (System.Exception)
        {
            // The fallback is the level preset: value 0 and its label. A shift of 0 is then
            // applied below, so text that does not parse clears the shift on the selection.
            value = state.PresetValues[5];
            comboBox.Text = state.PresetLabels[5];
        }

        TraceLog.Instance().LogError(NorlaRix.license.ActivationDialog.Concatenate
            (NorlaRix.registry.ModifyRegistry.DecodeString(1322399167, 5), comboBox.Text, 583, 579));

        // The typed value is in tenths, so 25 applies 2.5 to the selected shapes. Any other kind
        // of selection only logs a warning.
        var presentation = state.AddIn.Application.ActivePresentation;
        var selectionType = presentation.Application.ActiveWindow.Selection.Type;
        switch (selectionType)
        {
            case PpSelectionType.ppSelectionShapes:
            case PpSelectionType.ppSelectionText:
                this.ApplyShift(presentation.Application.ActiveWindow.Selection.ShapeRange, value / 10f);
                break;
            default:
                TraceLog.Instance().LogWarning(LazyStringDecoder.DecodeString(2030989986, 2));
                break;
        }
    }
    /// <summary>
    /// Writes the same shift to every shape in the range through CustomXmlStore.WriteShift, the
    /// store that CollectShapeSizes reads back with ReadShift. Each write is logged along with the
    /// shape's name.
    /// </summary>
    private void ApplyShift(ShapeRange shapes, float shift)
    {
        foreach (Shape shape in shapes)
        {
            TraceLog.Instance().LogError(SizeSetter.ConcatStrings(RibbonHandler.DecodeString(1497726484, 6), shape.Name, LazyStringDecoder.DecodeString(2030989835, 4),
                shift.ToString(), 386, 437));
            CustomXmlStore.WriteShift(shape, shift);
        }
    }
    /// <summary>
    /// Assembly.CodeBase is the location the assembly was loaded from, given as a URI string.
    /// </summary>
    internal static string GetAssemblyCodeBase(Assembly assembly, int first, int second)
    {
        return assembly.CodeBase;
    }
    /// <summary>
    /// Uri.LocalPath gives the local file-system form of the URI's path.
    /// </summary>
    internal static string GetUriLocalPath(Uri uri, int first, int second)
    {
        return uri.LocalPath;
    }
    /// <summary>
    /// Subscribes the handler to the label's LinkClicked event.
    /// </summary>
    internal static void AddLinkClickedHandler(LinkLabel linkLabel, LinkLabelLinkClickedEventHandler handler, int first, int second)
    {
        linkLabel.LinkClicked += handler;
    }
    /// <summary>
    /// XmlNode.InnerText is the joined text of the node and all its descendants.
    /// </summary>
    internal static string GetXmlInnerText(XmlNode node, int first, int second)
    {
        return node.InnerText;
    }
}
}
