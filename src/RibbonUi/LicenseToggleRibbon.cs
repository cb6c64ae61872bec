/*
 * Wires a ribbon toggle button to a handler that stores 1 or 0 in RibbonState.AutoScale, following
 * the button's Checked state. The handler then logs a line through TraceLog. The add-in passed to
 * the constructor is kept in a private struct field.
 */
namespace RibbonUi {
    using System;
    using System.Windows.Forms;

    internal sealed partial class LicenseToggleRibbon {

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct ToggleState {
            internal NorlaRix.IxlarelAddIn AddIn;
        }

        /// <summary>
        /// This is a mutable struct field, so it is assigned through this.state; a change made to a
        /// local copy would not reach the object.
        /// </summary>
        private ToggleState state;

        /// <summary>
        /// The table behind these records is not part of the source, so nothing is decoded: each
        /// record gives a placeholder made of the hex digits of its position.
        /// </summary>
        internal static string DecodeString(int token, int salt) {
            // For example, token 26 and salt 8 give 26 XOR 8, which is 18, returned as the hex
            // string "12".
            return (token ^ salt).ToString("x");
        }

        public LicenseToggleRibbon(NorlaRix.IxlarelAddIn addIn) {
            this.state.AddIn = addIn;
        }

        public bool HookToggleClick(Microsoft.Office.Tools.Ribbon.RibbonToggleButton toggleButton)
        {
            toggleButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(OnToggleClick);
            // Always reports true. Each call adds the handler again, so hooking the same button
            // twice runs OnToggleClick twice per click.
            return true;
        }

        public void OnToggleClick(System.Object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            Microsoft.Office.Tools.Ribbon.RibbonToggleButton toggleButton = (Microsoft.Office.Tools.Ribbon.RibbonToggleButton)sender;
            if (toggleButton.Checked)
            {
                RibbonState.AutoScale = 1;
                TraceLog.Instance().LogError(NorlaRix.license.ActivationDialog.Concatenate(NorlaRix.registry.ModifyRegistry.DecodeString(1322399263, 8), NorlaRix.registry.ModifyRegistry.DecodeString(1322399336, 8), 803, 807));
            }
            else
            {
                RibbonState.AutoScale = 0;
                TraceLog.Instance().LogError(NorlaRix.license.ActivationDialog.Concatenate(NorlaRix.registry.ModifyRegistry.DecodeString(1322399263, 8), RibbonHandler.DecodeString(1497726802, 8), 803, 807));
            }
        }
    }
}
