using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MeetOnBehalf;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

// The tests share the registry, the UI thread and AddinModule.CurrentInstance.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test registers the add-in as regasm does and lets the Outlook stand-in load it.
public class AddinTests : IDisposable
{
    const string ProxyAddresses = "http://schemas.microsoft.com/mapi/proptag/0x800F101E";
    const string SentRepresentingAddress = "http://schemas.microsoft.com/mapi/proptag/0x0065001F";
    const string SentRepresentingType = "http://schemas.microsoft.com/mapi/proptag/0x0064001F";
    const string SentRepresentingEntryId = "http://schemas.microsoft.com/mapi/proptag/0x00410102";
    /// <summary>
    /// Each key is AddinsKey, a backslash and the ProgId, for example
    /// ...\Addins\UCAddin.LyncAddin.2.
    /// </summary>
    static readonly string[] SkypeMeetingKeys = new[] { "UCAddin.LyncAddin.1", "UCAddin.LyncAddin.1.64", "UCAddin.LyncAddin.2" }.Select(p => _Application.AddinsKey + @"\" + p).ToArray();
    /// <summary>
    /// These are two smtp: aliases besides the SMTP: primary, and an X500 entry that must stay out
    /// of the From list.
    /// </summary>
    static readonly string[] Proxies = { "SMTP:john.smith@contoso.com", "smtp:sales@contoso.com", "smtp:jsmith@contoso.com", "X500:/o=Contoso/cn=jsmith" };

    /// <summary>
    /// Set by StartOutlook, this is the instance that test bodies use to open and send meetings.
    /// </summary>
    Microsoft.Office.Interop.Outlook.Application outlook;

    public AddinTests()
    {
        AddinModule.AddinRegister(typeof(AddinModule));
    }

    public void Dispose()
    {
        // Passing false lets Dispose delete keys that a test never created without throwing.
        AddinModule.AddinUnregister(typeof(AddinModule));
        foreach (string key in SkypeMeetingKeys)
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
        // OpenForms is copied first, because disposing a form removes it from that collection
        // during the loop.
        foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
            form.Dispose();
    }

    static AddressEntry ExchangeUser()
    {
        // The primary SMTP address equals the SMTP: proxy, and ID "00DC5A" is the hex text of the
        // entry ID that AMeetingRequestGoesOutAsTheChosenAlias expects as the bytes 00, DC, 5A.
        AddressEntry user = new AddressEntry
        {
            Type = "EX",
            Address = "/o=Contoso/cn=jsmith",
            ID = "00DC5A",
            AddressEntryUserType = OlAddressEntryUserType.olExchangeUserAddressEntry,
            ExchangeUser = new _ExchangeUser { PrimarySmtpAddress = "john.smith@contoso.com" },
        };
        user.PropertyAccessor.SetProperty(ProxyAddresses, Proxies);
        return user;
    }

    /// <summary>
    /// A new module exists only if Start found the registration; otherwise CurrentInstance still
    /// holds the last module created.
    /// </summary>
    AddinModule StartOutlook(AddressEntry user)
    {
        outlook = new Microsoft.Office.Interop.Outlook.Application("Work", user);
        outlook.Start();
        return AddinModule.CurrentInstance;
    }

    /// <summary>
    /// Single throws unless exactly one form sits in the subpane, so every caller also checks that
    /// one form was added.
    /// </summary>
    static ADXOlForm2 FormOf(Inspector inspector)
    {
        return inspector.LeftSubpane.Controls.OfType<ADXOlForm2>().Single();
    }

    static ComboBox FromList(Inspector inspector)
    {
        return FormOf(inspector).Controls.OfType<ComboBox>().Single();
    }

    [Fact]
    public void OutlookLoadsTheAddinOnlyWhileItIsRegistered()
    {
        // The key name is the default ProgId, namespace plus class name, and Start accepts it only
        // with LoadBehavior 3.
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_Application.AddinsKey + @"\MeetOnBehalf.AddinModule"))
        {
            Assert.Equal("MeetOnBehalf", key.GetValue("FriendlyName"));
            Assert.Equal(3, key.GetValue("LoadBehavior"));
        }
        AddinModule loaded = StartOutlook(ExchangeUser());
        Assert.Same(outlook, loaded.OutlookApp);

        AddinModule.AddinUnregister(typeof(AddinModule));
        // Once unregistered, Start creates no module and CurrentInstance keeps the earlier one, so
        // Assert.Same shows that nothing was loaded.
        Assert.Same(loaded, StartOutlook(ExchangeUser()));
    }

    [Fact]
    public void StartupReadsTheExchangeUsersAddressesAndPaths()
    {
        AddinModule addin = StartOutlook(ExchangeUser());
        Assert.Equal("john.smith@contoso.com", addin.sDefaultAddress);
        Assert.Equal(Proxies, addin.sProxyAddressesArr);
        Assert.Equal(@"Software\Microsoft\Office\16.0\Outlook\Profiles\Work\9375CFF0413111d3B88A00104B2A6676", addin.sSettingsRegKeyPath);
        Assert.Equal(@"Software\Microsoft\Office\16.0\Common", addin.sColorSchemeRegKeyPath);
        Assert.False(addin.blnSkypeMeetingAddinInstalled);
    }

    [Fact]
    public void AnSmtpAccountGivesItsOwnAddressAloneAndSkypeMeetingIsSeenUnderEachProgId()
    {
        // Skip(1) checks the second and third ProgIds, each alone and deleted again, and the first
        // one is then tried with an SMTP user.
        foreach (string key in SkypeMeetingKeys.Skip(1))
        {
            Registry.CurrentUser.CreateSubKey(key).Dispose();
            Assert.True(StartOutlook(ExchangeUser()).blnSkypeMeetingAddinInstalled, key);
            Registry.CurrentUser.DeleteSubKeyTree(key);
        }
        Registry.CurrentUser.CreateSubKey(SkypeMeetingKeys[0]).Dispose();
        // This user has no proxy list, so the only address is the entry's own.
        AddinModule addin = StartOutlook(new AddressEntry { Type = "SMTP", Address = "jane@example.org" });
        Assert.Equal("jane@example.org", addin.sDefaultAddress);
        Assert.True(addin.blnSkypeMeetingAddinInstalled);
        Assert.Equal(new[] { "jane@example.org" }, FromList(outlook.NewMeeting("Budget")).Items.Cast<string>());
    }

    [Fact]
    public void PickingAnAliasOnTheFormTagsTheMeetingAndTheDefaultChangesNothing()
    {
        StartOutlook(ExchangeUser());
        Inspector inspector = outlook.NewMeeting("Budget", "anna@fabrikam.com");
        AppointmentItem appointment = (AppointmentItem)inspector.CurrentItem;
        ComboBox from = FromList(inspector);
        // The X500 entry is dropped and the primary is not repeated, with the default listed first
        // and selected.
        Assert.Equal(new[] { "john.smith@contoso.com", "sales@contoso.com", "jsmith@contoso.com" }, from.Items.Cast<string>());
        Assert.Equal("john.smith@contoso.com", from.SelectedItem);

        // Setting SelectedItem raises SelectedIndexChanged, which sends the alias through
        // AssignUserProperty for this inspector.
        from.SelectedItem = "sales@contoso.com";
        Assert.Equal("sales@contoso.com", appointment.UserProperties.Find("MeetOnBehalfFROM").Value);
        Assert.Equal("[MeetOnBehalf DEMO] Budget", appointment.Subject);

        // Picking the default again leaves both the stored alias and the tagged subject as they
        // were.
        from.SelectedItem = "john.smith@contoso.com";
        Assert.Equal("sales@contoso.com", appointment.UserProperties.Find("MeetOnBehalfFROM").Value);
        Assert.Equal("[MeetOnBehalf DEMO] Budget", appointment.Subject);
    }

    [Fact]
    public void AnEmptySubjectBecomesTheTagAndATaggedOneIsNotTaggedTwice()
    {
        StartOutlook(ExchangeUser());
        Inspector untitled = outlook.NewMeeting("");
        FromList(untitled).SelectedItem = "sales@contoso.com";
        // An empty subject becomes the tag alone, with no trailing space.
        Assert.Equal("[MeetOnBehalf DEMO]", ((AppointmentItem)untitled.CurrentItem).Subject);

        Inspector tagged = outlook.NewMeeting("[MeetOnBehalf DEMO] Budget");
        FromList(tagged).SelectedItem = "sales@contoso.com";
        Assert.Equal("[MeetOnBehalf DEMO] Budget", ((AppointmentItem)tagged.CurrentItem).Subject);
    }

    [Fact]
    public void AMeetingRequestGoesOutAsTheChosenAlias()
    {
        StartOutlook(ExchangeUser());
        Inspector inspector = outlook.NewMeeting("Budget", "anna@fabrikam.com", "ben@fabrikam.com");
        FromList(inspector).SelectedItem = "sales@contoso.com";

        // Send raises ItemSend, where the add-in writes the properties checked below before the
        // request is printed.
        MeetingItem sent = outlook.Send(inspector);
        Assert.Equal("sales@contoso.com", sent.PropertyAccessor.GetProperty(SentRepresentingAddress));
        Assert.Equal("SMTP", sent.PropertyAccessor.GetProperty(SentRepresentingType));
        // The entry ID is the Exchange user's ID turned into bytes, while the address and type
        // come from the chosen alias.
        Assert.Equal(new byte[] { 0x00, 0xDC, 0x5A }, sent.PropertyAccessor.GetProperty(SentRepresentingEntryId));
        Assert.Equal(new[] { "anna@fabrikam.com", "ben@fabrikam.com" }, sent.Recipients.Select(r => r.Name));
    }

    [Fact]
    public void OtherMeetingMessagesReadTheAliasFromThemselvesAndOnesWithoutItGoOutUntouched()
    {
        StartOutlook(ExchangeUser());
        MeetingItem plain = outlook.Send(outlook.NewMeeting("Plain", "anna@fabrikam.com"));
        foreach (string property in new[] { SentRepresentingAddress, SentRepresentingType, SentRepresentingEntryId })
            Assert.ThrowsAny<KeyNotFoundException>(() => plain.PropertyAccessor.GetProperty(property));

        // This cancellation comes from no inspector, so the alias can only come from its own
        // MeetOnBehalfFROM property.
        MeetingItem canceled = new MeetingItem { MessageClass = "IPM.Schedule.Meeting.Canceled", Subject = "Budget" };
        canceled.Recipients.Add("anna@fabrikam.com");
        canceled.UserProperties.Add("MeetOnBehalfFROM", OlUserPropertyType.olText).Value = "jsmith@contoso.com";
        Assert.True(outlook.Send(canceled));
        Assert.Equal("jsmith@contoso.com", canceled.PropertyAccessor.GetProperty(SentRepresentingAddress));
        Assert.Equal(new[] { "anna@fabrikam.com" }, canceled.Recipients.Select(r => r.Name));
    }

    [Fact]
    public void WithSkypeMeetingTheFormOfAnOnlineMeetingIsShownWhenTheMessageComesBack()
    {
        Registry.CurrentUser.CreateSubKey(SkypeMeetingKeys[0]).Dispose();
        StartOutlook(ExchangeUser());
        Inspector online = outlook.NewMeeting("Online");
        ((AppointmentItem)online.CurrentItem).UserProperties.Add("SkypeTeamsMeetingUrl", OlUserPropertyType.olText).Value = "https://meet.example.org/1";
        FormOf(online).Hide();
        // DoEvents delivers the posted message, which shows the online meeting's form again, while
        // the plain meeting's form stays hidden.
        System.Windows.Forms.Application.DoEvents();
        Assert.True(FormOf(online).Visible);

        Inspector plain = outlook.NewMeeting("Plain");
        FormOf(plain).Hide();
        System.Windows.Forms.Application.DoEvents();
        Assert.False(FormOf(plain).Visible);

        Exception error = null;
        System.Threading.ThreadExceptionEventHandler record = (s, e) => error = e.Exception;
        System.Windows.Forms.Application.ThreadException += record;
        // Reopening the item to read it must not route an exception from the message handler to
        // ThreadException.
        outlook.Open((AppointmentItem)online.CurrentItem, false);
        System.Windows.Forms.Application.DoEvents();
        System.Windows.Forms.Application.ThreadException -= record;
        Assert.Null(error);
    }

    [Fact]
    public void WithoutSkypeMeetingNoMessageIsPosted()
    {
        int messages = 0;
        StartOutlook(ExchangeUser()).OnSendMessage += (s, e) => messages++;
        outlook.NewMeeting("Online");
        // DoEvents would deliver any posted message, so a count of 0 means none was posted.
        System.Windows.Forms.Application.DoEvents();
        Assert.Equal(0, messages);
    }

    [Fact]
    public void QuitCompletesWithTheAddinLoaded()
    {
        StartOutlook(ExchangeUser());
        bool quit = false;
        outlook.NewMeeting("Budget");
        // This handler runs after the one the add-in attached at Start, so quit becomes true only
        // if the add-in's Quit handling returned normally.
        outlook.Quit += () => quit = true;
        outlook.ActiveInspector().Window.Close();
        Assert.True(quit);
    }
}
