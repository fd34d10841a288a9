// A small working replacement for the Add-in Express classes that the add-in calls (no registry serves
// Add-in Express): written from the add-in's calls, with only the members that it uses, on the Outlook
// stand-in in stubs/Outlook.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    public enum ADXOfficeHostApp { ohaOutlook }

    public delegate void ADXOlItemSend_EventHandler(object sender, ADXOlItemSendEventArgs e);
    public delegate void ADXOlInspector_EventHandler(object sender, object inspector, string folderName);
    public delegate void ADXSendMessage_EventHandler(object sender, ADXSendMessageEventArgs e);

    public class ADXOlItemSendEventArgs : EventArgs
    {
        public object Item { get; internal set; }
        public bool Cancel { get; set; }
    }

    public class ADXSendMessageEventArgs : EventArgs
    {
        public int Message { get; internal set; }
    }

    public class ADXAddinModule : Component, Extensibility.IDTExtensibility2
    {
        private Control messageWindow;

        public ADXAddinModule()
        {
            CurrentInstance = this;
        }

        public static ADXAddinModule CurrentInstance { get; private set; }
        public object HostApplication { get; private set; }
        public string AddinName { get; set; }
        public string Description { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        public event ADXSendMessage_EventHandler OnSendMessage;

        public virtual IContainer GetContainer() { return null; }
        public virtual void UninstallControls() { }

        private static string AddinKey(Type t)
        {
            return Microsoft.Office.Interop.Outlook._Application.AddinsKey + @"\" + Marshal.GenerateProgIdForType(t);
        }

        public static void ADXRegister(Type t)
        {
            using (ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(t))
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddinKey(t)))
            {
                key.SetValue("FriendlyName", module.AddinName);
                key.SetValue("Description", module.Description);
                key.SetValue("LoadBehavior", 3);
            }
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(AddinKey(t), false);
        }

        // Outlook connects the add-in: the components of its container get Outlook's events.
        public void OnConnection(object Application)
        {
            HostApplication = Application;
            Microsoft.Office.Interop.Outlook.Application outlook = (Microsoft.Office.Interop.Outlook.Application)Application;
            foreach (IComponent component in GetContainer().Components)
            {
                (component as ADXOutlookAppEvents)?.Connect(outlook);
                (component as AddinExpress.OL.ADXOlFormsManager)?.Connect(outlook);
            }
        }

        // Posts the message to the UI thread; OnSendMessage is raised when it comes back, and what it throws goes to the thread's exception handler.
        public void SendMessage(int message)
        {
            if (messageWindow == null)
            {
                messageWindow = new Control();
                messageWindow.CreateControl();
            }
            messageWindow.BeginInvoke(new Action(() =>
            {
                try { OnSendMessage?.Invoke(this, new ADXSendMessageEventArgs { Message = message }); }
                catch (Exception e) { System.Windows.Forms.Application.OnThreadException(e); }
            }));
        }
    }

    public class ADXOutlookAppEvents : Component
    {
        public ADXOutlookAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler Startup;
        public event EventHandler Quit;
        public event ADXOlItemSend_EventHandler ItemSend;
        public event ADXOlInspector_EventHandler NewInspector;

        internal void Connect(Microsoft.Office.Interop.Outlook.Application outlook)
        {
            outlook.Startup += () => Startup?.Invoke(this, EventArgs.Empty);
            outlook.Quit += () => Quit?.Invoke(this, EventArgs.Empty);
            outlook.NewInspector += (inspector, folderName) => NewInspector?.Invoke(this, inspector, folderName);
            outlook.ItemSend += (item, e) =>
            {
                ADXOlItemSendEventArgs args = new ADXOlItemSendEventArgs { Item = item, Cancel = e.Cancel };
                ItemSend?.Invoke(this, args);
                e.Cancel = args.Cancel;
            };
        }
    }
}

namespace AddinExpress.OL
{
    [Flags]
    public enum ADXOlInspectorItemTypes { olAppointment = 1, olContact = 2, olTask = 4, olJournal = 8, olNote = 16, olPost = 32 }
    public enum ADXOlInspectorLayout { LeftSubpane }
    public enum ADXOlInspectorMode { Compose }
    public enum ADXOlSplitterBehavior { None }

    public class ADXOlForm : Form
    {
        public object InspectorObj { get; set; }
    }

    public class ADXOlFormsCollectionItem : Component
    {
        internal readonly Dictionary<object, ADXOlForm> Forms = new Dictionary<object, ADXOlForm>();

        public ADXOlFormsCollectionItem(IContainer container)
        {
            container.Add(this);
        }

        public string FormClassName { get; set; }
        public ADXOlInspectorItemTypes InspectorItemTypes { get; set; }
        public ADXOlInspectorLayout InspectorLayout { get; set; }
        public ADXOlInspectorMode InspectorMode { get; set; }
        public bool IsHiddenStateAllowed { get; set; }
        public bool IsMinimizedStateAllowed { get; set; }
        public ADXOlSplitterBehavior Splitter { get; set; }

        public ADXOlForm GetForm(object inspector)
        {
            ADXOlForm form;
            return Forms.TryGetValue(inspector, out form) ? form : null;
        }
    }

    public class ADXOlFormsManager : Component
    {
        private AddinExpress.MSO.ADXAddinModule owner;

        public ADXOlFormsManager(IContainer container)
        {
            container.Add(this);
        }

        public List<ADXOlFormsCollectionItem> Items { get; } = new List<ADXOlFormsCollectionItem>();

        public void SetOwner(AddinExpress.MSO.ADXAddinModule owner)
        {
            this.owner = owner;
        }

        // Each new compose inspector of an item type that an item names gets that item's form in its left subpane.
        internal void Connect(Microsoft.Office.Interop.Outlook.Application outlook)
        {
            outlook.NewInspector += (inspector, folderName) =>
            {
                // Only an AppointmentItem maps to an item type in this stub, so other items get no
                // form; Add-in Express also serves the other types the flags name.
                ADXOlInspectorItemTypes itemType = inspector.CurrentItem is Microsoft.Office.Interop.Outlook.AppointmentItem ? ADXOlInspectorItemTypes.olAppointment : 0;
                foreach (ADXOlFormsCollectionItem item in Items)
                {
                    if ((item.InspectorItemTypes & itemType) == 0 || !inspector.Compose)
                        continue;
                    ADXOlForm form = (ADXOlForm)Activator.CreateInstance(owner.GetType().Assembly.GetType(item.FormClassName, true));
                    form.InspectorObj = inspector;
                    form.TopLevel = false;
                    form.FormBorderStyle = FormBorderStyle.None;
                    form.Dock = DockStyle.Fill;
                    // The form always goes into the left subpane here, and InspectorLayout is
                    // ignored; Add-in Express places the form by its InspectorLayout.
                    inspector.LeftSubpane.Controls.Add(form);
                    item.Forms[inspector] = form;
                    form.Show();
                }
            };
        }
    }
}
