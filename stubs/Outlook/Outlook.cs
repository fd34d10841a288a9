// A plain stand-in for Outlook, the host program, which no registry serves: not Outlook itself.
// It holds the parts of Outlook's object model that the add-in calls (an _X class carries the members,
// X is the object handed out), and the host's own part: it loads the add-ins registered for Outlook,
// raises Startup, NewInspector, ItemSend and Quit, shows a small window for a new meeting, and sends
// by printing what goes out.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Extensibility
{
    // What the host calls on an add-in that it loads.
    public interface IDTExtensibility2
    {
        void OnConnection(object Application);
    }
}

namespace Microsoft.Office.Core
{
    public class COMAddIn
    {
        public string ProgId { get; set; }
    }
}

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlAddressEntryUserType { olSmtpAddressEntry, olExchangeUserAddressEntry }
    public enum OlUserPropertyType { olText }

    public class _Application
    {
        public const string AddinsKey = @"Software\Microsoft\Office\Outlook\Addins";
        internal static _Application Current;
        internal NameSpace Session;
        internal readonly List<Inspector> Inspectors = new List<Inspector>();

        public string Version { get { return "16.0.0.0"; } }
        public NameSpace GetNamespace(string Type) { return Session; }
        public Inspector ActiveInspector() { return Inspectors.LastOrDefault(); }

        public List<Microsoft.Office.Core.COMAddIn> COMAddIns
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddinsKey))
                    return key.GetSubKeyNames().Select(n => new Microsoft.Office.Core.COMAddIn { ProgId = n }).ToList();
            }
        }
    }

    // The host: started for a profile and its user's address entry.
    public class Application : _Application
    {
        private readonly ApplicationContext context = new ApplicationContext();

        public event Action Startup;
        public event Action Quit;
        public event Action<Inspector, string> NewInspector;
        public event Action<object, CancelEventArgs> ItemSend;

        public Application(string profileName, AddressEntry currentUser)
        {
            Session = new NameSpace { CurrentProfileName = profileName, CurrentUser = new Recipient { AddressEntry = currentUser } };
            Current = this;
        }

        // Creates and connects each add-in registered with LoadBehavior 3, then raises Startup.
        public void Start()
        {
            List<Type> types = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetExportedTypes(); } catch { return Type.EmptyTypes; } }).ToList();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddinsKey))
            {
                foreach (string name in key.GetSubKeyNames())
                {
                    using (RegistryKey addinKey = key.OpenSubKey(name))
                    {
                        Type type = types.FirstOrDefault(t => string.Compare((Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute)) as ProgIdAttribute)?.Value, name, true) == 0);
                        if (type != null && Equals(addinKey.GetValue("LoadBehavior"), 3))
                        {
                            ((Extensibility.IDTExtensibility2)Activator.CreateInstance(type)).OnConnection(this);
                        }
                    }
                }
            }
            Startup?.Invoke();
        }

        // Runs the UI until Outlook quits.
        public void Run()
        {
            System.Windows.Forms.Application.Run(context);
        }

        // Opens the inspector of a new meeting.
        public Inspector NewMeeting(string subject, params string[] attendees)
        {
            AppointmentItem appointment = new AppointmentItem { Subject = subject };
            foreach (string attendee in attendees)
                appointment.Recipients.Add(attendee);
            return Open(appointment, true);
        }

        // Opens an inspector of the appointment, to compose or to read it; when the last inspector closes, Outlook quits.
        public Inspector Open(AppointmentItem appointment, bool compose)
        {
            Inspector inspector = new Inspector { CurrentItem = appointment, Compose = compose };
            Inspectors.Add(inspector);
            inspector.SendButton.Click += (s, e) => Send(inspector);
            inspector.Window.FormClosed += (s, e) =>
            {
                Inspectors.Remove(inspector);
                if (Inspectors.Count == 0)
                {
                    Quit?.Invoke();
                    context.ExitThread();
                }
            };
            NewInspector?.Invoke(inspector, "Calendar");
            inspector.Window.Show();
            return inspector;
        }

        // Sends the meeting request of the inspector's appointment, and closes the inspector when it went out.
        public MeetingItem Send(Inspector inspector)
        {
            AppointmentItem appointment = (AppointmentItem)inspector.CurrentItem;
            MeetingItem request = new MeetingItem { MessageClass = "IPM.Schedule.Meeting.Request", Subject = appointment.Subject, Appointment = appointment };
            request.Recipients.AddRange(appointment.Recipients);
            if (Send(request))
                inspector.Window.Close();
            return request;
        }

        // Raises ItemSend and, unless it was cancelled, prints what went out.
        public bool Send(MeetingItem item)
        {
            CancelEventArgs e = new CancelEventArgs();
            ItemSend?.Invoke(item, e);
            if (e.Cancel)
                return false;
            Dictionary<string, object> properties = item.PropertyAccessor.Properties;
            properties.TryGetValue("http://schemas.microsoft.com/mapi/proptag/0x0065001F", out object address);
            properties.TryGetValue("http://schemas.microsoft.com/mapi/proptag/0x0064001F", out object type);
            properties.TryGetValue("http://schemas.microsoft.com/mapi/proptag/0x00410102", out object entryId);
            Console.WriteLine("Sent {0}: {1}", item.MessageClass, item.Subject);
            Console.WriteLine("  To: {0}", string.Join("; ", item.Recipients.Select(r => r.Name)));
            Console.WriteLine("  Sent representing: {0} ({1}) {2}", address, type, entryId == null ? null : BitConverter.ToString((byte[])entryId).Replace("-", ""));
            return true;
        }
    }

    public class _NameSpace
    {
        public string CurrentProfileName { get; set; }
        public Recipient CurrentUser { get; set; }
    }

    public class NameSpace : _NameSpace { }

    public class Recipient
    {
        public string Name { get; set; }
        public AddressEntry AddressEntry { get; set; }

        // Resolves the name to the session's Exchange user when it is one of the user's SMTP proxy addresses, else to a one-off SMTP entry.
        public bool Resolve()
        {
            AddressEntry user = _Application.Current.Session.CurrentUser.AddressEntry;
            if (user.Type == "EX" && user.PropertyAccessor.Properties.TryGetValue("http://schemas.microsoft.com/mapi/proptag/0x800F101E", out object proxies)
                && ((string[])proxies).Any(p => string.Compare(p, "smtp:" + Name, true) == 0))
                AddressEntry = user;
            else
                AddressEntry = new AddressEntry { Type = "SMTP", Address = Name, ID = BitConverter.ToString(Encoding.UTF8.GetBytes(Name)).Replace("-", "") };
            return true;
        }
    }

    // 1-based, as in Outlook.
    public class Recipients : List<Recipient>
    {
        public Recipient Add(string Name)
        {
            Recipient recipient = new Recipient { Name = Name };
            Add(recipient);
            return recipient;
        }

        public void Remove(int Index) { RemoveAt(Index - 1); }
    }

    public class AddressEntry
    {
        public string Type { get; set; }
        public string Address { get; set; }
        public string ID { get; set; }
        public OlAddressEntryUserType AddressEntryUserType { get; set; }
        public _ExchangeUser ExchangeUser { get; set; }
        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
        public _ExchangeUser GetExchangeUser() { return ExchangeUser; }
    }

    public class _ExchangeUser
    {
        public string PrimarySmtpAddress { get; set; }
    }

    // Properties by their schema name.
    public class _PropertyAccessor
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        public object GetProperty(string SchemaName) { return Properties[SchemaName]; }
        public void SetProperty(string SchemaName, object Value) { Properties[SchemaName] = Value; }

        public object StringToBinary(string Value)
        {
            return Enumerable.Range(0, Value.Length / 2).Select(i => Convert.ToByte(Value.Substring(2 * i, 2), 16)).ToArray();
        }
    }

    public class PropertyAccessor : _PropertyAccessor { }

    public class UserProperty
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class UserProperties
    {
        private readonly List<UserProperty> properties = new List<UserProperty>();

        public UserProperty Find(string Name) { return properties.FirstOrDefault(p => p.Name == Name); }

        public UserProperty Add(string Name, OlUserPropertyType Type)
        {
            UserProperty property = new UserProperty { Name = Name };
            properties.Add(property);
            return property;
        }
    }

    public class _AppointmentItem
    {
        public string Subject { get; set; }
        public UserProperties UserProperties { get; } = new UserProperties();
        public Recipients Recipients { get; } = new Recipients();
    }

    public class AppointmentItem : _AppointmentItem { }

    public class _MeetingItem
    {
        internal AppointmentItem Appointment;
        public string MessageClass { get; set; }
        public string Subject { get; set; }
        public UserProperties UserProperties { get; } = new UserProperties();
        public Recipients Recipients { get; } = new Recipients();
        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
        public _AppointmentItem GetAssociatedAppointment(bool AddToCalendar) { return Appointment; }
    }

    public class MeetingItem : _MeetingItem { }

    public class _Inspector
    {
        public object CurrentItem { get; internal set; }
    }

    // The inspector's window: the left subpane and a Send button; and whether it composes its item or shows it to read.
    public class Inspector : _Inspector
    {
        public readonly Form Window = new Form { Text = "Meeting", Size = new System.Drawing.Size(640, 400) };
        public readonly Panel LeftSubpane = new Panel { Dock = DockStyle.Left, Width = 260 };
        public readonly Button SendButton = new Button { Text = "Send", Location = new System.Drawing.Point(280, 16) };
        public bool Compose { get; internal set; }

        public Inspector()
        {
            Window.Controls.Add(SendButton);
            Window.Controls.Add(LeftSubpane);
        }
    }
}
