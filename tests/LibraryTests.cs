/*
 * Exercises the shared capture library's helpers against real files, sockets and processes: the
 * text buffer, pattern matching, mail sending, file operations, date parsing and cryptography.
 * Each test builds its objects fresh and checks both the success path and that failures come back
 * as false, an empty string or a stored error message rather than an exception. Files go into a
 * private temporary folder from TestFiles, which Dispose removes after each test. Mail goes to
 * SmtpListener, a one-session fake server on a free loopback port. Certificates come from running
 * the openssl command line in that same folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;
using Lordenex.DocumentCapture.Dynamics.Nav.Shared;
using Xunit;

namespace DocumentCapture.Tests
{
    public class LibraryTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for every test and calls Dispose after it, so
        /// each test gets its own empty folder.
        /// </summary>
        private readonly TestFiles files = new TestFiles();

        [Fact]
        public void BigStringBuildsSearchesReplacesAndLoads()
        {
            BigString text = new BigString();
            text.Append("Invoice ");
            text.Append("1001");
            // "Invoice " is 8 characters long, so the appended number starts at index 8.
            Assert.Equal(8, text.IndexOf("1001"));
            Assert.Equal("1001", text.Substring(8, 4));

            BigString replacement = new BigString();
            replacement.Text = "2002";
            // Replace2 takes its replacement as another BigString, while Replace takes a plain
            // string; both edit text in place.
            text.Replace2("1001", replacement);
            text.Replace("Invoice", "Credit memo");
            Assert.Equal("Credit memo 2002", text.Text);

            File.WriteAllText(files.PathOf("text.txt"), "loaded");
            text.LoadFromFile(files.PathOf("text.txt"));
            // The length is 6, the length of "loaded", so loading replaces the earlier contents
            // instead of appending to them.
            Assert.Equal(6, text.Length);
            text.Clear();
            Assert.Equal(-1, text.IndexOf("loaded"));
        }

        [Fact]
        public void RegularExpressionMatchesWithTheCallersCaseFlag()
        {
            RegularExpression regex = new RegularExpression();

            // The pattern is lower case and the input upper case, so the match succeeds only
            // because the last argument is true. The false call below gets no match.
            Assert.Equal("INV-123", regex.MatchValue("Ref INV-123 due", "inv-[0-9]+", true));
            Assert.Equal("", regex.MatchValue("Ref INV-123 due", "inv-[0-9]+", false));
            // "(" is not a valid pattern, and MatchValue returns an empty string for it instead of
            // throwing.
            Assert.Equal("", regex.MatchValue("Ref", "(", true));
        }

        [Fact]
        public void RegularExpressionBuildsAPatternThatMatchesItsSample()
        {
            RegularExpression regex = new RegularExpression();

            string pattern = regex.BuildPattern("AB12-345");

            // Letters and the hyphen are kept as they are, and each run of digits becomes [0-9]
            // with its length: "12" gives {2} and "345" gives {3}.
            Assert.Equal("AB[0-9]{2}-[0-9]{3}", pattern);
            Assert.Equal("AB98-765", regex.MatchValue("No. AB98-765", pattern, false));
        }

        [Fact]
        public void SmtpMailSendsToTheServerWithRecipientsAndAttachment()
        {
            File.WriteAllText(files.PathOf("invoice.txt"), "attached");
            // The listener is already accepting before its Port is read, so the client can connect
            // as soon as Send runs.
            using (SmtpListener server = new SmtpListener())
            {
                SmtpMail mail = new SmtpMail();
                mail.ServerAddress = "127.0.0.1";
                mail.ServerPort = server.Port;
                // The fake server answers every command with 250 and offers no login, so
                // authentication is switched off.
                mail.SmtpAuthMethod = "NONE";
                mail.FromAddress = "capture@example.com";
                mail.FromName = "Capture";
                mail.Subject = "Invoice";
                mail.AddTo("Buyer", "buyer@example.com");
                mail.AddCC("Boss", "boss@example.com");
                mail.AddAttachment(files.PathOf("invoice.txt"));
                mail.AppendToBody("Please ");
                mail.AppendToBody("approve.");

                Assert.True(mail.Send(), mail.LastErrorMessage);

                // Session waits for the server thread, which ends at QUIT, so the whole
                // conversation has been recorded before these checks run.
                string session = server.Session();
                Assert.Contains("RCPT TO:<buyer@example.com>", session);
                Assert.Contains("RCPT TO:<boss@example.com>", session);
                Assert.Contains("Subject: Invoice", session);
                Assert.Contains("invoice.txt", session);
                // The two AppendToBody calls are joined with nothing in between, so "Please " and
                // "approve." arrive as one line.
                Assert.Contains("Please approve.", session);
            }
        }

        [Fact]
        public void SmtpMailReportsAFailedSend()
        {
            // Starting and then stopping a listener on port 0 yields a port number that is free,
            // so a connection to it is expected to be refused.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            SmtpMail mail = new SmtpMail();
            mail.ServerAddress = "127.0.0.1";
            mail.ServerPort = port;
            mail.FromAddress = "capture@example.com";
            mail.AddTo("Buyer", "buyer@example.com");

            Assert.False(mail.Send());
            Assert.NotEqual("", mail.LastErrorMessage);
            // SaveLastError writes exactly the text of LastErrorMessage, with nothing added around
            // it.
            mail.SaveLastError(files.PathOf("error.txt"));
            Assert.Equal(mail.LastErrorMessage, File.ReadAllText(files.PathOf("error.txt")));
        }

        [Fact]
        public void FileSystemWorksOnFilesAndListsThem()
        {
            FileSystem fileSystem = new FileSystem();
            string folder = files.PathOf("docs");

            Assert.True(fileSystem.CreateDirectory(folder));
            Assert.True(fileSystem.DirectoryExists(folder));
            Assert.True(fileSystem.CreateDirectory(Path.Combine(folder, "sub")));
            File.WriteAllText(Path.Combine(folder, "b.pdf"), "b");
            Assert.True(fileSystem.Copy(Path.Combine(folder, "b.pdf"), Path.Combine(folder, "a.pdf")));
            Assert.True(fileSystem.Move(Path.Combine(folder, "b.pdf"), Path.Combine(folder, "c.pdf")));
            File.WriteAllText(Path.Combine(folder, "note.txt"), "n");

            // Only files matching the mask are returned, as full paths: note.txt and the sub
            // folder are left out, and a.pdf is listed before c.pdf.
            FileList pdfs = fileSystem.GetFilesInDirectory(folder, "*.pdf");
            Assert.Equal(2, pdfs.Length);
            Assert.Equal(Path.Combine(folder, "a.pdf"), pdfs.Item(0));
            Assert.Equal(Path.Combine(folder, "c.pdf"), pdfs.Item(1));
            Assert.Equal(Path.Combine(folder, "sub"), fileSystem.GetDirectories(folder, "*").Item(0));

            string file = Path.Combine(folder, "a.pdf");
            Assert.False(fileSystem.IsFileLocked(file));
            // While this handle holds the file with FileShare.None, IsFileLocked must report true.
            // Once the handle is disposed, the file is free again for the steps below.
            using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Assert.True(fileSystem.IsFileLocked(file));

            Assert.True(fileSystem.WriteProtect(file));
            Assert.True(File.GetAttributes(file).HasFlag(FileAttributes.ReadOnly));
            Assert.True(fileSystem.RemoveWriteProtection(file));
            Assert.False(File.GetAttributes(file).HasFlag(FileAttributes.ReadOnly));

            Assert.True(fileSystem.Delete(file));
            Assert.False(File.Exists(file));
            // DeleteDirectory succeeds even though the folder still holds the sub folder and
            // a.pdf, so it removes the contents too.
            Assert.True(fileSystem.DeleteDirectory(folder));
            Assert.False(fileSystem.DirectoryExists(folder));
        }

        [Fact]
        public void FileSystemReportsFailedOperationsByFalse()
        {
            FileSystem fileSystem = new FileSystem();
            string missing = files.PathOf("missing.pdf");
            File.WriteAllText(files.PathOf("there.pdf"), "t");

            Assert.False(fileSystem.Copy(missing, files.PathOf("x.pdf")));
            // Copying a file onto itself is refused with false.
            Assert.False(fileSystem.Copy(files.PathOf("there.pdf"), files.PathOf("there.pdf")));
            Assert.False(fileSystem.Move(missing, files.PathOf("x.pdf")));
            Assert.False(fileSystem.Delete(missing));
            Assert.False(fileSystem.WriteProtect(missing));
            Assert.False(fileSystem.IsFileLocked(missing));
            // Creating a folder under a path that is a file fails with false rather than an
            // exception.
            Assert.False(fileSystem.CreateDirectory(Path.Combine(files.PathOf("there.pdf"), "sub")));
            Assert.False(fileSystem.DeleteDirectory(files.PathOf("nofolder")));
        }

        [Fact]
        public void DateParsesExactlyInACultureOrAsUtc()
        {
            Date date = new Date();

            // The second argument is a culture number and the third an exact format; every field
            // of the time is read back from the properties.
            Assert.True(date.ParseExact("31.12.2024 23:59:58", 1031, "dd.MM.yyyy HH:mm:ss"));
            Assert.Equal(new[] { 31, 12, 2024, 23, 59, 58 }, new[] { date.Day, date.Month, date.Year, date.Hour, date.Minute, date.Second });
            Assert.True(date.ParseExact("March 5, 2024", 1033, "MMMM d, yyyy"));
            Assert.Equal(3, date.Month);
            // The text does not fit the format, so ParseExact returns false.
            Assert.False(date.ParseExact("2024-03-05", 1033, "dd.MM.yyyy"));

            // An explicit offset is converted to UTC: 01:30 at +02:00 becomes 23:30 on the
            // previous day, which is why Day drops from 5 to 4.
            date.ParseUTC("2024-03-05T01:30:00+02:00");
            Assert.Equal(new[] { 4, 3, 23, 30 }, new[] { date.Day, date.Month, date.Hour, date.Minute });
            // Without an offset the time is taken as already in UTC, so the hour stays 10.
            date.ParseUTC("2024-03-05 10:00:00");
            Assert.Equal(10, date.Hour);
            // Unlike ParseExact, ParseUTC throws on text it cannot read.
            Assert.Throws<FormatException>(() => date.ParseUTC("no date"));
        }

        [Fact]
        public void CryptographyHashesEncryptsAndSigns()
        {
            Cryptography cryptography = new Cryptography();
            string certificate = MakeCertificate("secret");

            // HashValueSHA1 should equal the Base64 of an HMAC-SHA1 keyed with the UTF-8 bytes of
            // the key.
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes("key")))
                Assert.Equal(Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes("value"))), cryptography.HashValueSHA1("key", "value"));

            Assert.True(cryptography.CertificateExists(certificate));
            string encrypted = "";
            // The result comes back through the ref parameter. The same PFX file and password
            // decrypt it again below.
            Assert.True(cryptography.EncryptString("IBAN NL00", ref encrypted, certificate, "secret"));
            Assert.NotEqual("IBAN NL00", encrypted);
            string decrypted = "";
            Assert.True(cryptography.DecryptString(encrypted, ref decrypted, certificate, "secret"));
            Assert.Equal("IBAN NL00", decrypted);

            Assert.Equal("password", cryptography.DecryptBasic(cryptography.EncryptBasic("password")));

            File.WriteAllText(files.PathOf("file.txt"), "abc");
            // GetFileHash returns the file's digest as 64 upper-case hex digits.
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", cryptography.GetFileHash(files.PathOf("file.txt")));

            File.WriteAllText(files.PathOf("invoice.xml"), "<Invoice><No>1</No></Invoice>");
            Assert.True(cryptography.SignXml(files.PathOf("invoice.xml"), files.PathOf("signed.xml"), certificate, "secret"));
            XmlDocument signed = new XmlDocument();
            // Whitespace is preserved so that the document is checked exactly as it was written
            // when signed.
            signed.PreserveWhitespace = true;
            signed.Load(files.PathOf("signed.xml"));
            SignedXml signedXml = new SignedXml(signed);
            signedXml.LoadXml((XmlElement)signed.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // Passing true checks only the signature against the certificate's key. The
            // self-signed certificate's chain is not validated.
            Assert.True(signedXml.CheckSignature(new X509Certificate2(certificate, "secret"), true));
        }

        [Fact]
        public void CryptographyTellsWhyItFailed()
        {
            Cryptography cryptography = new Cryptography();
            string certificate = MakeCertificate("secret");
            string result = "unchanged";

            // A wrong PFX password makes EncryptString return false and leaves a message in
            // GetLastError.
            Assert.False(cryptography.EncryptString("x", ref result, certificate, "wrong"));
            Assert.NotEqual("", cryptography.GetLastError());
            Assert.False(cryptography.DecryptString("not base64!", ref result, certificate, "secret"));
            // Input that is not Base64 fails without touching the ref result.
            Assert.Equal("unchanged", result);
            Assert.False(cryptography.CertificateExists(files.PathOf("none.pfx")));
            // A Base64 string that EncryptBasic did not produce decrypts to an empty string.
            Assert.Equal("", cryptography.DecryptBasic("bm90IHByb3RlY3RlZA=="));
            Assert.Equal("", cryptography.GetFileHash(files.PathOf("none.txt")));
            // A failing GetFileHash returns an empty string and names the missing file in the
            // error.
            Assert.Contains("none.txt", cryptography.GetLastError());
            Assert.False(cryptography.SignXml(files.PathOf("none.xml"), files.PathOf("out.xml"), certificate, "secret"));
        }

        /// <summary>
        /// A self-signed certificate with its key in a PFX file, made by openssl (mono has no
        /// CertificateRequest).
        /// </summary>
        private string MakeCertificate(string password)
        {
            // Relative file names work because Openssl runs in the test folder, so key.pem and
            // cert.pem are written there.
            Openssl("req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=DocumentCaptureTest -keyout key.pem -out cert.pem");
            // The key and certificate encryption and the MAC algorithm are given explicitly, and
            // the password becomes the PFX password.
            Openssl("pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey key.pem -in cert.pem -out test.pfx -passout pass:" + password);
            return files.PathOf("test.pfx");
        }

        private void Openssl(string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("openssl", arguments);
            startInfo.WorkingDirectory = files.Folder;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardError = true;
            using (Process process = Process.Start(startInfo))
            {
                // Standard error is read to its end before the wait, so a full output pipe cannot
                // block the child process while the test waits for it to exit.
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                // A nonzero exit code fails the test here, before any test code uses the
                // certificate files.
                Assert.Equal(0, process.ExitCode);
            }
        }

        public void Dispose()
        {
            files.Dispose();
        }

        /// <summary>
        /// Takes one SMTP session on 127.0.0.1 and keeps what the client sent.
        /// </summary>
        private class SmtpListener : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port, which Port then reads back.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly StringBuilder session = new StringBuilder();
            private readonly Thread thread;

            public SmtpListener()
            {
                listener.Start();
                thread = new Thread(Serve);
                // As a background thread, a server still blocked in accept does not keep the test
                // process alive.
                thread.IsBackground = true;
                thread.Start();
            }

            public int Port
            {
                get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
            }

            public string Session()
            {
                // The wait is capped at ten seconds so that a client that never sends QUIT cannot
                // hang the test. The text recorded up to then is returned.
                thread.Join(10000);
                return session.ToString();
            }

            private void Serve()
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()))
                {
                    writer.AutoFlush = true;
                    // The 220 greeting has to go out first, because an SMTP client waits for it
                    // before sending any command.
                    writer.Write("220 localhost\r\n");
                    // While data is true, lines are message content and are only recorded. A line
                    // holding a single "." ends the message.
                    bool data = false;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        session.AppendLine(line);
                        if (data)
                        {
                            if (line == ".")
                            {
                                data = false;
                                writer.Write("250 OK\r\n");
                            }
                        }
                        else if (line.StartsWith("DATA"))
                        {
                            data = true;
                            writer.Write("354 Go ahead\r\n");
                        }
                        else if (line.StartsWith("QUIT"))
                        {
                            // QUIT gets its reply and then ends the loop, which closes the
                            // connection and lets Session's Join return.
                            writer.Write("221 Bye\r\n");
                            break;
                        }
                        else
                            writer.Write("250 OK\r\n");
                    }
                }
            }

            public void Dispose()
            {
                // Stopping the listener frees the port. It does not wait for the server thread.
                listener.Stop();
            }
        }
    }
}
