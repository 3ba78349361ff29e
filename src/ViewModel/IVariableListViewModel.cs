/*
 * List state with filter text and selection, plus refresh, create and remove actions whose Can
 * flags VariableListView checks first.
 */
using System.Collections.ObjectModel;

namespace Eveditor.ViewModel
{
	public interface IVariableListViewModel
	{
		ObservableCollection<VariableViewModel> Items { get; }

		VariableViewModel SelectedItem { get; set; }

		string FilterText { get; set; }

		bool CanRefresh { get; }

		bool CanCreate { get; }

		bool CanRemove { get; }

		void ExecuteRefresh();

		void ExecuteCreate();

		void ExecuteRemove();
	}
}
