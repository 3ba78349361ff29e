/*
 * Exposes a path value both as raw text and as an expanded list, with refresh and format actions.
 */
using System.Collections.ObjectModel;

namespace Eveditor.ViewModel
{
	public interface IPathEditorViewModel
	{
		bool IsReadOnly { get; }

		bool HasDefaultValue { get; }

		string Content { get; set; }

		ObservableCollection<FileSystemPath> ExpandedContent { get; }

		void ExecuteRefresh();

		void ExecuteFormatValue();
	}
}
