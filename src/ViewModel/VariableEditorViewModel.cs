/*
 * Edits the name and value of one bound VariableViewModel and reports save, cancel and validation
 * results through events. BindTo swaps in the item, notifies the displayed values, recomputes
 * which fields are editable and whether the value is expandable, and then raises ContentChange.
 * Name and Value write through to the bound item and throw InvalidOperationException when nothing
 * is bound. ExecuteSaveChanges passes the item to SaveChanges handlers inside a
 * SetVariableEventArgs, and a handler that sets Exception causes Error to be raised with it.
 */
namespace Eveditor.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    using GalaSoft.MvvmLight;

    using Eveditor.Common;
    using Eveditor.Exceptions;
    using Eveditor.Services;

    /// <summary>
    /// Carries the item to save handlers and carries the outcome back to the editor; Success stays
    /// true unless a handler sets Exception.
    /// </summary>
    public class SetVariableEventArgs : EventArgs
    {
        public SetVariableEventArgs(VariableViewModel item)
        {
            Item = item;
        }

        public bool Success
        {
            get
            {
                return Exception == null;
            }
        }

        public ValidationException Exception { get; set; }

        public VariableViewModel Item { get; private set; }
    }

    public sealed class VariableEditorViewModel : ViewModelBase, IVariableEditor, IVariableEditorViewModel, INotifyPropertyChanged
    {
        private static readonly VariableValueExpander Expander = new VariableValueExpander();

        private readonly bool isReadOnly;

        private VariableViewModel content;
        private bool canChangeName;
        private bool canChangeValue;

        public VariableEditorViewModel(bool isReadOnly)
        {
            this.isReadOnly = isReadOnly;
            // Both fields start editable unless the editor is read-only; BindTo recomputes them
            // for each item.
            canChangeName = !isReadOnly;
            canChangeValue = !isReadOnly;
        }

        public void BindTo(VariableViewModel value)
        {
            content = value;
            // These notifications go out before the flags change, and with a null item they read
            // back as empty strings.
            RaisePropertyChanged(() => Name);
            RaisePropertyChanged(() => Value);
            RaisePropertyChanged(() => ExpandedValue);

            if (value != null)
            {
                // The name is editable only while the bound item's name is null or empty.
                CanChangeName = !isReadOnly && string.IsNullOrEmpty(content.Name);
                CanChangeValue = !isReadOnly && !value.IsReadOnly;

                // The value is expandable only when it carries the Expandable flag and lacks the
                // Computed flag, so Expandable together with Computed gives false.
                IsExpandable = !value.Attributes.HasFlag(VariableAttributes.Computed) &&
                               value.Attributes.HasFlag(VariableAttributes.Expandable);
            }
            else
            {
                CanChangeName = false;
                CanChangeValue = false;
                // With nothing bound, IsExpandable is set to true.
                IsExpandable = true;
            }
           
            // IsExpandable has a plain private setter with no notification, so it is raised once
            // here after either branch.
            RaisePropertyChanged(() => IsExpandable);
            OnContentChange();
        }

        public event EventHandler<SetVariableEventArgs> SaveChanges;
        public event EventHandler CancelChanges;

        public bool CanChangeName
        {
            get
            {
                return canChangeName;
            }
            set
            {
                if (canChangeName == value)
                {
                    return;
                }

                canChangeName = value;
                RaisePropertyChanged(() => CanChangeName);
            }
        }
        
        public bool CanChangeValue
        {
            get
            {
                return canChangeValue;
            }
            set
            {
                if (canChangeValue == value)
                {
                    return;
                }

                canChangeValue = value;
                RaisePropertyChanged(() => CanChangeValue);
            }
        }

        public string Name
        {
            get
            {
                if (content == null)
                {
                    return string.Empty;
                }

                return content.Name;
            }
            set
            {
                if (content == null)
                {
                    throw new InvalidOperationException();
                }

                if (content.Name == value)
                {
                    return;
                }

                content.Name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public string Value
        {
            get
            {
                if (content == null)
                {
                    return string.Empty;
                }

                return content.Value;
            }
            set
            {
                if (content == null)
                {
                    throw new InvalidOperationException();
                }

                if (content.Value == value)
                {
                    return;
                }

                content.Value = value;
                RaisePropertyChanged(() => Value);
                // ExpandedValue is computed from Value, so it is notified along with it.
                RaisePropertyChanged(() => ExpandedValue);
            }
        }

        public string ExpandedValue
        {
            get
            {
                // Expansion runs on every read; with nothing bound it expands an empty string.
                return Expander.Expand(Value);
            }
        }

        public bool CanSaveChanges
        {
            get
            {
                // Saving needs a bound item, a writable editor and unsaved changes on the item.
                return content != null && !isReadOnly && content.HasChanges;
            }
        }

        public bool IsExpandable { get; private set; }

        public void ExecuteSaveChanges()
        {
            if (content == null)
            {
                throw new InvalidOperationException();
            }

            var e = new SetVariableEventArgs(content);
            OnSaveChanges(e);
            // Handlers run synchronously before this check; with no subscriber, Exception stays
            // null and nothing further happens.
            if (!e.Success)
            {
                OnError(e.Exception);
            }
        }

        public bool CanCancelChanges
        {
            get
            {
                // Cancel is also allowed when the item has no underlying Variable, even without
                // changes.
                return content != null && !isReadOnly && (content.HasChanges || content.Variable == null);
            }
        }

       public void ExecuteCancelChanges()
        {
            OnCancelChanges();
        }

        public event EventHandler ContentChange;
        public event EventHandler<EventArgs<ValidationException>> Error;

        private void OnContentChange()
        {
            var handler = ContentChange;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnSaveChanges(SetVariableEventArgs e)
        {
            var handler = SaveChanges;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnCancelChanges()
        {
            var handler = CancelChanges;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnError(ValidationException e)
        {
            var handler = Error;
            if (handler != null)
            {
                handler(this, new EventArgs<ValidationException>(e));
            }
        }
    }
}
