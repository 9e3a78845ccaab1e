/*
 * A Windows Forms dialog that points the current user's browser settings at a fixed set of hosts
 * and removes named ActiveX controls. The constructor installs a root certificate from the startup
 * folder and fills the control table, the zone setting list and the host lists. Pressing Continue
 * runs every step in order: it writes the zone and zone-map keys, closes Internet Explorer after
 * asking, removes cached controls, writes a desktop shortcut, sets a cookie and opens the portal.
 * The helper methods resolve each control's CLSID by scanning cached .inf files and reading class
 * registrations.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Web;
using System.Deployment.Application;
using SHDocVw;

namespace BriraFen
{
    public partial class Main : System.Windows.Forms.Form
    {
        #region Local Variables
        /// <summary>
        /// Status code constants, held as signed 32-bit values.
        /// </summary>
        private const int S_OK = 0;
        private const int S_FALSE = -1;
        private const int E_UNEXPECTED = -2147418113;
        /// <summary>
        /// Set only when the user agrees to close running Internet Explorer windows, so that the
        /// Close button can reopen the browser at thisUrl.
        /// </summary>
        private bool IEwasOpen = false;
        /// <summary>
        /// Filled at the end of the constructor. It is used for the shortcut file, the cookie, the
        /// embedded navigation and the browser restart.
        /// </summary>
        private string thisUrl = string.Empty;
        /// <summary>
        /// Exact strings matched against the ":Range" value of existing zone-map range subkeys. The
        /// constructor may append one more entry.
        /// </summary>
        private string[] DrabevoIPRanges = new string[]{
            "192.168.20.133",
            "192.168.120.133",
            "172.18.10.207"
        };
        /// <summary>
        /// Zone-map domain subkey names that are deleted and then written again with a "*" entry.
        /// The constructor may append one more entry.
        /// </summary>
        private string[] DrabevoDomains = new string[]{
            "vendor-one.example", 
            "vendor-two.example"
        };

        /// <summary>
        /// Maps a display name to the control's file name. The key is matched against the default
        /// value of HKCR\CLSID\{id}, and the value is joined to the Downloaded Program Files
        /// folder.
        /// </summary>
        Dictionary<string, string> activeXControls = new Dictionary<string, string>();
        /// <summary>
        /// Each entry becomes one value under the Trusted Sites zone key. Kind is null when the
        /// registry should infer the type from the .NET value, so an int is stored as a DWORD.
        /// </summary>
        private List<SecuritySetting> securitySettings = new List<SecuritySetting>();
        #endregion

        public Main()
        {
            // Controls must exist before anything else runs, because a failure below is reported
            // only through a message box and the form must still show.
            InitializeComponent();

            try
            {
                // The certificate goes into the machine-wide Root store, so opening it ReadWrite
                // needs rights to change that store. A failure here is shown to the user, and
                // setup continues with the control table.
                X509Store rootCrtStore = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                try
                {
                    // The certificate file is expected beside the executable. If it is missing,
                    // the X509Certificate2 constructor throws and the message box reports it.
                    string certPath = Path.Combine(Application.StartupPath, "AddTrustExternalCARoot.crt");
                    X509Certificate2 rootCrt = new X509Certificate2(certPath);
                    rootCrtStore.Open(OpenFlags.ReadWrite);
                    rootCrtStore.Add(rootCrt);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    // Runs whether or not Open or Add succeeded, so the store handle is released
                    // on every path.
                    rootCrtStore.Close();
                }

                // Dictionary.Add throws on a duplicate key. Because the catch is empty, a repeated
                // name would silently stop the remaining controls from being registered.
                try
                {
                    activeXControls.Add("ActiveLplayer Control", "ActiveLPlayer.ocx");
                    activeXControls.Add("LazerIPMessageControl Control", "LazerIPMessageControl.ocx");
                    activeXControls.Add("LazerWebPrintingModule Control", "LazerWebPrintingModule.ocx");
                    activeXControls.Add("LNRMClient Control", "LNRMClient.ocx");
                    activeXControls.Add("Monitor Control", "Monitor.ocx");
                    activeXControls.Add("SafeDate", "SafeDate.ocx");
                    activeXControls.Add("WinSchedules Control", "winschedules.ocx");
                    activeXControls.Add("TeeChart Pro Activex Control", "TeeChart.ocx");
                    activeXControls.Add("VoucherCreator Control", "vouchercreator.ocx");
                    activeXControls.Add("XTrack Control", "XTrack.ocx");
                }
                catch (Exception)
                {
                }

                // Names are registry value names under the zone key, and values are written
                // exactly as listed. Order does not matter, because each one is an independent
                // SetValue.
                securitySettings.Add(new SecuritySetting() { Name = "1001", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1004", Value = 3, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1200", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1201", Value = 3, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1206", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1207", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1208", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1209", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "120A", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1400", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1402", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1405", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1406", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1407", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1408", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1601", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1604", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1605", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1606", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1607", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1608", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1609", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "160A", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1800", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1802", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1803", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1804", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1805", Value = 1, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1806", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1807", Value = 1, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1808", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1809", Value = 3, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "180A", Value = 3, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "180C", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "180D", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1A00", Value = 131072, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1A02", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1A03", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1A04", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1A05", Value = 1, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1A06", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "1A10", Value = 1, Kind = null });
                // Written with an explicit Binary kind, because a byte array must stay a
                // REG_BINARY rather than being inferred.
                securitySettings.Add(new SecuritySetting() { Name = "1C00", Value = new byte[] { 0x00, 0x00, 0x03, 0x00 }, Kind = RegistryValueKind.Binary });
                securitySettings.Add(new SecuritySetting() { Name = "1E05", Value = 196608, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2000", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2001", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2004", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2100", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2101", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2102", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2103", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2104", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2105", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2200", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2201", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2300", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2301", Value = 3, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2400", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2401", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2402", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2500", Value = 3, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "2600", Value = 0, Kind = null });
                securitySettings.Add(new SecuritySetting() { Name = "CurrentLevel", Value = 0, Kind = null });

                // This host is appended to both lists only if no identical string is already
                // present. Starting from three IP entries, the range list grows to four.
                string host = "portal.example";
                bool exists = false;
                foreach (string range in DrabevoIPRanges)
                {
                    if (range == host)
                    {
                        exists = true;
                    }
                }
                if (!exists)
                {
                    // Array.Resize allocates a new array one element longer and copies the old
                    // entries into it, so the field is replaced rather than extended in place.
                    Array.Resize(ref DrabevoIPRanges, DrabevoIPRanges.Length + 1);
                    DrabevoIPRanges[DrabevoIPRanges.Length - 1] = host;
                }

                exists = false;
                foreach (string domain in DrabevoDomains)
                {
                    if (domain == host)
                    {
                        exists = true;
                    }
                }
                if (!exists)
                {
                    Array.Resize(ref DrabevoDomains, DrabevoDomains.Length + 1);
                    DrabevoDomains[DrabevoDomains.Length - 1] = host;
                }

                // Any exception above skips this assignment and leaves thisUrl empty, which then
                // flows into the shortcut and the cookie.
                thisUrl = "https://portal.example";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region Private Functions
        /// <summary>
        /// Runs the whole configuration once. The buttons are hidden first so it cannot be started
        /// twice, and the Close button is shown in finally whether the steps succeed, fail or stop
        /// early.
        /// </summary>
        private void ContinueBtn_Click(object sender, EventArgs e)
        {
            ContinueBtn.Visible = false;
            CancelBtn.Visible = false;
            StatusTxt.AppendText("Starting Configurtion...\n");
            StatusTxt.Visible = true;
            try
            {
                #region DRABEVO Security Configurator
                RegistryKey securityZonesTrusted, rangesKey, internetSettingsKey, mapKey, trustedSiteKey;
                string[] rangeNames;

                #region Configuring Trusted Site Zone
                #region Set Trusted Site Zone
                StatusTxt.AppendText("\r\nUpdating Trusted Sites zone...");
                // CreateSubKey opens the Trusted Sites zone key, creating it if it is absent, and
                // returns it writable. It is closed before the same key is reopened for the
                // settings below.
                securityZonesTrusted = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\Zones\\2\\");
                securityZonesTrusted.SetValue("Flags", 67);
                securityZonesTrusted.Close();
                securityZonesTrusted = null;
                #endregion

                #region Delete DRABEVO IP Ranges
                StatusTxt.AppendText("\r\nDeleting DRABEVO IP ranges...");

                // Opened read-only, because this pass only lists subkeys and reads values;
                // deletions go through DeleteKey.
                rangesKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ZoneMap\\Ranges");
                if (rangesKey != null)
                {
                    rangeNames = rangesKey.GetSubKeyNames();
                    foreach (string rn in rangeNames)
                    {
                        // Reuses rangesKey for each child in turn, reading its ":Range" value. A
                        // child without that value makes ToString throw, and that ends the whole
                        // configuration in the outer catch.
                        rangesKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ZoneMap\\Ranges\\" + rn);
                        string drabevoRange = rangesKey.GetValue(":Range").ToString();
                        rangesKey.Close();
                        rangesKey = null;
                        foreach (var iprange in DrabevoIPRanges)
                        {
                            // Deletes the subkey whenever its range string equals any listed
                            // entry. Duplicate matches within one subkey cause repeated DeleteKey
                            // calls.
                            if (drabevoRange == iprange) { DeleteKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Ranges\" + rn); }
                        }
                    }
                }
                #endregion

                #region Re-Add DRABEVO ranges
                StatusTxt.AppendText("\r\nAdding DRABEVO IP ranges...");
                // Putting the caret at the end of the text and scrolling to it keeps the newest
                // status line visible. The same three-line pattern follows every status message.
                StatusTxt.Select(StatusTxt.Text.Length, 1);
                StatusTxt.ScrollToCaret();

                // New subkeys are named "Range" plus a number that starts one past the current
                // subkey count. For example, with three existing subkeys the first candidate is
                // Range4, and the while loop moves past any name that is already taken.
                int ra = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ZoneMap\\Ranges").SubKeyCount + 1;
                // Writes entries from index 0 up to, but not including, the last one. With four
                // entries, that covers indices 0, 1 and 2.
                for (var i = 0; i < DrabevoIPRanges.Length - 1; i++)
                {
                    while (Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ZoneMap\\Ranges\\Range" + ra) != null) { ra++; }
                    rangesKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ZoneMap\\Ranges\\Range" + ra);
                    rangesKey.SetValue(":Range", DrabevoIPRanges[i]);
                    // Maps both schemes for this range to zone 2, the same zone key written above.
                    rangesKey.SetValue("http", 2);
                    rangesKey.SetValue("https", 2);
                    rangesKey.Close();
                    rangesKey = null;
                    ra++;
                }
                // Opened with writable set to true, because OpenSubKey returns a read-only key by
                // default and SetValue would then throw.
                internetSettingsKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", true);
                internetSettingsKey.SetValue("SecureProtocols", 2720, RegistryValueKind.DWord);
                internetSettingsKey.Close();
                internetSettingsKey = null;
                #endregion

                #region Add Domains
                StatusTxt.AppendText("\r\nChecking DRABEVO Domains...");
                StatusTxt.Select(StatusTxt.Text.Length, 1);
                StatusTxt.ScrollToCaret();

                mapKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ZoneMap\\Domains");

                #region Delete Existing DRABEVO Domains
                // Stale domain entries are removed before they are written again, so every listed
                // domain ends up with only the values set below.
                if (mapKey != null)
                {
                    rangeNames = mapKey.GetSubKeyNames();
                    foreach (string domain in DrabevoDomains)
                    {
                        foreach (string rn in rangeNames)
                        {
                            if (rn == domain)
                            {
                                StatusTxt.AppendText("\r\nDeleting DRABEVO Domain *." + domain + "...");
                                StatusTxt.Select(StatusTxt.Text.Length, 1);
                                StatusTxt.ScrollToCaret();
                                DeleteKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\" + domain);
                            }
                        }
                    }
                }

                #endregion

                foreach (var itm in DrabevoDomains)
                {
                    StatusTxt.AppendText("\r\nAdding DRABEVO Domain *." + itm + "...");
                    StatusTxt.Select(StatusTxt.Text.Length, 1);
                    StatusTxt.ScrollToCaret();
                    // CreateSubKey makes the domain key whether or not the delete pass removed it.
                    // The "*" value maps every scheme for the domain to zone 2.
                    trustedSiteKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ZoneMap\\Domains\\" + itm);
                    trustedSiteKey.SetValue("*", 2);
                    trustedSiteKey.Close();
                    trustedSiteKey = null;
                }

                #endregion
                #endregion


                #region Add Security Level to Trusted Site Zone
                StatusTxt.AppendText("\r\nUpdating security for Trusted Zone...");
                StatusTxt.Select(StatusTxt.Text.Length, 1);
                StatusTxt.ScrollToCaret();
                securityZonesTrusted = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\Zones\\2\\");

                // Every entry overwrites any existing value of the same name. A typed entry casts
                // its nullable Kind to RegistryValueKind so the registry keeps that exact type.
                foreach (var itm in securitySettings)
                {
                    if (itm.Kind != null)
                    {
                        securityZonesTrusted.SetValue(itm.Name, itm.Value, (RegistryValueKind)itm.Kind);
                    }
                    else
                    {
                        securityZonesTrusted.SetValue(itm.Name, itm.Value);
                    }
                }
                securityZonesTrusted.Close();
                securityZonesTrusted = null;
                #endregion

                #region Check if Internet Explorer is open
                // Only a running iexplore process triggers the prompt. With none running, the
                // dialog is skipped and the wait loop below ends at once.
                Process[] localByName = Process.GetProcessesByName("iexplore");
                if (localByName.Length > 0)
                {
                    string msg = "All open Internet Explorer windows and tabs will be closed in order to remove all DRABEVO ActiveX Controls.\r\n\r\nInternet Explorer will be re-opened to LazerPhone Management System after configuration is complete.\r\n\r\nWould you like to proceed?";
                    DialogResult result = MessageBox.Show(msg, "WARNING: Internet Explorer Closing", MessageBoxButtons.OKCancel);
                    if (result == DialogResult.OK)
                    {
                        IEwasOpen = true;
                        // ShellWindows lists File Explorer windows as well as browser windows, so
                        // only those whose host executable name is iexplore are quit.
                        ShellWindowsClass shellWindow = new ShellWindowsClass();
                        foreach (InternetExplorer ie in shellWindow)
                        {
                            string filename = Path.GetFileNameWithoutExtension(ie.FullName).ToLower();
                            if (filename.Equals("iexplore"))
                            {
                                ie.Quit();
                            }
                        }
                    }
                    else
                    {
                        // On Cancel, this warning is shown in red and the method returns before
                        // controls are removed. The finally block still reveals the Close button.
                        string skip = "\r\n\r\nDRABEVO ActiveX controls were not deleted!\r\nThe LazerPhone Management System may not function properly with out of date controls!";
                        skip += "\r\nRe-run this utility to ensure proper functionality of the LazerPhone Management System!";
                        StatusTxt.AppendText(skip);
                        // Selects the tail of the text that holds the just-appended warning so it
                        // can be coloured. The caret is then moved back to the end for the next
                        // append.
                        StatusTxt.Select(StatusTxt.Text.Length - (skip.Length - 4), skip.Length);
                        StatusTxt.SelectionColor = Color.Red;
                        StatusTxt.Select(StatusTxt.Text.Length, 1);
                        StatusTxt.ScrollToCaret();
                        return;
                    }
                }
                // Polls until every iexplore process has exited. DoEvents keeps the form painting
                // and responsive during the wait, because this loop runs on the UI thread.
                while (localByName.Length > 0)
                {
                    localByName = Process.GetProcessesByName("iexplore");
                    Application.DoEvents();
                }
                #endregion

                #region Remove ActiveX Controls
                StatusTxt.AppendText("\r\nRemoving DRABEVO ActiveX controls...");
                StatusTxt.Select(StatusTxt.Text.Length, 1);
                StatusTxt.ScrollToCaret();
                string windowsDirectory = System.Environment.GetEnvironmentVariable("windir");
                // Builds a template with a {0} placeholder. string.Format fills it with each
                // control's file name, for example giving Downloaded Program Files\Monitor.ocx
                // under the Windows folder.
                string programFilesDirectory = Path.Combine(windowsDirectory, "Downloaded Program Files", "{0}");

                foreach (var control in activeXControls)
                {
                    string downloadFilesPath = string.Format(programFilesDirectory, control.Value);
                    // Each control has its own try, so a failure is printed in red and the loop
                    // moves on to the next control instead of stopping the configuration.
                    try
                    {
                        StatusTxt.AppendText("\r\nDeleting " + control.Key + "...");
                        StatusTxt.Select(StatusTxt.Text.Length, 1);
                        StatusTxt.ScrollToCaret();
                        if (File.Exists(downloadFilesPath))
                        {
                             // Called only when the file is present. The CLSID comes from scanning
                             // the ActiveX cache .inf files and may be null when no match is
                             // found.
                             RemoveControl(downloadFilesPath, GetCLSID(control.Key));
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorMsg = "\r\nError deleting " + control.Key + "!\r\n" + ex.Message;
                        StatusTxt.AppendText(errorMsg);
                        StatusTxt.Select(StatusTxt.Text.Length - (errorMsg.Length - 4), errorMsg.Length);
                        StatusTxt.SelectionColor = Color.Red;
                        StatusTxt.Select(StatusTxt.Text.Length, 1);
                        StatusTxt.ScrollToCaret();
                    }
                }
                #endregion
                #endregion

                #region Create Desktop Shortcut
                StatusTxt.AppendText("\r\nCreating Desktop shortcut...");
                StatusTxt.Select(StatusTxt.Text.Length, 1);
                StatusTxt.ScrollToCaret();
                var desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                // StreamWriter with a bare path overwrites any existing file of that name. The
                // file is a two-line Internet shortcut pointing at thisUrl.
                using (StreamWriter writer = new StreamWriter(Path.Combine(desktop, "LazerWeb3.url")))
                {
                    writer.WriteLine("[InternetShortcut]");
                    writer.WriteLine("URL="+thisUrl);
                    writer.Flush();
                }
                #endregion
                string success = "\r\n\r\nConfiguration was successful, Click on the Close button to continue.";
                StatusTxt.AppendText(success);
                // Colours the success message green using the same select, colour and
                // return-to-end pattern as the error messages.
                StatusTxt.Select(StatusTxt.Text.Length-(success.Length-1), success.Length);
                StatusTxt.SelectionColor = Color.Green;
                StatusTxt.Select(StatusTxt.Text.Length, 1);
                StatusTxt.ScrollToCaret();

                // Calls the overload that takes an int handle and a string buffer, passing a zero
                // handle and a null buffer with zero length.
                InternetSetOption(0, 42, null, 0);
                // Passes a null cookie name with the whole name=value pair in the data. The "R"
                // format gives an RFC 1123 date 365 days ahead, which makes the cookie persistent.
                InternetSetCookie(thisUrl, null, "BrowserConfig = 1; expires = " + DateTime.Now.AddDays(365).ToString("R"));

                // This browser control is never added to the form. A new instance has no document,
                // so the null check always passes and Navigate is called.
                WebBrowser configBrowser = new WebBrowser();
                // The extra headers are joined with Environment.NewLine, so each header sits on
                // its own line as the headers argument of Navigate expects.
                string headers = "User-Agent: Mozilla/5.0 (iPhone; U; CPU iPhone OS 3_0 like Mac OS X; en-us) AppleWebKit /528.18 (KHTML, like Gecko) Mobile/7A341" +
                        System.Environment.NewLine + "Accept: application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5" +
                        System.Environment.NewLine + "Accept-Language: en-gb";
                if (configBrowser.Document == null)
                {
                    configBrowser.Navigate(thisUrl, null, null, headers);
                }
            }
            catch (Exception ex)
            {
                // Any step that throws outside the per-control loop lands here. The keys written
                // before the failure stay in place.
                string failed = "\r\n\r\nError setting configuration!\r\n" + ex.Message;
                StatusTxt.AppendText(failed);
                StatusTxt.Select(StatusTxt.Text.Length-(failed.Length-4), failed.Length);
                StatusTxt.SelectionColor = Color.Red;
                StatusTxt.Select(StatusTxt.Text.Length, 1);
                StatusTxt.ScrollToCaret();
            }
            finally
            {
                CloseBtn.Visible = true;
            }
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            // Reopens the browser at thisUrl only when the Continue flow closed it, then closes
            // the form.
            if (IEwasOpen){Process.Start("iexplore", thisUrl);}
            this.Close();
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Recursive helper for HKCU subkeys. A key with subkeys only has its children visited, and
        /// a key is deleted only when it has no subkeys at the moment it is visited. Domain and
        /// range entries normally have no subkeys, so for them the key itself is deleted. A missing
        /// key makes OpenSubKey return null, and GetSubKeyNames then throws.
        /// </summary>
        private void DeleteKey(string RegKey)
        {
            string[] subKeyNames = Registry.CurrentUser.OpenSubKey(RegKey).GetSubKeyNames();
            if (subKeyNames.Length > 0)
            {
                foreach (string key in subKeyNames)
                {
                    DeleteKey(RegKey + @"\" + key);
                }
            }
            else
            {
                Registry.CurrentUser.DeleteSubKey(RegKey);
            }
        }

        /// <summary>
        /// Returns null when the application was not deployed over the network, and an empty string
        /// when reading the activation URI throws.
        /// </summary>
        private string GetHost()
        {
            string _host = null;
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                try
                {
                    _host = ApplicationDeployment.CurrentDeployment.ActivationUri.Host;
                }
                catch (Exception)
                {
                    _host = "";
                }
            }
            return _host;
        }

        /// <summary>
        /// Returns an empty collection unless the application was network-deployed. In that case,
        /// the query part of the activation URI is parsed into name and value pairs.
        /// </summary>
        private NameValueCollection GetQueryStringParameters()
        {
            NameValueCollection nameValueCollection = new NameValueCollection();
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                string queryString = ApplicationDeployment.CurrentDeployment.ActivationUri.Query;
                nameValueCollection = HttpUtility.ParseQueryString(queryString);
            }
            return nameValueCollection;
        }

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength);

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool InternetGetCookie(string lpszUrlName, string lpszCookieName, StringBuilder lpszCookieData, [MarshalAs(UnmanagedType.U4)] ref int lpdwSize);

        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetSetCookie(string lpszUrlName, string lpszCookieName, string lpszCookieData);
        
        #region ActiveX Removal Functions

        /// <summary>
        /// A second InternetSetOption signature that takes an int handle and a string buffer. This
        /// is the one used after the configuration steps.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool InternetSetOption(int hInternet, int dwOption, string lpBuffer, int dwBufferLength);

        [DllImport("OCCACHE.DLL")]
        static extern int RemoveControlByName(string filePath, string classID, string typeLibraryId, bool forceRemove, uint isDistributionUnit);


        /// <summary>
        /// The return value of the native call is ignored, and success is judged only by whether
        /// the file is gone afterwards. Convert.ToUInt32(true) passes 1 as the last argument.
        /// </summary>
        public static bool RemoveControl(String ControlPath, String CLSID){
            RemoveControlByName(ControlPath, CLSID, null, true, Convert.ToUInt32(true));
            if (!File.Exists(ControlPath)){
                return true;
            }
            else{
                return false;
            }
        }

        /// <summary>
        /// Looks at every .inf file in every ActiveX cache folder and takes the first brace-wrapped
        /// text as a CLSID. It returns the first CLSID whose registered class name equals
        /// ControlName, or null when none matches.
        /// </summary>
        public static string GetCLSID(string ControlName){
            string Data = string.Empty;
            string clsid = null;
            string[] paths = GetFolderPaths();

            foreach (string path in paths){
                foreach (string file in Directory.GetFiles(path, "*.inf")){
                    Data = File.ReadAllText(file);
                    clsid = "{" + GetTextBetween(Data, "{", "}") + "}";
                    if (GetControlName(clsid) == ControlName){
                        return clsid;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the text between the first start delimiter and the first end delimiter. For
        /// "a{123}b", start is 2 and the length is (5 - 1) - 1 = 3, giving "123". A missing end
        /// delimiter, or one that comes before the start, gives a negative length and Substring
        /// throws.
        /// </summary>
        public static string GetTextBetween(string text, string startDelimiter, string endDelimiter) {
            int start = (text.IndexOf(startDelimiter) + 1);
            int end = (text.IndexOf(endDelimiter) - text.IndexOf(startDelimiter)) - 1;
            return text.Substring(start, end);
        }

        /// <summary>
        /// Reads the default value of the class's InprocServer32 key. A CLSID with no such key
        /// makes OpenSubKey return null, and GetValue then throws.
        /// </summary>
        public static string GetControlPath(string CLSID) {
            string _regPath = "CLSID\\" + CLSID + "\\InprocServer32";
            RegistryKey _registry = Registry.ClassesRoot;
            return (string)_registry.OpenSubKey(_regPath).GetValue(string.Empty);
        }

        /// <summary>
        /// The null-conditional returns null when the CLSID key is absent, so an .inf file with an
        /// unregistered id simply fails to match in GetCLSID.
        /// </summary>
        public static string GetControlName(string CLSID) {
            string _regPath = "CLSID\\" + CLSID;
            RegistryKey _registry = Registry.ClassesRoot;
            return (string)_registry.OpenSubKey(_regPath)?.GetValue(string.Empty);
        }

        /// <summary>
        /// Each value under the machine-wide ActiveX Cache key holds a folder path. The result has
        /// one path per value name, in the order GetValueNames returns them. A missing key makes
        /// the first OpenSubKey return null and throws.
        /// </summary>
        public static string[] GetFolderPaths() {
            RegistryKey _registry = Microsoft.Win32.Registry.LocalMachine;
            string[] valueNames = _registry.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ActiveX Cache").GetValueNames();
            string[] folderPaths = new string[valueNames.Length];

            for (int i = 0; i < valueNames.Length; i++) {
                folderPaths[i] = (string)_registry.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ActiveX Cache").GetValue(valueNames[i]);
            }
            return folderPaths;
        }
        #endregion

        #endregion
    }
}
