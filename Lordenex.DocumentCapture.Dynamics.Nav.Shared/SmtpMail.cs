/*
 * Sends email over SMTP and is exposed to COM under the ProgId "SmtpMail". The caller sets the
 * server, credentials and sender through properties. Recipients, copies and attachments are added
 * straight onto a pending MailMessage, and the body text is built up separately. Send copies the
 * body, subject and sender onto that message, configures the shared SmtpClient and sends it. Once
 * the send is attempted, the message is disposed and replaced and the body cleared, so each batch
 * of recipients and attachments is used once. Failures come back as false, with the text in
 * LastErrorMessage, which SaveLastError can write to a file.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Net;
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [ProgId("SmtpMail")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SmtpMail:ISmtpMail
    {
        /// <summary>
        /// Reused across Send calls; each Send sets host, port and TLS again before sending.
        /// </summary>
        SmtpClient mailClient = new SmtpClient();
        /// <summary>
        /// Pending message that AddTo, AddCC, AddBcc and AddAttachment write to directly; Send
        /// replaces it after each attempt.
        /// </summary>
        MailMessage message = new MailMessage();
        #region Interface
        string m_ServerAddress = "";
        int m_ServerPort = 0;
        string m_UserName = "";
        string m_Password = "";
        string m_SmtpAuthMethod = "";
        string m_Subject = "";
        string m_Body = "";
        string m_FromName = "";
        string m_FromAddress = "";
        string m_lastErrorMessage = string.Empty;


        public string ServerAddress
        {
            get
            {
                return m_ServerAddress;
            }
            set
            {
                m_ServerAddress = value;
            }
        }
        public int ServerPort
        {
            get
            {
                return m_ServerPort;
            }
            set
            {
                m_ServerPort = value;
            }
        }
        public string Username
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
            }
        }

        public string Password
        {
            get
            {
                return this.m_Password;
            }
            set
            {
                this.m_Password = value;
            }
        }

        public string SmtpAuthMethod
        {
            get
            {
                return m_SmtpAuthMethod;
            }
            set
            {
                this.m_SmtpAuthMethod = value;
            }
        }

        public string Subject
        {
            get
            {
                return m_Subject;
            }
            set
            {
                this.m_Subject = value;
            }
        }
        public string Body
        {
            get
            {
                return m_Body;
            }
            set
            {
                this.m_Body = value;
            }
        }
        public string FromName
        {
            get
            {
                return m_FromName;
            }
            set
            {
                this.m_FromName = value;
            }
        }
        public string FromAddress
        {
            get
            {
                return m_FromAddress;
            }
            set
            {
                this.m_FromAddress = value;
            }
        }

        public string LastErrorMessage
        {
            get
            {
                // Caps the returned text at 1024 characters: a 1500-character error returns its
                // first 1024 characters, and a shorter one is returned whole.
                return this.m_lastErrorMessage.Substring(0, Math.Min(1024, m_lastErrorMessage.Length));
            }

            private set
            {
                this.m_lastErrorMessage = value;
            }
        }

        public bool BodyIsHtml { get; set; }
        public bool StartTLS { get; set; }
        private string LastErrorXml { get; set; }

        /// <summary>
        /// Replaces the current body with the passed text rather than appending to it.
        /// </summary>
        public void SetBodyFromBigString(IBigString bigString)
        {
            this.Body = bigString.Text;
        }


        public bool Send()
        {
            
            // The body is copied only at send time, so every AppendToBody call made before Send is
            // included.
            if (this.BodyIsHtml)
            {
                this.message.Body = this.Body;
                this.message.IsBodyHtml = true;
            }
            else
            {
                this.message.Body = this.Body;

            }
            message.Subject = this.Subject;
            message.From = new MailAddress(this.FromAddress, this.FromName);
         
            // EnableSsl makes SmtpClient upgrade the connection with STARTTLS on the configured
            // port.
            mailClient.EnableSsl = this.StartTLS;
            mailClient.Host = this.ServerAddress;
            mailClient.Port = this.ServerPort;
            // The match is case-sensitive. NONE turns off default credentials, NTLM uses the
            // process's default credentials, and LOGIN passes Username and Password. Any other
            // value, including the empty default, leaves the client's credential settings as they
            // were.
            switch (this.SmtpAuthMethod)
            {
                case "NONE":
                    mailClient.UseDefaultCredentials = false;
                    break;
                case "NTLM":
                    mailClient.UseDefaultCredentials = true;
                    break;
                case "LOGIN":
                    mailClient.Credentials = new NetworkCredential(this.Username, this.Password);
                    break;
            }

            try
            {
                mailClient.Send(this.message);
            }
            catch (Exception ex)
            {
                // Only the exception message is kept; the false return tells the caller to read
                // LastErrorMessage.
                this.LastErrorMessage = ex.Message;
                this.message.Dispose();
                this.message = new MailMessage();
                this.Body = "";
                return false;
            }
            finally
            {
                // Runs on both the success and failure paths, so recipients, attachments and body
                // never carry over into the next Send.
                this.message.Dispose();
                this.message = new MailMessage();
                this.Body = "";
            }
            
            return true;
        }

        public void AddTo(string displayName, string email)
        {
            // MailAddress takes the address first, so the order is swapped relative to this
            // method's parameters.
            message.To.Add(new MailAddress(email,displayName));
        }

        public void AddBcc(string displayName, string email)
        {
            message.Bcc.Add(new MailAddress(email, displayName));
        }

        public void AddAttachment(string filename)
        {
            // Disposing the message in Send also disposes its attachments.
            message.Attachments.Add(new Attachment(filename));
        }

        public void AppendToBody(string text)
        {
            // Appends to the stored body, which reaches the message only when Send copies it.
            this.Body += text;
        }

        public void AddCC(string displayName, string email)
        {

            message.CC.Add(new MailAddress(email, displayName));
        }

        public void SaveLastError(string filename)
        {
            // Writes the capped text from LastErrorMessage, overwriting any existing file.
            File.WriteAllText(filename, this.LastErrorMessage);
        }
        #endregion
    }
}
