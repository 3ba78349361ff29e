/*
 * Editor state for one variable: editable name and value, a read-only expansion and permission
 * flags, save and cancel actions, and the events VariableEditorView uses to reset focus or show
 * validation errors.
 */
using System;
using System.ComponentModel;
using Eveditor.Common;
using Eveditor.Exceptions;

namespace Eveditor.ViewModel
{
	public interface IVariableEditorViewModel : INotifyPropertyChanged
	{
		string Name { get; set; }

		string Value { get; set; }

		string ExpandedValue { get; }

		bool CanChangeName { get; }

		bool CanChangeValue { get; }

		bool CanSaveChanges { get; }

		bool CanCancelChanges { get; }

		bool IsExpandable { get; }

		void ExecuteSaveChanges();

		void ExecuteCancelChanges();

		event EventHandler ContentChange;

		event EventHandler<EventArgs<ValidationException>> Error;
	}
}
