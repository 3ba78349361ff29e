/*
 * Tells running programs that environment variables changed, by broadcasting WM_SETTINGCHANGE with
 * the string "Environment" to all top-level windows.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Eveditor.Services
{
    public class SystemNotifier
    {
        const int HWND_BROADCAST = 0xffff;
        const int WM_SETTINGCHANGE = 0x001A;
        const int SMTO_NOTIMEOUTIFNOTHUNG = 0x0008;

        [DllImport("user32.dll", EntryPoint = "SendMessageTimeout", SetLastError = true, BestFitMapping = false)]
        static extern IntPtr SendMessageTimeout(IntPtr hWnd, int Msg, IntPtr wParam, String lParam, uint fuFlags, uint uTimeout, IntPtr lpdwResult);
        public virtual void Notify()
        {
            // Runs on a thread-pool thread, so Notify returns at once. The 1000 ms timeout applies
            // only to windows whose thread is hung, and the send's result is discarded.
            ThreadPool.QueueUserWorkItem(
                    obj => SendMessageTimeout(new IntPtr(HWND_BROADCAST), WM_SETTINGCHANGE, IntPtr.Zero, "Environment", SMTO_NOTIMEOUTIFNOTHUNG, 1000, IntPtr.Zero));
        }
    }
}
