/*
 * Drives the installer's main window by clicking links and setting Checked through reflection,
 * then checks which panels show and which setup program INSTALL starts, with what arguments.
 * Install writes a shell script in place of each setup program, below the folder of the running
 * executable, so these tests need sh and chmod. Other tests serve a zip over loopback HTTP to
 * GUIDownloader, read the machine field of hand-built PE images, and swap the installer's private
 * 64-bit flag. Window work goes through WindowThread.Run, and TestFiles supplies the paths of each
 * test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Lordenex.DocumentCapture.Dynamics.Nav.Installer;
using Xunit;

namespace DocumentCapture.Tests
{
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// Supplies per-test paths through PathOf and is disposed with the test class.
        /// </summary>
        private readonly TestFiles files = new TestFiles();

        /// <summary>
        /// Finds the one link with this name anywhere in the window's control tree; Single throws
        /// if there are none or several. Raises LinkClicked through the protected OnLinkClicked
        /// with the link's first Link, as a user click would.
        /// </summary>
        private static void Click(Form form, string linkName)
        {
            LinkLabel link = (LinkLabel)form.Controls.Find(linkName, true).Single();
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        /// <summary>
        /// Sets Checked by reflection so one helper serves both radio buttons and check boxes,
        /// which declare Checked separately.
        /// </summary>
        private static void Check(Form form, string buttonName, bool check)
        {
            Control button = form.Controls.Find(buttonName, true).Single();
            button.GetType().GetProperty("Checked").SetValue(button, check);
        }

        /// <summary>
        /// Visible is false for any control whose parent chain is hidden, so callers show the form
        /// before asking.
        /// </summary>
        private static bool Shows(Form form, string controlName)
        {
            return form.Controls.Find(controlName, true).Single().Visible;
        }

        /// <summary>
        /// Puts a setup program that notes its arguments in a folder beside the installer, lets
        /// the user pick in the main window and INSTALL, and gives back the arguments it ran with.
        /// </summary>
        private static string Install(string setupFolder, string setupName, Action<SetupForm> choose)
        {
            string programFolder = null;
            WindowThread.Run(() => programFolder = Path.GetDirectoryName(Application.ExecutablePath));
            // For example, "Client/RTC 2018/Components" gives a folder three levels below the
            // program folder, and CreateDirectory makes all three levels.
            string folder = Path.Combine(programFolder, setupFolder);
            Directory.CreateDirectory(folder);
            // The script writes its arguments to arguments.txt in its working directory, and the
            // test reads that file from the setup folder. The installer must therefore start the
            // setup with that folder as its working directory.
            File.WriteAllText(Path.Combine(folder, setupName), "#!/bin/sh\necho \"$@\" > arguments.txt\n");
            // The script needs the execute bit; WaitForExit makes sure chmod has finished before
            // the installer can run it.
            Process.Start("chmod", "+x \"" + Path.Combine(folder, setupName) + "\"").WaitForExit();
            try
            {
                WindowThread.Run(() =>
                {
                    using (SetupForm setup = new SetupForm())
                    {
                        setup.Show();
                        choose(setup);
                        Click(setup, "linkInstall");
                        // After INSTALL the window must return to the main panel.
                        Assert.True(Shows(setup, "panelMain"));
                    }
                });
                // Read only after WindowThread.Run has returned. Echo joins the arguments with
                // spaces, so the trimmed line is the whole argument list.
                return File.ReadAllText(Path.Combine(folder, "arguments.txt")).Trim();
            }
            finally
            {
                // Deletes the whole top folder of setupFolder, such as Client for "Client/RTC
                // 2018/Components", even when the install or an assertion fails.
                Directory.Delete(Path.Combine(programFolder, setupFolder.Split('/')[0]), true);
            }
        }

        [Fact]
        public void TheMainWindowOpensAnInstallPanelAndBackReturnsToIt()
        {
            WindowThread.Run(() =>
            {
                using (SetupForm setup = new SetupForm())
                {
                    setup.Show();
                    // On opening, only the main panel shows, and INSTALL stays hidden until an
                    // install panel is picked.
                    Assert.True(Shows(setup, "panelMain"));
                    Assert.False(Shows(setup, "linkInstall"));

                    // Picking the server install swaps to the generic panel and shows INSTALL.
                    // Back restores the main panel and hides itself.
                    Click(setup, "linkInstallRTCServer");
                    Assert.True(Shows(setup, "panelGenericRTC"));
                    Assert.False(Shows(setup, "panelMain"));
                    Assert.True(Shows(setup, "linkInstall"));

                    Click(setup, "linkBack");
                    Assert.True(Shows(setup, "panelMain"));
                    Assert.False(Shows(setup, "panelGenericRTC"));
                    Assert.False(Shows(setup, "linkBack"));
                }
            });
        }

        [Fact]
        public void InstallRunsTheSetupOfTheChosenClientVersion()
        {
            // Picking components with version 2018 must run setup.exe under Client/RTC
            // 2018/Components with the single argument /v/qb.
            string arguments = Install("Client/RTC 2018/Components", "setup.exe", setup =>
            {
                Click(setup, "linkInstallRTCComp");
                Check(setup, "radioRTC2018", true);
            });

            Assert.Equal("/v/qb", arguments);
        }

        [Fact]
        public void OnA32BitSystemOneInstallRunsTheScannerComponentsOfALaterVersion()
        {
            // Is64BitSystem is a private static field, so it is swapped by reflection and always
            // restored in finally, because every test in the process sees it.
            FieldInfo is64BitSystem = typeof(SetupForm).GetField("Is64BitSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object was = is64BitSystem.GetValue(null);
            is64BitSystem.SetValue(null, false);
            try
            {
                // With the flag false, scanner components for 2016 must run the setup under
                // Client/RTC 2016/Scanner Components.
                string arguments = Install("Client/RTC 2016/Scanner Components", "setup.exe", setup =>
                {
                    Click(setup, "linkInstallRTCScanner");
                    Check(setup, "radioRTC2016", true);
                });

                Assert.Equal("/v/qb", arguments);
            }
            finally
            {
                is64BitSystem.SetValue(null, was);
            }
        }

        [Fact]
        public void InstallingTheServiceRunsItsInstaller()
        {
            // The service install must run install.cmd from the x86 folder with /qb, after the
            // config-manager box has been cleared.
            string arguments = Install("Document Capture Service/x86", "install.cmd", setup =>
            {
                Click(setup, "linkInstallDCService");
                Check(setup, "checkBoxStartConfigManager", false);
            });

            Assert.Equal("/qb", arguments);
        }

        [Fact]
        public void TheOcrEngineIsDownloadedAndUnzippedAndAFailedDownloadReportsFalse()
        {
            // The archive holds one file inside a subfolder, so the test also checks that folders
            // in the archive are recreated under the target.
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry("ABBYY FineReader/setup.exe", "setup");
                zip.Save(files.PathOf("engine.zip"));
            }
            string target = files.PathOf("program");
            Directory.CreateDirectory(target);

            // Snapshot of the temporary files before the downloads, compared with the folder at
            // the end.
            string[] temporaryFiles = Directory.GetFiles(Path.GetTempPath(), "*.tmp*");
            using (HttpFileListener server = new HttpFileListener(File.ReadAllBytes(files.PathOf("engine.zip"))))
            {
                // Start values are the opposite of those expected, so each assertion proves that
                // its call ran and returned that value.
                bool downloaded = false, failed = true;
                WindowThread.Run(() =>
                {
                    // The timer runs through both downloads and is stopped when the using block
                    // disposes it.
                    using (CloseProgressWhenItStops())
                    {
                        downloaded = GUIDownloader.DownloadAndUnzip(server.Url + "engine.zip", target);
                        // Any name other than engine.zip gets a 404, so this download must fail
                        // and return false.
                        failed = GUIDownloader.DownloadAndUnzip(server.Url + "missing.zip", files.PathOf("other"));
                    }
                });

                Assert.True(downloaded);
                Assert.Equal("setup", File.ReadAllText(Path.Combine(target, "ABBYY FineReader", "setup.exe")));
                Assert.False(failed);
            }
            // Neither download leaves a file behind in the temporary folder.
            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "*.tmp*").Except(temporaryFiles));
        }

        /// <summary>
        /// Does what the user does when the download fails: reads the message and closes the
        /// progress window.
        /// </summary>
        private static System.Windows.Forms.Timer CloseProgressWhenItStops()
        {
            // Every 100 ms the tick looks for an open ProgressForm and reads the text of its first
            // child control. It closes the window when that text is neither Downloading nor
            // Extracting, as with a failure message, or once more than 30 seconds have passed. A
            // Windows Forms timer ticks through the message loop of the thread that created it.
            DateTime started = DateTime.Now;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                ProgressForm progress = Application.OpenForms.OfType<ProgressForm>().FirstOrDefault();
                string caption = progress == null ? null : progress.Controls[0].Text;
                if (progress != null && (caption != "Downloading" && caption != "Extracting" || DateTime.Now - started > TimeSpan.FromSeconds(30)))
                    progress.Close();
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void Is64BitReadsTheMachineOfThePeHeader()
        {
            // A header with machine 0x8664 must read as 64-bit and one with 0x14C as not, matching
            // the file names. The test assembly itself must also read as not 64-bit.
            Assert.True(ExecutableFileInformation.Is64Bit(MakePe("x64.dll", 0x8664)));
            Assert.False(ExecutableFileInformation.Is64Bit(MakePe("x86.dll", 0x14C)));
            Assert.False(ExecutableFileInformation.Is64Bit(typeof(SetupForm).Assembly.Location));

            // A plain text file must throw InvalidDataException rather than give either answer.
            File.WriteAllText(files.PathOf("text.dll"), "not an executable");
            Assert.Throws<InvalidDataException>(() => ExecutableFileInformation.Is64Bit(files.PathOf("text.dll")));
        }

        private string MakePe(string name, ushort machine)
        {
            // A zeroed 256-byte image holding only what the reader needs. The MZ signature comes
            // first, the int at 0x3C points to 0x80, the PE signature sits there, and the 16-bit
            // machine field follows at 0x84.
            byte[] image = new byte[0x100];
            image[0] = (byte)'M';
            image[1] = (byte)'Z';
            BitConverter.GetBytes(0x80).CopyTo(image, 0x3C);
            Encoding.ASCII.GetBytes("PE\0\0").CopyTo(image, 0x80);
            BitConverter.GetBytes(machine).CopyTo(image, 0x84);
            File.WriteAllBytes(files.PathOf(name), image);
            return files.PathOf(name);
        }

        public void Dispose()
        {
            files.Dispose();
        }

        /// <summary>
        /// Serves one file to every GET on 127.0.0.1; any other name than engine.zip is not found.
        /// </summary>
        private class HttpFileListener : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port, and Url reads the chosen one after Start.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly byte[] content;

            public HttpFileListener(byte[] content)
            {
                this.content = content;
                listener.Start();
                // A background thread cannot keep the test process alive after the tests finish.
                Thread thread = new Thread(Serve);
                thread.IsBackground = true;
                thread.Start();
            }

            public string Url
            {
                get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; }
            }

            private void Serve()
            {
                // Dispose calls Stop, which ends a blocked AcceptTcpClient with one of the caught
                // exceptions and so ends the loop and the thread.
                try
                {
                    while (true)
                    {
                        // Serves one client at a time. The request line is kept, and the header
                        // lines are read up to the blank line and dropped.
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream);
                            string request = reader.ReadLine();
                            while (!string.IsNullOrEmpty(reader.ReadLine()))
                            {
                            }
                            // Any request line containing /engine.zip gets the content, and
                            // everything else gets an empty body. An empty body always means 404,
                            // even for engine.zip.
                            byte[] body = request.Contains("/engine.zip") ? content : new byte[0];
                            string status = body.Length > 0 ? "200 OK" : "404 Not Found";
                            // Sends an HTTP/1.0 response with Content-Length and Connection:
                            // close, and the connection is closed after each one.
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + status + "\r\nContent-Type: application/zip\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            stream.Write(body, 0, body.Length);
                        }
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }
    }
}
