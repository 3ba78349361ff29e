/*
 * Opens a URI with the shell's default handler on a thread-pool thread. Any failure, including a
 * relative URI whose AbsoluteUri throws, is swallowed, so the caller never sees it.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Eveditor.Services
{
    public class HyperlinkNavigationService
    {
        public void NavigateTo(Uri location)
        {
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    Process.Start(new ProcessStartInfo(location.AbsoluteUri));
                }
                catch (Exception)
                {
                }
            });
        }
    }
}
