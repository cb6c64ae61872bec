/*
 * Runs three mutually exclusive ribbon toggle buttons that pick a zoom size and writes the
 * resulting zoom level to RibbonState. The constructor fills the image and label lists in ZoomSize
 * order. BuildButtons then creates one toggle per entry and stores the target list.
 * SelectLargeButton and OnButtonClick read that list, so they need BuildButtons to have run first.
 * The static members are one-line wrappers that return or apply a single framework or
 * license-library call on their leading arguments.
 */
namespace RibbonUi
{
    using Microsoft.Office.Tools.Ribbon;
    using NorlaRix;
    using NorlaRix.license;
    using NorlaRix.progress;
    using NorlaRix.registry;
    using QlmLicenseLib;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    internal sealed class RibbonToggleController
    {
        /// <summary>
        /// The values 0, 1 and 2 double as indexes into images, labels and buttons, so the
        /// constructor must add entries in this order.
        /// </summary>
        internal enum ZoomSize
        {
            Small,
            Large,
            Giant
        }

        private List<Bitmap> images;

        private List<string> labels;

        private IxlarelAddIn addIn;

        /// <summary>
        /// Null until BuildButtons runs. It holds the whole list passed in, so every entry must be
        /// a RibbonToggleButton or the casts in OnButtonClick throw InvalidCastException.
        /// </summary>
        private IList<RibbonControl> buttons;

        public RibbonToggleController(IxlarelAddIn addIn)
        {
            images = new List<Bitmap>();
            labels = new List<string>();
            this.addIn = addIn;
            images.Add(ImageResources.BitmapResource28());
            images.Add(ImageResources.BitmapResource29());
            images.Add(ImageResources.BitmapResource30());
            labels.Add(RibbonHandler.DecodeString(1497726554, 8));
            labels.Add(LazyStringDecoder.DecodeString(2030989978, 6));
            labels.Add(ModifyRegistry.DecodeString(1322398743, 1));
        }

        public void BuildButtons(IList<RibbonControl> items)
        {
            // The loop creates buttons for indexes 0, 1 and 2, then keeps the caller's list, which
            // now also holds these buttons.
            int index = 0;
            while (true)
            {
                if (index >= 3)
                {
                    buttons = items;
                    break;
                }
                RibbonToggleButton button = Globals.GetFactory().GetRibbonFactory().CreateRibbonToggleButton();
                button.Label = labels[index];
                // Storing the enum in Tag lets OnButtonClick recover the size from the sender
                // alone.
                button.Tag = (ZoomSize)index;
                button.Click += new RibbonControlEventHandler(this.OnButtonClick);
                button.Image = images[index];
                button.ShowImage = true;
                items.Add(button);
                ++index;
            }
        }

        /// <summary>
        /// Checks the Large button and sets zoom 2, the same value a click on Large
        /// gives. It must run after BuildButtons, because buttons is null until then.
        /// </summary>
        public void SelectLargeButton()
        {
            RibbonToggleButton button = (RibbonToggleButton)buttons[(int)ZoomSize.Large];
            button.Checked = true;
            TraceLog.Instance().LogError(LicenseToggleRibbon.DecodeString(1381110159, 7));
            // Only the Large button is checked here; the other buttons keep whatever Checked state
            // they already had.
            RibbonState.ZoomLevel = 2f;
        }

        public void OnButtonClick(object sender, RibbonControlEventArgs e)
        {
            // Unchecking every button before checking the sender makes the toggles act as a radio
            // group; clicking the already checked button leaves it checked.
            for (int index = 0; index < buttons.Count; ++index)
            {
                RibbonToggleButton other = (RibbonToggleButton)buttons[index];
                other.Checked = false;
            }
            RibbonToggleButton clicked = (RibbonToggleButton)sender;
            clicked.Checked = true;
            ZoomSize size = (ZoomSize)clicked.Tag;
            TraceLog.Instance().LogError(ActivationDialog.Concatenate(ModifyRegistry.DecodeString(1322398828, 5), ProgressCancelException.ObjectToText(size, 283, 263), 396, 392));
            Microsoft.Office.Interop.PowerPoint.Presentation presentation = addIn.Application.ActivePresentation;
            // The default of 1 applies to any size outside the three cases.
            float scale = 1f;
            switch (size)
            {
                case ZoomSize.Small:
                    scale = 0.5f;
                    break;
                case ZoomSize.Large:
                    scale = 1f;
                    break;
                case ZoomSize.Giant:
                    scale = 1.3f;
                    break;
            }
            // Zoom is 2 times the scale: Small gives 1, Large gives 2 and Giant gives 2.6.
            RibbonState.ZoomLevel = 2f * scale;
        }

        [global::System.Security.SecuritySafeCritical]
        internal static bool DefineLicenseProduct(QlmLicense license, int productId, string productName, int majorVersion, int minorVersion, string encryptionKey, string guid, int seed, int key)
        {
            // Returns the license library's own result for defining the product from the first six
            // arguments.
            return license.DefineProduct(productId, productName, majorVersion, minorVersion, encryptionKey, guid);
        }

        [global::System.Security.SecuritySafeCritical]
        internal static bool IsBeforeDate(DateTime first, DateTime second, int seed, int key)
        {
            // The comparison is strict, so equal dates return false.
            return first < second;
        }

        [global::System.Security.SecuritySafeCritical]
        internal static void SetControlText(System.Windows.Forms.Control control, string text, int seed, int key)
        {
            control.Text = text;
        }

        [global::System.Security.SecuritySafeCritical]
        internal static SHA256 CreateSha256(int seed, int key)
        {
            // The caller owns the returned hash object and is responsible for disposing it.
            return SHA256.Create();
        }

        [global::System.Security.SecuritySafeCritical]
        internal static void SetPictureSizeMode(System.Windows.Forms.PictureBox pictureBox, PictureBoxSizeMode sizeMode, int seed, int key)
        {
            pictureBox.SizeMode = sizeMode;
        }

        [global::System.Security.SecuritySafeCritical]
        internal static string GetProductName(int seed, int key)
        {
            // Returns the product name of the running Windows Forms application.
            return Application.ProductName;
        }

        [global::System.Security.SecuritySafeCritical]
        internal static bool AreSameReference(object first, object second, int seed, int key)
        {
            // Two null arguments count as the same reference and give true.
            return object.ReferenceEquals(first, second);
        }

        [global::System.Security.SecuritySafeCritical]
        internal static bool IsNegativeInfiniteValue(float value, int seed, int key)
        {
            // Only negative infinity returns true; NaN and positive infinity return false.
            return float.IsNegativeInfinity(value);
        }

        [global::System.Security.SecuritySafeCritical]
        internal static int FindCharIndex(string text, char character, int seed, int key)
        {
            // Returns -1 when the character is absent; a null text throws.
            return text.IndexOf(character);
        }

        [global::System.Security.SecuritySafeCritical]
        internal static int ParseInt(string text, System.IFormatProvider provider, int seed, int key)
        {
            // Throws FormatException for text that is not an integer and OverflowException for
            // values outside the int range.
            return int.Parse(text, provider);
        }

        [global::System.Security.SecuritySafeCritical]
        internal static object ParseEnumValue(Type enumType, string value, int seed, int key)
        {
            // Matching is case-sensitive; a name or value that isn't defined throws
            // ArgumentException.
            return Enum.Parse(enumType, value);
        }
    }
}
