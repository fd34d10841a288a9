// The host's part, as the installer and Outlook do it: registers the add-in as regasm does (with /u,
// unregisters it and ends), starts the Outlook stand-in for a sample mailbox, and opens a new meeting.
// Example: Program.exe "Budget review" anna@fabrikam.com ben@fabrikam.com
using System.Linq;
using MeetOnBehalf;
using Microsoft.Office.Interop.Outlook;

static class Program
{
    [System.STAThread]
    static void Main(string[] args)
    {
        if (args.FirstOrDefault() == "/u")
        {
            AddinModule.AddinUnregister(typeof(AddinModule));
            return;
        }
        AddinModule.AddinRegister(typeof(AddinModule));

        AddressEntry user = new AddressEntry
        {
            Type = "EX",
            Address = "/o=Contoso/ou=Exchange Administrative Group/cn=Recipients/cn=jsmith",
            ID = "00000000DC5A4D0E",
            AddressEntryUserType = OlAddressEntryUserType.olExchangeUserAddressEntry,
            ExchangeUser = new _ExchangeUser { PrimarySmtpAddress = "john.smith@contoso.com" },
        };
        user.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x800F101E", new[] {
            "SMTP:john.smith@contoso.com", "smtp:sales@contoso.com", "smtp:jsmith@contoso.com",
            "X500:/o=Contoso/ou=Exchange Administrative Group/cn=Recipients/cn=jsmith" });

        Application outlook = new Application("Outlook", user);
        outlook.Start();
        outlook.NewMeeting(args.FirstOrDefault() ?? "Meeting", args.Skip(1).ToArray());
        outlook.Run();
    }
}
