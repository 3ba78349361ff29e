/*
 * Binds to a variable view model and raises save or cancel events.
 */
using System;

namespace Eveditor.ViewModel
{
	public interface IVariableEditor
	{
		void BindTo(VariableViewModel value);

		event EventHandler<SetVariableEventArgs> SaveChanges;

		event EventHandler CancelChanges;
	}
}
