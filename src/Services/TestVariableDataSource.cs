namespace Eveditor.Services
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Eveditor.Model;

    /// <summary>
    /// Represents a variable data source
    /// </summary>
    public class TestVariableDataSource : IVariableDataSource
    {
        /// <summary>
        /// Items dictionary
        /// </summary>
        private Dictionary<string, string> items;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestVariableDataSource"/> class.
        /// </summary>
        /// <param name="scope">Variable scope</param>
        public TestVariableDataSource(EnvironmentVariableTarget scope)
        {
            this.Scope = scope;
            // A snapshot taken once; later changes live only in this dictionary and never reach
            // the real environment.
            this.items = Environment.GetEnvironmentVariables(this.Scope).Cast<DictionaryEntry>().ToDictionary(e => (string)e.Key, e => (string)e.Value);
        }

        /// <summary>
        /// Gets the scope
        /// </summary>
        public EnvironmentVariableTarget Scope
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the variables
        /// </summary>
        /// <returns>A list of variables</returns>
        public IEnumerable<Variable> Get()
        {
            // Deferred query: enumerating it after a Set or Remove shows the current dictionary.
            return this.items.Select(i => new Variable { Name = i.Key, Value = i.Value });
        }

        /// <summary>
        /// Set variable
        /// </summary>
        /// <param name="new">New variable</param>
        /// <param name="old">Original variable</param>
        public void Set(Variable @new, Variable old = null)
        {
            // Unlike the real source, names are compared case-sensitively, so a rename that only
            // changes case takes the update branch.
            if (old != null && old.Name != @new.Name)
            {
                this.items.Remove(old.Name);
                // Add throws if the new name already exists, whereas the update branch overwrites.
                this.items.Add(@new.Name, @new.Value);
                return;
            }

            this.items[@new.Name] = @new.Value;
        }

        /// <summary>
        /// Remove variable
        /// </summary>
        /// <param name="item">Variable</param>
        public void Remove(Variable item)
        {
            this.items.Remove(item.Name);
        }

        /// <summary>
        /// Set variable asynchronously
        /// </summary>
        /// <param name="new">New variable</param>
        /// <param name="old">Original variable</param>
        public void SetAsync(Variable @new, Variable old = null)
        {
            // Runs synchronously so tests see the change at once.
            this.Set(@new, old);
        }

        /// <summary>
        /// Remove variable asynchrously
        /// </summary>
        /// <param name="item">Variable</param>
        public void RemoveAsync(Variable item)
        {
            this.Remove(item);
        }
    }
}
