/*
 * Connects a variable list and a variable editor for one environment scope to that scope's
 * repository. The constructor resolves the repository, builds the list and the editor for the
 * scope's read-only state, subscribes to their events and then fills the list. Selecting, creating
 * or cancelling binds the editor to a new VariableViewModel, so edits never touch the list's own
 * item. A save writes to the repository first and updates the list only if that succeeds. Computed
 * variables are merged into the list for display, but nothing here writes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Indexed;
using Eveditor.Common;
using Eveditor.Exceptions;
using Eveditor.Model;
using Eveditor.Services;
using GalaSoft.MvvmLight;

namespace Eveditor.ViewModel
{
    public sealed class VariablesManagerViewModel : ViewModelBase
    {
        private readonly EnvironmentScope _scope;
        private readonly ComputedVariableProvider _computedVariablesProvider;
        private readonly IVariableRepository _repository;

        public IVariableEditor ItemEditor { get; private set; }
        public IVariableList ItemList { get; private set; }

        public bool IsReadOnly
        {
            get { return _scope.IsReadOnly; }
        }

        public VariablesManagerViewModel(
            EnvironmentScope scope,
            IIndex<EnvironmentScope, IVariableRepository> repositories,
            ComputedVariableProvider computedVariablesProvider,
            Func<bool, IVariableList> getList,
            Func<bool, IVariableEditor> getEditor)
        {
            _scope = scope;
            _computedVariablesProvider = computedVariablesProvider;
            // The repository is looked up by scope through the keyed index.
            _repository = repositories[scope];

            // IsReadOnly reads _scope, so _scope must be assigned before the editor and list are
            // created.
            ItemEditor = getEditor(IsReadOnly);
            ItemEditor.SaveChanges += OnItemEditorSaveChanges;
            ItemEditor.CancelChanges += OnItemEditorCancelChanges;

            ItemList = getList(IsReadOnly);
            ItemList.CreateItem += OnCreateItem;
            ItemList.SelectItem += OnSelectItem;
            ItemList.RemoveItem += OnRemoveItem;
            ItemList.Refresh += OnRefresh;
            ItemList.Empty += OnEmpty;
            ItemList.BindTo(GetItems());
        }

        private IEnumerable<VariableViewModel> GetItems()
        {
            // ToList gives concrete instances, so the Protected flags below stay on the same
            // objects and computed items can be appended.
            var list = _repository.Get().Select(i => new VariableViewModel(i)).ToList();
            if (IsReadOnly)
            {
                foreach (var item in list)
                    item.Attributes |= VariableAttributes.Protected;
            }
            var computed = _computedVariablesProvider.Get(_scope).Select(c =>
                new VariableViewModel(c, VariableAttributes.Computed));
            list.AddRange(computed);
            // Stored and computed variables end up mixed together, sorted by name.
            return list.OrderBy(m => m.Name);
        }

        private void OnItemEditorSaveChanges(object sender, SetVariableEventArgs e)
        {
            // The edited name and value form a new Variable. The previously bound Variable is
            // passed as the second argument, and it is null when the entry came from the blank
            // constructor.
            var variable = new Variable(_scope, e.Item.Name, e.Item.Value);
            try
            {
                _repository.Set(variable, e.Item.Variable);
                // This runs only if Set did not throw, so a rejected value never reaches the list.
                ItemList.AddOrUpdate(new VariableViewModel(variable));
            }
            catch (ValidationException ex)
            {
                // Causes VariableEditor to remain open and defers validation
                // handling to the associated VariableViewModel.
                e.Exception = ex;
            }
        }

        private void OnItemEditorCancelChanges(object sender, EventArgs e)
        {
            var selectedItem = ItemList.SelectedItem;
            // Cancelling throws away the edits by rebinding to a fresh copy of the selected item,
            // or to a blank entry when nothing is selected.
            var newItem = selectedItem == null
                ? new VariableViewModel()
                : new VariableViewModel(selectedItem.Variable, selectedItem.Attributes);
            ItemEditor.BindTo(newItem);
        }

        private void OnCreateItem(object sender, EventArgs e)
        {
            ItemEditor.BindTo(new VariableViewModel());
        }

        private void OnSelectItem(object sender, EventArgs<VariableViewModel> e)
        {
            // The name and value are rebuilt from the stored Variable, so the editor starts from
            // the saved state and not from the list item's current fields.
            ItemEditor.BindTo(new VariableViewModel(e.Value.Variable, e.Value.Attributes));
        }

        private void OnRemoveItem(object sender, EventArgs<VariableViewModel> e)
        {
            // The repository is updated before the list, so if Remove throws, the item stays in
            // the list.
            _repository.Remove(e.Value.Variable);
            ItemList.Remove(e.Value);
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            ItemList.BindTo(GetItems());
        }

        private void OnEmpty(object sender, EventArgs e)
        {
            // Binding null clears the editor when the list reports that it is empty.
            ItemEditor.BindTo(null);
        }
    }
}
