using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace BriraFen.Tests
{
    public class ConfigureTests : IDisposable
    {
        const string Success = "Configuration was successful, Click on the Close button to continue.";
        const string Clsid = "{6C1A6C3E-1B2C-4D5E-8F90-A1B2C3D4E5F6}";
        readonly string downloaded = Ui.Reset();

        public void Dispose()
        {
            Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + Clsid, false);
            foreach (Process ie in Process.GetProcessesByName("iexplore"))
            {
                ie.Kill();
            }
        }

        static string Continue()
        {
            using (Main form = Ui.Start())
            {
                Assert.Null(Ui.Click(form, "ContinueBtn"));
                Assert.True(Ui.Get<Button>(form, "CloseBtn").Visible);
                return Ui.Get<RichTextBox>(form, "StatusTxt").Text;
            }
        }

        [Fact]
        public void ContinueSetsTheTrustedZoneRangesDomainsShortcutAndCookie()
        {
            // A user's range left after a deleted one, under a name past the count of ranges.
            RegistryKey ranges = Registry.CurrentUser.CreateSubKey(Ui.InternetSettings + @"\ZoneMap\Ranges");
            ranges.CreateSubKey("Range1").SetValue(":Range", "192.168.20.133");
            ranges.CreateSubKey("Range2").SetValue(":Range", "10.0.0.1");
            Registry.CurrentUser.CreateSubKey(Ui.InternetSettings + @"\ZoneMap\Domains\vendor-one.example").SetValue("*", 0);

            Assert.EndsWith(Success, Continue());

            Assert.Equal(new[] { "Range2", "Range3", "Range4", "Range5" }, ranges.GetSubKeyNames().OrderBy(n => n), StringComparer.OrdinalIgnoreCase);
            Assert.Equal("10.0.0.1", ranges.OpenSubKey("Range2").GetValue(":Range"));
            string[] drabevo = { "192.168.20.133", "192.168.120.133", "172.18.10.207" };
            for (int i = 0; i < drabevo.Length; i++)
            {
                RegistryKey range = ranges.OpenSubKey("Range" + (i + 3));
                Assert.Equal(drabevo[i], range.GetValue(":Range"));
                Assert.Equal(2, range.GetValue("http"));
                Assert.Equal(2, range.GetValue("https"));
            }
            RegistryKey zone = Registry.CurrentUser.OpenSubKey(Ui.InternetSettings + @"\Zones\2");
            Assert.Equal(67, zone.GetValue("Flags"));
            Assert.Equal(new byte[] { 0x00, 0x00, 0x03, 0x00 }, zone.GetValue("1C00"));
            Assert.Equal(131072, zone.GetValue("1A00"));
            Assert.Equal(0, zone.GetValue("CurrentLevel"));
            Assert.Equal(3, zone.GetValue("1004"));
            Assert.Equal(3, zone.GetValue("1201"));
            Assert.Equal(2720, Registry.CurrentUser.OpenSubKey(Ui.InternetSettings).GetValue("SecureProtocols"));
            foreach (string domain in new[] { "vendor-one.example", "vendor-two.example", "portal.example" })
            {
                Assert.Equal(2, Registry.CurrentUser.OpenSubKey(Ui.InternetSettings + @"\ZoneMap\Domains\" + domain).GetValue("*"));
            }
            Assert.Equal(new[] { "[InternetShortcut]", "URL=https://portal.example" }, File.ReadAllLines(Path.Combine(Ui.Desktop, "LazerWeb3.url")));
            Assert.StartsWith("https://portal.example\tBrowserConfig = 1; expires = ", File.ReadAllText(Ui.Cookies));
        }

        [Fact]
        public void AStartWithoutTheCertificateSaysSoAndContinueStillConfigures()
        {
            File.Delete(Path.Combine(Application.StartupPath, "AddTrustExternalCARoot.crt"));
            Main form = null;
            Assert.NotNull(Ui.Answering("OK", () => form = new Main()));
            using (form)
            {
                form.Show();
                Assert.Null(Ui.Click(form, "ContinueBtn"));
            }
            Assert.Equal(0, Registry.CurrentUser.OpenSubKey(Ui.InternetSettings + @"\Zones\2").GetValue("CurrentLevel"));
            Assert.Equal(new[] { "[InternetShortcut]", "URL=https://portal.example" }, File.ReadAllLines(Path.Combine(Ui.Desktop, "LazerWeb3.url")));
        }

        [Fact]
        public void ContinueRemovesARegisteredActiveXControl()
        {
            // A second cache folder; an .inf naming a CLSID that is no longer registered lies in one folder, then in the other.
            string[] cache = { downloaded, Directory.CreateDirectory(downloaded + " (old)").FullName };
            foreach (int old in new[] { 0, 1 })
            {
                string control = SeedControl();
                Registry.LocalMachine.OpenSubKey(Ui.ActiveXCache, true).SetValue("1", cache[1]);
                File.Copy(Path.Combine(downloaded, "Monitor.inf"), Path.Combine(cache[1], "Monitor.inf"), true);
                File.WriteAllText(Path.Combine(cache[old], "Monitor.inf"), "clsid={00000000-0000-0000-0000-000000000000}\r\n");

                Assert.EndsWith(Success, Continue());
                Assert.False(File.Exists(control));
            }
        }

        [Fact]
        public void AControlThatCannotBeLookedUpIsReportedAndTheRunGoesOn()
        {
            string control = Path.Combine(downloaded, "Monitor.ocx");
            File.WriteAllText(control, "control");  // with no ActiveX Cache to find its CLSID in

            string status = Continue();
            Assert.Contains("Error deleting Monitor Control!", status);
            Assert.EndsWith(Success, status);
            Assert.True(File.Exists(control));
        }

        [Fact]
        public void AFailureInsideContinueIsReported()
        {
            Environment.SetEnvironmentVariable("windir", null);

            string status = Continue();
            Assert.Contains("Error setting configuration!", status);
            Assert.DoesNotContain(Success, status);
        }

        [Fact]
        public void OkInTheWarningClosesInternetExplorerAndCloseReopensItAtThePortal()
        {
            Process ie = Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iexplore"), "https://other.example");
            using (Main form = Ui.Start())
            {
                Assert.Equal("WARNING: Internet Explorer Closing", Ui.Click(form, "ContinueBtn", "OK"));
                Assert.True(ie.HasExited);
                Assert.EndsWith(Success, Ui.Get<RichTextBox>(form, "StatusTxt").Text);

                Ui.Click(form, "CloseBtn");
                Assert.True(form.IsDisposed);
            }
            Process reopened = Process.GetProcessesByName("iexplore").Single();
            Assert.Contains("https://portal.example", File.ReadAllText("/proc/" + reopened.Id + "/cmdline"));
        }

        [Fact]
        public void CancelInTheWarningLeavesInternetExplorerAndTheControls()
        {
            string control = SeedControl();
            Process ie = Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iexplore"));
            using (Main form = Ui.Start())
            {
                Assert.Equal("WARNING: Internet Explorer Closing", Ui.Click(form, "ContinueBtn", "Cancel"));
                Assert.Contains("DRABEVO ActiveX controls were not deleted!", Ui.Get<RichTextBox>(form, "StatusTxt").Text);
                Assert.True(Ui.Get<Button>(form, "CloseBtn").Visible);
            }
            Assert.False(ie.HasExited);
            Assert.True(File.Exists(control));
        }

        [Fact]
        public void CancelClosesTheWindowAndChangesNothing()
        {
            Main form = Ui.Start();
            Ui.Click(form, "CancelBtn");
            Assert.True(form.IsDisposed);
            Assert.Null(Registry.CurrentUser.OpenSubKey(Ui.InternetSettings));
        }

        // Monitor.ocx in Downloaded Program Files, with the .inf that names its CLSID,
        // in a folder of the ActiveX Cache; its CLSID names it under HKCR.
        string SeedControl()
        {
            Registry.ClassesRoot.CreateSubKey(@"CLSID\" + Clsid).SetValue("", "Monitor Control");
            File.WriteAllText(Path.Combine(downloaded, "Monitor.inf"), "[Monitor.ocx]\r\nclsid=" + Clsid + "\r\n");
            Registry.LocalMachine.CreateSubKey(Ui.ActiveXCache).SetValue("0", downloaded);
            string control = Path.Combine(downloaded, "Monitor.ocx");
            File.WriteAllText(control, "control");
            return control;
        }
    }
}
