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
		static App()
		{
			// Hooked in the static constructor, so the resolver is in place before any App
			// instance code runs.
			AppDomain.CurrentDomain.AssemblyResolve += (new Services.AssemblyResolver()).Resolve;
		}
	}
}
