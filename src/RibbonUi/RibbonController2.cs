/*
 * Sets a per-shape scale, in percent, on the selected PowerPoint shapes. The value comes either
 * from three preset toggles and an 11-step menu under a split button, or from a size combo box.
 * Both paths end in ApplyScale, which writes the value through CustomXmlStore to each shape of a
 * shape or text selection. The constructor fills the preset tables, and AddRibbonButtons and
 * InitializeSizeComboBox must run before the click and text handlers, which read the buttons, the
 * menu and the first 9 combo items those methods create. CollectShapeSizes reads the stored scales
 * of a presentation back and lists the sizes that are not presets after the presets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

using NorlaRix.powerpoint;
using NorlaRix;
using NorlaRix.registry;

namespace RibbonUi
{
    sealed partial class RibbonController2
    {
        /// <summary>
        /// Values 0 to 2 are the preset toggles; the numbered menu carries the values 3 to 13.
        /// </summary>
        internal enum ScaleOption
        {
            Small,
            Medium,
            Large
        }

        /// <summary>
        /// The split button, its toggles and menus, the 9 preset sizes in percent with their images
        /// and labels, the 11 images of the sizes 0 to 10 and above, and the sizes found in use.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct ScaleState
        {
            internal RibbonSplitButton SplitButton;
            internal RibbonToggleButton SmallButton;
            internal RibbonToggleButton MediumButton;
            internal RibbonToggleButton LargeButton;
            internal RibbonMenu CustomMenu;
            internal RibbonMenu NumberMenu;
            internal IxlarelAddIn AddIn;
            internal List<Image> PresetImages;
            internal List<string> PresetLabels;
            internal List<int> PresetSizes;
            internal List<Image> SizeImages;
            internal List<int> UsedSizes;
        }

        /// <summary>
        /// Held as a field and always reached as state.X, so assignments change the stored struct;
        /// copying it to a local first would change only the copy.
        /// </summary>
        private ScaleState state;

        /// <summary>
        /// A preset's label is its size in the invariant culture, so typing a label parses back to
        /// the preset. Index 0, no extrusion, is the size that bad text falls back to; 35 and 65
        /// are the Medium and Large toggles.
        /// </summary>
        public RibbonController2(IxlarelAddIn addIn)
        {
            state.AddIn = addIn;
            state.PresetSizes = new List<int> { 0, 25, 35, 50, 65, 75, 100, 150, 200 };
            state.PresetLabels = state.PresetSizes.Select(size => size.ToString(CultureInfo.InvariantCulture)).ToList();
            // Entry i of this list matches entry i of PresetSizes and PresetLabels; the Small,
            // Medium and Large toggles reuse the images at indices 0, 2 and 4, the entries for 0,
            // 35 and 65.
            state.PresetImages = new List<Image>
            {
                ImageResources.BitmapResource10(), ImageResources.BitmapResource13(), ImageResources.BitmapResource11(),
                ImageResources.BitmapResource14(), ImageResources.BitmapResource12(), ImageResources.BitmapResource15(),
                ImageResources.BitmapResource16(), ImageResources.BitmapResource17(), ImageResources.BitmapResource18()
            };
            // Looked up by size through GetSizeImage: sizes 0 to 10 each take their own entry, and
            // any larger size takes the last one.
            state.SizeImages = new List<Image>
            {
                ImageResources.BitmapResource13(), ImageResources.BitmapResource14(), ImageResources.BitmapResource15(),
                ImageResources.BitmapResource16(), ImageResources.BitmapResource17(), ImageResources.BitmapResource18(),
                ImageResources.BitmapResource19(), ImageResources.BitmapResource20(), ImageResources.BitmapResource21(),
                ImageResources.BitmapResource22(), ImageResources.BitmapResource23()
            };
            // Starts empty; this code only appends to it, from CollectShapeSizes and from typed
            // sizes that are not presets.
            state.UsedSizes = new List<int>();
        }

        /// <summary>
        /// Adds the three preset toggles and then the number menu to the split button, so they
        /// appear in that order; each toggle's Tag is the ScaleOption that OnToggleClick switches
        /// on.
        /// </summary>
        public void AddRibbonButtons(RibbonSplitButton splitButton)
        {
            this.state.SplitButton = splitButton;

            this.state.SmallButton = Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();

            this.state.SmallButton.Label = LazyStringDecoder.DecodeString(2030990186, 4);
            this.state.SmallButton.Tag = ScaleOption.Small;

            // Every toggle, the menu ones included, shares OnToggleClick, which tells them apart
            // only by Tag.
            this.state.SmallButton.Click += this.OnToggleClick;
            this.state.SmallButton.Image = ImageResources.BitmapResource10();

            this.state.SmallButton.ShowImage = true;
            this.state.SmallButton.Description = RibbonHandler.DecodeString(1497726626, 4);

            this.state.MediumButton = Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();

            this.state.MediumButton.Label = ModifyRegistry.DecodeString(1322399560, 5);
            this.state.MediumButton.Tag = ScaleOption.Medium;
            this.state.MediumButton.Click += this.OnToggleClick;

            this.state.MediumButton.Image = ImageResources.BitmapResource11();
            this.state.MediumButton.ShowImage = true;
            this.state.MediumButton.Description = LazyStringDecoder.DecodeString(2030990180, 3);

            this.state.LargeButton = Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();

            this.state.LargeButton.Label = LicenseToggleRibbon.DecodeString(1381109871, 2);
            this.state.LargeButton.Tag = ScaleOption.Large;

            this.state.LargeButton.Click += this.OnToggleClick;
            this.state.LargeButton.Image = ImageResources.BitmapResource12();

            this.state.LargeButton.ShowImage = true;
            this.state.LargeButton.Description = ModifyRegistry.DecodeString(1322399557, 0);

            splitButton.Items.Add(this.state.SmallButton);
            splitButton.Items.Add(this.state.MediumButton);
            splitButton.Items.Add(this.state.LargeButton);

            this.AddNumberMenu(splitButton.Items);
        }

        /// <summary>
        /// Builds one menu of 11 toggles and stores it in both CustomMenu and NumberMenu, so the
        /// two fields name the same menu.
        /// </summary>
        private void AddNumberMenu(IList<RibbonControl> items)
        {
            RibbonMenu menu = Globals.GetFactory().GetRibbonFactory().CreateRibbonMenu();
            menu.Dynamic = true;
            menu.Label = ModifyRegistry.DecodeString(1322399569, 5);
            menu.Image = ImageResources.BitmapResource24();

            this.state.CustomMenu = menu;

            int index = 0;
            while (index <= 10)
            {
                // Each new button is reached through Items.Last() right after it is added, so the
                // label, tag and handler below all go on that button.
                menu.Items.Add(Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton());
                ((RibbonToggleButton)menu.Items.Last()).Label = index.ToString();
                ((RibbonToggleButton)menu.Items.Last()).Tag = (ScaleOption)(index + 3);
                ((RibbonToggleButton)menu.Items.Last()).Click += this.OnToggleClick;
                index++;
            }
            items.Add(menu);

            this.state.NumberMenu = menu;
        }

        /// <summary>
        /// Clears the 3 preset toggles and the 11 menu toggles, so that after OnToggleClick checks
        /// one, only that one stays checked.
        /// </summary>
        private void UncheckAll()
        {
            state.SmallButton.Checked = false;
            state.MediumButton.Checked = false;
            state.LargeButton.Checked = false;
            for (int index = 0; index < state.NumberMenu.Items.Count; index++)
            {
                ((RibbonToggleButton)state.NumberMenu.Items[index]).Checked = false;
            }
        }

        private void OnToggleClick(object sender, RibbonControlEventArgs e)
        {
            // Unchecking first and checking afterwards leaves only the clicked button checked; the
            // split button then takes that button's image, or the menu image for any numbered
            // button.
            this.UncheckAll();
            RibbonToggleButton button = (RibbonToggleButton)sender;
            ScaleOption option = (ScaleOption)button.Tag;
            float scale = 0f;
            switch (option)
            {
                case ScaleOption.Small:
                    scale = 0f;
                    state.SmallButton.Checked = true;
                    state.SplitButton.Image = state.SmallButton.Image;
                    break;
                case ScaleOption.Medium:
                    scale = 0.35f;
                    state.MediumButton.Checked = true;
                    state.SplitButton.Image = state.MediumButton.Image;
                    break;
                case ScaleOption.Large:
                    scale = 0.65f;
                    state.LargeButton.Checked = true;
                    state.SplitButton.Image = state.LargeButton.Image;
                    break;
                default:
                    // A tag outside 3 to 13 leaves scale at 0 and checks nothing, and the
                    // selection below still receives 0.
                    if ((int)option >= 3 && (int)option <= 13)
                    {
                        // A menu button labelled n carries option n + 3, so this gives n percent,
                        // a scale of n / 100 as the size box gives for n.
                        scale = ((int)option - 3) / 100f;

                        button.Checked = true;
                        state.SplitButton.Image = state.CustomMenu.Image;
                    }
                    break;
            }

            var presentation = state.AddIn.Application.ActivePresentation;
            // The toggles and image are updated before this test, so a click with no shape or text
            // selection still changes the checked button and the image but writes no scale.
            PowerPoint.PpSelectionType selectionType = presentation.Application.ActiveWindow.Selection.Type;

            switch (selectionType)
            {
                case PowerPoint.PpSelectionType.ppSelectionShapes:
                case PowerPoint.PpSelectionType.ppSelectionText:
                    break;
                default:
                    TraceLog.Instance().LogError(ModifyRegistry.DecodeString(1322398881, 6));
                    return;
            }
            this.ApplyScale(presentation.Application.ActiveWindow.Selection.ShapeRange, scale);
        }

        /// <summary>
        /// Hooks the handler before setting Text, then adds the 9 presets as the first items;
        /// TrimComboItems relies on that count of 9.
        /// </summary>
        public void InitializeSizeComboBox(RibbonComboBox comboBox)
        {
            comboBox.TextChanged += this.OnSizeTextChanged;

            comboBox.Text = RibbonHandler.DecodeString(1497726646, 8);

            TraceLog.Instance().LogError(string.Concat(RibbonHandler.DecodeString(1497726651, 1), 9));

            int index = 0;
            while (index < 9)
            {
                this.AddComboItem(comboBox, state.PresetImages[index], state.PresetLabels[index]);
                index++;
            }
        }

        /// <summary>
        /// Rebuilds the combo list from a presentation: the 9 presets stay, each shape's stored
        /// scale is read and turned into a percent, sizes that are not presets go into UsedSizes,
        /// and every UsedSizes entry is then listed after the presets.
        /// </summary>
        public void CollectShapeSizes(PowerPoint.Presentation presentation)
        {
            RibbonComboBox comboBox = state.AddIn.getGuiInstance().SizeComboBox;
            this.TrimComboItems(comboBox);

            foreach (PowerPoint.Slide slide in presentation.Slides)
            {
                foreach (PowerPoint.Shape shape in slide.Shapes)
                {
                    // Adds half a percent before truncating to int, so a stored 0.349 gives 0.354
                    // * 100 and becomes 35, and a 0.5 read slightly low still becomes 50.
                    int size = (int)((CustomXmlStore.ReadScale(shape) + 0.005f) * 100);
                    if (this.FindPresetIndex(size) != -1)
                        continue;
                    state.UsedSizes.Add(size);
                }
            }

            this.AddUsedSizeItems(comboBox);
        }

        private void AddComboItem(RibbonComboBox comboBox, Image image, string label)
        {
            RibbonDropDownItem item = Globals.GetFactory().GetRibbonFactory().CreateRibbonDropDownItem();
            item.Image = image;
            item.Label = label;
            comboBox.Items.Add(item);
        }

        /// <summary>
        /// Scans the 9 presets and returns the matching label, or else the size in the invariant
        /// culture; each label is its preset written in that culture, so 35 gives "35" and 40 gives
        /// "40" either way.
        /// </summary>
        public string GetSizeLabel(int size)
        {
            int index = 0;
            do
            {
                if (size == state.PresetSizes[index])
                    return state.PresetLabels[index];
            } while (++index < 9);
            return size.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the position in PresetSizes, for example 2 for 35 and -1 for 40; the do-while
        /// checks indices 0 through 8.
        /// </summary>
        private int FindPresetIndex(int size)
        {
            int index = 0;
            do
            {
                if (size == state.PresetSizes[index])
                    return index;
            } while (++index < 9);
            return -1;
        }

        /// <summary>
        /// Drops items from the end until 9 remain, which keeps the presets that
        /// InitializeSizeComboBox added first and removes every listed used size.
        /// </summary>
        private void TrimComboItems(RibbonComboBox comboBox)
        {
            while (comboBox.Items.Count > 9)
            {
                comboBox.Items.Remove(comboBox.Items.Last());
            }
        }

        /// <summary>
        /// Appends one item per UsedSizes entry in list order, labelled in the invariant culture,
        /// with its image from GetSizeImage.
        /// </summary>
        private void AddUsedSizeItems(RibbonComboBox comboBox)
        {
            var enumerator = state.UsedSizes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var size = enumerator.Current;
                this.AddComboItem(comboBox, this.GetSizeImage(size), size.ToString(CultureInfo.InvariantCulture));
            }
        }

        private Image GetSizeImage(int size)
        {
            // Clamps the index to the last image: size 7 uses SizeImages[7], and size 150 uses
            // SizeImages[10].
            var index = (size <= 10) ? size : 10;
            return state.SizeImages[index];
        }

        /// <summary>
        /// Parses the typed size and applies it as a scale; text that fails to parse, or a negative
        /// number, falls back to preset 0, and the box then shows that preset's label.
        /// </summary>
        private void OnSizeTextChanged(object sender, RibbonControlEventArgs e)
        {
            RibbonComboBox comboBox = (RibbonComboBox)sender;
            int size = 0;
            int spaceIndex;
            string text;
            int index;
            try
            {
                spaceIndex = -1;
                text = IxlarelShape.TrimText(comboBox.Text, 42, 107);
                // Keeps only the part before the first space, so text such as "50 pct" parses as
                // 50.
                if ((spaceIndex = text.IndexOf(' ')) != -1)
                {
                    text = text.Remove(spaceIndex);
                }
                size = int.Parse(text, CultureInfo.InvariantCulture);
                if (size < 0)
                {
                    // Sends a negative value down the same path as unparsable text, through the
                    // catch below.
                    throw new Exception();
                }

                // A size that is not a preset is recorded and the list is rebuilt with it; a
                // preset is rewritten to its own label, so "035" shows as "35".
                if (this.FindPresetIndex(size) == -1)
                {
                    state.UsedSizes.Add(size);
                    this.TrimComboItems(comboBox);
                    this.AddUsedSizeItems(comboBox);
                }
                else
                {
                    for (index = 0; index < 9; index++)
                    {
                        if (size == state.PresetSizes[index])
                        {
                            comboBox.Text = state.PresetLabels[index];
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // After this reset, a bad entry applies a scale of 0 below.
                size = state.PresetSizes[0];
                comboBox.Text = state.PresetLabels[0];
            }

            TraceLog.Instance().LogError(string.Concat(LicenseToggleRibbon.DecodeString(1381110162, 6), comboBox.Text));

            var presentation = state.AddIn.Application.ActivePresentation;
            PowerPoint.PpSelectionType selectionType = presentation.Application.ActiveWindow.Selection.Type;

            // Without a shape or text selection, the size is only logged and nothing is written.
            switch (selectionType)
            {
                case PowerPoint.PpSelectionType.ppSelectionShapes:
                case PowerPoint.PpSelectionType.ppSelectionText:
                    break;
                default:
                    TraceLog.Instance().LogWarning(ModifyRegistry.DecodeString(1322398914, 0));
                    return;
            }

            // Turns the percent into a fraction: 150 becomes 1.5, and 35 becomes 0.35, the same
            // value the Medium toggle writes.
            this.ApplyScale(presentation.Application.ActiveWindow.Selection.ShapeRange, size / 100f);
        }

        internal static System.Diagnostics.TraceListenerCollection GetTraceListeners(int key1, int key2)
        {
            return System.Diagnostics.Trace.Listeners;
        }

        /// <summary>
        /// The runtime's directory lies on the system drive as the system directory does, and it is
        /// also known under Mono, where Environment.SystemDirectory is empty.
        /// </summary>
        internal static string GetSystemDirectory(int key1, int key2)
        {
            return System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory();
        }

        /// <summary>
        /// Writes the same scale to each shape in the range, logging the shape's name and the value
        /// before each write.
        /// </summary>
        private void ApplyScale(PowerPoint.ShapeRange shapes, float scale)
        {
            foreach (PowerPoint.Shape shape in shapes)
            {
                TraceLog.Instance().LogError(string.Concat(LazyStringDecoder.DecodeString(2030990193, 6), shape.Name, RibbonHandler.DecodeString(1497726725, 5), scale.ToString()));
                CustomXmlStore.WriteScale(shape, scale);
            }
        }
    }
}
