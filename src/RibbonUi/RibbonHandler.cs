/*
 * Handles a PowerPoint ribbon button: each click shows one shared file dialog and, if the dialog
 * helper returns OK and the active window's selection is shapes or text, logs and saves the chosen
 * file against every shape in the selection. The handler's state is one mutable struct holding the
 * dialog and the add-in, so the dialog is built once in the constructor and reused by every click.
 * Text it needs comes from DecodeString, which rebuilds an entry from a packed char table with a
 * repeating XOR key and caches it by record index. The static constructor fills those tables
 * before any instance or static member is used. The remaining static helpers forward straight to
 * framework calls and ignore their two trailing int arguments, except ReplaceOrJoin.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Tools.Ribbon;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using NorlaRix;
using NorlaRix.license;
using NorlaRix.powerpoint;
using NorlaRix.progress;

namespace RibbonUi
{
    internal sealed partial class RibbonHandler
    {
        /// <summary>
        /// Eight-char repeating XOR key for DecodeString, set last in the static constructor.
        /// </summary>
        private static readonly char[] Key;
        /// <summary>
        /// Packed records, each one char of record index, a low and a high length char, then that
        /// many key-masked payload chars.
        /// </summary>
        private static readonly char[] EncodedStrings;
        /// <summary>
        /// Cache of decoded strings by record index, so each record is unmasked at most once after
        /// its first successful decode.
        /// </summary>
        private static readonly string[] DecodedStrings;

        /// <summary>
        /// The model file dialog, reused for every click, and the add-in.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct ModelState
        {
            /// <summary>
            /// Built once in the constructor and passed to the dialog and file-name helpers on
            /// every click.
            /// </summary>
            internal OpenFileDialog Dialog;
            /// <summary>
            /// Source of the PowerPoint Application used to reach the active presentation and
            /// window.
            /// </summary>
            internal IxlarelAddIn AddIn;
        }

        /// <summary>
        /// Not readonly, so assignments such as this.state.Dialog = ... change the field itself,
        /// not a copy of the struct.
        /// </summary>
        private ModelState state;

        public RibbonHandler(IxlarelAddIn addIn)
        {
            // The same dialog is reused for every click, so it keeps its last selection between
            // clicks.
            this.state.Dialog = new OpenFileDialog();
            this.state.AddIn = addIn;
            // Passes the new dialog and a decoded string to IxlarelSlideMaster.SetDialogTitle
            // before any click can show the dialog.
            IxlarelSlideMaster.SetDialogTitle(this.state.Dialog, LazyStringDecoder.DecodeString(2030990716, 1), 251, 250);
        }

        public void BindButtonClick(RibbonButton button)
        {
            // Every call adds another subscription, so binding the same button twice makes one
            // click run OnButtonClick twice.
            button.Click += new RibbonControlEventHandler(this.OnButtonClick);
        }

        /// <summary>
        /// Stops at the first failed check: the dialog result, then the selection type. Only after
        /// both pass does it walk the shape range. With no shapes nothing is logged or saved.
        /// </summary>
        public void OnButtonClick(object sender, RibbonControlEventArgs e)
        {
            // Any result other than DialogResult.OK, such as Cancel, ends the click with no change
            // to the presentation.
            if (OfflineActivationDialog.ShowDialogResult(this.state.Dialog, 691, 693) != DialogResult.OK)
            {
                return;
            }
            // Only this object's Application is used below, to reach the active window. The
            // presentation itself is never read.
            PowerPoint.Presentation presentation = this.state.AddIn.Application.ActivePresentation;
            // Only shape and text selections have a shape range; any other selection changes nothing.
            PowerPoint.PpSelectionType selectionType = presentation.Application.ActiveWindow.Selection.Type;
            // For example, a slide-sorter selection of whole slides fails both tests and returns
            // here.
            if (selectionType != PowerPoint.PpSelectionType.ppSelectionShapes && selectionType != PowerPoint.PpSelectionType.ppSelectionText)
            {
                return;
            }
            // Read again from the window, not reused from the earlier Selection call, so it
            // reflects the selection at this moment.
            PowerPoint.ShapeRange shapes = presentation.Application.ActiveWindow.Selection.ShapeRange;
            foreach (PowerPoint.Shape shape in shapes)
            {
                // Passes LogError the output of SizeSetter.ConcatStrings over decoded text, the
                // shape name, another decoded string and the dialog's file name. The file name is
                // looked up again on every pass through the loop.
                TraceLog.Instance().LogError(SizeSetter.ConcatStrings(ProgressManager.DecryptString(41555709, 8), shape.Name, DecodeString(1497726788, 4), DataValidator.GetSelectedFileName(this.state.Dialog, 604, 554), 529, 550));
                // Hands each shape in the range, with the file name from the dialog, to
                // CustomXmlStore.SaveModelFile, so one click saves once per selected shape.
                CustomXmlStore.SaveModelFile(shape, DataValidator.GetSelectedFileName(this.state.Dialog, 898, 1012));
            }
        }

        /// <summary>
        /// Runs once, before the first instance is made or any static member is used. DecodeString
        /// therefore always finds the three tables filled, even when called from the instance
        /// constructor.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        static RibbonHandler()
        {
            // Called before the tables below are assigned, so it runs while Key, EncodedStrings
            // and DecodedStrings are still null.
            Bootstrap.Initialize();
            // Record indices run from 0 through 82 in order, and each record's two length chars
            // give how many payload chars follow it.
            EncodedStrings = new char[]{'\0', '\u0001', '\0', '☇', '\u0001', '&', '\0', 'സ', 'ƿ', 'ᗓ', '\u17EA', '㦯', '㎧', '㚳', '☲', 'ൺ', 'Ǔ', 'ᖦ', '៥', '㦭', '㏑', '㛛', '☴', 'ഀ', 'ǆ', 'ᗔ', '\u17FF', '㦤', '㏐', '㛂', '♃', '൮', 'ǋ', 'ᖤ', 'ភ', '㦬', '㏓', '㛃', '☰', '൲', 'ǈ', 'ᖤ', '០', '㧘', '㏯', '\u0002', '\u000C', '\0', 'ǒ', 'ᖰ', 'ស', '㧝', '㏑', '㚷', '♄', 'ഇ', 'Ƭ', 'ᗣ', '៨', '㦼', '\u0003', '\u000E', '\0', 'ᖼ', '៲', '㧌', '㏠', '㚓', '♳', 'ദ', 'Ɛ', 'ᗤ', 'ិ', '㧊', '㏷', '㚄', '☺', '\u0004', '!', '\0', 'គ', '㧮', '㏷', '㚅', '♥', 'ഭ', 'Ɗ', 'ᗱ', 'ឦ', '㧵', '㏽', '㚘', '☠', 'ഏ', 'Ƒ', 'ᗱ', 'ា', '㧹', '㏶', '㛖', '♷', 'പ', 'Ɗ', 'ᗸ', '៲', '㧵', '㏡', '㚅', '♵', 'ദ', 'ƍ', 'ᖪ', '៲', '\u0005', '\r', '\0', '㧰', '㏻', '㚘', '♫', 'ഏ', 'Ɵ', 'ᗲ', 'ិ', '㧰', '㏍', '㚴', '♵', 'ഺ', '\u0006', '\u0006', '\0', '㏰', '㚃', '♹', 'പ', 'Ɛ', 'ᗷ', '\u0007', '\u0008', '\0', '㚵', '♯', 'ഭ', 'ƍ', 'ᗹ', 'ា', '㧹', '㏠', '\u0008', '\u0012', '\0', '♔', 'ഫ', 'Ɵ', 'ᗾ', 'ឹ', '㧯', '㎾', '㛖', '♮', 'ബ', 'Ɗ', 'ᖰ', 'ឦ', '㧳', '㏶', '㚗', '♹', 'ൢ', '\t', '\u000B', '\0', 'ഀ', 'Ƒ', 'ᗥ', 'ហ', '㧵', '㏷', '㚄', '☠', '\u0D0D', 'ƛ', 'ᗧ', '\n', '\u000E', '\0', 'ƿ', 'ᗓ', 'ឆ', '㧵', '㏄', '㚷', '♔', 'പ', 'Ʊ', 'ᗞ', 'ឍ', '㧗', '㏗', '㚯', '\u000B', '\u0019', '\0', 'ᗤ', 'ិ', '㧤', '㏦', '㚴', '♯', '഻', 'ơ', 'ᗑ', 'ឱ', '㧨', '㏻', '㚀', '♡', 'ഷ', 'Ɨ', 'ᗿ', 'ូ', '㧎', '㏷', '㚇', '♵', 'ദ', 'ƍ', 'ᗤ', '\u000C', '\u0006', '\0', 'ើ', '㧽', '㏰', '㚓', '♬', '൰', '\r', '\u0006', '\0', '㧰', '㏳', '㚔', '♥', 'യ', 'Ǐ', '\u000E', '\u001D', '\0', '㏂', '㚄', '♥', 'ര', 'ƛ', 'ᗾ', 'ឦ', '㧹', '㎡', '㚲', '☠', 'ഌ', 'Ƙ', 'ᗶ', 'ើ', '㧵', '㏼', '㚓', '☠', 'ം', 'Ɲ', 'ᗤ', 'ុ', '㧪', '㏳', '㚂', '♩', 'ബ', 'Ɛ', '\u000F', '\t', '\0', '㚣', '♳', 'ദ', 'ƌ', 'ᗕ', 'ឿ', '㧽', '㏻', '㚚', '\u0010', '\u000F', '\0', '♁', 'ഠ', 'Ɗ', 'ᗹ', 'ឤ', '㧽', '㏦', '㚓', '☠', 'ഌ', 'Ɛ', 'ᗼ', 'ុ', '㧲', '㏷', '\u0011', '\u0001', '\0', '൮', '\u0012', '\u0010', '\0', 'ƿ', 'ᗳ', 'ឦ', '㧵', '㏤', '㚗', '♴', 'ദ', 'ƚ', 'ᖰ', 'ស', '㧳', '㏶', '㚓', '☠', '൫', '\u0013', '$', '\0', 'ᗉ', 'ួ', '㧩', '㎲', '㚗', '♲', 'ദ', 'Ǟ', 'ᗢ', 'ឧ', '㧲', '㏼', '㚟', '♮', 'ത', 'Ǟ', 'ᗀ', 'ហ', '㧹', '㏡', '㚓', '♮', 'ഷ', 'ƛ', 'ᖣ', 'ព', '㦼', '㏤', '㚓', '♲', 'ര', 'Ɨ', 'ᗿ', 'ូ', '㦦', '㎲', '\u0014', '\u0005', '\0', 'ញ', '㦱', '㏏', '㛜', '☤', '\u0015', '\u001A', '\0', '㧥', '㏫', '㚏', '♹', '൮', 'Ƴ', 'ᗝ', '\u17FF', '㧸', '㏶', '㛖', '♈', 'ഋ', 'Ǆ', 'ᗽ', 'ឿ', '㦦', '㏡', '㚅', '☠', 'ഥ', 'Ƙ', 'ᗶ', '\u17B4', '㧺', '㏴', '\u0016', '\u0001', '\0', '㎼', '\u0017', '#', '\0', '㚥', '♏', 'അ', 'ƪ', 'ᗇ', 'ន', '㧎', '㏗', '㚪', '♐', 'റ', 'ƛ', 'ᗣ', 'ិ', '㧲', '㏦', '㚓', '☳', 'ഇ', 'Ǟ', 'ᗜ', 'ឞ', '㧟', '㏎', '㚦', '♲', 'ദ', 'ƍ', 'ᗵ', 'ូ', '㧨', '㏷', '㛅', '♄', 'ട', '\u0018', '$', '\0', '♨', 'ഷ', 'Ɗ', 'ᗠ', '៨', '㦳', '㎽', '㚃', '♰', 'ധ', 'Ɵ', 'ᗤ', 'ិ', '㦲', '㏢', '㚄', '♥', 'ര', 'ƛ', 'ᗾ', 'ឦ', '㧹', '㎡', '㚒', '☮', 'ഠ', 'Ƒ', 'ᗽ', '\u17FD', '㧪', '㏷', '㚄', '♳', 'പ', 'Ƒ', 'ᗾ', '\u0019', '\u001B', '\0', 'ഠ', 'Ɩ', 'ᗵ', 'ឱ', '㧷', '㎲', '㚚', '♯', 'ത', 'Ǆ', 'ᖰ', 'ឱ', '㧩', '㏠', '㚄', '♥', 'ഭ', 'Ɗ', 'ᗏ', 'ឤ', '㧹', '㏠', '㚅', '♩', 'ബ', 'Ɛ', 'ᖭ', '\u001A', '\u0007', '\0', 'ǎ', 'ᖾ', '២', '㦲', '㎢', '㛘', '☰', '\u001B', '\r', '\0', 'ᗟ', 'ឧ', '㧨', '㏢', '㚃', '♴', 'ൣ', 'Ǝ', 'ᗱ', 'ឦ', '㧴', '㎨', '㛖', '\u001C', '\u0015', '\0', 'ន', '㧺', '㏦', '㚓', '♲', 'ഓ', 'ƌ', 'ᗵ', 'ឡ', '㧹', '㏼', '㚂', '♡', 'ഷ', 'Ɨ', 'ᗿ', 'ូ', '㧓', '㏢', '㚓', '♮', '\u001D', '\u0007', '\0', '㧪', '㏷', '㚄', '♳', 'പ', 'Ƒ', 'ᗾ', '\u001E', '"', '\0', '㏗', '㚎', '♣', 'ദ', 'Ǝ', 'ᗤ', 'ុ', '㧳', '㏼', '㛖', '♩', 'ഭ', 'Ǟ', 'ᗠ', 'ហ', '㧳', '㏵', '㚄', '♥', 'ര', 'ƍ', 'ᖰ', 'ឰ', '㧽', '㏠', '㛖', '♴', 'ഫ', 'ƌ', 'ᗵ', 'ឳ', '㧸', '㎨', '㛖', '\u001F', '\r', '\0', '㚛', '♂', 'ശ', 'Ɗ', 'ᗤ', 'ួ', '㧲', '㏑', '㚗', '♮', 'ഠ', 'ƛ', 'ᗼ', ' ', '\n', '\0', '♝', 'ൣ', 'ƍ', 'ᗵ', 'ឦ', '㦼', '㏦', '㚙', '☠', 'ഘ', '!', '\u0005', '\0', 'വ', 'Ɵ', 'ᗼ', 'ឧ', '㧹', '"', '\u0007', '\0', 'Ǟ', 'ᗶ', 'ុ', '㧰', '㏷', '㛌', '☠', '#', '\u0008', '\0', 'ᗴ', 'ុ', '㧯', '㏳', '㚔', '♬', 'ദ', 'ƚ', '$', '\u0001', '\0', '\u17EE', '%', '$', '\0', '㧟', '㏳', '㚘', '♠', 'ഷ', 'Ǟ', 'ᗣ', 'ិ', '㧨', '㎲', '㚕', '♵', 'ര', 'Ɗ', 'ᗿ', 'ឿ', '㦼', '㏪', '㚛', '♬', 'ൣ', 'Ǝ', 'ᗱ', 'ហ', '㧨', '㎨', '㛖', '♸', 'മ', 'ƒ', 'ᗏ', 'ា', '㧽', '㏦', '㚗', '☽', '&', '\u0001', '\0', '㎨', '\'', '\u0010', '\0', '㚦', '♲', 'ദ', 'ƍ', 'ᗵ', 'ូ', '㧨', '㏷', '㛅', '♄', 'ആ', 'Ɛ', 'ᗷ', 'ុ', '㧲', '㏷', '(', '\u001B', '\0', '♃', 'ബ', 'Ƌ', 'ᗼ', 'ា', '㧲', '㎵', '㚂', '☠', 'ദ', 'Ɔ', 'ᗠ', 'ួ', '㧮', '㏦', '㛖', '♴', 'ഫ', 'ƛ', 'ᖰ', 'ឡ', '㧰', '㏻', '㚒', '♥', '൹', 'Ǟ', ')', '\u0011', '\0', 'ആ', 'Ɔ', 'ᗠ', 'ួ', '㧮', '㏦', '㚟', '♮', 'ത', 'Ǟ', 'ᗼ', 'ឳ', '㧥', '㏽', '㚃', '♴', 'ൣ', '*', '\u0006', '\0', 'ƭ', 'ᗼ', 'ុ', '㧸', '㏷', '㛖', '+', '\u001E', '\0', 'ᗕ', 'ឪ', '㧿', '㏷', '㚆', '♴', 'പ', 'Ƒ', 'ᗾ', '៲', '㧵', '㏼', '㛖', '♒', 'ദ', 'ƍ', 'ᗵ', 'ឦ', '㧈', '㏷', '㚎', '♴', 'ഐ', 'Ɩ', 'ᗱ', 'ា', '㧳', '㏥', '㛌', '☠', ',', '\t', '\0', 'ខ', '㧓', '㏔', '㚢', '♗', 'ം', 'Ƭ', 'ᗕ', 'ណ', '-', '\u0012', '\0', '㧏', '㏻', '㚒', '♥', 'ൣ', 'Ɯ', 'ᗩ', '៲', '㧏', '㏻', '㚒', '♥', '൫', 'ƶ', 'ᗱ', 'ើ', '㧺', '㎻', '.', '\u0002', '\0', '㎠', '㛆', '/', '\u0002', '\0', '㛀', '☰', '0', '\u0005', '\0', '♎', 'ബ', 'Ǟ', 'ᖣ', 'ព', '1', '\u0001', '\0', '൳', '2', '%', '\0', 'ƿ', 'ᗽ', 'ួ', '㧩', '㏼', '㚂', '☠', 'ബ', 'Ƙ', 'ᖰ', 'អ', '㧮', '㏷', '㚒', '♥', 'ഥ', 'Ɨ', 'ᗾ', 'ិ', '㧸', '㎲', '㚓', '♸', 'ഷ', 'ƌ', 'ᗥ', 'ា', '㧹', '㎲', '㚀', '♡', 'യ', 'Ƌ', 'ᗵ', 'ឡ', '㦦', '㎲', '3', '\u0003', '\0', 'ᗜ', 'ួ', '㧫', '4', '\u0003', '\0', '\u17FF', '㦯', '㎢', '5', '\u0012', '\0', '㦮', '㎢', '㛖', '☭', 'ൣ', 'ƭ', 'ᗽ', 'ឳ', '㧰', '㏾', '㛖', '♐', 'ബ', 'Ǝ', 'ᖽ', 'ួ', '㧩', '㏦', '6', '\r', '\0', '㏁', '㚛', '♡', 'യ', 'ƒ', 'ᖰ', 'អ', '㧳', '㏢', '㛖', '♯', 'ശ', 'Ɗ', '7', '\u000C', '\0', '㚾', '♵', 'ത', 'ƛ', 'ᖰ', 'អ', '㧳', '㏢', '㛛', '♯', 'ശ', 'Ɗ', '8', '\u0015', '\0', '♚', '൮', 'ƺ', 'ᗵ', 'អ', '㧨', '㏺', '㛖', '♯', 'ഭ', 'Ǟ', 'ᗤ', 'ឺ', '㧹', '㎲', '㚅', '♨', 'ഢ', 'Ǝ', 'ᗵ', '៲', '9', '\u0004', '\0', 'ഷ', 'Ɵ', 'ᗲ', '៣', ':', '\u0006', '\0', 'ƙ', 'ᗢ', 'ួ', '㧩', '㏢', '㛄', ';', '\n', '\0', 'ᗀ', 'ហ', '㧳', '㏢', '㚓', '♲', 'ഷ', 'Ɨ', 'ᗵ', 'ឡ', '<', '7', '\0', 'ខ', '㧹', '㏦', '㛖', '♴', 'ഫ', 'ƛ', 'ᖰ', 'ិ', '㧤', '㏦', '㚄', '♵', 'ധ', 'ƛ', 'ᖰ', 'ឤ', '㧽', '㏾', '㚃', '♥', 'ര', 'Ǟ', 'ᗶ', 'ួ', '㧮', '㎲', '㚂', '♨', 'ദ', 'Ǟ', 'ᗣ', 'ិ', '㧰', '㏷', '㚕', '♴', 'ദ', 'ƚ', 'ᖰ', 'ួ', '㧾', '㏸', '㚓', '♣', 'ഷ', 'Ǟ', 'ᗿ', 'ូ', '㦼', '㏡', '㚚', '♩', 'ധ', 'ƛ', '=', '\u0097', '\0', '㧏', '㏷', '㚂', '☠', 'ഷ', 'Ɩ', 'ᗵ', '៲', '㧆', '㎿', '㚒', '♥', 'ള', 'Ɗ', 'ᗸ', '៲', '㧺', '㏽', '㚄', '☠', 'ഷ', 'Ɩ', 'ᗵ', '៲', '㧯', '㏷', '㚚', '♥', 'ഠ', 'Ɗ', 'ᗵ', 'ា', '㦼', '㏽', '㚔', '♪', 'ദ', 'Ɲ', 'ᗤ', '៲', '㧳', '㏼', '㛖', '♴', 'ഫ', 'ƛ', 'ᖰ', 'ឡ', '㧰', '㏻', '㚒', '♥', '൭', 'Ǟ', 'ᗀ', 'ួ', '㧯', '㏻', '㚂', '♩', 'വ', 'ƛ', 'ᖰ', '\u17FA', '㦷', '㎻', '㛖', '♶', 'ഢ', 'ƒ', 'ᗥ', 'ិ', '㧯', '㎲', '㚁', '♩', 'യ', 'ƒ', 'ᖰ', 'ឰ', '㧮', '㏻', '㚘', '♧', 'ൣ', 'Ƒ', 'ᗲ', 'ី', '㧹', '㏱', '㚂', '☠', 'ബ', 'Ƌ', 'ᗤ', '៲', '㧳', '㏴', '㛖', '♳', 'ഠ', 'ƌ', 'ᗵ', 'ិ', '㧲', '㎼', '㛖', '♎', 'ദ', 'ƙ', 'ᗱ', 'ឦ', '㧵', '㏤', '㚓', '☠', '൫', 'Ǔ', 'ᖹ', '៲', '㧫', '㏻', '㚚', '♬', 'ൣ', 'ƍ', 'ᗵ', 'ឦ', '㦼', '㎲', '㚙', '♢', 'ഩ', 'ƛ', 'ᗳ', 'ឦ', '㦼', '㏰', '㚗', '♣', 'ന', 'Ǟ', 'ᗹ', 'ូ', '㦼', '㏡', '㚕', '♥', 'ഭ', 'ƛ', 'ᖾ', '>', '\u0006', '\0', '㏵', '㚄', '♯', 'ശ', 'Ǝ', 'ᖤ', '?', '\u0010', '\0', '㚥', '♨', 'ഢ', 'Ǝ', 'ᗵ', '៲', '㧌', '㏠', '㚙', '♰', 'ദ', 'ƌ', 'ᗤ', 'ុ', '㧹', '㏡', '@', '\r', '\0', '♳', 'ഡ', 'ƺ', 'ᗹ', 'ឡ', '㧬', '㏾', '㚗', '♹', 'എ', 'Ƒ', 'ᗴ', 'ិ', 'A', '-', '\0', 'ഐ', 'ƛ', 'ᗤ', '៲', '㧨', '㏺', '㚓', '☠', 'ല', 'Ƌ', 'ᗱ', 'ើ', '㧵', '㏦', '㚏', '☠', 'യ', 'ƛ', 'ᗦ', 'ិ', '㧰', '㎲', '㚙', '♦', 'ൣ', 'Ƈ', 'ᗿ', 'ឧ', '㧮', '㎲', '㛅', '♄', 'ൣ', 'Ǝ', 'ᗢ', 'ិ', '㧯', '㏷', '㚘', '♴', 'ഢ', 'Ɗ', 'ᗹ', 'ួ', '㧲', 'B', '\u0011', '\0', 'ƨ', 'ᗹ', 'ិ', '㧫', '㎲', '㚦', '♲', 'ദ', 'ƍ', 'ᗵ', 'ូ', '㧨', '㏳', '㚂', '♩', 'ബ', 'Ɛ', 'C', '\u0089', '\0', 'ᗓ', 'ឺ', '㧹', '㏱', '㚝', '♩', 'ഭ', 'ƙ', 'ᖰ', 'ឦ', '㧴', '㏻', '㚅', '☠', 'ഡ', 'Ƒ', 'ᗨ', '៲', '㧫', '㏻', '㚚', '♬', 'ൣ', 'Ɵ', 'ᗥ', 'ឦ', '㧳', '㏡', '㚕', '♡', 'യ', 'ƛ', 'ᖰ', 'ឦ', '㧴', '㏷', '㛖', '♯', 'ഡ', 'Ɣ', 'ᗵ', 'ឱ', '㧨', '㏡', '㛖', '♷', 'ഫ', 'ƛ', 'ᗾ', '៲', '㧨', '㏺', '㚓', '♹', 'ൣ', 'Ɠ', 'ᗿ', 'ឤ', '㧹', '㎲', '㚟', '♮', 'ൣ', 'Ƥ', 'ᖽ', 'ា', '㧹', '㏢', '㚂', '♨', 'ൣ', 'ƍ', 'ᗿ', '៲', '㧨', '㏺', '㚓', '♹', 'ൣ', 'Ɵ', 'ᗠ', 'អ', '㧹', '㏳', '㚄', '☠', 'ഢ', 'Ɗ', 'ᖰ', 'ឡ', '㧽', '㏿', '㚓', '☠', 'ള', 'Ƒ', 'ᗣ', 'ុ', '㧨', '㏻', '㚙', '♮', 'ൣ', 'Ɨ', 'ᗾ', '៲', '㦯', '㏖', '㛖', '♡', 'ര', 'Ǟ', 'ᗀ', 'ួ', '㧫', '㏷', '㚄', '♐', 'ബ', 'Ɨ', 'ᗾ', 'ឦ', '㦼', '㏴', '㚟', '♥', 'യ', 'ƚ', 'ᖰ', 'ួ', '㧺', '㎲', '㚀', '♩', 'ദ', 'Ɖ', 'ᖾ', 'D', '\u0007', '\0', 'ឰ', '㧩', '㏦', '㚂', '♯', 'ഭ', 'Ǌ', 'E', '\u000B', '\0', '㦯', '㏖', '㛖', '♓', 'ദ', 'Ɗ', 'ᗤ', 'ុ', '㧲', '㏵', '㚅', 'F', '\u0012', '\0', '㏓', '㚂', '♴', 'ഢ', 'Ɲ', 'ᗸ', '៲', '㧏', '㏦', '㚓', '♲', 'ദ', 'Ƒ', 'ᖰ', 'គ', '㧽', '㏻', '㚄', 'G', '\u000B', '\0', '㚔', '♴', 'ഭ', 'Ǎ', 'ᗴ', 'ន', '㧱', '㏽', '㚃', '♮', 'ഷ', 'H', '\n', '\0', '☳', 'ഇ', 'ƍ', 'ᗵ', 'ឦ', '㧨', '㏻', '㚘', '♧', 'ര', 'I', '\u000E', '\0', 'ഀ', 'Ɵ', 'ᗽ', 'ិ', '㧮', '㏳', '㚥', '♥', 'ഷ', 'Ɗ', 'ᗹ', 'ូ', '㧻', '㏡', 'J', '\u0002', '\0', 'ƻ', 'ᖡ', 'K', '\t', '\0', 'ᗕ', 'ឪ', '㧨', '㏠', '㚃', '♤', 'ദ', 'ǎ', 'ᖢ', 'L', '\t', '\0', 'ភ', '㧤', '㏦', '㚄', '♵', 'ധ', 'ƛ', 'ᖠ', '៥', 'M', '\u0012', '\0', '㧕', '㏱', '㚙', '♮', 'ജ', 'ƻ', 'ᗨ', 'ឦ', '㧮', '㏧', '㚒', '♥', 'ജ', 'Ǎ', 'ᖢ', 'ឪ', '㦯', '㎠', 'N', '\u000C', '\0', '㏃', '㚃', '♡', 'യ', 'Ɨ', 'ᗤ', 'ឫ', '㧐', '㏷', '㚀', '♥', 'യ', 'O', '\u0006', '\0', '㚢', '♯', 'ത', 'ƙ', 'ᗼ', 'ិ', 'P', '\u0002', '\0', '♚', '൰', 'Q', '\u0008', '\0', 'ങ', 'ƚ', 'ᗵ', 'អ', '㧨', '㏺', '㛛', '☵', 'R', '\u0007', '\0', 'Ƥ', 'ᗴ', 'ិ', '㧬', '㏦', '㚞', '☴'};
            // One cache slot per record index. Each index read from EncodedStrings must be below
            // 83.
            DecodedStrings = new string[83];
            // Key.Length is 8, so DecodeString's key position wraps every eight chars.
            Key = new char[] { '☀', 'ൃ', 'Ǿ', 'ᖐ', '្', '㦜', '㎒', '㛶' };
        }

        /// <summary>
        /// Finds the record from the two ints, returns the cached string if there is one, and
        /// otherwise unmasks the payload and stores it. The same token and salt always reach the
        /// same record, so repeat calls return the cached instance.
        /// </summary>
        internal static string DecodeString(int token, int salt)
        {
            // Both arguments are XORed with a fixed constant. Only combinations that land on the
            // first char of a record give a valid index and length.
            int offset = token ^ 1497726413 ^ salt;
            int index = EncodedStrings[offset];
            string cached = DecodedStrings[index];
            if (cached != null)
            {
                return cached;
            }
            // The length spans two chars, high part second. A high char of 0 and a low char of 12
            // give a length of 12.
            int length = (EncodedStrings[offset + 2] << 16) + EncodedStrings[offset + 1];
            char[] chars = new char[length];
            // Skips the index char and the two length chars so that offset points at the first
            // payload char.
            offset += 3;
            for (int i = 0; i < length; i++)
            {
                // The key position starts at the record index. For index 3, char 0 uses Key[3] and
                // char 5 uses Key[(5+3)%8] = Key[0].
                chars[i] = (char)(EncodedStrings[offset + i] ^ Key[(i + index) % Key.Length]);
            }
            string result = new string(chars);
            // Stored only after the whole payload is unmasked, so no partly built string is put in
            // the cache.
            DecodedStrings[index] = result;
            return result;
        }

        [System.Security.SecuritySafeCritical]
        internal static void CloseReader(TextReader reader, int first, int second)
        {
            reader.Close();
        }

        [System.Security.SecuritySafeCritical]
        internal static void SetControlFont(Control control, System.Drawing.Font font, int first, int second)
        {
            control.Font = font;
        }

        [System.Security.SecuritySafeCritical]
        internal static void SetPictureImage(PictureBox pictureBox, System.Drawing.Image image, int first, int second)
        {
            pictureBox.Image = image;
        }

        [System.Security.SecuritySafeCritical]
        internal static string ReplaceOrJoin(string text, string oldValue, string newValue, int first, int second)
        {
            if ((second ^ first) == 4)
            {
                return text + oldValue + newValue;
            }
            return text.Replace(oldValue, newValue);
        }

        [System.Security.SecuritySafeCritical]
        internal static string ConcatStrings(string[] parts, int first, int second)
        {
            return string.Concat(parts);
        }

        [System.Security.SecuritySafeCritical]
        internal static IntPtr ToIntPtr(int value, int first, int second)
        {
            return (IntPtr)value;
        }

        [System.Security.SecuritySafeCritical]
        internal static string GetDirectoryName(FileInfo file, int first, int second)
        {
            return file.DirectoryName;
        }

        [System.Security.SecuritySafeCritical]
        internal static CallSiteBinder CreateConvertBinder(CSharpBinderFlags flags, Type type, Type context, int first, int second)
        {
            return Microsoft.CSharp.RuntimeBinder.Binder.Convert(flags, type, context);
        }

        [System.Security.SecuritySafeCritical]
        internal static MethodInfo FindMethod(Type type, string name, BindingFlags flags, int first, int second)
        {
            return type.GetMethod(name, flags);
        }

        [System.Security.SecuritySafeCritical]
        internal static object InvokeMethod(Type type, string name, BindingFlags flags, System.Reflection.Binder binder, object target, object[] args, int first, int second)
        {
            return type.InvokeMember(name, flags, binder, target, args);
        }
    }
}
