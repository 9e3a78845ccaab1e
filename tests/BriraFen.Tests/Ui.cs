using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace BriraFen.Tests
{
    // Drives the real Main form as a user does: its buttons and the message boxes it opens.
    static class Ui
    {
        public static Main Start()
        {
            // Main reads the certificate from beside the program, which under `dotnet test` is the test host.
            string cert = Path.Combine(Application.StartupPath, "AddTrustExternalCARoot.crt");
            if (!File.Exists(cert))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AddTrustExternalCARoot.crt"), cert);
            }
            Main form = null;
            Assert.Null(Answering("OK", () => form = new Main()));
            form.Show();
            return form;
        }

        public const string InternetSettings = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        public const string ActiveXCache = InternetSettings + @"\ActiveX Cache";
        public static readonly string Desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        public static readonly string Cookies = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".wininet-cookies");

        // A clean user: no Internet settings, shortcut, cookie or ActiveX cache, and an empty
        // Windows folder (windir) of its own. Returns its Downloaded Program Files folder.
        public static string Reset()
        {
            Registry.CurrentUser.DeleteSubKeyTree(InternetSettings, false);
            Registry.LocalMachine.DeleteSubKeyTree(ActiveXCache, false);
            Directory.CreateDirectory(Desktop);
            File.Delete(Path.Combine(Desktop, "LazerWeb3.url"));
            File.Delete(Cookies);
            string windir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("windir", windir);
            return Directory.CreateDirectory(Path.Combine(windir, "Downloaded Program Files")).FullName;
        }

        public static T Get<T>(Main form, string field)
        {
            return (T)typeof(Main).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static string Click(Main form, string button, string answer = "OK")
        {
            return Answering(answer, () => Get<Button>(form, button).PerformClick());
        }

        // Runs the action; a message box that it opens is answered with the named button.
        // Returns that box's caption, or null when none opened.
        public static string Answering(string answer, Action action)
        {
            string caption = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box != null)
                    {
                        timer.Stop();
                        caption = box.Text;
                        box.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
                    }
                };
                timer.Start();
                action();
            }
            return caption;
        }
    }
}
