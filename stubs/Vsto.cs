// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Ribbon and
// Microsoft.VisualStudio.Tools.Applications.Runtime): the add-in base class with the lifecycle the
// generated code overrides, the Factory, and the ribbon with its controls. The host part drives the
// add-in through IEntryPoint and the ribbon through RibbonManager, PerformClick and TypeText.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
        }
    }

    /// <summary>What the runtime calls on a loaded add-in, in this order.</summary>
    public interface IEntryPoint
    {
        void Initialize();
        void InitializeDataBindings();
        void FinishInitialization();
        IRibbonExtensibility CreateRibbonExtensibilityObject();
        void OnShutdown();
    }
}

namespace Microsoft.Office.Tools
{
    using Microsoft.VisualStudio.Tools.Applications.Runtime;

    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostObject);
        void StartCaching(object hostObject, string memberName);
        void StopCaching(object hostObject, string memberName);
        bool IsCached(object hostObject, string memberName);
        bool NeedsFill(object hostObject, string memberName);
    }

    public sealed class CustomTaskPaneCollection : IDisposable
    {
        /// <summary>
        /// These do nothing and the collection holds no panes; in VSTO the collection tracks the
        /// add-in's custom task panes and Dispose disposes them.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
        }
    }

    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return ribbonFactory;
        }

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, object container, string primaryCookie, string identifier, object containerComponent)
        {
            return new CustomTaskPaneCollection();
        }
    }

    /// <summary>
    /// The host items (the host's Application) come from the service provider the host hands in.
    /// </summary>
    public abstract class AddInBase : Component, IEntryPoint
    {
        private readonly IServiceProvider serviceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected object DataHost
        {
            get { return serviceProvider.GetService(typeof(ICachedDataProvider)); }
        }

        /// <summary>
        /// Here primaryCookie is ignored and the item comes from the service provider by type
        /// alone, so the host must register it under that exact type; the real AddInBase looks the
        /// item up through its host item provider using both type and cookie.
        /// </summary>
        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)serviceProvider.GetService(type);
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        protected void BeginInit()
        {
        }

        protected void EndInit()
        {
        }

        void IEntryPoint.Initialize() { Initialize(); }
        void IEntryPoint.InitializeDataBindings() { InitializeDataBindings(); }
        void IEntryPoint.FinishInitialization() { FinishInitialization(); }
        IRibbonExtensibility IEntryPoint.CreateRibbonExtensibilityObject() { return CreateRibbonExtensibilityObject(); }
        void IEntryPoint.OnShutdown() { OnShutdown(); }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public interface IRibbonExtension
    {
    }

    public class RibbonFactory
    {
        public RibbonManager CreateRibbonManager(IRibbonExtension[] ribbons)
        {
            return new RibbonManager(ribbons);
        }

        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
        public RibbonToggleButton CreateRibbonToggleButton() { return new RibbonToggleButton(); }
        public RibbonComboBox CreateRibbonComboBox() { return new RibbonComboBox(); }
        public RibbonSplitButton CreateRibbonSplitButton() { return new RibbonSplitButton(); }
        public RibbonMenu CreateRibbonMenu() { return new RibbonMenu(); }
        public RibbonDropDownItem CreateRibbonDropDownItem() { return new RibbonDropDownItem(); }
    }

    /// <summary>What the host holds of the add-in's ribbons: it loads them and finds their controls.</summary>
    public class RibbonManager : IRibbonExtensibility
    {
        private readonly IRibbonExtension[] ribbons;

        internal RibbonManager(IRibbonExtension[] ribbons)
        {
            this.ribbons = ribbons;
        }

        /// <summary>The host's ribbon is up: every ribbon raises Load.</summary>
        public void OnLoad()
        {
            foreach (RibbonBase ribbon in ribbons)
            {
                ribbon.RaiseLoad();
            }
        }

        public IEnumerable<RibbonControl> Controls()
        {
            foreach (RibbonBase ribbon in ribbons)
            {
                foreach (RibbonTab tab in ribbon.Tabs)
                {
                    foreach (RibbonGroup group in tab.Groups)
                    {
                        yield return group;
                        foreach (RibbonControl item in group.Items)
                        {
                            yield return item;
                        }
                    }
                }
            }
        }
    }

    public abstract class RibbonBase : Component, IRibbonExtension
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
        }

        public RibbonFactory Factory { get; }
        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public event RibbonUIEventHandler Load;

        internal void RaiseLoad()
        {
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public abstract class RibbonCollectionBase
    {
    }

    public abstract class RibbonComponent
    {
        public string Name { get; set; }
        public object Tag { get; set; }
    }

    public abstract class RibbonControl : RibbonComponent
    {
        public bool Enabled { get; set; } = true;
        public string Label { get; set; }
    }

    public class RibbonTab : RibbonComponent
    {
        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    /// <summary>
    /// In VSTO RibbonGroup derives from RibbonComponent, not RibbonControl; here it is a control,
    /// so RibbonManager.Controls can yield it beside the controls it holds.
    /// </summary>
    public class RibbonGroup : RibbonControl
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonDropDownItem : RibbonComponent
    {
        public string Label { get; set; }
        public Image Image { get; set; }
    }

    public class RibbonButton : RibbonControl
    {
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public string Description { get; set; }

        public event RibbonControlEventHandler Click;

        /// <summary>What a user's click does: Click is raised.</summary>
        public virtual void PerformClick()
        {
            Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonToggleButton : RibbonButton
    {
        public bool Checked { get; set; }

        /// <summary>As on the ribbon, the button flips its own state before Click is raised.</summary>
        public override void PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
        }
    }

    public class RibbonSplitButton : RibbonButton
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonMenu : RibbonControl
    {
        public bool Dynamic { get; set; }
        public Image Image { get; set; }
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonComboBox : RibbonControl
    {
        public string Text { get; set; }
        public IList<RibbonDropDownItem> Items { get; } = new List<RibbonDropDownItem>();

        public event RibbonControlEventHandler TextChanged;

        /// <summary>What a user's typing does: the text is set, then TextChanged is raised.</summary>
        public void TypeText(string text)
        {
            Text = text;
            TextChanged?.Invoke(this, new RibbonControlEventArgs());
        }
    }
}
