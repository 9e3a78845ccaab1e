using System;
using System.Windows.Forms;

namespace BriraFen
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Main());
        }
    }
}
