/*
 * Lifts the list's and editor's command bindings to the view, where Shell collects them.
 */
using System.Windows.Controls;

namespace Eveditor.View
{
	public partial class UserVariablesManagerView
	{
		public UserVariablesManagerView()
		{
			InitializeComponent();

			CommandBindings.AddRange(ItemList.CommandBindings);
			CommandBindings.AddRange(ItemEditor.CommandBindings);
		}
	}
}
