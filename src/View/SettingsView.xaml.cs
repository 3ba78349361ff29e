/*
 * Settings screen that saves or cancels changes through its view model and checks for updates on
 * request. The view model is read from the data context that InitializeComponent sets up. A click
 * starts an update checker created under the manual-update key. The checker's result arrives
 * through the messenger under the same token, in ProcessNotification. That method restores the
 * cursor, tells the user if the check failed or the version is current, and can open the download
 * page.
 */
namespace Eveditor.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;

    using Autofac.Features.OwnedInstances;

    using Eveditor.Model;
    using Eveditor.Services;
    using Eveditor.ViewModel;
    using GalaSoft.MvvmLight.Messaging;

    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl
    {
        #region Fields

        /// <summary>
        /// Cast from the data context right after InitializeComponent; a data context of another
        /// type makes the constructor throw.
        /// </summary>
        private readonly SettingsViewModel model;

        /// <summary>
        /// Factory keyed by a string; each call gives an owned checker that its caller must
        /// dispose.
        /// </summary>
        private readonly Func<string, Owned<UpdateCheckService>> getUpdateChecker;

        #endregion

        #region Constructors

        public SettingsView(Messenger messenger, Func<string, Owned<UpdateCheckService>> getUpdateChecker)
        {
            this.getUpdateChecker = getUpdateChecker;

            this.InitializeComponent();
            // Must run after InitializeComponent, which assigns the data context.
            this.model = (SettingsViewModel)this.DataContext;

            // Only messages sent with the manual-update token reach ProcessNotification, which
            // keeps this view's results separate from other update checks.
            messenger.Register<NotificationMessage<UpdateInfo>>(
                this, Wellknown.Tokens.ManualUpdate, this.ProcessNotification);
        }

        #endregion

        #region Methods

        private void OnCheckForUpdateClick(object sender, RoutedEventArgs e)
        {
            // The wait cursor stays in place until ProcessNotification clears it.
            Mouse.OverrideCursor = Cursors.Wait;
            // The checker is created with the "ManualUpdate" key, which is also the messenger
            // token registered in the constructor.
            using (var updateChecker = this.getUpdateChecker(Wellknown.Tokens.ManualUpdate))
            {
                // Disposing the owned wrapper at the end of the using block releases the checker
                // and what it owns.
                updateChecker.Value.Run();
            }
        }

        /// <summary>
        /// Processes result of update checking.
        /// </summary>
        /// <param name="message">Update checking info.</param>
        private void ProcessNotification(NotificationMessage<UpdateInfo> message)
        {
            // Clearing the override first restores the normal cursor on every path below.
            Mouse.OverrideCursor = null;

            var updateInfo = message.Content;
            // A null content stands for a failed check.
            if (updateInfo == null)
            {
                MessageBox.Show(
                    "Unable to get information about the latest version.\nTry checking for update later.",
                    Wellknown.Product.ProductName,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }

            // The Version constructor throws when the string is not a valid version. For example,
            // 1.3 against a running 1.2 moves on to the download prompt.
            Version newest = new Version(updateInfo.Version);
            if (newest <= Wellknown.Product.Version)
            {
                MessageBox.Show(
                    string.Format("You are using the latest version of {0}", Wellknown.Product.ShortName),
                    Wellknown.Product.ProductName,
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
                return;
            }

            var result = MessageBox.Show(
                string.Format("A newer version of {0} is available.\nWould you like to download it now?", Wellknown.Product.ProductName),
                Wellknown.Product.ProductName,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.Yes);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            Uri downloadUri;
            // Only an absolute URI with the http or https scheme is opened; any other value ends
            // silently.
            if (!Uri.TryCreate(updateInfo.DownloadPath, UriKind.Absolute, out downloadUri)
                || (downloadUri.Scheme != Uri.UriSchemeHttp && downloadUri.Scheme != Uri.UriSchemeHttps))
            {
                return;
            }

            // The absolute URI is opened with the system's default handler, normally the web
            // browser.
            System.Diagnostics.Process.Start(downloadUri.AbsoluteUri);
        }

        private void OnSaveChanges(object sender, ExecutedRoutedEventArgs e)
        {
            this.model.SaveChanges();
        }

        private void OnCancelChanges(object sender, ExecutedRoutedEventArgs e)
        {
            this.model.CancelChanges();
        }
        #endregion
    }
}
