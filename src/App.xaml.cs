using System;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;
using Autofac;
using Eveditor.ViewModel;
using GalaSoft.MvvmLight.Threading;

namespace Eveditor
{
	public partial class App
	{
		public App()
		{
			// The Bootstrapper hooks Startup, so it must exist before Startup. App resources are
			// only created on first use, so it cannot just sit in the resources.
			new Bootstrapper();
		}

		static App()
		{
			// Hooked in the static constructor, so the resolver is in place before any App
			// instance code runs.
			AppDomain.CurrentDomain.AssemblyResolve += new Services.AssemblyResolver().Resolve;
		}
	}
}
