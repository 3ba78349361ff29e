/*
 * Tests the settings view model and update checks. Each test redirects UpdateUrl to a local
 * temporary file holding an update document. Dispose deletes that file and writes back the
 * settings read when the test began. Update results are caught by registering on a Messenger token
 * before the service or task runs.
 */
using System;
using System.IO;
using System.Threading;
using Eveditor.Bootstrapping;
using Eveditor.Model;
using Eveditor.Services;
using Eveditor.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Xunit;

namespace Eveditor.Tests
{
    public class SettingsTests : IDisposable
    {
        readonly AppSettingsProvider provider = new AppSettingsProvider();
        readonly AppSettings original;
        readonly string document = Path.GetTempFileName();
        readonly Messenger messenger = new Messenger();

        public SettingsTests()
        {
            // Only the two update-check fields are kept and later restored.
            original = provider.Get();
            File.WriteAllText(document, "<UpdateInfo><Version>9.0.0.0</Version><DownloadPath>http://updates.example/setup.exe</DownloadPath></UpdateInfo>");
            // The setting has no setter, so the indexer is used. A file URI lets the download read
            // the local document.
            Properties.Settings.Default["UpdateUrl"] = new Uri(document).AbsoluteUri;
        }

        public void Dispose()
        {
            File.Delete(document);
            provider.Set(original);
        }

        [Fact]
        public void CheckForUpdateIsSavedOrCancelled()
        {
            var model = new SettingsViewModel();
            // Flipping the current value makes sure the save really changes something, whatever
            // was stored before.
            var value = !model.CheckForUpdate;

            model.CheckForUpdate = value;
            model.SaveChanges();
            // Reload drops the values held in memory, so the new view model reads what was
            // actually saved.
            Properties.Settings.Default.Reload();
            Assert.Equal(value, new SettingsViewModel().CheckForUpdate);

            model.CheckForUpdate = !value;
            // Cancel brings back the last saved value, not the edit just made.
            model.CancelChanges();
            Assert.Equal(value, model.CheckForUpdate);
        }

        UpdateInfo CheckNow()
        {
            var sent = false;
            UpdateInfo info = null;
            // The handler is registered before Run because Run sends straight away. A message that
            // is never sent fails the assertion below.
            messenger.Register<NotificationMessage<UpdateInfo>>(this, "ManualUpdate", m => { sent = true; info = m.Content; });

            new UpdateCheckService("ManualUpdate", messenger).Run();

            Assert.True(sent);
            return info;
        }

        [Fact]
        public void UpdateCheckSendsTheUpdateDocument()
        {
            var info = CheckNow();

            Assert.True(new Version(info.Version) > Wellknown.Product.Version);
            Assert.Equal("http://updates.example/setup.exe", info.DownloadPath);
        }

        [Fact]
        public void UpdateCheckSendsNothingKnownWhenTheDocumentCannotBeHad()
        {
            // With the file gone the download fails, and the service sends null instead of
            // throwing.
            File.Delete(document);

            Assert.Null(CheckNow());
        }

        [Fact]
        public void AutomaticCheckRunsAfterSevenDaysAndStoresTheDate()
        {
            // The last check was 8 days ago, past the 7-day wait, so the task checks at once.
            provider.Set(new AppSettings { CheckForUpdate = true, LastCheckDate = DateTime.Now.AddDays(-8) });
            var sent = new ManualResetEventSlim();
            messenger.Register<NotificationMessage<UpdateInfo>>(this, "AutoUpdate", m => sent.Set());

            new CheckForUpdateTask(token => new UpdateCheckService(token, messenger)).Start();

            Assert.True(sent.Wait(10000));
            // The task then stores the current time as the last check date. This waits up to 10 s
            // for that.
            Assert.True(SpinWait.SpinUntil(() => provider.Get().LastCheckDate > DateTime.Now.AddMinutes(-1), 10000));

            // The task saves next, holding the settings' lock; this waits for that save to end, so
            // the clean-up's own save does not write the file at the same time.
            Thread.Sleep(200);
            lock (Properties.Settings.Default)
            {
            }
        }

        [Fact]
        public void AutomaticCheckWaitsSevenDays()
        {
            // The last check was 6 days ago, still inside the wait, so the factory must not be
            // called within one second.
            provider.Set(new AppSettings { CheckForUpdate = true, LastCheckDate = DateTime.Now.AddDays(-6) });
            var asked = new ManualResetEventSlim();

            new CheckForUpdateTask(token => { asked.Set(); return new UpdateCheckService(token, messenger); }).Start();

            Assert.False(asked.Wait(1000));
        }
    }
}
