/*
 * A base class for a scope's variable store. Set and Remove run in a fixed order: validation
 * hooks, then the subclass's raw write or delete, then an after-hook that subclasses can override
 * to react. Validation uses the injected validator and fails with ValidationException before
 * anything is written. A rename writes the new variable and then deletes the old name. Subclasses
 * supply reading and the raw operations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Eveditor.Exceptions;
using Eveditor.Model;

namespace Eveditor.Services
{
    public abstract class VariableRepository : IVariableRepository
    {
        /// <summary>
        /// Names are compared case-insensitively, so changing only the letter case of a name is not
        /// a rename, and nothing is removed after the write.
        /// </summary>
        static readonly StringComparer StringComparer = StringComparer.OrdinalIgnoreCase;

        readonly VariableValidator validator;

        protected VariableRepository(EnvironmentScope scope, VariableValidator validator)
        {
            this.validator = validator;
            Scope = scope;
        }

        public EnvironmentScope Scope { get; private set; }
        public abstract IEnumerable<Variable> Get();
        public abstract Variable Get(string name);

        public virtual void Set(Variable @new, Variable old = null)
        {
            OnBeforeSet(@new, old);
            // The new variable is written before the old name is removed. If the removal throws,
            // the variable exists under both names, and OnAfterSet is skipped.
            ExecuteSet(@new);

            // For example, renaming "Foo" to "Bar" removes "Foo", while renaming "Foo" to "FOO"
            // removes nothing.
            if (old != null && !StringComparer.Equals(@new.Name, old.Name))
            {
                ExecuteRemove(old);
            }

            OnAfterSet(@new, old);
        }

        protected abstract void ExecuteSet(Variable variable);
        protected virtual void OnBeforeSet(Variable @new, Variable old)
        {
            ValidateBeforeSet(@new);

            if (old != null)
            {
                // The old variable is validated for removal up front, even when its name will not
                // change.
                ValidateBeforeRemove(old);
            }       
        }

        protected virtual void OnAfterSet(Variable @new, Variable old)
        {
        }

        public virtual void Remove(Variable item)
        {
            OnBeforeRemove(item);
            // Removal is validated here as well as in OnBeforeRemove, so an override of that hook
            // cannot skip validation.
            ValidateBeforeRemove(item);
            ExecuteRemove(item);
            OnAfterRemove(item);
        }

        protected abstract void ExecuteRemove(Variable variable);
        protected virtual void OnBeforeRemove(Variable item)
        {
            ValidateBeforeRemove(item);
        }

        protected virtual void OnAfterRemove(Variable item)
        {
            
        }

        protected void ValidateBeforeRemove(Variable target)
        {
            var result = validator.ValidateForRemove(target);

            if (!result.IsValid)
            {
                throw new ValidationException(result.Errors);
            }
        }

        protected void ValidateBeforeSet(Variable target)
        {
            var result = validator.ValidateForCreate(target);

            if (!result.IsValid)
            {
                throw new ValidationException(result.Errors);
            }
        }

        protected Variable CreateVariable(string name, string value, bool isExpandable)
        {
            // The scope always comes from the repository, not from the caller.
            return new Variable(Scope, name, value, isExpandable);
        }
    }
}
