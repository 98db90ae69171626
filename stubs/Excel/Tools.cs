// 替身: VSTO 运行时 (Microsoft.Office.Tools) 在这里不能运行。只按加载项的调用写成:
// 加载项的生命周期、任务窗格，以及设计器文件创建的功能区类型(各自是宿主窗口工具栏上的一项)。
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        /// <summary>
        /// The index argument is ignored. The host loader takes the first type that carries this
        /// attribute.
        /// </summary>
        public StartupObjectAttribute(int index)
        {
        }
    }
}

namespace Microsoft.Office.Tools
{
    public interface ICachedDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object component);
        void StartCaching(object component, string memberName);
        void StopCaching(object component, string memberName);
        bool IsCached(object component, string memberName);
        bool NeedsFill(object component, string memberName);
    }

    public abstract class AddInBase
    {
        private readonly IServiceProvider serviceProvider;
        internal readonly Excel.ApplicationFactory factory;
        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected AddInBase(Excel.ApplicationFactory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.factory = factory;
            this.serviceProvider = serviceProvider;
        }

        //宿主不缓存数据
        protected ICachedDataHost DataHost => null;

        protected T GetHostItem<T>(Type type, string cookie)
        {
            return (T)serviceProvider.GetService(type);
        }

        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }
        protected void BeginInit() { }
        protected void EndInit() { }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        //宿主加载时: 初始化，然后启动
        internal void Start()
        {
            Initialize();
            InitializeDataBindings();
            FinishInitialization();
        }

        internal void Stop()
        {
            OnShutdown();
        }
    }

    public class CustomTaskPane
    {
        //宿主窗口把显示的窗格停靠进来
        internal static Action<CustomTaskPane> Shown;
        public UserControl Control { get; internal set; }
        public string Title { get; internal set; }
        public MsoCTPDockPosition DockPosition { get; set; }

        public bool Visible
        {
            get { return Control.Visible; }
            set
            {
                Control.Visible = value;
                // The pane is docked into the host window only the first time it becomes visible,
                // that is, while its control still has no parent.
                if (value && Control.Parent == null) Shown?.Invoke(this);
            }
        }
    }

    public class SmartTagCollection
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }

    public class CustomTaskPaneCollection : List<CustomTaskPane>
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }

        public CustomTaskPane Add(UserControl control, string title)
        {
            CustomTaskPane pane = new CustomTaskPane { Control = control, Title = title };
            Add(pane);
            return pane;
        }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public class ApplicationFactory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return ribbonFactory;
        }

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, object hostContext, string primaryCookie, string identifier, object containerComponent)
        {
            // All arguments are ignored, and the collection is not tied to any window. Panes
            // appear only through Visible and Shown.
            return new CustomTaskPaneCollection();
        }

        public SmartTagCollection CreateSmartTagCollection(IServiceProvider serviceProvider, object hostContext, string primaryCookie, string identifier, object containerComponent)
        {
            return new SmartTagCollection();
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
    public class RibbonControlEventArgs : EventArgs { }
    public class RibbonUIEventArgs : EventArgs { }
    public enum RibbonControlIdType { Custom, Office }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    public class RibbonFactory
    {
        //此工厂创建的功能区，宿主据此显示
        internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();

        public RibbonDropDownItem CreateRibbonDropDownItem() { return new RibbonDropDownItem(); }
        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
        public RibbonComboBox CreateRibbonComboBox() { return new RibbonComboBox(); }
        public RibbonLabel CreateRibbonLabel() { return new RibbonLabel(); }
    }

    public class RibbonBase : Component
    {
        public RibbonFactory Factory { get; }
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public event RibbonUIEventHandler Load;

        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        internal void OnLoad()
        {
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        protected T GetRibbon<T>() where T : RibbonBase
        {
            return factory.Ribbons.OfType<T>().FirstOrDefault();
        }
    }

    public class RibbonDropDownItem
    {
        public string Label { get; set; }
        public object Tag { get; set; }
    }

    public abstract class RibbonComponent
    {
        public string Name { get; set; }
        public string Label { get; set; }
        /// <summary>
        /// These three layout calls do nothing in this stub.
        /// </summary>
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public abstract class RibbonControl : RibbonComponent
    {
        internal readonly ToolStripItem Item;

        protected RibbonControl(ToolStripItem item)
        {
            Item = item;
        }

        public bool Enabled
        {
            get { return Item.Enabled; }
            set { Item.Enabled = value; }
        }

        public bool Visible
        {
            get { return Item.Available; }
            set { Item.Available = value; }
        }
    }

    public class RibbonLabel : RibbonControl
    {
        public RibbonLabel() : base(new ToolStripLabel()) { }
    }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        public RibbonButton() : base(new ToolStripButton())
        {
            Item.Click += (s, e) => Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonComboBox : RibbonControl
    {
        public List<RibbonDropDownItem> Items { get; } = new List<RibbonDropDownItem>();
        public event RibbonControlEventHandler TextChanged;

        //代码设置 Text 不引发 TextChanged，用户选取才引发
        public RibbonComboBox() : base(new ToolStripComboBox())
        {
            ComboBox combo = ((ToolStripComboBox)Item).ComboBox;
            combo.SelectionChangeCommitted += (s, e) =>
            {
                combo.Text = (string)combo.SelectedItem;
                TextChanged?.Invoke(this, new RibbonControlEventArgs());
            };
        }

        public string Text
        {
            get { return Item.Text; }
            set { Item.Text = value; }
        }
    }
}
