/*
 * Keeps the editable text of a path-list variable alongside a parsed and expanded view of it.
 * BindTo loads a variable's value, and ExecuteFormatValue then parses it and writes it back as one
 * entry per line. Each assignment to Content raises its change notification and rebuilds
 * ExpandedContent, pairing each expanded entry with a validity flag. GetValue parses Content again
 * and joins the entries into a single line. ExecuteRefresh only raises Refresh so that a listener
 * can reload the editor.
 */
namespace Eveditor.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.CompilerServices;

    using GalaSoft.MvvmLight;

    using Eveditor.Model;
    using Eveditor.Services;

    public class PathEditorViewModel : ViewModelBase, IPathEditor, IPathEditorViewModel
    {
        private static readonly PathVariableParser Parser = new PathVariableParser();
        private static readonly PathVariableFormatter Formatter = new PathVariableFormatter();
        private static readonly VariableValueExpander Expander = new VariableValueExpander();
        private static readonly FileSystemPathValidator Validator = new FileSystemPathValidator();

        private string content = string.Empty;

        public PathEditorViewModel(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
            ExpandedContent = new ObservableCollection<FileSystemPath>();
        }

        public void BindTo(Variable target)
        {
            if (target == null)
            {
                HasDefaultValue = false;
                Content = string.Empty;
                return;
            }

            // HasDefaultValue is true only for variables in the System scope.
            HasDefaultValue = target.Scope == EnvironmentScope.System;
            // The field is written directly, which skips notification and expansion here;
            // ExecuteFormatValue then assigns the property, which does both once.
            content = target.Value;
            ExecuteFormatValue();
        }

        public event EventHandler Refresh;

        public string GetValue()
        {
            // Content may hold one entry per line, so it is parsed before the entries are joined
            // back into a single stored value.
            return Formatter.ToSingleLine(Parser.Parse(Content));
        }

        public bool IsReadOnly { get; private set; }

        public bool HasDefaultValue { get; private set; }

        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
                RaisePropertyChanged(() => Content);
                ExpandContent(value);
            }
        }

        private void ExpandContent(string value)
        {
            ExpandedContent.Clear();
            // Blank or whitespace-only content leaves ExpandedContent empty.
            if (string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            // Variable references are expanded before parsing, so each entry is checked in the
            // form the file system will see.
            var paths = Parser.Parse(Expander.Expand(value));
            ExpandedContent.Clear();
            foreach (var path in paths)
            {
                ExpandedContent.Add(new FileSystemPath(path, Validator.IsValid(path)));
            }
        }

        public ObservableCollection<FileSystemPath> ExpandedContent { get; private set; }

        public void ExecuteRefresh()
        {
            var handler = Refresh;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void ExecuteFormatValue()
        {
            Content = Formatter.ToMultipleLines(Parser.Parse(Content));
        }
    }
}
