using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using GalaSoft.MvvmLight.Messaging;
using Eveditor.Model;

namespace Eveditor
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		// We keep on a separate list to allow these same views to act on other
		// kinds of data not necessarily tied to the Variable item source. For
		// example, a new gt editor could easily replace the existing one to
		// work solely its its items. There would be list editor, then item 
		// editor, and whatever its view were to implement.
		private List<Control> views = new List<Control>();

		public MainWindow()
		{
			InitializeComponent();

			// Set the default view depending on the machine running this app.
			string defaultViewName = "UserVariablesManager";
			// Only the exact setting "system" opens the machine view; any other value, or none,
			// falls back to the user view.
			if (Services.SettingsDataSource.Create().Get().ActiveScreen == "system")
				defaultViewName = "SystemVariablesManager";
			UpdateActiveView(defaultViewName);

			// The means for global cleanup.
			Closing += (s, e) => { Eveditor.ViewModel.ViewModelLocator.Cleanup(); };

			// Take note of any updates to this application.
			Messenger.Default.Register<NotificationMessage<UpdateInfo>>(this, "AutoUpdate", ProcessNotification);
			// Automatic and manual update checks both end here; the token only says which kind of
			// check sent the message.
			Messenger.Default.Register<NotificationMessage<UpdateInfo>>(this, "ManualUpdate", ProcessNotification);
		}

		/// <summary>
		/// Opens the Web browser to the url associated with the user clicking.
		/// <remarks>
		/// The process start needs to be in a callback, otherwise it fails
		/// silently. Perhaps the call to open the URL if often enough 
		/// taking so long that the failure happens before the main window goes 
		/// away of closed. Every attempt to shove the call in the Closing 
		/// event, for example, failed.
		/// </remarks>
		/// </summary>
		void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			// The browser is started on a pool thread; e.Handled is then set after the handler has
			// returned, so it cannot affect routing.
			ThreadPool.QueueUserWorkItem(obj =>
			{
				try
				{
					System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
					e.Handled = true;
				}
				catch (Exception)
				{
					// Failure to launch the browser can be ignored.
				}
			});
		}

		/// <summary>
		/// Receives update messages.
		/// </summary>
		void ProcessNotification(NotificationMessage<UpdateInfo> message)
		{
			UpdateInfo info = message.Content;
			if (info == null)
				return;

			// See if this major.minor.build version is the same as the one already installed.
			Version foundVersion = new Version(info.Version);
			// An installed version equal to or newer than the found one shows nothing; a Version
			// string that does not parse throws here.
			if (foundVersion > Wellknown.Product.Version)
			{
				UpdatePanel.Visibility = Visibility.Visible;
				KeyboardNavigation.SetIsTabStop(UpdateLink, true);
			}
		}

		#region Command Bindings

		/// <summary>
		/// Determines if the UI is able to handle a change of main views.
		/// </summary>
		void CanGoToPage(object sender, CanExecuteRoutedEventArgs e)
		{
			// Previently, this was all hard coded within the XAML. Might as 
			// well do it here, since the view navigation is already set here.
			string name = e.Parameter as string;
			if (!String.IsNullOrEmpty(name) && ActiveView != null && ActiveView.Content != null)
			{
				Type type = ActiveView.Content.GetType();
				// The active view disables navigation to itself by prefix match, e.g. parameter
				// "User" would also disable a view named "UserVariablesManagerView".
				if (type.Name.StartsWith(name))
				{
					e.CanExecute = false;
					e.Handled = true;
					return;
				}
			}
			e.CanExecute = true;
			e.Handled = true;
		}

		/// <summary>
		/// Looks for a known view to select.
		/// </summary>
		void OnGoToPage(object sender, ExecutedRoutedEventArgs e)
		{
			string parameter = e.Parameter as string;
			if (String.IsNullOrEmpty(parameter))
				return;

			UpdateActiveView(parameter);
		}

		/// <summary>
		/// Changes the ActiveView's content to the specified view.
		/// </summary>
		void UpdateActiveView(string parameter)
		{
			Control view = GetView(parameter);
			if (view == null)
				return;

			// Tweak our commanding support a bit.
			if (ActiveView.Content != null)
			{
				// The window holds copies of the active view's bindings so Save and Stop work
				// wherever focus is; the old view's bindings must go first or both views would
				// answer the same commands.
				foreach (CommandBinding binding in ((Control)ActiveView.Content).CommandBindings.OfType<CommandBinding>())
					CommandBindings.Remove(binding);
			}
			// Bindings are added each time a view becomes active, matching the removal above on
			// every switch.
			CommandBindings.AddRange(view.CommandBindings);

			// Now show the view.
			ActiveView.Content = view;
		}

		/// <summary>
		/// Uses .NET reflection to find an appropriate matching Control, based off its name.
		/// </summary>
		/// <remarks>
		/// Every time a view is requested by name, we look for it. If we cannot find
		/// it, we will null here. If we find it, we look for an existing instance of
		/// it. If not, we auto-create it and save a reference to save us the trouble
		/// of having to ask again in the future.
		/// </remarks>
		Control GetView(string name)
		{
			// Find the class name matching the specified view.
			Type type = GetType().Assembly.GetTypes().FirstOrDefault(t => t.IsClass && t.Name.EndsWith(name + "View"));
			// An unknown name leaves the current view and its bindings untouched.
			if (type == null)
				return null;

			// Need to create a new instance? Or is there one already?
			Control view = views.Find(v => v.GetType() == type);
			// Views are cached one per type, so switching back keeps the same instance and its
			// edit state.
			if (view != null)
				return view;

			// Here, we found the class name but not the instance itself. The
			// name is the unqualified name and could be of any namespace.
			view = (Control)Activator.CreateInstance(type);
			// Only the first type whose name ends with name + "View" is used, from any namespace.
			views.Add(view);
			return view;
		}

		#endregion
	}
}
