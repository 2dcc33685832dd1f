/*
 * Sends a notice to the program's operator by mail (a payout request, a withdrawn post): the mail
 * server and the operator's mailbox are the standard mailSettings of App.config, and the notice
 * goes from that mailbox to itself, in the background; a failed send is logged.
 */
using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;

public static class PromptHelper
{
    public static void awl(string title, string body)
    {
        string mailbox = ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).From;
        SmtpClient client = new SmtpClient();
        client.SendCompleted += (sender, e) =>
        {
            if (e.Error != null)
            {
                ErrorLogger.Log(e.Error.ToString());
            }
            client.Dispose();
        };
        client.SendAsync(mailbox, mailbox, title, body, null);
    }
}
