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
        private IxlarelAddIn addIn;
        private System.ComponentModel.IContainer components = null;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.RibbonCodeGenerator", "10.0.0.0")]
        private void InitializeComponent()
        {
            Microsoft.Office.Tools.Ribbon.RibbonTab tab = this.Factory.CreateRibbonTab();
            this.SlideGroup = this.Factory.CreateRibbonGroup();
            this.InsertButton = this.Factory.CreateRibbonButton();
            this.PreviewButton = this.Factory.CreateRibbonButton();
            this.ViewGroup = this.Factory.CreateRibbonGroup();
            this.ExportSplitButton = this.Factory.CreateRibbonSplitButton();
            this.ImportSplitButton = this.Factory.CreateRibbonSplitButton();
            this.StartButton = this.Factory.CreateRibbonButton();
            this.StopButton = this.Factory.CreateRibbonButton();
            this.OptionsGroup = this.Factory.CreateRibbonGroup();
            this.FontComboBox = this.Factory.CreateRibbonComboBox();
            this.LayerSplitButton = this.Factory.CreateRibbonSplitButton();
            this.SizeComboBox = this.Factory.CreateRibbonComboBox();
            this.AlignSplitButton = this.Factory.CreateRibbonSplitButton();
            this.HelpButton = this.Factory.CreateRibbonButton();
            this.SettingsGroup = this.Factory.CreateRibbonGroup();
            this.ColorSplitButton = this.Factory.CreateRibbonSplitButton();
            this.StyleSplitButton = this.Factory.CreateRibbonSplitButton();
            this.ResetButton = this.Factory.CreateRibbonButton();
            this.ApplyButton = this.Factory.CreateRibbonButton();
            this.CameraGroup = this.Factory.CreateRibbonGroup();
            this.GridToggleButton = this.Factory.CreateRibbonToggleButton();
            // 
            // SlideGroup
            // 
            this.SlideGroup.Name = "SlideGroup";
            this.SlideGroup.Items.Add(this.InsertButton);
            this.SlideGroup.Items.Add(this.PreviewButton);
            this.InsertButton.Name = "InsertButton";
            this.PreviewButton.Name = "PreviewButton";
            tab.Groups.Add(this.SlideGroup);
            // 
            // ViewGroup
            // 
            this.ViewGroup.Name = "ViewGroup";
            this.ViewGroup.Items.Add(this.ExportSplitButton);
            this.ViewGroup.Items.Add(this.ImportSplitButton);
            this.ViewGroup.Items.Add(this.StartButton);
            this.ViewGroup.Items.Add(this.StopButton);
            this.ExportSplitButton.Name = "ExportSplitButton";
            this.ImportSplitButton.Name = "ImportSplitButton";
            this.StartButton.Name = "StartButton";
            this.StopButton.Name = "StopButton";
            tab.Groups.Add(this.ViewGroup);
            // 
            // OptionsGroup
            // 
            this.OptionsGroup.Name = "OptionsGroup";
            this.OptionsGroup.Items.Add(this.FontComboBox);
            this.OptionsGroup.Items.Add(this.LayerSplitButton);
            this.OptionsGroup.Items.Add(this.SizeComboBox);
            this.OptionsGroup.Items.Add(this.AlignSplitButton);
            this.OptionsGroup.Items.Add(this.HelpButton);
            this.FontComboBox.Name = "FontComboBox";
            this.LayerSplitButton.Name = "LayerSplitButton";
            this.SizeComboBox.Name = "SizeComboBox";
            this.AlignSplitButton.Name = "AlignSplitButton";
            this.HelpButton.Name = "HelpButton";
            tab.Groups.Add(this.OptionsGroup);
            // 
            // SettingsGroup
            // 
            this.SettingsGroup.Name = "SettingsGroup";
            this.SettingsGroup.Items.Add(this.ColorSplitButton);
            this.SettingsGroup.Items.Add(this.StyleSplitButton);
            this.SettingsGroup.Items.Add(this.ResetButton);
            this.SettingsGroup.Items.Add(this.ApplyButton);
            this.ColorSplitButton.Name = "ColorSplitButton";
            this.StyleSplitButton.Name = "StyleSplitButton";
            this.ResetButton.Name = "ResetButton";
            this.ApplyButton.Name = "ApplyButton";
            tab.Groups.Add(this.SettingsGroup);
            // 
            // CameraGroup
            // 
            this.CameraGroup.Name = "CameraGroup";
            this.CameraGroup.Items.Add(this.GridToggleButton);
            this.GridToggleButton.Name = "GridToggleButton";
            tab.Groups.Add(this.CameraGroup);
            // 
            // GarlaDor
            // 
            this.Tabs.Add(tab);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.GarlaDor_Load);
        }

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
