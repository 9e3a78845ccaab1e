using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using WindowsForm_Examples_NET_2;
using Xunit;

namespace BriraFen.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartTrustsTheAddTrustRootAndShowsTheWindow()
        {
            X509Certificate2 root = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AddTrustExternalCARoot.crt"));
            X509Store store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(root);
            store.Close();

            using (Main form = Ui.Start())
            {
                Assert.Equal("DRABEVO Browser Configuration Utility", form.Text);
                Assert.True(Ui.Get<Button>(form, "ContinueBtn").Visible);
                Assert.True(Ui.Get<Button>(form, "CancelBtn").Visible);
            }

            store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            Assert.Single(store.Certificates.Find(X509FindType.FindByThumbprint, root.Thumbprint, false));
            store.Close();
        }

        [Fact]
        public void RoundedGroupBoxPaintsItsBorder()
        {
            using (RoundedGroupBox box = new RoundedGroupBox { Size = new Size(200, 100), BackColor = Color.White, GroupBorderColor = Color.Red, GroupBorderWidth = 3, Text = "Status" })
            using (Bitmap bitmap = new Bitmap(200, 100))
            {
                box.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 100));
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(1, 60).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(100, 98).ToArgb());
            }
        }
    }
}
