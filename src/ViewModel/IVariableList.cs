/*
 * List component that binds to, adds, updates and removes variable view models and raises create,
 * remove, select, refresh and Empty events.
 */
using System;
using System.Collections.Generic;
using Eveditor.Common;

namespace Eveditor.ViewModel
{
	public interface IVariableList
	{
		VariableViewModel SelectedItem { get; }

		void BindTo(IEnumerable<VariableViewModel> items);

		void AddOrUpdate(VariableViewModel item);

		void Remove(VariableViewModel item);

		event EventHandler CreateItem;

		event EventHandler<EventArgs<VariableViewModel>> RemoveItem;

		event EventHandler<EventArgs<VariableViewModel>> SelectItem;

		event EventHandler Refresh;

		event EventHandler Empty;
	}
}
