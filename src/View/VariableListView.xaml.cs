/*
 * Code-behind for the variable list that forwards create, refresh and remove commands to its view
 * model and asks it whether each is available. The model is captured from the first DataContext
 * that implements the list interface. Removal asks the user to confirm first, and a separate
 * command moves focus to the filter box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Eveditor.Helpers;
using Eveditor.ViewModel;

namespace Eveditor.View
{
	public partial class VariableListView
	{
		private IVariableListViewModel model;

		public VariableListView()
		{
			InitializeComponent();

			DataContextChanged += OnDataContextChanged;

			SearchIcon.Source = StockIconProvider.GetIcon(StockIconProvider.Icon.SIID_FIND,
			                                              StockIconProvider.IconOptions.SHGSI_ICON | 
														  StockIconProvider.IconOptions.SHGSI_SMALLICON);
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Only the first DataContext is used; later changes keep the original model.
			if (model != null)
			{
				return;
			}

			model = DataContext as IVariableListViewModel;
		}

		private void MoveFocusToFilterField(object sender, ExecutedRoutedEventArgs e)
		{
			Keyboard.Focus(ListFilterTextBox);

			e.Handled = true;
		}

		private void CanMoveFocusToFilterField(object sender, CanExecuteRoutedEventArgs e)
		{
			// Filter focus is offered only while the list itself is enabled.
			e.CanExecute = IsEnabled;
			e.Handled = true;
		}

		private void CanCreate(object sender, CanExecuteRoutedEventArgs e)
		{
			// Without a model the event is left unhandled, so it keeps routing with CanExecute
			// still false.
			if (model == null)
			{
				return;
			}

			e.CanExecute = model.CanCreate;
			e.Handled = true;
		}

		private void OnCreate(object sender, ExecutedRoutedEventArgs e)
		{
			model.ExecuteCreate();
		}

		private void CanRefresh(object sender, CanExecuteRoutedEventArgs e)
		{
			if (model == null)
			{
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
				return;
			}

			e.CanExecute = model.CanRemove;
			e.Handled = true;
		}

		private void OnRemove(object sender, ExecutedRoutedEventArgs e)
		{
			// The dialog defaults to No, and only an explicit Yes goes on to remove the selected
			// item.
			var result = MessageBox.Show(string.Format("Do you really want to remove the selected variable '{0}'?", model.SelectedItem.Name),
										 "Confirm variable removal", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

			if (result != MessageBoxResult.Yes)
			{
				return;
			}

			model.ExecuteRemove();
		}
	}
}
