/*
 * Holds an editable name and value copied from a variable, plus attribute flags, and reports
 * whether the edits differ from their starting point. The constructor that takes a Variable
 * compares the current Name and Value with that variable, while the parameterless one stands for a
 * new blank entry with no Variable. IsReadOnly comes from the Attributes flags only.
 */
using System;
using System.Diagnostics;
using Eveditor.Common;
using Eveditor.Model;

namespace Eveditor.ViewModel
{
    [DebuggerDisplay("{Name} = {Value}")]
    public class VariableViewModel
    {
        private static readonly StringComparer Comparer = StringComparer.OrdinalIgnoreCase;
        private readonly Func<bool> detectChanges;

        public VariableViewModel(Variable variable, VariableAttributes attributes = VariableAttributes.None)
        {
            Require.IsNotNull(variable, "variable");
            Variable = variable;
            Name = variable.Name;
            Value = variable.Value;
            Attributes = attributes;
            if (variable.IsExpandable)
                Attributes |= VariableAttributes.Expandable;
            // The comparison ignores case, so renaming "Path" to "PATH" does not count as a
            // change.
            detectChanges = () => !Comparer.Equals(Name, Variable.Name) || !Comparer.Equals(Value, Variable.Value);
        }

        public VariableViewModel()
        {
            Name = string.Empty;
            Value = string.Empty;
            Attributes = VariableAttributes.Expandable;
            // A blank entry counts as changed once either field is non-empty; Variable stays null
            // here.
            detectChanges = () => !string.IsNullOrEmpty(Name) || !string.IsNullOrEmpty(Value);
        }

        public Variable Variable { get; private set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public VariableAttributes Attributes { get; set; }

        public bool IsReadOnly
        {
            // Either Computed or Protected makes the item read-only, while Expandable alone does
            // not.
            get { return (Attributes & (VariableAttributes.Computed | VariableAttributes.Protected)) != 0; }
        }

        public bool HasChanges
        {
            get { return detectChanges(); }
        }
    }
}
