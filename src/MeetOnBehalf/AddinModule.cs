/*
 * Outlook add-in module that lets a meeting go out under a sender address other than the signed-in
 * user's. AssignUserProperty stores the chosen address as a text user property on the appointment
 * or meeting item open in an inspector, and marks its subject. ItemSend later reads that property
 * back and writes the sent-representing MAPI properties on the outgoing meeting item. Startup
 * caches the MAPI namespace, the current user's address entry, its SMTP address, its proxy
 * addresses and two registry paths, and Quit releases the cached COM objects. When the add-in scan
 * at startup sets blnSkypeMeetingAddinInstalled, NewInspector posts a registered window message.
 * The handler for that message shows the form region for appointments that carry a particular user
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using AddinExpress.MSO;

namespace MeetOnBehalf
{
    /// <summary>
    /// ProgId and Guid are the COM identity that Outlook registers and loads the add-in by, so
    /// changing either produces a separate registration.
    /// </summary>
    [ProgId("MeetOnBehalf.AddinModule")]
    [Guid("0D77A77B-AB4F-4960-AA28-7246856D4EED")]
    public class AddinModule : ADXAddinModule
    {
        /// <summary>
        /// MAPI property tags in the schema URL form that PropertyAccessor.GetProperty and
        /// SetProperty accept: the first is read at startup, and the other three are written by
        /// ItemSend.
        /// </summary>
        private const string PR_EMS_AB_PROXY_ADDRESSES = "http://schemas.microsoft.com/mapi/proptag/0x800F101E";
        private const string PR_SENT_REPRESENTING_ADDRTYPE = "http://schemas.microsoft.com/mapi/proptag/0x0064001F";
        private const string PR_SENT_REPRESENTING_EMAIL_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x0065001F";
        private const string PR_SENT_REPRESENTING_ENTRYID = "http://schemas.microsoft.com/mapi/proptag/0x00410102";

        /// <summary>
        /// Designer container that owns the event and form components, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AddinExpress.MSO.ADXOutlookAppEvents adxOutlookAppEvents1;
        private AddinExpress.OL.ADXOlFormsManager adxOlFormsManager1;
        private AddinExpress.OL.ADXOlFormsCollectionItem adxOlFormsCollectionItem1;

        /// <summary>
        /// Name of the text user property that links AssignUserProperty, which writes it, to
        /// ItemSend, which reads it; both must use the same value.
        /// </summary>
        internal string sUserPropertyName = "MeetOnBehalfFROM";
        /// <summary>
        /// Set during Startup only when one of three listed COM add-in ProgIds is loaded, and
        /// checked in NewInspector.
        /// </summary>
        internal bool blnSkypeMeetingAddinInstalled = false;
        
        /// <summary>
        /// RegisterWindowMessage returns the same message id for the same string across the
        /// session, so the id compared in OnSendMessage matches the one sent from NewInspector.
        /// </summary>
        private readonly uint uModifyApppointmentDL = Win32Api.RegisterWindowMessage("uModifyApppointmentDL");

        /// <summary>
        /// Cached at Startup and released in Quit; each stays null if its lookup fails.
        /// </summary>
        internal Microsoft.Office.Interop.Outlook.NameSpace oNS = null;
        internal Microsoft.Office.Interop.Outlook.Recipient oCU = null;
        internal Microsoft.Office.Interop.Outlook.AddressEntry oCUAE = null; 

        /// <summary>
        /// Both paths hold an empty string when no version is known, and otherwise point under the
        /// Office version key.
        /// </summary>
        internal string sSettingsRegKeyPath = null;
        internal string sColorSchemeRegKeyPath = null;
        /// <summary>
        /// Current user's SMTP address, which AssignUserProperty compares against to skip storing
        /// the user's own address.
        /// </summary>
        internal string sDefaultAddress = null;
        /// <summary>
        /// Proxy address list of the current user, left null if the property cannot be read.
        /// </summary>
        internal string[] sProxyAddressesArr = null;

        public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeComponent();
        }

        /// <summary>
        /// Creates the container lazily, because the base class may ask for it before
        /// InitializeComponent has assigned one.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }
        /// <summary>
        /// Called during COM registration and unregistration, and delegates both to Add-in Express.
        /// </summary>
        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }
        /// <summary>
        /// Null when the running module is not an AddinModule.
        /// </summary>
        public static AddinModule CurrentInstance
        {
            get
            {
                return ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        /// <summary>
        /// Host application cast to the Outlook interface; null if the host is not Outlook.
        /// </summary>
        public Microsoft.Office.Interop.Outlook._Application OutlookApp
        {
            get
            {
                return base.HostApplication as Microsoft.Office.Interop.Outlook._Application;
            }
        }

        /// <summary>
        /// Every lookup sits in its own try block, so a failure leaves that field null and the
        /// later steps keep going; if oNS is null, the calls after it throw and are swallowed.
        /// </summary>
        private void adxOutlookAppEvents1_Startup(object sender, EventArgs e)
        {
            try
            {
                this.oNS = this.OutlookApp.GetNamespace("MAPI");
            }
            catch { }

            if (this.oNS != null)
            {
                try
                {
                    // Holds the profile name only for a moment; the assignment below folds it into
                    // the full settings path.
                    this.sSettingsRegKeyPath = (this.oNS as Microsoft.Office.Interop.Outlook._NameSpace).CurrentProfileName;
                }
                catch { }

                string sOutlookVersion = "16.0"; //Outlook 2016
                try
                {
                    // Takes the first four characters of the version string, for example
                    // "16.0.1234" becomes "16.0"; a shorter or missing string throws and leaves
                    // the default in place.
                    sOutlookVersion = this.OutlookApp.Version.Substring(0, 4);
                }
                catch { }

                if (string.IsNullOrEmpty(sOutlookVersion))
                {
                    this.sSettingsRegKeyPath = string.Empty;
                    this.sColorSchemeRegKeyPath = string.Empty;
                }
                else
                {
                    // With profile "Main" and version "16.0", the result is
                    // Software\Microsoft\Office\16.0\Outlook\Profiles\Main\ followed by the fixed
                    // subkey.
                    this.sSettingsRegKeyPath = @"Software\Microsoft\Office\" + sOutlookVersion + @"\Outlook\Profiles\" + this.sSettingsRegKeyPath + @"\9375CFF0413111d3B88A00104B2A6676";
                    this.sColorSchemeRegKeyPath = @"Software\Microsoft\Office\" + sOutlookVersion + @"\Common";
                }

                // ProgIds are compared case-insensitively, and the loop stops at the first match.
                foreach (Microsoft.Office.Core.COMAddIn comAddin in this.OutlookApp.COMAddIns)
                {
                    //UCAddin.LyncAddin.1 - Microsoft Skype for Business Meeting (32-bit)
                    //UCAddin.LyncAddin.1.64 - Microsoft Skype for Business Meeting (64-bit)
                    //UCAddin.LyncAddin.2 - Skype Meeting
                    if (string.Compare(comAddin.ProgId, "UCAddin.LyncAddin.1", true) == 0 ||
                        string.Compare(comAddin.ProgId, "UCAddin.LyncAddin.1.64", true) == 0 ||
                        string.Compare(comAddin.ProgId, "UCAddin.LyncAddin.2", true) == 0)
                    {
                        this.blnSkypeMeetingAddinInstalled = true;
                        break;
                    }
                }
            }

            try
            {
                this.oCU = (this.oNS as Microsoft.Office.Interop.Outlook._NameSpace).CurrentUser;
            }
            catch { }

            try
            {
                this.oCUAE = this.oCU.AddressEntry;
            }
            catch { }

            // An SMTP entry gives its address directly, and an Exchange user gives its primary
            // SMTP address. Other entry types leave sDefaultAddress null, and an exception here
            // also skips the proxy read below.
            try
            {
                string sAddressEntryType = this.oCUAE.Type;
                if (sAddressEntryType == "SMTP")
                    this.sDefaultAddress = this.oCUAE.Address;
                else
                {
                    if (this.oCUAE.AddressEntryUserType == Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry)
                    {
                        Microsoft.Office.Interop.Outlook._ExchangeUser exchangeUser = this.oCUAE.GetExchangeUser() as Microsoft.Office.Interop.Outlook._ExchangeUser;
                        this.sDefaultAddress = exchangeUser.PrimarySmtpAddress;
                    }
                }

                Microsoft.Office.Interop.Outlook.PropertyAccessor oPA = this.oCUAE.PropertyAccessor;
                try
                {
                    this.sProxyAddressesArr = (oPA as Microsoft.Office.Interop.Outlook._PropertyAccessor).GetProperty(PR_EMS_AB_PROXY_ADDRESSES) as string[];
                }
                catch { }
            }
            catch { }
        }

        /// <summary>
        /// Releases only the three cached objects; NAR ignores any that are null.
        /// </summary>
        private void adxOutlookAppEvents1_Quit(object sender, EventArgs e)
        {
            NAR(this.oNS);
            NAR(this.oCU);
            NAR(this.oCUAE);
        }

        /// <summary>
        /// Only items whose message class starts with IPM.Schedule.Meeting. are handled. A meeting
        /// request reads the stored address from its associated appointment, and every other
        /// meeting class reads it from the item itself.
        /// </summary>
        private void adxOutlookAppEvents1_ItemSend(object sender, ADXOlItemSendEventArgs e)
        {
            if (e.Item is Microsoft.Office.Interop.Outlook._MeetingItem)
            {
                Microsoft.Office.Interop.Outlook._MeetingItem oMeetingItem = null;
                try
                {
                    oMeetingItem = (e.Item as Microsoft.Office.Interop.Outlook._MeetingItem);
                }
                catch { }
                if (oMeetingItem != null)
                {
                    //IPM.Schedule.Meeting.Canceled                     - Canceled meeting request
                    //IPM.Schedule.Meeting.Request                      - Requested Meeting
                    //IPM.Schedule.Meeting.Resp.Neg.Conflict            - Meeting Conflict
                    //IPM.Schedule.Meeting.Resp.Neg.Conflict.Multiple   - Meeting Conflict
                    //IPM.Schedule.Meeting.Resp.Neg.Decline             - Meeting Response Reject
                    //IPM.Schedule.Meeting.Resp.Pos.Accepted            - Meeting Response Accept
                    //IPM.Schedule.Meeting.Resp.Pos.Tentative           - Meeting Response Tentatively Accept
                    //IPM.Schedule.Meeting.CanceledNotInEvent           - CanceledNotInEvent
                    //IPM.Schedule.Meeting.Resp.Neg.DeclineNotInEvent   - DeclineNotInEvent
                    //IPM.Schedule.Meeting.Resp.Pos.AcceptedNotInEvent  - Attending
                    //IPM.Schedule.Meeting.Resp.Pos.TentativeInConflict - TentativeInConflict
                    if (oMeetingItem.MessageClass.ToUpper().StartsWith("IPM.SCHEDULE.MEETING."))
                    {
                        // sSendAs stays null, and nothing is changed, when the property or its
                        // value is missing or is not a string.
                        Microsoft.Office.Interop.Outlook.UserProperty oMeetingItemUserProp = null;
                        string sSendAs = null;

                        //IPM.Schedule.Meeting.Request - Requested Meeting
                        if (string.Compare(oMeetingItem.MessageClass, "IPM.Schedule.Meeting.Request", true) == 0)
                        {
                            Microsoft.Office.Interop.Outlook._AppointmentItem oApptItem = null;
                            try
                            {
                                // Passing false asks for the associated appointment without adding
                                // it to the calendar.
                                oApptItem = oMeetingItem.GetAssociatedAppointment(false);
                            }
                            catch { }

                            if (oApptItem != null)
                            {
                                try
                                {
                                    oMeetingItemUserProp = oApptItem.UserProperties.Find(this.sUserPropertyName);
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            try
                            {
                                oMeetingItemUserProp = oMeetingItem.UserProperties.Find(this.sUserPropertyName);
                            }
                            catch { }
                        }

                        if (oMeetingItemUserProp != null)
                        {
                            try
                            {
                                sSendAs = (oMeetingItemUserProp.Value as string);
                            }
                            catch { }
                        }

                        // The alias is added as a temporary recipient only so Outlook can resolve
                        // it to an address entry whose ID can be written into the
                        // sent-representing entry ID.
                        if (string.IsNullOrEmpty(sSendAs) == false)
                        {
                            Microsoft.Office.Interop.Outlook.Recipients oRecips = oMeetingItem.Recipients;
                            Microsoft.Office.Interop.Outlook.Recipient oR = null;
                            try
                            {
                                oR = oRecips.Add(sSendAs);
                            }
                            catch { }

                            if (oR != null)
                            {
                                oR.Resolve();

                                Microsoft.Office.Interop.Outlook.AddressEntry oRAddressEntry = null;
                                try
                                {
                                    oRAddressEntry = oR.AddressEntry;
                                }
                                catch { }

                                if (oRAddressEntry != null)
                                {
                                    try
                                    {
                                        // All three properties are written inside one try block,
                                        // so a failure stops the remaining writes; the entry ID
                                        // string is converted to binary because the tag is a
                                        // binary property.
                                        Microsoft.Office.Interop.Outlook.PropertyAccessor oMeetingPA = oMeetingItem.PropertyAccessor;
                                        (oMeetingPA as Microsoft.Office.Interop.Outlook._PropertyAccessor).SetProperty(PR_SENT_REPRESENTING_EMAIL_ADDRESS, sSendAs);
                                        (oMeetingPA as Microsoft.Office.Interop.Outlook._PropertyAccessor).SetProperty(PR_SENT_REPRESENTING_ADDRTYPE, "SMTP");
                                        (oMeetingPA as Microsoft.Office.Interop.Outlook._PropertyAccessor).SetProperty(PR_SENT_REPRESENTING_ENTRYID, (oMeetingItem.PropertyAccessor as Microsoft.Office.Interop.Outlook._PropertyAccessor).StringToBinary(oRAddressEntry.ID) as byte[]);
                                    }
                                    catch { }

                                    NAR(oRAddressEntry);
                                }

                                // Removes the recipient added above, which Add appended as the
                                // last one, so the alias is not sent a copy.
                                oRecips.Remove(oRecips.Count);

                                NAR(oR);
                            }

                            NAR(oRecips);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls ReleaseComObject until the reference count reaches zero, stopping after 51 calls
        /// at most; exceptions, for example from a non-COM object, are swallowed.
        /// </summary>
        internal void NAR(object o)
        {
            if (o != null)
            {
                try
                {
                    int iRef = 1;
                    int iCount = 0;
                    while (iRef > 0)
                    {
                        iRef = System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
                        iCount++;
                        if (iCount > 50)
                        {
                            break;
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Does nothing when the address is empty or equals sDefaultAddress ignoring case. With a
        /// null obj it targets the active inspector; otherwise obj must be an Inspector, and a
        /// non-inspector obj gives a null inspector and no change.
        /// </summary>
        internal void AssignUserProperty(string sSendAsAddress, object obj)
        {
            if (string.IsNullOrEmpty(sSendAsAddress) == false &&
                string.Compare(sSendAsAddress, this.sDefaultAddress, true) != 0)
            {
                Microsoft.Office.Interop.Outlook.Inspector oInspector = null;

                if (obj == null)
                {
                    try
                    {
                        oInspector = this.OutlookApp.ActiveInspector();
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        oInspector = (obj as Microsoft.Office.Interop.Outlook.Inspector);
                    }
                    catch { }
                }

                if (oInspector != null)
                {
                    Microsoft.Office.Interop.Outlook.UserProperties oUserProps = null;

                    Microsoft.Office.Interop.Outlook.MeetingItem oMeetingItem = null;
                    Microsoft.Office.Interop.Outlook.AppointmentItem oApptItem = null;
                    // An appointment item is tried first; the meeting item is tried only when the
                    // current item is not an appointment.
                    try
                    {
                        oApptItem = (oInspector as Microsoft.Office.Interop.Outlook._Inspector).CurrentItem as Microsoft.Office.Interop.Outlook.AppointmentItem;
                    }
                    catch { }
                    if (oApptItem != null)
                    {
                        oUserProps = (oApptItem as Microsoft.Office.Interop.Outlook._AppointmentItem).UserProperties;
                    }
                    else
                    {
                        try
                        {
                            oMeetingItem = (oInspector as Microsoft.Office.Interop.Outlook._Inspector).CurrentItem as Microsoft.Office.Interop.Outlook.MeetingItem;
                        }
                        catch { }
                        if (oMeetingItem != null)
                        {
                            oUserProps = (oMeetingItem as Microsoft.Office.Interop.Outlook._MeetingItem).UserProperties;
                        }
                    }

                    // A non-null oUserProps means one of the two items was found, so the subject
                    // branches below always have a non-null item.
                    if (oUserProps != null)
                    {
                        Microsoft.Office.Interop.Outlook.UserProperty oUserProp = oUserProps.Find(sUserPropertyName);
                        // Find returns null when the property is absent, so the property is
                        // created as text before the value is set.
                        if (oUserProp == null)
                        {
                            oUserProp = oUserProps.Add(sUserPropertyName, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                        }
                        try
                        {
                            oUserProp.Value = sSendAsAddress;
                        }
                        catch { }

                        string sSubject = null;
                        if (oApptItem != null)
                        {
                            sSubject = (oApptItem as Microsoft.Office.Interop.Outlook._AppointmentItem).Subject;
                        }
                        else
                        {
                            sSubject = (oMeetingItem as Microsoft.Office.Interop.Outlook._MeetingItem).Subject;
                        }

                        // The marker is added only once: an empty subject becomes just the marker,
                        // and "  Sync " becomes "[MeetOnBehalf DEMO] Sync"; a subject that already
                        // contains the marker is written back unchanged.
                        if (string.IsNullOrEmpty(sSubject))
                        {
                            sSubject = "[MeetOnBehalf DEMO]";
                        }
                        else if (sSubject.Contains("[MeetOnBehalf DEMO]") == false)
                        {
                            sSubject = "[MeetOnBehalf DEMO] " + sSubject.Trim();
                        }
                        if (oApptItem != null)
                        {
                            (oApptItem as Microsoft.Office.Interop.Outlook._AppointmentItem).Subject = sSubject;
                        }
                        else
                        {
                            (oMeetingItem as Microsoft.Office.Interop.Outlook._MeetingItem).Subject = sSubject;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the message posted from NewInspector arrives. It works on the active inspector
        /// at that moment, not on the inspector that raised the event.
        /// </summary>
        private void AddinModule_OnSendMessage(object sender, ADXSendMessageEventArgs e)
        {
            if (e.Message == (int)this.uModifyApppointmentDL)
            {
                Microsoft.Office.Interop.Outlook.Inspector oInspector = this.OutlookApp.ActiveInspector();
                if (oInspector != null)
                {
                    if ((oInspector as Microsoft.Office.Interop.Outlook._Inspector).CurrentItem is Microsoft.Office.Interop.Outlook.AppointmentItem)
                    {
                        Microsoft.Office.Interop.Outlook.AppointmentItem oAppt = (oInspector as Microsoft.Office.Interop.Outlook._Inspector).CurrentItem as Microsoft.Office.Interop.Outlook.AppointmentItem;

                        Microsoft.Office.Interop.Outlook.UserProperties oUserProps = null;
                        try
                        {
                            oUserProps = (oAppt as Microsoft.Office.Interop.Outlook._AppointmentItem).UserProperties;
                        }
                        catch { }
                        if (oUserProps != null)
                        {
                            // The form region is shown only for appointments that already carry
                            // this user property.
                            Microsoft.Office.Interop.Outlook.UserProperty oUserProp = oUserProps.Find("SkypeTeamsMeetingUrl");
                            if (oUserProp != null)
                            {
                                // GetForm returns null when no form instance exists for this
                                // inspector, for example outside the configured item types or
                                // compose mode.
                                AddinExpress.OL.ADXOlForm oInspForm = this.adxOlFormsCollectionItem1.GetForm(oInspector);
                                if (oInspForm != null)
                                    oInspForm.Show();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The inspector is only checked here; all the form work happens later in
        /// AddinModule_OnSendMessage, after the registered message arrives.
        /// </summary>
        private void AdxOutlookAppEvents1_NewInspector(object sender, object inspector, string folderName)
        {
            if (blnSkypeMeetingAddinInstalled) //Skype Meeting
            {
                Microsoft.Office.Interop.Outlook.Inspector oInspector = (Microsoft.Office.Interop.Outlook.Inspector)inspector;
                if (oInspector != null)
                {
                    Microsoft.Office.Interop.Outlook.AppointmentItem oAppt = (oInspector as Microsoft.Office.Interop.Outlook._Inspector).CurrentItem as Microsoft.Office.Interop.Outlook.AppointmentItem;
                    if (oAppt != null)
                    {
                        // SendMessage raises OnSendMessage with this id, which
                        // AddinModule_OnSendMessage compares against.
                        this.SendMessage((int)uModifyApppointmentDL);
                    }
                }
            }
        }

        /// <summary>
        /// Disposing the container also disposes the event and form components it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the Outlook event handlers and the form region. The region is a left subpane for
        /// compose-mode inspectors of the listed item types that cannot be hidden or minimized, and
        /// its form class is named by string.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.adxOutlookAppEvents1 = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this.adxOlFormsManager1 = new AddinExpress.OL.ADXOlFormsManager(this.components);
            this.adxOlFormsCollectionItem1 = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
            // 
            // adxOutlookAppEvents1
            // 
            this.adxOutlookAppEvents1.ItemSend += new AddinExpress.MSO.ADXOlItemSend_EventHandler(this.adxOutlookAppEvents1_ItemSend);
            this.adxOutlookAppEvents1.Startup += new System.EventHandler(this.adxOutlookAppEvents1_Startup);
            this.adxOutlookAppEvents1.Quit += new System.EventHandler(this.adxOutlookAppEvents1_Quit);
            this.adxOutlookAppEvents1.NewInspector += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.AdxOutlookAppEvents1_NewInspector);
            // 
            // adxOlFormsManager1
            // 
            this.adxOlFormsManager1.Items.Add(this.adxOlFormsCollectionItem1);
            this.adxOlFormsManager1.SetOwner(this);
            // 
            // adxOlFormsCollectionItem1
            // 
            this.adxOlFormsCollectionItem1.FormClassName = "MeetOnBehalf.ADXOlForm2";
            this.adxOlFormsCollectionItem1.InspectorItemTypes = AddinExpress.OL.ADXOlInspectorItemTypes.olAppointment
                | AddinExpress.OL.ADXOlInspectorItemTypes.olContact
                | AddinExpress.OL.ADXOlInspectorItemTypes.olTask
                | AddinExpress.OL.ADXOlInspectorItemTypes.olJournal
                | AddinExpress.OL.ADXOlInspectorItemTypes.olNote
                | AddinExpress.OL.ADXOlInspectorItemTypes.olPost;
            this.adxOlFormsCollectionItem1.InspectorLayout = AddinExpress.OL.ADXOlInspectorLayout.LeftSubpane;
            this.adxOlFormsCollectionItem1.InspectorMode = AddinExpress.OL.ADXOlInspectorMode.Compose;
            this.adxOlFormsCollectionItem1.IsHiddenStateAllowed = false;
            this.adxOlFormsCollectionItem1.IsMinimizedStateAllowed = false;
            this.adxOlFormsCollectionItem1.Splitter = AddinExpress.OL.ADXOlSplitterBehavior.None;
            // 
            // AddinModule
            // 
            this.AddinName = "MeetOnBehalf";
            this.Description = "The add-in allows you to send meeting requests as alias.";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.OnSendMessage += new AddinExpress.MSO.ADXSendMessage_EventHandler(this.AddinModule_OnSendMessage);
        }
    }
}
