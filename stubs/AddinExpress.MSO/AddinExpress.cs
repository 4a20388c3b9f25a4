// Stand-in for Add-in Express (namespace AddinExpress.MSO), the framework that loads the add-in into Outlook and
// gives it command bars, ribbon and Backstage controls and Outlook's events. Only the members that the add-in
// uses. The controls are plain holders of their properties; the host clicks and changes them with PerformClick
// and PerformChange. Outlook calls ADXAddinModule.OnConnection when it loads the add-in. An exception thrown by
// an add-in handler is reported on standard error and not passed on to the host, as Add-in Express reports it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace AddinExpress.MSO
{
    public enum ADXOfficeHostApp { ohaOutlook }
    public enum ADXRibbons { msrOutlookExplorer, msrOutlookAppointment }
    public enum ADXRibbonXControlSize { Regular, Large }
    [Flags]
    public enum ADXOlInspectorItemTypes { olAppointmentItem = 1, olMeetingItem = 2 }

    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXOlInspector_EventHandler(object sender, object inspector, string folderName);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXBackstageOnAction_EventHandler(object sender, IRibbonControl control);
    public delegate void ADXRibbonOnActionChange_EventHandler(object sender, IRibbonControl Control, string text);

    public interface IRibbonControl
    {
        string Id { get; }
    }

    public class ADXCancelEventArgs : CancelEventArgs
    {
    }

    public class ADXAddinModule : Component
    {
        public static ADXAddinModule CurrentInstance { get; private set; }
        public object HostApplication { get; private set; }
        public string AddinName { get; set; }
        public string Description { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinBeginShutdown;

        public virtual IContainer GetContainer()
        {
            return null;
        }

        public virtual void UninstallControls()
        {
        }

        /// <summary>No COM registration to do here.</summary>
        public static void ADXRegister(Type t)
        {
        }

        public static void ADXUnregister(Type t)
        {
        }

        /// <summary>Outlook loads the add-in: the module gets its host, then Outlook's start-up events.</summary>
        public void OnConnection(object application)
        {
            HostApplication = application;
            CurrentInstance = this;
            foreach (ADXOutlookAppEvents events in GetContainer().Components.OfType<ADXOutlookAppEvents>())
                events.Connect((Outlook._Application)application);
            Report(() => AddinStartupComplete?.Invoke(this, EventArgs.Empty));
        }

        public void OnDisconnection()
        {
            Report(() => AddinBeginShutdown?.Invoke(this, EventArgs.Empty));
        }

        internal static void Report(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Add-in handler error: " + e);
            }
        }
    }

    /// <summary>A designer component: it joins the module's container.</summary>
    public class ADXComponent : Component
    {
        public ADXComponent(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }
    }

    public class ADXOutlookAppEvents : ADXComponent
    {
        public ADXOutlookAppEvents(IContainer container) : base(container)
        {
        }

        public event EventHandler Startup;
        public event ADXOlInspector_EventHandler NewInspector;
        public event ADXOlInspector_EventHandler InspectorClose;

        internal void Connect(Outlook._Application application)
        {
            application.NewInspector += inspector => Raise(NewInspector, inspector);
            application.InspectorClose += inspector => Raise(InspectorClose, inspector);
            ADXAddinModule.Report(() => Startup?.Invoke(this, EventArgs.Empty));
        }

        private void Raise(ADXOlInspector_EventHandler handler, Outlook.Inspector inspector)
        {
            Outlook.OutlookItem item = inspector.CurrentItem as Outlook.OutlookItem;
            ADXAddinModule.Report(() => handler?.Invoke(this, inspector, item == null ? "" : item.Parent.Name));
        }
    }

    /// <summary>Watches one folder: its item events reach the Process... methods.</summary>
    public abstract class ADXOutlookItemsEvents
    {
        private Outlook.MAPIFolder _folder;

        protected ADXOutlookItemsEvents(ADXAddinModule module)
        {
        }

        public abstract void ProcessItemAdd(object item);
        public abstract void ProcessItemChange(object item);
        public abstract void ProcessItemRemove();
        /// <summary>
        /// ProcessBeforeFolderMove is never called in this stub: ConnectTo hooks add, change,
        /// remove and BeforeItemMove but not the folder's BeforeFolderMove. In Outlook that event
        /// exists on the folder, and Add-in Express passes it to this method.
        /// </summary>
        public abstract void ProcessBeforeFolderMove(object moveTo, ADXCancelEventArgs e);
        public abstract void ProcessBeforeItemMove(object item, object moveTo, ADXCancelEventArgs e);

        public void ConnectTo(object folder, bool eventsEnabled)
        {
            RemoveConnection();
            if (!eventsEnabled)
                return;
            _folder = (Outlook.MAPIFolder)folder;
            _folder.Items.ItemAdd += OnItemAdd;
            _folder.Items.ItemChange += OnItemChange;
            _folder.Items.ItemRemove += OnItemRemove;
            _folder.BeforeItemMove += OnBeforeItemMove;
        }

        public void RemoveConnection()
        {
            if (_folder == null)
                return;
            _folder.Items.ItemAdd -= OnItemAdd;
            _folder.Items.ItemChange -= OnItemChange;
            _folder.Items.ItemRemove -= OnItemRemove;
            _folder.BeforeItemMove -= OnBeforeItemMove;
            _folder = null;
        }

        private void OnItemAdd(object item)
        {
            ADXAddinModule.Report(() => ProcessItemAdd(item));
        }

        private void OnItemChange(object item)
        {
            ADXAddinModule.Report(() => ProcessItemChange(item));
        }

        private void OnItemRemove()
        {
            ADXAddinModule.Report(ProcessItemRemove);
        }

        private void OnBeforeItemMove(object item, Outlook.MAPIFolder moveTo, ref bool cancel)
        {
            ADXCancelEventArgs e = new ADXCancelEventArgs();
            ADXAddinModule.Report(() => ProcessBeforeItemMove(item, moveTo, e));
            // The handler's Cancel is handed back to the caller, so setting e.Cancel stops the
            // move. If the handler throws, Cancel stays false and the move goes ahead.
            cancel = e.Cancel;
        }
    }

    public class ADXCommandBar : ADXComponent
    {
        public ADXCommandBar(IContainer container) : base(container)
        {
            Controls = new List<Component>();
        }

        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public string Description { get; set; }
        public List<Component> Controls { get; private set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool UseForRibbon { get; set; }
    }

    public class ADXOlExplorerMainMenu : ADXCommandBar
    {
        public ADXOlExplorerMainMenu(IContainer container) : base(container)
        {
        }
    }

    public class ADXOlInspectorCommandBar : ADXCommandBar
    {
        public ADXOlInspectorCommandBar(IContainer container) : base(container)
        {
        }

        public ADXOlInspectorItemTypes ItemTypes { get; set; }
    }

    public class ADXCommandBarControl : ADXComponent
    {
        public ADXCommandBarControl(IContainer container) : base(container)
        {
            Visible = true;
            Controls = new List<Component>();
        }

        public string Caption { get; set; }
        public string ControlTag { get; set; }
        public string DescriptionText { get; set; }
        public int Id { get; set; }
        public Color ImageTransparentColor { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool Visible { get; set; }
        public List<Component> Controls { get; private set; }
    }

    public class ADXCommandBarPopup : ADXCommandBarControl
    {
        public ADXCommandBarPopup(IContainer container) : base(container)
        {
        }
    }

    public class ADXCommandBarButton : ADXCommandBarControl
    {
        public ADXCommandBarButton(IContainer container) : base(container)
        {
        }

        public event ADXClick_EventHandler Click;

        public void PerformClick()
        {
            ADXAddinModule.Report(() => Click?.Invoke(this));
        }
    }

    /// <summary>What the ribbon and Backstage controls share.</summary>
    public class ADXRibbonControl : ADXComponent, IRibbonControl
    {
        public ADXRibbonControl(IContainer container) : base(container)
        {
            Visible = true;
            Controls = new List<Component>();
        }

        public string Caption { get; set; }
        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public Color ImageTransparentColor { get; set; }
        public bool Visible { get; set; }
        public List<Component> Controls { get; private set; }
    }

    public class ADXRibbonTab : ADXRibbonControl
    {
        public ADXRibbonTab(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonGroup : ADXRibbonControl
    {
        public ADXRibbonGroup(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonButton : ADXRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container)
        {
        }

        public ADXRibbonXControlSize Size { get; set; }
        public string ImageMso { get; set; }
        public event ADXRibbonOnAction_EventHandler OnClick;

        public void PerformClick()
        {
            ADXAddinModule.Report(() => OnClick?.Invoke(this, this, false));
        }
    }

    public class ADXBackstageView : ADXRibbonControl
    {
        public ADXBackstageView(IContainer container) : base(container)
        {
        }
    }

    public class ADXBackstageTab : ADXRibbonControl
    {
        public ADXBackstageTab(IContainer container) : base(container)
        {
            FirstColumn = new List<Component>();
            SecondColumn = new List<Component>();
        }

        public List<Component> FirstColumn { get; private set; }
        public List<Component> SecondColumn { get; private set; }
        public string InsertBeforeIdMso { get; set; }
    }

    public class ADXBackstageGroup : ADXRibbonControl
    {
        public ADXBackstageGroup(IContainer container) : base(container)
        {
            TopItems = new List<Component>();
            BottomItems = new List<Component>();
        }

        public List<Component> TopItems { get; private set; }
        public List<Component> BottomItems { get; private set; }
    }

    public class ADXBackstageTaskGroup : ADXRibbonControl
    {
        public ADXBackstageTaskGroup(IContainer container) : base(container)
        {
        }
    }

    public class ADXBackstageLabelControl : ADXRibbonControl
    {
        public ADXBackstageLabelControl(IContainer container) : base(container)
        {
        }
    }

    public class ADXBackstageHyperlink : ADXRibbonControl
    {
        public ADXBackstageHyperlink(IContainer container) : base(container)
        {
        }

        public string Target { get; set; }
    }

    public class ADXBackstageImageControl : ADXRibbonControl
    {
        public ADXBackstageImageControl(IContainer container) : base(container)
        {
        }

        public ImageList ImageList { get; set; }
        public int Image { get; set; }
    }

    public class ADXBackstageGroupButton : ADXRibbonControl
    {
        public ADXBackstageGroupButton(IContainer container) : base(container)
        {
        }

        public event ADXBackstageOnAction_EventHandler OnClick;

        public void PerformClick()
        {
            ADXAddinModule.Report(() => OnClick?.Invoke(this, this));
        }
    }

    public class ADXBackstageCheckBox : ADXRibbonControl
    {
        public ADXBackstageCheckBox(IContainer container) : base(container)
        {
        }

        public bool Pressed { get; set; }
        public event ADXRibbonOnAction_EventHandler OnClick;

        public void PerformClick()
        {
            Pressed = !Pressed;
            ADXAddinModule.Report(() => OnClick?.Invoke(this, this, Pressed));
        }
    }

    public class ADXBackstageEditBox : ADXRibbonControl
    {
        public ADXBackstageEditBox(IContainer container) : base(container)
        {
        }

        public string Text { get; set; }
        public string SizeString { get; set; }
        public event ADXRibbonOnActionChange_EventHandler OnChange;

        public void PerformChange(string text)
        {
            Text = text;
            ADXAddinModule.Report(() => OnChange?.Invoke(this, this, text));
        }
    }

    public class ADXBackstageDropDown : ADXRibbonControl
    {
        public ADXBackstageDropDown(IContainer container) : base(container)
        {
            Items = new List<ADXBackstageItem>();
        }

        public List<ADXBackstageItem> Items { get; private set; }
        public int SelectedItemIndex { get; set; }
        public event ADXRibbonOnActionChange_EventHandler OnChange;

        public void PerformChange(int index)
        {
            SelectedItemIndex = index;
            ADXAddinModule.Report(() => OnChange?.Invoke(this, this, Items[index].Id));
        }
    }

    public class ADXBackstageItem
    {
        public string Caption { get; set; }
        public string Id { get; set; }
    }
}
