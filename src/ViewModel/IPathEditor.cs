/*
 * Binds to a variable, raises Refresh and returns the edited value.
 */
using System;
using Eveditor.Model;

namespace Eveditor.ViewModel
{
	public interface IPathEditor
	{
		void BindTo(Variable target);

		event EventHandler Refresh;

		string GetValue();
	}
}
