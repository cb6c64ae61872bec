/*
 * Exposes a set of bitmaps stored in the assembly's resources, plus small forwarding helpers for
 * WinForms controls, string formatting and AppDomain data. Every bitmap getter follows one path:
 * it computes a resource key, then hands the lazily created ResourceManager, the key and the
 * shared culture field to Globals.GetResourceObject, and casts the returned object to Bitmap. The
 * static constructor runs Bootstrap.Initialize before any static member of the class is first
 * touched, so that call comes before every lookup. The culture is static state shared by all
 * getters, so setting Culture changes the culture every later lookup uses.
 */
namespace RibbonUi {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The class is internal and sealed and holds only static state, so every caller in the
    /// assembly shares one resource manager and one culture setting.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal sealed class ImageResources {
        
        /// <summary>
        /// Stays null until ResourceManager is first read. From then on it holds the single manager
        /// that every bitmap getter reuses, so the resource set is opened once rather than once per
        /// call.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default. The getters pass this field directly as the culture argument, so a
        /// value set through Culture reaches every later lookup and no per-call culture can be
        /// given.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Nothing in the class needs an instance, since all members are static. The constructor
        /// has no body, so creating an instance sets up nothing.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ImageResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            // The getter builds the manager on its first call and returns the stored one on every
            // later call, so the base name and assembly below are fixed for the life of the
            // process.
            get {
                // A reference check rather than ==, so only a truly unset field causes a new
                // manager to be built.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name "RibbonUi.ImageResources" together with this class's own
                    // assembly decides which embedded .resources set is searched. If either
                    // changes, every bitmap lookup searches a different resource set.
                    global::System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager("RibbonUi.ImageResources", typeof(ImageResources).Assembly);
                    // Building into a local first and then storing means the field is only
                    // assigned once the constructor call has returned a complete manager.
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Reads and writes the same static field the getters use. A value written here is seen by
        /// every later bitmap call from any caller, not just by the code that set it.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // No check is made, so null is accepted and goes back to the default culture argument
            // for later lookups.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each getter makes a new lookup on every call, because this class keeps no bitmap cache.
        /// The key is computed before the lookup by a helper on another type, and the last two
        /// integers go unchanged to GetResourceObject. If the returned object is null, the cast
        /// yields null. If it is some other type, the cast throws InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource01() {
            // The ResourceManager property is read here and not the field, so the lazy creation
            // above runs on the first bitmap request if nothing else has touched it yet.
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725908, 6), resourceCulture, 541, 628);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        /// Same lookup-and-cast pattern as BitmapResource01. Only the helper that produces the key
        /// and the integer arguments differ, and the getters from here to BitmapResource52 work the
        /// same way.
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource02() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989772, 5), resourceCulture, 711, 686);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource03() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.registry.ModifyRegistry.DecodeString(1322399090, 5), resourceCulture, 635, 530);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource04() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LicenseToggleRibbon.DecodeString(1381110491, 8), resourceCulture, 408, 497);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource05() {
            // This getter and every fifth one after it compute the key with
            // ProgressManager.DecryptString, not a DecodeString method. The lookup and cast that
            // follow are the same.
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.progress.ProgressManager.DecryptString(41554935, 2), resourceCulture, 1020, 917);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource06() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725922, 3), resourceCulture, 893, 788);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource07() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989761, 1), resourceCulture, 124, 21);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource08() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.registry.ModifyRegistry.DecodeString(1322399045, 3), resourceCulture, 359, 270);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource09() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030990535, 4), resourceCulture, 177, 216);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource10() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.progress.ProgressManager.DecryptString(41554894, 0), resourceCulture, 66, 43);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource11() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725941, 5), resourceCulture, 514, 619);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource12() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989780, 5), resourceCulture, 963, 938);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource13() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.registry.ModifyRegistry.DecodeString(1322399740, 4), resourceCulture, 530, 635);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource14() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LicenseToggleRibbon.DecodeString(1381110476, 8), resourceCulture, 93, 52);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource15() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.progress.ProgressManager.DecryptString(41554883, 8), resourceCulture, 939, 962);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource16() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725838, 1), resourceCulture, 181, 220);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource17() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989807, 3), resourceCulture, 385, 488);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource18() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.registry.ModifyRegistry.DecodeString(1322399061, 7), resourceCulture, 793, 880);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource19() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LicenseToggleRibbon.DecodeString(1381110472, 0), resourceCulture, 250, 147);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource20() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.progress.ProgressManager.DecryptString(41554907, 4), resourceCulture, 661, 764);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource21() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725827, 0), resourceCulture, 581, 556);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource22() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989795, 3), resourceCulture, 893, 788);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource23() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.registry.ModifyRegistry.DecodeString(1322400429, 3), resourceCulture, 517, 620);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource24() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LicenseToggleRibbon.DecodeString(1381110516, 8), resourceCulture, 839, 814);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource25() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.progress.ProgressManager.DecryptString(41554903, 4), resourceCulture, 363, 258);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource26() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725847, 0), resourceCulture, 986, 947);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource27() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989815, 3), resourceCulture, 68, 45);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource28() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.registry.ModifyRegistry.DecodeString(1322400440, 2), resourceCulture, 525, 612);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource29() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LicenseToggleRibbon.DecodeString(1381110504, 8), resourceCulture, 355, 266);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource30() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.progress.ProgressManager.DecryptString(41554489, 6), resourceCulture, 392, 481);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource31() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725857, 3), resourceCulture, 763, 658);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource32() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989571, 1), resourceCulture, 76, 37);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource33() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.registry.ModifyRegistry.DecodeString(1322400434, 5), resourceCulture, 156, 245);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource34() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LicenseToggleRibbon.DecodeString(1381110291, 6), resourceCulture, 111, 6);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource35() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.progress.ProgressManager.DecryptString(41554443, 7), resourceCulture, 502, 415);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource36() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725878, 5), resourceCulture, 816, 857);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource37() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989595, 8), resourceCulture, 615, 526);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource38() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.registry.ModifyRegistry.DecodeString(1322400384, 2), resourceCulture, 226, 139);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource39() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LicenseToggleRibbon.DecodeString(1381110299, 2), resourceCulture, 695, 734);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource40() {
            // BitmapResource40 and BitmapResource45 pass the same first integer to DecryptString
            // but different second integers. So when the key calls are edited, both arguments have
            // to be kept together.
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.progress.ProgressManager.DecryptString(41554460, 0), resourceCulture, 915, 1018);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource41() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725762, 8), resourceCulture, 640, 745);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource42() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989605, 0), resourceCulture, 397, 484);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource43() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.registry.ModifyRegistry.DecodeString(1322400415, 4), resourceCulture, 867, 778);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource44() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LicenseToggleRibbon.DecodeString(1381110275, 1), resourceCulture, 185, 208);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource45() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.progress.ProgressManager.DecryptString(41554460, 5), resourceCulture, 116, 29);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource46() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725767, 6), resourceCulture, 914, 1019);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource47() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989628, 6), resourceCulture, 147, 250);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource48() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.registry.ModifyRegistry.DecodeString(1322400400, 6), resourceCulture, 534, 639);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource49() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LicenseToggleRibbon.DecodeString(1381110287, 6), resourceCulture, 455, 430);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource50() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::NorlaRix.progress.ProgressManager.DecryptString(41554540, 0), resourceCulture, 36, 77);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap BitmapResource51() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.RibbonHandler.DecodeString(1497725784, 2), resourceCulture, 200, 161);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        /// Last getter in the series. Any new bitmap has to follow the same three steps to pick up
        /// the shared manager and culture: compute the key, look up the object, cast it.
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource52() {
            object obj = global::NorlaRix.Globals.GetResourceObject(ResourceManager, global::RibbonUi.LazyStringDecoder.DecodeString(2030989621, 5), resourceCulture, 766, 663);
            return ((System.Drawing.Bitmap)(obj));
        }
        /// <summary>
        /// A static constructor makes the runtime run Bootstrap.Initialize exactly once per
        /// AppDomain, before the first access to any static member here. That access includes the
        /// ResourceManager property, Culture, every bitmap getter and the helpers below. If this
        /// constructor throws, the type fails with TypeInitializationException and every later use
        /// of the class fails too.
        /// </summary>
        [global::System.Security.SecuritySafeCritical()]
        static ImageResources() {
            global::RibbonUi.Bootstrap.Initialize();
        }
        
        /// <summary>
        /// Sets the control's tab order position by assigning TabIndex directly. A negative
        /// tabIndex is rejected by the WinForms setter with ArgumentOutOfRangeException, and a null
        /// control throws NullReferenceException, because neither case is checked here.
        /// </summary>
        [global::System.Security.SecuritySafeCritical()]
        internal static void SetTabIndex(global::System.Windows.Forms.Control control, int tabIndex, int checkA, int checkB) {
            control.TabIndex = tabIndex;
        }
        
        /// <summary>
        /// Forwards to the three-argument string.Format overload using the current culture. For
        /// example, FormatText("{0}-{1}", "a", 2, null, …) returns "a-2". A placeholder such as {3}
        /// has no matching argument and throws FormatException, and a null format throws
        /// ArgumentNullException.
        /// </summary>
        [global::System.Security.SecuritySafeCritical()]
        internal static string FormatText(string format, object arg0, object arg1, object arg2, int checkA, int checkB) {
            return string.Format(format, arg0, arg1, arg2);
        }
        
        /// <summary>
        /// Assigns the scaling mode straight to the container control. Since WinForms scales
        /// controls based on this mode, calling it after the layout is set up can change how the
        /// existing controls are sized.
        /// </summary>
        [global::System.Security.SecuritySafeCritical()]
        internal static void SetAutoScaleMode(global::System.Windows.Forms.ContainerControl control, global::System.Windows.Forms.AutoScaleMode mode, int checkA, int checkB) {
            control.AutoScaleMode = mode;
        }
        
        /// <summary>
        /// Returns whatever AppDomain.GetData holds under the given name. A name that was never
        /// stored comes back as null rather than throwing, so callers have to check for null before
        /// casting the result.
        /// </summary>
        [global::System.Security.SecuritySafeCritical()]
        internal static object GetDomainData(global::System.AppDomain domain, string name, int checkA, int checkB) {
            return domain.GetData(name);
        }
    }
}
