namespace Eveditor
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Eveditor;
    using Eveditor.Messages;
    using Eveditor.Model;
    using Eveditor.Services;
    using Eveditor.ViewModel;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Ioc;
    using GalaSoft.MvvmLight.Messaging;
    
    using System.Diagnostics;
    
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl
    {
        /// <summary>
        /// Settings view model
        /// </summary>
        private SettingsViewModel model;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsView"/> class.
        /// </summary>
        public SettingsView()
        {
            this.InitializeComponent();

            // The DataContext set in XAML must already be a SettingsViewModel, or this cast
            // throws.
            this.model = (SettingsViewModel)this.DataContext;
            // The token keeps this view from reacting to update results requested under other
            // tokens.
            Messenger.Default.Register<NotificationMessage<UpdateInfo>>(this, "ManualUpdate", this.ProcessNotification);
        }

        /// <summary>
        /// Handles Check for Update being clicked
        /// </summary>
        /// <param name="sender">The control the eevent originated at</param>
        /// <param name="e">Event Information</param>
        private void OnCheckForUpdateClick(object sender, RoutedEventArgs e)
        {
            // The wait cursor stays until a reply reaches ProcessNotification, which always clears
            // it first.
            Mouse.OverrideCursor = Cursors.Wait;
            var service = new UpdateCheckService("ManualUpdate", (Messenger)Messenger.Default);
            service.Run();
        }

        /// <summary>
        /// Process notification
        /// </summary>
        /// <param name="message">Message</param>
        private void ProcessNotification(NotificationMessage<UpdateInfo> message)
        {
            Mouse.OverrideCursor = null;
            UpdateInfo updateInfo = message.Content;
            // A null content means the check failed rather than that no update exists.
            if (updateInfo == null)
            {
                MessageBox.Show(
                    "Unable to get information about the latest version.\nTry checking for update later.",
                    "Environment Variables Editor",
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                return;
            }

            // Throws if the reported version is not a valid version string.
            var version = new System.Version(updateInfo.Version);
            // Equal versions count as up to date; only a strictly newer one offers a download.
            if (version <= Wellknown.Product.Version)
            {
                MessageBox.Show(
                    string.Format("You are using the latest version of {0}", "Eveditor"),
                    "Environment Variables Editor",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);

                return;
            }

            MessageBoxResult result = MessageBox.Show(
                string.Format("A newer version of {0} is available.\nWould you like to download it now?", "Environment Variables Editor"),
                "Environment Variables Editor",
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.Yes);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            System.Uri downloadUri;
            // Only absolute http or https URIs are opened, so a file path or other scheme is never
            // launched by the shell.
            if (!System.Uri.TryCreate(updateInfo.DownloadPath, System.UriKind.Absolute, out downloadUri)
                || (downloadUri.Scheme != System.Uri.UriSchemeHttp && downloadUri.Scheme != System.Uri.UriSchemeHttps))
            {
                MessageBox.Show(
                    "Unable to get information about the latest version.\nTry checking for update later.",
                    "Environment Variables Editor",
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                return;
            }

            // Opens the URI with the default browser.
            Process.Start(downloadUri.AbsoluteUri);
        }

        /// <summary>
        /// Save the changes the user made
        /// </summary>
        /// <param name="sender">The control the event originated at</param>
        /// <param name="e">Event Information</param>
        private void OnSaveChanges(object sender, ExecutedRoutedEventArgs e)
        {
            this.model.SaveChanges();
        }

        /// <summary>
        /// cancel the changes the user made
        /// </summary>
        /// <param name="sender">The control the event originated at</param>
        /// <param name="e">Event Information</param>
        private void OnCancelChanges(object sender, ExecutedRoutedEventArgs e)
        {
            this.model.CancelChanges();
        }
    }
}
