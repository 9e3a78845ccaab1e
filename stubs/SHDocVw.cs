// Stand-in for SHDocVw (Microsoft Internet Controls), the COM interop to Internet Explorer,
// which no registry serves and which needs COM that Mono lacks. Only the members BriraFen calls.
using System.Collections;
using System.Diagnostics;

namespace SHDocVw
{
    // The open Internet Explorer windows: one for each running iexplore process.
    public class ShellWindowsClass : IEnumerable
    {
        public IEnumerator GetEnumerator()
        {
            foreach (Process process in Process.GetProcessesByName("iexplore"))
            {
                yield return new InternetExplorer(process);
            }
        }
    }

    public class InternetExplorer
    {
        private readonly Process process;

        internal InternetExplorer(Process process)
        {
            this.process = process;
        }

        public string FullName
        {
            get { return process.MainModule.FileName; }
        }

        public void Quit()
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
