using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using Eveditor.ViewModel;
using Eveditor.Model;
using Eveditor.Messages;

namespace Eveditor
{
	/// <summary>
	/// Interaction logic for VariableEditorView.xaml
	/// </summary>
	public partial class VariableEditorView : UserControl
	{
		private VariableEditorViewModel model;
		string invalidFieldName;

		/// <summary>
		/// Ctor
		/// </summary>
		public VariableEditorView()
		{
			InitializeComponent();
			DataContextChanged += OnDataContextChanged;
		}

		/// <summary>
		/// Called when the DataContext is set for the first time.
		/// This happens after the View was defined inside the MainWindow's XAML file.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// DataContextChanged can fire again; the model reference and the messenger
			// registrations are made only once, so a later DataContext never re-registers or swaps
			// the editor.
			if (model != null) return;

			// This event is surely raised at application startup. Save a
			// reference we can use for the lifetime of being the active view.
			model = (VariableEditorViewModel)((VariablesManagerViewModel)DataContext).ItemEditor;
			// Registrations use the editor itself as token, so this view only hears messages sent
			// for its own editor, not those of the other scope's editor.
			Messenger.Default.Register<NotificationMessage<Variable>>(this, model, ProcessNotificationMessage);
			Messenger.Default.Register<NotificationMessage<ValidationInfo>>(this, model, ProcessNotificationMessage);
			Messenger.Default.Register<NotificationMessage>(this, model, ProcessNotificationMessage);
		}

		/// <summary>
		/// Receives simple "no content" messages.
		/// </summary>
		void ProcessNotificationMessage(NotificationMessage message)
		{
			// Any edit after a validation error hides the error panel, so a stale message never
			// stays on screen while the user types.
			if (message.Notification == "EditorHasChanges")
				HideNotificationPanel();
		}

		/// <summary>
		/// Receives simple messages.
		/// </summary>
		void ProcessNotificationMessage(NotificationMessage<Variable> message)
		{
			if (message.Notification == "ListAddItem")
				Keyboard.Focus(VariableName);
		}

		/// <summary>
		/// Receives validation error messages.
		/// </summary>
		void ProcessNotificationMessage(NotificationMessage<ValidationInfo> message)
		{
			// The Dismiss link becomes a tab stop only while the panel is visible; hidden, it
			// would otherwise take focus invisibly.
			NotificationPanel.Visibility = Visibility.Visible;
			NotificationText.Text = message.Content.Message;
			KeyboardNavigation.SetIsTabStop(DismissLink, true);

			// Give focus to the child control that exhibited the error.
			invalidFieldName = message.Content.PropertyName;
			Keyboard.Focus(GetField(invalidFieldName));
		}

		/// <summary>
		/// Converts the specified field name into a UIElement.
		/// </summary>
		Control GetField(string name)
		{
			// Any property name other than "Name", including null, maps to the value box.
			return name == "Name" ? VariableName : VariableValue;
		}

		/// <summary>
		/// When the user clicks on the message, hide it.
		/// </summary>
		void Dismiss_Click(object sender, RoutedEventArgs e)
		{
			HideNotificationPanel();

			// Give focus to the field the user just saw an error within.
			Keyboard.Focus(GetField(invalidFieldName));
		}

		/// <summary>
		/// Failsafe.
		/// </summary>
		void HideNotificationPanel()
		{
			// Returning early when already collapsed avoids touching the tab-stop state twice.
			if (NotificationPanel.Visibility == Visibility.Collapsed) return;
			NotificationPanel.Visibility = Visibility.Collapsed;
			KeyboardNavigation.SetIsTabStop(DismissLink, false);
		}

		#region Command Bindings

		void OnSaveChanges(object sender, ExecutedRoutedEventArgs e)
		{
			model.ExecuteSaveChanges();
		}

		void CanSaveChanges(object sender, CanExecuteRoutedEventArgs e)
		{
			// CanExecute can be queried before the DataContext arrives; without a model the
			// command stays disabled and the event is left unhandled.
			if (model == null)
			{
				e.CanExecute = false;
				return;
			}
			e.CanExecute = model.CanSaveChanges;
			e.Handled = true;
		}

		void OnCancelChanges(object sender, ExecutedRoutedEventArgs e)
		{
			model.ExecuteCancelChanges();
		}

		void CanCancelChanges(object sender, CanExecuteRoutedEventArgs e)
		{
			if (model == null)
			{
				e.CanExecute = false;
				return;
			}
			e.CanExecute = model.CanCancelChanges;
			e.Handled = true;
		}

		#endregion
	}
}
