// Stand-in for Presse-papiers+, the clipboard tool that setup installs; the tool itself is not
// part of this source. It only does what setup expects of it: it holds the instance mutex and
// exits when the quit event is set (Setup.MutexName, Setup.QuitEventName).
using System.Threading;

namespace PressePapiersPlus
{
    internal static class Program
    {
        private static void Main()
        {
            using (Mutex instance = new Mutex(true, @"Local\PressePapiersPlus.Instance"))
            using (EventWaitHandle quit = new EventWaitHandle(false, EventResetMode.AutoReset, @"Local\PressePapiersPlus.Quit"))
            {
                quit.WaitOne();
            }
        }
    }
}
