/*
 * Screen that manages the system-wide path. It hosts the path editor and adds its own save, cancel
 * and restart commands. The editor's command bindings are copied onto this control, so commands
 * raised here reach the editor's handlers. The view model is read once after InitializeComponent.
 * If it is read-only, a shield icon and notification panel invite the user to restart with
 * elevation, which is requested by a messenger notification.
 */
namespace Eveditor.View
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Autofac;
    using Autofac.Features.OwnedInstances;

    using Eveditor.ViewModel;

    using GalaSoft.MvvmLight.Messaging;

    using Eveditor.Helpers;

    /// <summary>
    /// Interaction logic for SystemPathManagerView.xaml
    /// </summary>
    public partial class SystemPathManagerView : UserControl
    {
        #region Fields

        private readonly Messenger messenger;

        private readonly PathManagerViewModel model;

        #endregion

        #region Constructors

        public SystemPathManagerView(Messenger messenger)
        {
            this.messenger = messenger;
            this.InitializeComponent();

            // The stock shield icon is loaded in its small size for the notification panel.
            this.ShieldIcon.Source = StockIconProvider.GetIcon(
                StockIconProvider.Icon.SIID_SHIELD,
                StockIconProvider.IconOptions.SHGSI_ICON | StockIconProvider.IconOptions.SHGSI_SMALLICON);

            // Copying the child editor's bindings lets refresh, format and move commands execute
            // when they are raised at this level.
            this.CommandBindings.AddRange(this.Editor.CommandBindings);

            this.model = (PathManagerViewModel)this.DataContext;
            // Read-only state is checked only here, so the panel's visibility is not updated if
            // the model changes later.
            if (this.model.IsReadOnly)
            {
                this.NotificationPanel.Visibility = Visibility.Visible;
            }
        }

        #endregion

        #region Methods

        private void CanSaveChanges(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            e.Handled = true;
            // Saving needs a writable model; a read-only model disables the command.
            e.CanExecute = !this.model.IsReadOnly;
        }

        private void OnSaveChanges(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            e.Handled = true;
            this.model.SaveChanges();
        }

        private void CanCancelChanges(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            e.Handled = true;
            // Cancelling is enabled under the same rule as saving.
            e.CanExecute = !this.model.IsReadOnly;
        }

        private void OnCancelChanges(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            e.Handled = true;
            this.model.CancelChanges();
        }

        private void OnRestartElevated(object sender, RoutedEventArgs e)
        {
            // The notification names the system path editor screen and uses the restart-elevated
            // token, so only recipients registered for that token receive it.
            this.messenger.Send(new NotificationMessage(Wellknown.Screens.SystemPathEditor, Wellknown.Tokens.RestartElevated));
        }
        #endregion
    }
}
