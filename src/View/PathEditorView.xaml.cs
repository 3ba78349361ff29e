/*
 * Code-behind for a text editor of a PATH-style value, made of folder entries ended by ";". It
 * connects routed commands to a view model and a shared fragment manager. The view model is taken
 * from the first data context that implements IPathEditorViewModel. Until then, every "Can"
 * handler leaves the command disabled and unhandled. When the model is read-only, editing commands
 * are disabled and only refresh stays available. Moving entries works on the text box directly.
 * The current selection becomes a fragment of the text, the manager returns the rearranged text
 * with the fragment's new position, and the view writes both back.
 */
namespace Eveditor.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Eveditor.Services;
    using Eveditor.ViewModel;

    using Ookii.Dialogs.Wpf;

    /// <summary>
    /// Interaction logic for PathEditorView.xaml
    /// </summary>
    public partial class PathEditorView : UserControl
    {
        #region Fields

        /// <summary>
        /// Assigned once, from the first data context that implements IPathEditorViewModel, and
        /// left unchanged after that.
        /// </summary>
        private IPathEditorViewModel model;

        #endregion

        #region Constructors

        public PathEditorView()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.OnDataContextChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Static, so one manager is shared by every instance of this view.
        /// </summary>
        private static readonly FragmentManager FragmentManager = new FragmentManager();

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Later data-context changes are ignored once a model is held, so the view stays bound
            // to its first model.
            if (this.model != null)
            {
                return;
            }

            // A data context of another type leaves the field null, which keeps all guarded
            // commands disabled.
            this.model = this.DataContext as IPathEditorViewModel;
        }

        private void CanRefresh(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            // Refresh is allowed even for a read-only model, unlike the editing commands below.
            e.CanExecute = true;
            e.Handled = true;
        }

        private void OnRefresh(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            this.model.ExecuteRefresh();
            e.Handled = true;
        }

        private void CanFormatValue(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            e.CanExecute = !this.model.IsReadOnly;
            e.Handled = true;
        }

        private void OnFormatValue(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            this.model.ExecuteFormatValue();
            e.Handled = true;
        }

        private void CanAddDirectory(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            e.CanExecute = !this.model.IsReadOnly;
            e.Handled = true;
        }

        private void OnAddDirectory(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            // Cancelling the folder browser returns something other than true, and nothing is
            // inserted.
            var browser = new VistaFolderBrowserDialog();
            var result = browser.ShowDialog();
            if (result != true)
            {
                return;
            }

            // Selecting C:\Tools produces a line break followed by "C:\Tools;", so the folder
            // becomes a new entry that ends with a separator.
            string newPath = string.Format("{0}{1};", Environment.NewLine, browser.SelectedPath);
            // Setting SelectedText replaces the current selection, or inserts at the caret when
            // nothing is selected. Resetting the length to zero then leaves no range highlighted.
            this.Content.SelectedText = newPath;
            this.Content.SelectionLength = 0;
            // The model reformats the value right after the insertion.
            this.model.ExecuteFormatValue();
        }

        private void CanSetDefault(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            e.CanExecute = !this.model.IsReadOnly;
            e.Handled = true;
        }

        private void OnSetDefault(object sender, ExecutedRoutedEventArgs e)
        {
            // The default value is both shown and assigned. Its entries are separated by "\n", not
            // by Environment.NewLine as when adding a folder.
            var answer = MessageBox.Show(
                "You are going to replace the current value of PATH variable with the default one:\n\n" + Wellknown.Defaults.SystemPath + "\n\nContinue?",
                Wellknown.Product.ProductName,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);

            if (answer != MessageBoxResult.Yes)
            {
                return;
            }

            // The default text replaces the whole content of the box; the model is not called
            // here.
            this.Content.Text = Wellknown.Defaults.SystemPath;
        }

        private void CanMoveUp(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            if (this.model.IsReadOnly)
            {
                e.CanExecute = false;
            }
            else
            {
                // The manager decides from the selected fragment and the full text whether an
                // earlier position exists.
                e.CanExecute = FragmentManager.CanMoveBackward(this.GetStreamFragment());
            }

            e.Handled = true;
        }

        private void OnMoveUp(object sender, ExecutedRoutedEventArgs e)
        {
            // The manager returns the rearranged text together with the fragment's new position in
            // it.
            var stateAfter = FragmentManager.MoveBackward(this.GetStreamFragment());
            this.Content.Text = stateAfter.Stream;
            // The old range is cleared before the start is placed, so the new start and length
            // apply to an empty selection in the replaced text.
            this.Content.SelectionLength = 0;
            this.Content.SelectionStart = stateAfter.Fragment.Start;
            this.Content.SelectionLength = stateAfter.Fragment.Length;
        }

        private void CanMoveDown(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.model == null)
            {
                return;
            }

            if (this.model.IsReadOnly)
            {
                e.CanExecute = false;
                return;
            }

            // The read-only branch above returns without marking the event handled, unlike
            // CanMoveUp.
            e.CanExecute = FragmentManager.CanMoveForward(this.GetStreamFragment());
            e.Handled = true;
        }

        private void OnMoveDown(object sender, ExecutedRoutedEventArgs e)
        {
            var stateAfter = FragmentManager.MoveForward(this.GetStreamFragment());
            this.Content.Text = stateAfter.Stream;
            this.Content.SelectionLength = 0;
            this.Content.SelectionStart = stateAfter.Fragment.Start;
            this.Content.SelectionLength = stateAfter.Fragment.Length;
        }

        /// <summary>
        /// Turns the selection into a fragment in the same way as GetStreamFragment, but without
        /// the text.
        /// </summary>
        private Fragment GetFragment()
        {
            int start = this.Content.SelectionStart;
            // The fragment's end is inclusive. A selection starting at 5 with length 3 gives end
            // 7, and an empty selection at 5 gives start and end both 5.
            int end = this.Content.SelectionLength > 0 ? start + this.Content.SelectionLength - 1 : start;

            return new Fragment(start, end);
        }

        private StreamFragment GetStreamFragment()
        {
            int start = this.Content.SelectionStart;
            int end = this.Content.SelectionLength > 0 ? start + this.Content.SelectionLength - 1 : start;

            var fragment = new Fragment(start, end);
            // The fragment is paired with the full current text so the manager can find the entry
            // around it.
            return new StreamFragment(this.Content.Text, fragment);
        }
        #endregion
    }
}
