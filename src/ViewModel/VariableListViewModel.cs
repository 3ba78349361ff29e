/*
 * Holds the variables shown for one scope, with a text filter and a selection, and reports user
 * commands as events. A default collection view over Items uses ApplyFilter, which matches name or
 * value case-insensitively. BindTo, AddOrUpdate, Remove and FilterText changes check that view and
 * raise Empty when nothing is visible. BindTo and FilterText changes otherwise choose a visible
 * selection. Create, remove and refresh commands only raise events, and the list changes only when
 * the owner calls BindTo, AddOrUpdate or Remove.
 */
namespace Eveditor.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Data;

    using GalaSoft.MvvmLight;

    using Eveditor.Common;

    public class VariableListViewModel : ViewModelBase, IVariableListViewModel, IVariableList
    {
        /// <summary>
        /// Selection restore and FindTarget compare names ordinally ignoring case, so "Path" and
        /// "PATH" count as the same entry.
        /// </summary>
        private static readonly StringComparer Comparer = StringComparer.OrdinalIgnoreCase;

        private readonly ICollectionView filteredView;
        private readonly bool isReadOnly;

        private string filterText;
        private VariableViewModel selectedItem;

        public VariableListViewModel(bool isReadOnly)
        {
            this.isReadOnly = isReadOnly;
            Items = new ObservableCollection<VariableViewModel>();

            // Filtering is set on the default view of Items, so the IsEmpty checks below reflect
            // only visible items.
            filteredView = CollectionViewSource.GetDefaultView(Items);
            filteredView.Filter = ApplyFilter;
        }

        public void BindTo(IEnumerable<VariableViewModel> items)
        {
            Require.IsNotNull(items);
            // The selected name is saved before Items is cleared because the new list holds
            // different instances; a selected "TEMP" is restored as a new item named "temp".
            string selectedItemName = string.Empty;
            if (SelectedItem != null)
            {
                selectedItemName = SelectedItem.Name;
            }

            Items.Clear();
            foreach (var item in items)
            {
                Items.Add(item);
            }

            // When nothing passes the filter, Empty is raised and SelectedItem is left unchanged.
            if (filteredView.IsEmpty)
            {
                OnListEmpty();
                return;
            }

            var filteredItems = Items.Where(ApplyFilter).ToList();
            VariableViewModel newSelectedItem = null;
            if (!string.IsNullOrEmpty(selectedItemName))
            {
                newSelectedItem = filteredItems.FirstOrDefault(i => Comparer.Equals(i.Name, selectedItemName));
            }

            // If the old name is no longer visible, selection falls back to the first visible
            // item.
            SelectedItem = newSelectedItem ?? filteredItems.FirstOrDefault();
        }

        public void AddOrUpdate(VariableViewModel item)
        {
            Require.IsNotNull(item);

            // FindTarget reads Variable.Name from both items, so each needs a non-null Variable,
            // and two case-insensitive name matches make SingleOrDefault throw.
            var existing = FindTarget(item);
            if (existing == null)
            {
                Items.Add(item);
            }
            else
            {
                var index = Items.IndexOf(existing);
                // Replacing by index keeps the entry in the same position.
                Items[index] = item;
            }

            if (filteredView.IsEmpty)
            {
                OnListEmpty();
                return;
            }

            // The added or updated item becomes selected only if it is visible under the current
            // filter.
            if (ApplyFilter(item))
            {
                SelectedItem = item;
            }
        }

        public void Remove(VariableViewModel item)
        {
            Require.IsNotNull(item);

            var target = FindTarget(item);
            if (target == null)
            {
                return;
            }

            // SelectedItem is not changed here, even when the removed item was selected.
            Items.Remove(target);
            if (filteredView.IsEmpty)
            {
                OnListEmpty();
            }
        }

        private VariableViewModel FindTarget(VariableViewModel item)
        {
            return Items.SingleOrDefault(v => Comparer.Equals(v.Variable.Name, item.Variable.Name));
        }

        public event EventHandler CreateItem;
        public event EventHandler<EventArgs<VariableViewModel>> RemoveItem;
        public event EventHandler<EventArgs<VariableViewModel>> SelectItem;
        public event EventHandler Refresh;
        public event EventHandler Empty;

        public ObservableCollection<VariableViewModel> Items { get; private set; }

        public string FilterText
        {
            get
            {
                return filterText;
            }
            set
            {
                if (filterText == value)
                {
                    return;
                }

                filterText = value;
                RaisePropertyChanged(() => FilterText);
                // The view is refreshed before the IsEmpty check, so the check sees the new
                // filter.
                filteredView.Refresh();

                if (filteredView.IsEmpty)
                {
                    OnListEmpty();
                    return;
                }

                // With a non-empty filter, ApplyFilter(null) is false, so a missing selection is
                // also replaced by the first visible item.
                if (!ApplyFilter(SelectedItem))
                {
                    SelectedItem = Items.FirstOrDefault(ApplyFilter);
                }
            }
        }

        public virtual VariableViewModel SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                // The comparison is by reference, so reassigning the same item raises nothing.
                if (selectedItem == value)
                {
                    return;
                }

                selectedItem = value;
                RaisePropertyChanged(() => SelectedItem);
                // OnItemSelect ignores null, so clearing the selection raises no SelectItem.
                OnItemSelect(SelectedItem);
            }
        }

        public bool CanRefresh
        {
            get
            {
                return true;
            }
        }

        public void ExecuteRefresh()
        {
            OnListRefresh();
        }

        public bool CanCreate
        {
            get
            {
                return !isReadOnly;
            }
        }

        public void ExecuteCreate()
        {
            OnItemAdd();
        }

        public bool CanRemove
        {
             get
            {
                // Removal needs a writable list and a selected item that is not itself read-only.
                return !isReadOnly && SelectedItem != null && !SelectedItem.IsReadOnly;
            }
        }

        public void ExecuteRemove()
        {
            OnItemRemove(SelectedItem);
        }

        private bool ApplyFilter(object item)
        {
            if (string.IsNullOrEmpty(FilterText))
            {
                // An empty filter passes every object.
                return true;
            }

            var target = item as VariableViewModel;
            if (target == null)
            {
                return false;
            }

            // Either field can match; filter "sys" matches a value "C:\Windows\system32". Name and
            // Value must be non-null while a filter is set.
            return target.Name.IndexOf(FilterText, StringComparison.OrdinalIgnoreCase) >= 0 ||
                   target.Value.IndexOf(FilterText, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void OnItemAdd()
        {
            var handler = CreateItem;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnItemRemove(VariableViewModel e)
        {
            var handler = RemoveItem;
            if (handler != null)
            {
                handler(this, new EventArgs<VariableViewModel>(e));
            }
        }

        private void OnItemSelect(VariableViewModel e)
        {
            if (e == null)
            {
                return;
            }

            var handler = SelectItem;
            if (handler != null)
            {
                handler(this, new EventArgs<VariableViewModel>(e));
            }
        }

        private void OnListRefresh()
        {
            var handler = Refresh;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnListEmpty()
        {
            var handler = Empty;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
