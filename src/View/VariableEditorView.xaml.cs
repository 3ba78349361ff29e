/*
 * Code-behind for the variable editor that reacts to its view model's events and forwards save and
 * cancel commands to it. The model is captured from the first usable DataContext. After that,
 * content changes hide the error panel and set focus on the name field, while validation errors
 * show the first failure and focus the field it names. The dismiss link returns focus to the last
 * field chosen by an error.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Eveditor.Common;
using Eveditor.Controls;
using Eveditor.Exceptions;
using Eveditor.ViewModel;
using FluentValidation.Results;

namespace Eveditor.View
{
	public partial class VariableEditorView
	{
		private IVariableEditorViewModel model;
		private Control focusTarget;

		public VariableEditorView()
		{
			InitializeComponent();

			DataContextChanged += OnDataContextChanged;
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Only the first view model is hooked; later DataContext changes are ignored, so
			// handlers are never attached twice.
			if (model != null)
			{
				return;
			}

			model = DataContext as IVariableEditorViewModel;
			if (model == null)
			{
				return;
			}

			model.ContentChange += OnContentChange;
			model.Error += OnError;
		}

		private void OnContentChange(object sender, EventArgs e)
		{
			HideNotificationPanel();

			// When the name can be edited it becomes reachable by Tab and takes focus; otherwise
			// Tab skips it.
			if (model.CanChangeName)
			{
				KeyboardNavigation.SetIsTabStop(VariableName, true);
				Keyboard.Focus(VariableName);
			}
			else
			{
				KeyboardNavigation.SetIsTabStop(VariableName, false);
			}
		}

		private void OnError(object sender, EventArgs<ValidationException> e)
		{
			// Only the first failure is shown; an exception with no failures changes nothing.
			var error = e.Value.Failures.FirstOrDefault();
			if (error == null)
			{
				return;
			}

			ShowNotificationPanel(error.ErrorMessage);

			// Update focus target
			focusTarget = FindFocusTarget(error.PropertyName);

			Keyboard.Focus(focusTarget);
		}

		private Control FindFocusTarget(string name)
		{
			// A failure on the "Name" property focuses the name box; every other property name
			// maps to the value box.
			if (name == "Name")
			{
				return VariableName;
			}

			return VariableValue;
		}

		private void OnNotificationDismiss(object sender, RoutedEventArgs e)
		{
			HideNotificationPanel();

			Keyboard.Focus(focusTarget);
		}

		private void HideNotificationPanel()
		{
			if (NotificationPanel.Visibility == Visibility.Collapsed)
			{
				return;
			}

			NotificationPanel.Visibility = Visibility.Collapsed;
			KeyboardNavigation.SetIsTabStop(DismissLink, false);
		}

		private void ShowNotificationPanel(string message)
		{
			NotificationText.Text = message;

			// The text is updated even when the panel is already open, so a new error replaces the
			// old message.
			if (NotificationPanel.Visibility == Visibility.Visible)
			{
				return;
			}

			NotificationPanel.Visibility = Visibility.Visible;
			KeyboardNavigation.SetIsTabStop(DismissLink, true);
		}

		private void CanSaveChanges(object sender, CanExecuteRoutedEventArgs e)
		{
			// Before a model exists the event is left unhandled, so it keeps routing with
			// CanExecute still false.
			if (model == null)
			{
				return;
			}

			e.CanExecute = model.CanSaveChanges;
			e.Handled = true;
		}

		private void OnSaveChanges(object sender, ExecutedRoutedEventArgs e)
		{
			model.ExecuteSaveChanges();
		}

		private void CanCancelChanges(object sender, CanExecuteRoutedEventArgs e)
		{
			if (model == null)
			{
				return;
			}

			e.CanExecute = model.CanCancelChanges;
			e.Handled = true;
		}

		private void OnCancelChanges(object sender, ExecutedRoutedEventArgs e)
		{
			model.ExecuteCancelChanges();
		}
	}
}
