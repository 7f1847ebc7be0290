// Stand-in for the Office add-in runtime (Microsoft.Office.Tools and its Outlook and Ribbon parts),
// which can't run here: it loads an add-in into the stand-in Outlook the way Outlook's runtime
// does, and docks its task panes in the item windows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace Microsoft.Office.Core
{
    // src/ConfigUtil.cs and src/ConfigProperties.cs import this namespace without calling into it.
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
}

namespace Microsoft.Office.Tools
{
    public class CustomTaskPane
    {
        private readonly Panel frame = new Panel { Visible = false };
        private readonly InspectorWindow window;

        internal CustomTaskPane(UserControl control, string title, Inspector window)
        {
            this.Control = control;
            this.Title = title;
            this.Window = window;
            this.window = window.Window;
            control.Dock = DockStyle.Fill;
            this.frame.Width = control.Width;
            this.frame.Controls.Add(control);
            this.frame.Controls.Add(new Label { Text = title, Dock = DockStyle.Top, Height = 20 });
            this.window.AddPane(this.frame);
            this.window.Shown += (sender, e) => { if (this.Visible) this.OnVisibleChanged(); };
        }

        /// <summary>Raised when the pane is shown or hidden on the screen.</summary>
        public event EventHandler VisibleChanged;

        public UserControl Control { get; private set; }

        public string Title { get; private set; }

        public object Window { get; private set; }

        public bool Visible
        {
            get
            {
                return this.frame.Visible;
            }
            set
            {
                this.frame.Visible = value;
                if (this.window.HasShown)
                {
                    this.OnVisibleChanged();
                }
            }
        }

        private void OnVisibleChanged()
        {
            if (this.VisibleChanged != null)
            {
                this.VisibleChanged(this, EventArgs.Empty);
            }
        }
    }

    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        private readonly List<CustomTaskPane> list = new List<CustomTaskPane>();

        /// <summary>Docks the control, hidden until Visible is set, in the item window given.</summary>
        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            // The window is cast to Inspector, so an Explorer window throws InvalidCastException
            // here, whereas Outlook's runtime also docks panes in Explorer windows.
            CustomTaskPane pane = new CustomTaskPane(control, title, (Inspector)window);
            this.list.Add(pane);
            return pane;
        }

        public IEnumerator<CustomTaskPane> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonFactory
    {
    }

    public class RibbonCollectionBase
    {
        private readonly Dictionary<object, RibbonCollectionBase> contexts = new Dictionary<object, RibbonCollectionBase>();
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>The ribbons of one window, made on first use.</summary>
        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase
        {
            RibbonCollectionBase ribbons;
            if (!this.contexts.TryGetValue(context, out ribbons))
            {
                ribbons = (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this.factory }, null);
                this.contexts.Add(context, ribbons);
            }
            return (T)ribbons;
        }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public interface Factory
    {
        Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory();
    }

    public class FormRegionCollectionBase : ReadOnlyCollection<object>
    {
        public FormRegionCollectionBase(IList<object> list)
            : base(list)
        {
        }
    }

    public abstract class OutlookAddInBase
    {
        private readonly IServiceProvider serviceProvider;

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
            this.CustomTaskPanes = new CustomTaskPaneCollection();
        }

        public event EventHandler Startup;

        public CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        public virtual void Initialize()
        {
        }

        public void OnStartup()
        {
            if (this.Startup != null)
            {
                this.Startup(this, EventArgs.Empty);
            }
        }

        /// <summary>The stand-in host loads no form regions.</summary>
        public IList<object> GetFormRegions()
        {
            return new List<object>();
        }

        protected T GetHostItem<T>(Type type, string name)
        {
            return (T)this.serviceProvider.GetService(type);
        }
    }

    /// <summary>The add-in runtime of one Outlook: it creates an add-in, initializes and starts it.</summary>
    public class AddInRuntime : Factory, IServiceProvider
    {
        private readonly Application application;

        public AddInRuntime(Application application)
        {
            this.application = application;
        }

        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
        {
            return new Microsoft.Office.Tools.Ribbon.RibbonFactory();
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(Application) ? this.application : null;
        }

        public OutlookAddInBase Load(Type addInType)
        {
            OutlookAddInBase addIn = (OutlookAddInBase)Activator.CreateInstance(addInType, this, this);
            addIn.Initialize();
            addIn.OnStartup();
            return addIn;
        }
    }
}
