/*
 * Hosts one screen at a time and switches between them. Screens are resolved by key from the
 * injected index, either at start through SetStartScreen or later through the go-to-page command.
 * SwitchTo moves each screen's command bindings onto the shell so its commands work while it is
 * shown. Update notifications from the messenger reveal the update panel when the reported version
 * is newer than the product's.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Autofac.Features.Indexed;
using Eveditor.Model;
using Eveditor.Services;
using Eveditor.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Win32;

namespace Eveditor.View
{
	public partial class Shell
	{
		/// <summary>
		/// Screens a caller may request at start; any other name, such as "about", falls back to
		/// the user variables screen.
		/// </summary>
		private readonly string[] allowedScreens = {
			Wellknown.Screens.SystemVariables,
			Wellknown.Screens.Settings,
			Wellknown.Screens.SystemPathEditor,
			Wellknown.Screens.UserPathEditor
		};

		private readonly HyperlinkNavigationService navigator = new HyperlinkNavigationService();
		private readonly IIndex<string, Control> views;

		public Shell(Messenger messenger, IIndex<string, Control> views)
		{
			this.views = views;

			InitializeComponent();

			// Closing the window lets the view-model locator release its state.
			Closing += (s, e) => ViewModelLocator.Cleanup();

			// Automatic and manual update checks arrive under different tokens but are handled the
			// same way.
			messenger.Register<NotificationMessage<UpdateInfo>>(this,
			                                                    Wellknown.Tokens.AutoUpdate,
			                                                    ProcessNotification);
			messenger.Register<NotificationMessage<UpdateInfo>>(this,
			                                                    Wellknown.Tokens.ManualUpdate,
			                                                    ProcessNotification);
		}

		public void SetStartScreen(string screenName)
		{
			// Default screen, kept unless the requested name is in allowedScreens, so a null or
			// unknown name still opens a screen.
			var initialScreen = Wellknown.Screens.UserVariables;

			if (allowedScreens.Any(s => s == screenName))
			{
				initialScreen = screenName;
			}

			// Switch to the target view using the view resolver
			SwitchTo(views[initialScreen]);
		}

		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			navigator.NavigateTo(e.Uri);

			// Marking the event handled stops it from routing further up the tree.
			e.Handled = true;
		}

		private void ProcessNotification(NotificationMessage<UpdateInfo> message)
		{
			var content = message.Content;
			// A message without update info is ignored.
			if (content == null)
			{
				return;
			}

			var serverVersion = new Version(content.Version);
			if (serverVersion > Wellknown.Product.Version)
			{
				// The message may arrive off the UI thread, so the change is sent to the
				// dispatcher when needed.
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				                                      {
				                                      	  UpdatePanel.Visibility = Visibility.Visible;
				                                      	  // The link becomes a tab stop only once the panel is
				                                      	  // visible.
				                                      	  KeyboardNavigation.SetIsTabStop(UpdateLink, true);
				                                      });
			}
		}

		private void CanGoToPage(object sender, CanExecuteRoutedEventArgs e)
		{
			var viewName = e.Parameter as string;

			// Navigation is disabled when the active view's type name starts with the requested
			// name; an empty parameter or no active view always allows it.
			if (!string.IsNullOrEmpty(viewName) && ActiveView != null)
			{
				// Get the active view type
				Type activeType = ActiveView.GetType();
				if (activeType.Name.StartsWith(viewName))
				{
					e.CanExecute = false;
					e.Handled = true;
					return;
				}
			}

			e.CanExecute = true;
			e.Handled = true;
		}

		private void OnGoToPage(object sender, ExecutedRoutedEventArgs e)
		{
			var viewName = e.Parameter as string;
			// An empty or non-string parameter does nothing.
			if (string.IsNullOrEmpty(viewName))
			{
				return;
			}

			// Switch to the target view using the view resolver
			SwitchTo(views[viewName]);
		}

		private void SwitchTo(Control view)
		{
			// A null view leaves the current screen in place.
			if (view == null)
			{
				return;
			}

			// Unload the current view if any
			if (ActiveView.Content != null)
			{
				var active = ActiveView.Content as Control;
				// Bindings of the outgoing view are removed first so its commands stop reaching
				// the shell.
				foreach (var item in active.CommandBindings.OfType<CommandBinding>())
				{
					CommandBindings.Remove(item);
				}
			}

			// Load the new view
			CommandBindings.AddRange(view.CommandBindings);
			// Content is replaced only after the new bindings are added, so the new view's
			// commands are available as soon as it appears.
			ActiveView.Content = view;
		}
	}
}
