namespace NorlaRix
{
    partial class GarlaDor
        : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        public void setAddIn(IxlarelAddIn instance)
        {
            this.addIn = instance;
        }

        private void GarlaDor_Load(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e)
        {
            this.addIn.InitSelectionHandler();
        }

        #region Component Designer generated code
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.RibbonCodeGenerator", "10.0.0.0")]
        public GarlaDor()
            : base(Globals.GetFactory().GetRibbonFactory())
        {
            this.InitializeComponent();
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.RibbonCodeGenerator", "10.0.0.0")]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }

}
