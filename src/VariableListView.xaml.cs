/*
 * Code-behind for a WPF view that lists variables. It takes the list view model from its data
 * context the first time that context changes. It then answers routed command queries for adding,
 * refreshing and removing variables by passing them to that model. It also moves keyboard focus to
 * the filter box and asks for confirmation before a variable is removed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Eveditor.ViewModel;

namespace Eveditor
{
    /// <summary>
    /// Interaction logic for VariableListView.xaml
    /// </summary>
    public partial class VariableListView
    {
        #region Private fields

        /// <summary>
        /// Null until the first data context change, then kept for the life of the view.
        /// </summary>
        private VariableListViewModel model;

        #endregion

        #region Constructors

        public VariableListView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        #endregion

        #region Event handlers

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the first data context is used; later changes keep the model taken earlier.
            if (model != null)
            {
                return;
            }

            // DataContext must be a VariablesManagerViewModel whose ItemList is a
            // VariableListViewModel; any other type throws InvalidCastException.
            model = (VariableListViewModel)((VariablesManagerViewModel) DataContext).ItemList;
        }

        #endregion

        #region Private methds

        private void MoveFocusToFilterField(object sender, ExecutedRoutedEventArgs e)
        {
            Keyboard.Focus(ListFilterTextBox);

            e.Handled = true;
        }

        private void CanMoveFocusToFilterField(object sender, CanExecuteRoutedEventArgs e)
        {
            // The focus command depends only on whether the control is enabled, not on the model.
            e.CanExecute = IsEnabled;

            e.Handled = true;
        }

        private void CanAdd(object sender, CanExecuteRoutedEventArgs e)
        {
            // Before a model exists the command is disabled, and Handled is left unset so the
            // query can keep routing.
            if (model == null)
            {
                e.CanExecute = false;

                return;
            }

            e.CanExecute = model.CanCreate;

            e.Handled = true;
        }

        private void OnAdd(object sender, ExecutedRoutedEventArgs e)
        {
            // Relies on CanAdd having enabled the command, which requires model to be set.
            model.ExecuteCreate();
        }

        private void CanRefresh(object sender, CanExecuteRoutedEventArgs e)
        {
            if (model == null)
            {
                e.CanExecute = false;

                return;
            }

            e.CanExecute = model.CanRefresh;

            e.Handled = true;
        }

        private void OnRefresh(object sender, ExecutedRoutedEventArgs e)
        {
            model.ExecuteRefresh();
        }

        private void CanRemove(object sender, CanExecuteRoutedEventArgs e)
        {
            if (model == null)
            {
                e.CanExecute = false;

                return;
            }

            e.CanExecute = model.CanRemove;

            e.Handled = true;
        }

        private void OnRemove(object sender, ExecutedRoutedEventArgs e)
        {
            // The default button is No, and any answer other than Yes leaves the selected variable
            // in place.
            var result = MessageBox.Show(
                string.Format("Do you really want to remove the selected variable '{0}'?", model.SelectedItem.Name),
                "Confirm variable removal", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            model.ExecuteRemove();
        }

        #endregion
    }
}
