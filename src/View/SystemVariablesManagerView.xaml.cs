/*
 * Shows the system variables screen. It lifts the list's and editor's command bindings to its own
 * level, where Shell picks them up when switching, and shows a notice with a shield icon when the
 * view model is read-only. The restart link asks, through the messenger, for an elevated restart,
 * naming this screen.
 */
using System.Windows;
using System.Windows.Controls;
using Eveditor.Helpers;
using Eveditor.ViewModel;
using GalaSoft.MvvmLight.Messaging;

namespace Eveditor.View
{
	public partial class SystemVariablesManagerView
	{
		private readonly Messenger messenger;

		public SystemVariablesManagerView(Messenger messenger)
		{
			this.messenger = messenger;

			InitializeComponent();

			ShieldIcon.Source = StockIconProvider.GetIcon(StockIconProvider.Icon.SIID_SHIELD,
			                                              StockIconProvider.IconOptions.SHGSI_ICON |
			                                              StockIconProvider.IconOptions.SHGSI_SMALLICON);

			CommandBindings.AddRange(ItemList.CommandBindings);
			CommandBindings.AddRange(ItemEditor.CommandBindings);

			var model = (VariablesManagerViewModel) DataContext;
			if (model.IsReadOnly)
			{
				NotificationPanel.Visibility = Visibility.Visible;
			}
		}

		private void OnRestartElevated(object sender, RoutedEventArgs e)
		{
			messenger.Send(new NotificationMessage(Wellknown.Screens.SystemVariables, Wellknown.Tokens.RestartElevated));
		}
	}
}
