/*
 * Screen that manages the per-user path. It hosts the same editor as the system screen, copies the
 * editor's command bindings onto itself so those commands execute from here, and sends save and
 * cancel to a view model. A read-only model disables both commands. The restart command sends the
 * same elevated-restart notification as the system screen.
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

    /// <summary>
    /// Interaction logic for UserPathManagerView.xaml
    /// </summary>
    public partial class UserPathManagerView : UserControl
    {
        #region Fields

        private readonly Messenger messenger;

        private readonly PathManagerViewModel model;

        #endregion

        #region Constructors

        public UserPathManagerView(Messenger messenger)
        {
            this.messenger = messenger;
            this.InitializeComponent();

            // Without these bindings, editor commands raised at this control's level would find no
            // handler.
            this.CommandBindings.AddRange(this.Editor.CommandBindings);

            // Cast after InitializeComponent has set the data context; another type makes the
            // constructor throw.
            this.model = (PathManagerViewModel)this.DataContext;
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
            // A read-only model disables saving.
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
            // Cancelling follows the same read-only rule as saving.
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
            // The message carries the system path editor screen name and the restart-elevated
            // token, like the system screen's version.
            this.messenger.Send(new NotificationMessage(Wellknown.Screens.SystemPathEditor, Wellknown.Tokens.RestartElevated));
        }

        #endregion
    }
}
