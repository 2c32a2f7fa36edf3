using System.Net.Mail;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net;

public class SendLog : MonoBehaviour
{
    /// <summary>
    /// Always captures the screenshot. CaptureScreenshot writes at the end of the frame, so
    /// attaching it with hasScreenshot in the same call may find no file or the previous one.
    /// </summary>
    public static void Send(string str, bool hasScreenshot = false)
    {
        ScreenCapture.CaptureScreenshot("screen.png");
        MailMessage mail = new MailMessage();
        mail.From = new MailAddress(Constant.SEND_URL);
        mail.To.Add(Constant.SEND_URL);
        mail.Subject = "hlczy";
        mail.Body = str;
        if (hasScreenshot)
        {
            mail.Attachments.Add(new Attachment("screen.png"));
        }
        // Sending is asynchronous, so failures are not reported.
        SmtpClient smtpServer = new SmtpClient("smtp.163.com", 25);
        // The password is not shipped in the client; it comes from the sending machine's environment.
        smtpServer.Credentials = new NetworkCredential(Constant.SEND_URL, System.Environment.GetEnvironmentVariable("HLCZY_SMTP_PASSWORD"));
        smtpServer.EnableSsl = true;
        // Replaces the process-wide certificate callback for every later HTTPS request, not only
        // this mail.
        ServicePointManager.ServerCertificateValidationCallback = delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            Debug.Log("certificate:" + certificate);
            return sslPolicyErrors == SslPolicyErrors.None;
        };
        // Releases the message, its attachment file and the client once the send ends.
        smtpServer.SendCompleted += (sender, e) => { mail.Dispose(); smtpServer.Dispose(); };
        smtpServer.SendAsync(mail, new object());
    }
}
