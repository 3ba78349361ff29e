/*
 * On startup, runs at most one update check per seven days on a thread-pool thread, and only if
 * the stored settings enable checking. It then stamps the time of the check back into the
 * settings.
 */
using Autofac;
using Eveditor.Services;
using System;
using System.Threading;

namespace Eveditor.Bootstrapping
{
    public class CheckForUpdateTask : IStartable
    {
        readonly Func<string, UpdateCheckService> getUpdateChecker;

        public CheckForUpdateTask(Func<string, UpdateCheckService> getUpdateChecker)
        {
            this.getUpdateChecker = getUpdateChecker;
        }

        public void Start()
        {
            ThreadPool.QueueUserWorkItem(obj =>
            {
                var provider = new AppSettingsProvider();
                var settings = provider.Get();
                // Skips unless checking is enabled and more than seven days have passed. A check
                // exactly 7 days ago is skipped; one 7 days and 1 minute ago runs.
                if (!settings.CheckForUpdate || DateTime.Now - settings.LastCheckDate <= TimeSpan.FromDays(7))
                    return;

                getUpdateChecker(Wellknown.Tokens.AutoUpdate).Run();

                settings.LastCheckDate = DateTime.Now;
                provider.Set(settings);
            });
        }
    }
}
