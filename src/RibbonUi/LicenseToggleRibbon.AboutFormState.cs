namespace RibbonUi {
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal sealed partial class LicenseToggleRibbon {
        [StructLayout(LayoutKind.Auto)]
        internal struct AboutFormState {
            internal System.ComponentModel.IContainer Components;
            internal NorlaRix.progress.PictureBoxEx Logo;
            internal System.Windows.Forms.Label VersionLabel;
            internal System.Windows.Forms.LinkLabel WebsiteLink;
            internal System.Windows.Forms.Label CopyrightLabel;
            internal System.Windows.Forms.Label DescriptionLabel;
            internal System.Windows.Forms.Label ProductLabel;
            internal System.Windows.Forms.LinkLabel SupportLink;
            internal System.Windows.Forms.Label AuthorLabel;
            internal System.Windows.Forms.Button CloseButton;
            internal System.Windows.Forms.Button HelpButton;
            internal System.Windows.Forms.Button LicenseButton;
        }
    }
}
