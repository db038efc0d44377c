/*
 * A WinForms setup launcher: each link shows an explanation panel and stores a deferred action in
 * installAction, and the Install link runs that action later. The actions find installer files
 * (setup.exe, .msi or .cmd) in folders next to the launcher executable and run them through
 * StartProcess, which blocks until the installer exits. The OCR engine install checks for engine
 * versions 10, 11 and 12 on disk, optionally removes an existing copy first, and can open its
 * license manager. The service install keeps selected settings across the reinstall and points the
 * service config at the detected engine Bin folder. The borderless window is dragged by forwarding
 * mouse presses to Win32.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ServiceProcess;
namespace Lordenex.DocumentCapture.Dynamics.Nav.Installer
{
    public partial class SetupForm : Form
    {
        /// <summary>
        /// Locates an installed version 11 engine by probing fixed folders under both Program Files
        /// roots; every property probes the disk again on each read, so results follow the current
        /// file system.
        /// </summary>
        public static class FRE11InstallInfo
        {
            /// <summary>
            /// Starts with a backslash so it can be appended directly to a Program Files root whose
            /// trailing backslash has been trimmed.
            /// </summary>
            private static string FREPath = "\\ABBYY SDK\\11\\FineReader Engine";
            /// <summary>
            /// The trailing backslash is trimmed so joining with FREPath never yields a double
            /// separator.
            /// </summary>
            public static string x86InstallPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86).TrimEnd(new char[] { '\\' }) + FREPath;
            public static string x64InstallPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles).TrimEnd(new char[] { '\\' }) + FREPath;
            /// <summary>
            /// Picks the folder a fresh install should target, based on the bitness of the running
            /// process rather than on what is already installed.
            /// </summary>
            public static string DefaultInstallPath
            {
                get
                {
                    if (SetupForm.Is64BitSystem)
                        return x64InstallPath;
                    else
                        return x86InstallPath;
                }
            }

            /// <summary>
            /// Returns the full path of the first FREngine.dll found, in this order: x64 root Bin,
            /// x64 root Bin64, x86 root Bin, x86 root Bin64; returns an empty string when none
            /// exists, which IsInstalled and the other properties use as "not installed".
            /// </summary>
            public static string FREngineInstallPath
            {
                get
                {
                    string installpath = String.Empty;
                    // The first match wins, so a DLL under the x64 root hides any copy under the
                    // x86 root.
                    if (System.IO.File.Exists(x64InstallPath + "\\Bin\\FREngine.dll"))
                        installpath = x64InstallPath + "\\Bin\\FREngine.dll";
                    else if (System.IO.File.Exists(x64InstallPath + "\\Bin64\\FREngine.dll"))
                        installpath = x64InstallPath + "\\Bin64\\FREngine.dll";
                    else if (System.IO.File.Exists(x86InstallPath + "\\Bin\\FREngine.dll"))
                        installpath = x86InstallPath + "\\Bin\\FREngine.dll";
                    else if (System.IO.File.Exists(x86InstallPath + "\\Bin64\\FREngine.dll"))
                        installpath = x86InstallPath + "\\Bin64\\FREngine.dll";
                    // The empty string rather than null is the "not found" marker that callers
                    // compare against.
                    return installpath;
                }
            }
            /// <summary>
            /// Directory holding the found DLL; for example, …\FineReader Engine\Bin64\FREngine.dll
            /// gives …\FineReader Engine\Bin64. Empty when nothing is installed.
            /// </summary>
            public static string BinPath
            {
                get
                {
                    string freEPath = FREngineInstallPath;
                    if (!String.IsNullOrEmpty(freEPath))
                        return System.IO.Path.GetDirectoryName(freEPath);
                    else
                        return string.Empty;
                }
            }

            /// <summary>
            /// Parent of BinPath, for example …\FineReader Engine; passed as INSTALLDIR to the
            /// uninstaller. Reading it probes the disk twice, once here and once inside BinPath.
            /// </summary>
            public static string InstallPath
            {
                get
                {
                    string binpath = FREngineInstallPath;
                    if (!String.IsNullOrEmpty(binpath))
                        return System.IO.Path.GetDirectoryName(BinPath);
                    else
                        return string.Empty;
                }
            }
            /// <summary>
            /// True exactly when one of the four probed DLL paths exists.
            /// </summary>
            public static bool IsInstalled
            {
                get
                {
                    return FREngineInstallPath != String.Empty;
                }
            }
            /// <summary>
            /// Decided from the found DLL file itself by ExecutableFileInformation.Is64Bit, not
            /// from the folder it sits in; callers check IsInstalled first so that a real path is
            /// passed.
            /// </summary>
            public static bool Is64Bit
            {
                get
                {
                    return ExecutableFileInformation.Is64Bit(FREngineInstallPath);
                }
            }
        }
        /// <summary>
        /// Same probing rules as FRE11InstallInfo, applied to the version 12 folder; when several
        /// versions are present, callers give this class priority.
        /// </summary>
        public static class FRE12InstallInfo
        {
            private static string FREPath = "\\ABBYY SDK\\12\\FineReader Engine";
            public static string x86InstallPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86).TrimEnd(new char[] { '\\' }) + FREPath;
            public static string x64InstallPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles).TrimEnd(new char[] { '\\' }) + FREPath;
            public static string DefaultInstallPath
            {
                get
                {
                    if (SetupForm.Is64BitSystem)
                        return x64InstallPath;
                    else
                        return x86InstallPath;
                }
            }

            /// <summary>
            /// Same four-way probe order as version 11: x64 Bin, x64 Bin64, x86 Bin, x86 Bin64;
            /// empty when none exists.
            /// </summary>
            public static string FREngineInstallPath
            {
                get
                {
                    string installpath = String.Empty;
                    if (System.IO.File.Exists(x64InstallPath + "\\Bin\\FREngine.dll"))
                        installpath = x64InstallPath + "\\Bin\\FREngine.dll";
                    else if (System.IO.File.Exists(x64InstallPath + "\\Bin64\\FREngine.dll"))
                        installpath = x64InstallPath + "\\Bin64\\FREngine.dll";
                    else if (System.IO.File.Exists(x86InstallPath + "\\Bin\\FREngine.dll"))
                        installpath = x86InstallPath + "\\Bin\\FREngine.dll";
                    else if (System.IO.File.Exists(x86InstallPath + "\\Bin64\\FREngine.dll"))
                        installpath = x86InstallPath + "\\Bin64\\FREngine.dll";
                    return installpath;
                }
            }
            /// <summary>
            /// Directory of the found DLL, used to locate LicenseManager.exe and written into the
            /// service config.
            /// </summary>
            public static string BinPath
            {
                get
                {
                    string freEPath = FREngineInstallPath;
                    if (!String.IsNullOrEmpty(freEPath))
                        return System.IO.Path.GetDirectoryName(freEPath);
                    else
                        return string.Empty;
                }
            }

            /// <summary>
            /// Engine root, one level above the Bin folder; used as INSTALLDIR when uninstalling
            /// version 12.
            /// </summary>
            public static string InstallPath
            {
                get
                {
                    string binpath = FREngineInstallPath;
                    if (!String.IsNullOrEmpty(binpath))
                        return System.IO.Path.GetDirectoryName(BinPath);
                    else
                        return string.Empty;
                }
            }
            public static bool IsInstalled
            {
                get
                {
                    return FREngineInstallPath != String.Empty;
                }
            }
            /// <summary>
            /// Only meaningful when IsInstalled is true; the service installer uses it to choose
            /// between the x64 and x86 packages.
            /// </summary>
            public static bool Is64Bit
            {
                get
                {
                    return ExecutableFileInformation.Is64Bit(FREngineInstallPath);
                }
            }
        }
        /// <summary>
        /// Parameterless deferred step: each link handler builds one and stores it in
        /// installAction, and linkInstall_LinkClicked invokes whichever was stored last.
        /// </summary>
        private delegate void InstallAction();
        //These lines are for dragging window
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// Together these make Windows treat a press on the client area as a press on the title
        /// bar, which starts its normal window-drag loop.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        //end

        InstallAction installAction;
        /// <summary>
        /// IntPtr.Size is 8 only in a 64-bit process, so this reflects the bitness of the running
        /// process, not only of the operating system.
        /// </summary>
        protected static bool Is64BitSystem = (IntPtr.Size == 8);
        #region startup code
        public SetupForm()
        {
            InitializeComponent();

        }
        #endregion
        #region Open download URL's
        /// <summary>
        /// Folders are resolved relative to the launcher executable's directory; OpenFolder reports
        /// a missing folder instead of throwing.
        /// </summary>
        private void linkNAVObjects_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenFolder(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Objects\\Document Capture");
           
        }
        private void linkWebApprovalNAVObjects_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenFolder(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Objects\\Web Portal");
        }
        private void linkWebApprovalWebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenFolder(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Dalrodex Web Portal");
        }
      
        /// <summary>
        /// Passed straight to Process.Start with no existence check, unlike the folder links.
        /// </summary>
        private void linkDocInstallation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Documentation\\0.0 - Documentation and Resources.htm");
        }
        #endregion
        #region Install methods
        /// <summary>
        /// Installs run only when the user presses Install; this handler only fills in the panel
        /// text and stores the action.
        /// </summary>
        private void linkInstallClassicComp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UpdateGenericTitleAndText("Dynamics NAV Classic Client - Components");
            ShowPanel(panelGeneric, false);
            // The lambda reads the installer folder at Install time, so files added after the link
            // was clicked are still found.
            installAction = new InstallAction(() => {
                // GetMsiName returns an empty string when the folder or file is missing, and
                // StartProcess then shows "Unable to locate the setup-file" and returns without
                // running anything; the main panel is shown either way.
                StartProcess(GetMsiName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\Classic\\Components\\"), "/qb");
                ShowPanel(panelMain, true);
            }
            );
            

        }
        private void linkInstallClassicScanner_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UpdateGenericTitleAndText("Dynamics NAV Classic Client - Scanner Components");
            ShowPanel(panelGeneric, false);

            installAction = new InstallAction(() =>
            {
                StartProcess(GetMsiName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\Classic\\Scanner Components\\"), "/qb");
                ShowPanel(panelMain, true);
            }
            );
        }
        /// <summary>
        /// The shared RTC panel carries the version radio buttons, and the selection is read when
        /// Install is pressed, not when this link is clicked.
        /// </summary>
        private void linkInstallRTCComp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UpdateGenericRTCTitleAndText("Dynamics NAV RoleTailored Client - Components");
            ShowPanel(panelGenericRTC, false);

            installAction = new InstallAction(() =>
            {
                // Each version maps to its own subfolder under Client; the first checked radio in
                // this order wins, and GetSetupName finds setup.exe there, passing "/v/qb" to it.
                if (radioRTC2009.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2009\\Components\\"), "/v/qb");
                else if (radioRTC2013.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2013\\Components\\"), "/v/qb");
                else if (radioRTC2013R2.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2013 R2\\Components\\"), "/v/qb");
                else if (radioRTC2015.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2015\\Components\\"), "/v/qb");
                else if (radioRTC2016.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2016\\Components\\"), "/v/qb");
                else if (radioRTC2017.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2017\\Components\\"), "/v/qb");
                else if (radioRTC2018.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2018\\Components\\"), "/v/qb");
                else if (radioBC365Fall2018.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC BC365 (Fall 2018)\\Components\\"), "/v/qb");
                else if (radioBC365Spring2019.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC BC365 (Spring 2019)\\Components\\"), "/v/qb");
                else
                {
                    // With no version selected, the action returns before ShowPanel, so the RTC
                    // panel stays open and the user can pick a version and press Install again.
                    MessageBox.Show("Please select version to install");
                    return;
                }
                ShowPanel(panelMain, true);
            }
            );

        }
        /// <summary>
        /// The stored action works in two stages for versions 2016 and later: the first Install
        /// press may replace installAction with a narrower action instead of installing.
        /// </summary>
        private void linkInstallRTCScanner_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UpdateGenericRTCTitleAndText("Dynamics NAV RoleTailored Client - Scanner Components ");
            ShowPanel(panelGenericRTC, false);
            // Versions 2009 to 2015 install at once and fall through to the main panel; later
            // versions take the branch below.
            installAction = new InstallAction(() => {
                if (radioRTC2009.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2009\\Scanner Components\\"), "/v/qb");
                else if (radioRTC2013.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2013\\Scanner Components\\"), "/v/qb");
                else if (radioRTC2013R2.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2013 R2\\Scanner Components\\"), "/v/qb");
                else if (radioRTC2015.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2015\\Scanner Components\\"), "/v/qb");
                else if (radioRTC2016.Checked || radioRTC2017.Checked || radioRTC2018.Checked || radioBC365Fall2018.Checked || radioBC365Spring2019.Checked)
                {
                    // On a 64-bit process the action only shows a warning panel; the real install
                    // waits for a second Install press on that panel.
                    if (Is64BitSystem)
                    {
                        string title = "";
                        if (radioRTC2016.Checked)
                            title = "Dynamics NAV RoleTailored Client 2016 - Scanner Components";
                        else if (radioRTC2017.Checked)
                            title = "Dynamics NAV RoleTailored Client 2017 - Scanner Components";
                        else if (radioRTC2018.Checked)
                            title = "Dynamics NAV RoleTailored Client 2018 - Scanner Components";
                        else if (radioBC365Fall2018.Checked || radioBC365Spring2019.Checked)
                            title = "Dynamics 365 Business RTC Client - Scanner Components";
                        // The title picks the product line from the checked radio, and both
                        // release variants of the last line share one title.
                        UpdateWarningTitleAndText(title,"We have detected that you are using a 64-Bit operating system. " +
                                            "Please note that the Scanner Components will only work for the the 32-Bit Role Tailored Client, unless you are using Twain drivers. " +
                                            "Please update your shortcut to run the executable Microsoft.Dynamics.Nav.Client.x86.exe in order to utilize the scanner functionality in your client if you are using ISIS drivers.");
                        // Shown with main set to false, so the Back and Install links stay visible
                        // on the warning panel.
                        ShowPanel(panelWarning, false);
                    }
                    // Each branch overwrites installAction from inside the action that is
                    // currently running; the next Install press runs the new, version-specific
                    // lambda.
                    if (radioRTC2016.Checked)
                    {
                        installAction = new InstallAction(() =>
                        {
                            StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2016\\Scanner Components\\"), "/v/qb");
                            ShowPanel(panelMain, true);
                        }
                        );
                        // Without the warning stage nothing would wait for a second press, so on
                        // 32-bit the new action runs immediately.
                        if (!Is64BitSystem)
                            installAction();
                        // Returns early so the outer action does not switch to the main panel
                        // while the warning panel is waiting for Install.
                        return;
                    }

                    else if (radioRTC2017.Checked)
                    {
                        installAction = new InstallAction(() =>
                        {
                            StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2017\\Scanner Components\\"), "/v/qb");
                            ShowPanel(panelMain, true);
                        }
                        );
                        if (!Is64BitSystem)
                            installAction();
                        return;
                    }

                    else if (radioRTC2018.Checked)
                    {
                        installAction = new InstallAction(() =>
                        {
                            StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC 2018\\Scanner Components\\"), "/v/qb");
                            ShowPanel(panelMain, true);
                        }
                        );
                        if (!Is64BitSystem)
                            installAction();
                        return;
                    }
                    else if (radioBC365Fall2018.Checked)
                    {
                        installAction = new InstallAction(() =>
                        {
                            StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC BC365 (Fall 2018)\\Scanner Components\\"), "/v/qb");
                            ShowPanel(panelMain, true);
                        }
                        );
                        if (!Is64BitSystem)
                            installAction();
                        return;
                    }
                    else if (radioBC365Spring2019.Checked)
                    {
                        installAction = new InstallAction(() =>
                        {
                            StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Client\\RTC BC365 (Spring 2019)\\Scanner Components\\"), "/v/qb");
                            ShowPanel(panelMain, true);
                        }
                        );
                        if (!Is64BitSystem)
                            installAction();
                        return;
                    }

                }
                else
                {
                    // As in the other RTC handlers, no selection leaves the panel open; for
                    // versions 2009 to 2015 the main panel is shown after the install.
                    MessageBox.Show("Please select version to install");
                    return;
                } ShowPanel(panelMain, true);
            }
            );

        }
        /// <summary>
        /// Server setups come from the RTC NAV Server folder tree, with one subfolder per version.
        /// </summary>
        private void linkInstallRTCServer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UpdateGenericRTCTitleAndText("Dynamics NAV Server - Components");
            ShowPanel(panelGenericRTC, false);

            installAction = new InstallAction(() =>
            {
                // Same radio priority as the client handlers; the checked version picks the server
                // subfolder passed to GetSetupName.
                if (radioRTC2009.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\RTC NAV Server\\2009\\"), "/v/qb");
                else if (radioRTC2013.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\RTC NAV Server\\2013\\"), "/v/qb");
                else if (radioRTC2013R2.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\RTC NAV Server\\2013 R2\\"), "/v/qb");
                else if (radioRTC2015.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\RTC NAV Server\\2015\\"), "/v/qb");
                else if (radioRTC2016.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\RTC NAV Server\\2016\\"), "/v/qb");
                else if (radioRTC2017.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\RTC NAV Server\\2017\\"), "/v/qb");
                else if (radioRTC2018.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\RTC NAV Server\\2018\\"), "/v/qb");
                else if (radioBC365Fall2018.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\RTC NAV Server\\BC365 (Fall 2018)\\"), "/v/qb");
                else if (radioBC365Spring2019.Checked)
                    StartProcess(GetSetupName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\RTC NAV Server\\BC365 (Spring 2019)\\"), "/v/qb");

                else
                {
                    MessageBox.Show("Please select version to install");
                    return;
                } ShowPanel(panelMain, true);
            }
            );

        }
        /// <summary>
        /// Fills the plain install panel used by the classic client links.
        /// </summary>
        private void UpdateGenericTitleAndText(string name)
        {
            labelGenericTitle.Text = "Ready to Install " + name;
            labelGenericText.Text = "This will install " + name;
        }
        /// <summary>
        /// The title is wrapped in a fixed "Important Information for" prefix, and the text goes to
        /// the multi-line warning box.
        /// </summary>
        private void UpdateWarningTitleAndText(string title, string text)
        {
            labelWarningTitle.Text = string.Format("Important Information for {0}", title);          
            textWarningText.Text = text;
        }
        /// <summary>
        /// Fills the RTC panel, which is shared by the client, scanner and server links.
        /// </summary>
        private void UpdateGenericRTCTitleAndText(string name)
        {
            labelGenericRTCTitle.Text = "Ready to Install " + name;
            labelGenericRTCText.Text = "This will install " + name;
        }
        /// <summary>
        /// Installs the capture service, chooses the package by engine bitness, and updates the
        /// service config file afterwards.
        /// </summary>
        private void linkInstallDCService_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowPanel(panelDCService, false);
            // All detection happens when Install is pressed, so engines installed after this link
            // was clicked are taken into account.
            installAction = new InstallAction(() =>
            {
                // These start empty and stay empty when the config file or the key is absent; the
                // restore steps below skip empty values.
                string PDFFilesSourceDirectory = String.Empty;
                string PDFFilesDestinationDirectory = String.Empty;
                string configPath = String.Empty;
                // The x64 service folder is used only when an installed version 11 or 12 engine
                // reports 64-bit; otherwise, including when no engine is found, the x86 location
                // is used.
                if ((FRE11InstallInfo.IsInstalled && FRE11InstallInfo.Is64Bit) || (FRE12InstallInfo.IsInstalled && FRE12InstallInfo.Is64Bit))
                    configPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Document Capture\\Service\\Lordenex.OCR.WindowsService.exe.config";
                else
                    configPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86) + "\\Document Capture\\Service\\Lordenex.OCR.WindowsService.exe.config";
                // Reads the PDF folder settings before the installer runs, so values that existed
                // before the install can be written back afterwards.
                if (System.IO.File.Exists(configPath))
                {
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.Load(configPath);
                    // The null-conditional chain gives null when the key or its value attribute is
                    // missing, which the later IsNullOrEmpty checks treat as "nothing to restore".
                    PDFFilesSourceDirectory = xmlDoc.SelectSingleNode("/configuration/appSettings/add[@key='PDFFilesSourceDirectory']")?.Attributes["value"]?.Value;
                    PDFFilesDestinationDirectory = xmlDoc.SelectSingleNode("/configuration/appSettings/add[@key='PDFFilesDestinationDirectory']")?.Attributes["value"]?.Value;
                }
                // Uses the same bitness rule as configPath, so the package installed and the
                // config edited belong to the same service folder.
                if ((FRE11InstallInfo.IsInstalled && FRE11InstallInfo.Is64Bit) || (FRE12InstallInfo.IsInstalled && FRE12InstallInfo.Is64Bit))
                    StartProcess(GetMsiName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Document Capture Service\\x64"), "/qb");
                else
                    StartProcess(GetMsiName(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Document Capture Service\\x86"), "/qb");
                // The config is changed only when some engine version is found; version 10 is
                // detected by its DLL under FRE10InstallPath.
                if ((System.IO.File.Exists(FRE10InstallPath + "\\Bin\\FREngine.dll")) ||
                    (FRE11InstallInfo.IsInstalled) || (FRE12InstallInfo.IsInstalled))
                {
                    if (System.IO.File.Exists(configPath))
                    {
                        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                        xmlDoc.Load(configPath);
                        // The document is loaded again because the installer may have replaced the
                        // file since the earlier read.
                        System.Xml.XmlNode node = xmlDoc.SelectSingleNode("/configuration/appSettings/add[@key='ABBYYFREngineBinDirectory']");
                        // The newest engine wins, 12 over 11 over 10, and the service is pointed
                        // at that engine's Bin directory.
                        if (FRE12InstallInfo.IsInstalled)
                            node.Attributes["value"].Value = FRE12InstallInfo.BinPath;
                        else if (FRE11InstallInfo.IsInstalled)
                            node.Attributes["value"].Value = FRE11InstallInfo.BinPath;
                        else if (System.IO.File.Exists(FRE10InstallPath + "\\Bin\\FREngine.dll"))
                            node.Attributes["value"].Value = FRE10InstallPath + "\\Bin";
                        // Writes back the pre-install value only when there was one and the key
                        // still exists after the install.
                        if (!String.IsNullOrEmpty(PDFFilesSourceDirectory))
                        {
                            System.Xml.XmlAttribute att = xmlDoc.SelectSingleNode("/configuration/appSettings/add[@key='PDFFilesSourceDirectory']")?.Attributes["value"];
                            if (att != null)
                                att.Value = PDFFilesSourceDirectory;
                        }
                        if (!String.IsNullOrEmpty(PDFFilesDestinationDirectory))
                        {
                            System.Xml.XmlAttribute att = xmlDoc.SelectSingleNode("/configuration/appSettings/add[@key='PDFFilesDestinationDirectory']")?.Attributes["value"];
                            if (att != null)
                                att.Value = PDFFilesDestinationDirectory;
                        }
                        // Saving is needed for any of the edits above to take effect; it happens
                        // only inside the engine-found branch.
                        xmlDoc.Save(configPath);
                    }
                }
                // The configuration manager comes from the same Program Files root chosen for the
                // service, and StartProcess blocks until it is closed.
                if (checkBoxStartConfigManager.Checked)
                {
                    if ((FRE11InstallInfo.IsInstalled && FRE11InstallInfo.Is64Bit) || (FRE12InstallInfo.IsInstalled && FRE12InstallInfo.Is64Bit))
                        StartProcess(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\Document Capture\\Service\\Lordenex.OCR.ConfigurationManager.exe");
                    else
                        StartProcess(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86) + "\\Document Capture\\Service\\Lordenex.OCR.ConfigurationManager.exe");
                }
                // Reached in every path of this action, even when a StartProcess call reported a
                // missing file.
                ShowPanel(panelMain, true);
            }
            );

        }
        private void buttonExit_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns false without running anything when the file is missing, after telling the user;
        /// otherwise it runs the file with the given arguments from its own folder and blocks the
        /// UI thread until it exits.
        /// </summary>
        private bool StartProcess(string path, string argument)
        {
            // Callers pass empty strings from GetSetupName or GetMsiName when nothing was found,
            // and File.Exists returns false for those, so this check covers "not found" too.
            if (!File.Exists(path))
            {
                MessageBox.Show("Unable to locate the setup-file", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;

            }
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = argument;
            p.StartInfo.FileName = path;
            // Installers often resolve companion files relative to the working directory, so it is
            // set to the executable's folder.
            p.StartInfo.WorkingDirectory = Path.GetDirectoryName(path);
            p.Start();
            // Waiting makes each step finish before the next begins: uninstall before install, and
            // license manager before the service is stopped.
            p.WaitForExit();
            p.Dispose();
            return true;
        }
        /// <summary>
        /// Runs a program with no arguments; the return value is ignored by every caller in this
        /// form.
        /// </summary>
        public bool StartProcess(string path)
        {
            return StartProcess(path, String.Empty);
        }
        /// <summary>
        /// Checks that the folder exists before handing it to Process.Start, so a missing folder
        /// gives a message instead of an exception.
        /// </summary>
        private void OpenFolder(string path)
        {
            if (!System.IO.Directory.Exists(path))
            {
                MessageBox.Show("Unable to located the folder: " + path);
                return;
            }
            System.Diagnostics.Process.Start(path);
        }
        /// <summary>
        /// Computed on each read; returns the path under the ProgramFilesX86 root whenever that
        /// directory exists, otherwise the one under ProgramFiles. It does not check for the engine
        /// itself, and callers append \Bin\FREngine.dll and test that.
        /// </summary>
        private string FRE10InstallPath
        {
            get
            {
                string FREPath = "\\ABBYY SDK\\10\\FineReader Engine";
                string x86Path = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86).TrimEnd(new char[] { '\\' }) + FREPath;
                string x64Path = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles).TrimEnd(new char[] { '\\' }) + FREPath;
                return System.IO.Directory.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86)) ? x86Path : x64Path;
            }
        }
        /// <summary>
        /// Returns false only when the user declines to continue; true means the caller may proceed
        /// with the install, either because nothing matching needed removing or because the
        /// uninstaller was run.
        /// </summary>
        private bool UninstallOldAbbyyVersion(int version)
        {
            string installPath = String.Empty;
            // The version comes from the setup folder the caller found; any value other than 10,
            // 11 or 12 leaves the path empty, so the method returns true.
            switch (version)
            {
                case 10:
                    installPath = FRE10InstallPath + "\\Bin\\FREngine.dll";
                    break;
                case 11:
                    installPath = FRE11InstallInfo.FREngineInstallPath;
                    break;
                case 12:
                    installPath = FRE12InstallInfo.FREngineInstallPath;
                    break;
            }
            // No engine DLL for this version means there is nothing to remove.
            if (!System.IO.File.Exists(installPath))
                return true;
            System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(installPath);
            // The DLL's ProductVersion selects a bundled uninstall folder named "v" followed by
            // that version, so only versions shipped with this launcher can be removed.
            string sourceUnInstallPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\ABBYY FineReader\\UnInstall\\v" + versionInfo.ProductVersion;
            // Without a matching uninstall package the existing engine is left in place and
            // installing goes ahead.
            if (!System.IO.Directory.Exists(sourceUnInstallPath))
                return true;

            MessageBox.Show("ABBYY FineReader is already installed, and will now be uninstalled, " +
                "before the new version will be installed." + Environment.NewLine +
                Environment.NewLine + "Please write down the S/N for ABBYY FineReader as you will need to activate this after the installtion." +
                Environment.NewLine + Environment.NewLine + "The ABBYY License Manager will open so you can see the S/N.",
                "ABBYY FineReader S/N", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            // The license service must be running before the license manager can show the serial
            // number; the service name is built from the version, for example 11 gives
            // ABBYY.Licensing.FineReaderEngine.Windows.11.0.
            StartService(String.Format("ABBYY.Licensing.FineReaderEngine.Windows.{0}.0", version));
            switch (version)
            {
                case 10:
                    // StartProcess blocks, so the user reads the serial number and closes the
                    // license manager before the services are stopped.
                    StartProcess(FRE10InstallPath + "\\Bin\\LicenseManager.exe");
                    break;
                case 11:
                    StartProcess(FRE11InstallInfo.BinPath + "\\LicenseManager.exe");
                    break;
                case 12:
                    StartProcess(FRE12InstallInfo.BinPath + "\\LicenseManager.exe");
                    break;
            }
            // Both the capture service and the license service are stopped before the uninstaller
            // runs, each with a wait of up to ten seconds.
            StopService("Document Capture");
            switch (version)
            {
                case 10:
                    StopService("ABBYY.Licensing.FineReaderEngine.Windows.10.0");
                    break;
                case 11:
                    StopService("ABBYY.Licensing.FineReaderEngine.Windows.11.0");
                    break;
                case 12:
                    StopService("ABBYY.Licensing.FineReaderEngine.Windows.12.0");
                    break;
            }
            // Declining leaves the engine in place with its services stopped, and the caller skips
            // the new install.
            if (MessageBox.Show("Did you write down the ABBYY FineReader S/N and do you want to continue?", "ABBYY FineReader S/N", MessageBoxButtons.YesNo,
                 MessageBoxIcon.Question) == DialogResult.No)
                return false;
            // Versions 10 and 11 pass a serial number and DeinstallRuntime; version 12 passes
            // DeinstallRuntime only, and all pass the current INSTALLDIR.
            switch (version)
            {
                case 10:
                    StartProcess(sourceUnInstallPath + "\\setup.exe", String.Format("/qb /v SN=FRE10-SERIAL-NUMBER DeinstallRuntime=Yes INSTALLDIR=\"{0}\"", FRE10InstallPath));
                    break;
                case 11:
                    StartProcess(sourceUnInstallPath + "\\setup.exe", String.Format("/qb /v SN=FRE11-SERIAL-NUMBER DeinstallRuntime=Yes INSTALLDIR=\"{0}\"", FRE11InstallInfo.InstallPath));
                    break;
                case 12:
                    StartProcess(sourceUnInstallPath + "\\setup.exe", String.Format("/qb /v DeinstallRuntime=Yes INSTALLDIR=\"{0}\"", FRE12InstallInfo.InstallPath));
                    break;
            }
            return true;
        }
        /// <summary>
        /// Looks the service up by exact service name; a missing service is ignored.
        /// </summary>
        private void StopService(string serviceName)
        {
            ServiceController sc = (from s in ServiceController.GetServices()
                                    where s.ServiceName == serviceName
                                    select s).SingleOrDefault();
            if (sc == null)
                return;
            // Only a service that is fully Running is stopped; pending states are left alone.
            if (sc.Status == ServiceControllerStatus.Running)
            {
                sc.Stop();
                // WaitForStatus throws a TimeoutException if the service has not reached Stopped
                // within ten seconds.
                sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 10));
            }
        }
        /// <summary>
        /// Mirror of StopService: starts the named service only if it exists and is fully Stopped,
        /// then waits up to ten seconds for Running.
        /// </summary>
        private void StartService(string serviceName)
        {
            ServiceController sc = (from s in ServiceController.GetServices()
                                    where s.ServiceName == serviceName
                                    select s).SingleOrDefault();
            if (sc == null)
                return;
            if (sc.Status == ServiceControllerStatus.Stopped)
            {
                sc.Start();
                sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 10));
            }
        }
        /// <summary>
        /// Reads an internet shortcut file line by line and returns the text after the first '=' on
        /// the first line whose key is URL; returns an empty string when the file or the key is
        /// missing.
        /// </summary>
        private string GetURLFromLink(string linkpath)
        {
            if (!System.IO.File.Exists(linkpath))
                return String.Empty;
            using System.IO.StreamReader r = new System.IO.StreamReader(linkpath);
            while (!r.EndOfStream)
            {
                // Splits on every '=', so line[1] is only the text between the first and the
                // second '='.
                string[] line = r.ReadLine().Split(new char[] { '=' });
                if (line[0] == "URL")
                    return line[1];
            }
            return String.Empty;
        }
        /// <summary>
        /// Downloads the engine package if needed, picks the version from its folders, removes any
        /// existing copy, installs, and optionally opens the license manager.
        /// </summary>
        private void linkABBYY_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowPanel(panelABBYY, false);
            // Declared outside the lambda and captured by it, so a value set by one Install press
            // carries over to the next press of the same stored action.
            int installVersion = 10;
            installAction = new InstallAction(() =>
            {
                // A missing setup.exe means the package is not bundled; it is fetched using the
                // URL in Download.url and unpacked next to the launcher.
                if (!System.IO.File.Exists(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\ABBYY FineReader\\setup.exe"))
                {
                    string externalURL = GetURLFromLink(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\ABBYY FineReader\\Download.url");
                    // A failed download ends the action before the main panel is shown, so the
                    // ABBYY panel stays open.
                    if (!GUIDownloader.DownloadAndUnzip(externalURL, System.IO.Path.GetDirectoryName(Application.ExecutablePath)))
                        return;
                }
                // The checks run in ascending order and each one overwrites the last, so the
                // highest version folder present wins, for example 12 when both 11 and 12 exist.
                if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\ABBYY FineReader\\ABBYY SDK\\10"))
                    installVersion = 10;
                if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\ABBYY FineReader\\ABBYY SDK\\11"))
                    installVersion = 11;
                if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\ABBYY FineReader\\ABBYY SDK\\12"))
                    installVersion = 12;
                // Everything below is skipped when the user declines the uninstall prompt; the
                // main panel is still shown at the end.
                if (UninstallOldAbbyyVersion(installVersion))
                {
                    string arguments = String.Empty;
                    switch (installVersion)
                    {
                        case 10:
                            if (!StartProcess(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\ABBYY FineReader\\setup.exe", String.Format("/qb /v SN=FRE10-SERIAL-NUMBER INSTALLDIR=\"{0}\"", FRE10InstallPath)))
                                return;
                            break;
                        case 11:
                            // ARCH and INSTALLDIR both follow Is64BitSystem through
                            // DefaultInstallPath, so the install lands where FREngineInstallPath
                            // will find it.
                            if (Is64BitSystem)
                                arguments = String.Format("/qb /v REGISTERCOM=\"Force\" SN=FRE11-SERIAL-NUMBER INSTALLDIR=\"{0}\" ARCH=x64", FRE11InstallInfo.DefaultInstallPath);
                            else
                                arguments = String.Format("/qb /v REGISTERCOM=\"Force\" SN=FRE11-SERIAL-NUMBER INSTALLDIR=\"{0}\" ARCH=x86", FRE11InstallInfo.DefaultInstallPath);
                            if (!StartProcess(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\ABBYY FineReader\\setup.exe", arguments))
                                return;
                            break;
                        case 12:
                            if (Is64BitSystem)
                                arguments = String.Format("/qb /v REGISTERCOM=\"Force\" INSTALLDIR=\"{0}\" ARCH=x64", FRE12InstallInfo.DefaultInstallPath);
                            else
                                arguments = String.Format("/qb /v REGISTERCOM=\"Force\" INSTALLDIR=\"{0}\" ARCH=x86", FRE12InstallInfo.DefaultInstallPath);
                            if (!StartProcess(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\ABBYY FineReader\\setup.exe", arguments))
                                return;
                            break;
                    }
                    // BinPath is read after the install, so it reflects the folder the setup just
                    // created.
                    if (checkBoxStartLicenseManager.Checked)
                    {
                        string licenseManagerExe = String.Empty;
                        switch (installVersion)
                        {
                            case 10:
                                licenseManagerExe = FRE10InstallPath + "\\Bin\\LicenseManager.exe";
                                break;
                            case 11:
                                licenseManagerExe = FRE11InstallInfo.BinPath + "\\LicenseManager.exe";
                                break;
                            case 12:
                                licenseManagerExe = FRE12InstallInfo.BinPath + "\\LicenseManager.exe";
                                break;
                        }
                        // Reports the problem and skips starting the service when the executable
                        // is not where the chosen version installs it.
                        if (!System.IO.File.Exists(licenseManagerExe))
                            MessageBox.Show("Unable to start ABBYY License Manager");
                        else
                        {
                            string licenseManagerServiceName = String.Empty;
                            switch (installVersion)
                            {
                                case 10:
                                    licenseManagerServiceName = "ABBYY.Licensing.FineReaderEngine.Windows.10.0";
                                    break;
                                case 11:
                                    licenseManagerServiceName = "ABBYY.Licensing.FineReaderEngine.Windows.11.0";
                                    break;
                                case 12:
                                    licenseManagerServiceName = "ABBYY.Licensing.FineReaderEngine.Windows.12.0";
                                    break;
                            }
                            // Same logic as StartService: the license service is started only if
                            // it exists and is fully stopped, then given up to ten seconds to run.
                            ServiceController sc = (from s in ServiceController.GetServices()
                                                    where s.ServiceName == licenseManagerServiceName
                                                    select s).SingleOrDefault();
                            if (sc != null && sc.Status == ServiceControllerStatus.Stopped)
                            {
                                sc.Start();
                                sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 10));
                            }
                            // Blocks until the user closes the license manager, then falls through
                            // to the main panel.
                            StartProcess(licenseManagerExe);
                        }
                    }

                }
                ShowPanel(panelMain, true);
            }
            );


        }
        /// <summary>
        /// Returns the path of setup.exe directly inside the folder, or an empty string when the
        /// folder or the file is missing.
        /// </summary>
        private string GetSetupName(string path)
        {
            if (!System.IO.Directory.Exists(path))
                return String.Empty;
            string[] files = System.IO.Directory.GetFiles(path, "setup.exe");
            if (files == null || files.Length == 0)
                return String.Empty;
            return files.First();
        }
        /// <summary>
        /// Prefers any .msi in the folder and falls back to a .cmd; when several files match, the
        /// first one Directory.GetFiles returns is used.
        /// </summary>
        private string GetMsiName(string path)
        {
            if (!System.IO.Directory.Exists(path))
                return String.Empty;
            string[] files = System.IO.Directory.GetFiles(path, "*.msi");
            if (files.Count() == 0)
                files = System.IO.Directory.GetFiles(path, "*.cmd");
            if (files == null || files.Length == 0)
                return String.Empty;
            return files.First();
        }
        #endregion
        #region Forms Moving etc.
        /// <summary>
        /// Sizes the form to pictureBox1's dimensions.
        /// </summary>
        private void SetupForm_Load(object sender, EventArgs e)
        {
            this.Width = pictureBox1.Width;
            this.Height = pictureBox1.Height;
        }
        /// <summary>
        /// Hides all six panels, then places the chosen one at the left edge at the main panel's
        /// top, so panels stack in one spot.
        /// </summary>
        private void ShowPanel(Panel panel, bool main)
        {
            panelGeneric.Visible = false;
            panelGenericRTC.Visible = false;
            panelABBYY.Visible = false;
            panelDCService.Visible = false;
            panelMain.Visible = false;
            panelWarning.Visible = false;
            panel.Left = 1;
            panel.Top = panelMain.Top;
            panel.Visible = true;
            // Back and Install are visible only on the non-main panels; on the main panel Install
            // stays hidden even though installAction may still hold an earlier action.
            linkBack.Visible = !main;
            linkInstall.Visible = !main;
        }
        private void linkExit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Application.Exit();
        }
        private void linkInstall_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The Install link becomes visible only through a handler that has already stored an
            // action, so installAction is set before this runs.
            installAction.Invoke();
        }
        private void linkBack_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowPanel(panelMain, true);
        }
        /// <summary>
        /// Releasing mouse capture first lets the simulated title-bar press start the system's
        /// window-move loop.
        /// </summary>
        private void MoveWindow()
        {
            ReleaseCapture();
            SendMessage(Handle, SetupForm.WM_NCLBUTTONDOWN, SetupForm.HT_CAPTION, 0);
        }
        /// <summary>
        /// Only left-button presses start a drag; other buttons are ignored.
        /// </summary>
        private void pictureBox6_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) //Define the button pressed
            {
                MoveWindow();
            }
        }
        /// <summary>
        /// Same drag behaviour for the second picture box, so the window can be moved from either
        /// image.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) //Define the button pressed
            {
                MoveWindow();
            }
        }
        #endregion
    }
}
