namespace Eveditor.Services
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Eveditor.Model;
    using IWshRuntimeLibrary;

    /// <summary>
    /// Represents a variable data source
    /// </summary>
    public class VariableDataSource : IVariableDataSource
    {
        /// <summary>
        /// Registry path to user variables.
        /// </summary>
        private const string USER_VARIABLE_PATH = @"HKEY_CURRENT_USER\Environment\{0}";

        /// <summary>
        /// Registry path to system variables.
        /// </summary>
        private const string SYSTEM_VARIABLE_PATH = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\Session Manager\Environment\{0}";

        /// <summary>
        /// String Comparer
        /// </summary>
        private StringComparer stringComparer;

        /// <summary>
        /// WScript.Shell service
        /// </summary>
        private WshShell shell;

        /// <summary>
        /// Variable Value Path
        /// </summary>
        private string variableValuePath;

        /// <summary>
        /// The last queued write; each new one starts after it, so writes land in the order asked
        /// </summary>
        private Task pending = Task.CompletedTask;

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableDataSource"/> class.
        /// </summary>
        /// <param name="scope">Variable scope</param>
        public VariableDataSource(EnvironmentVariableTarget scope)
        {
            // Windows variable names are case-insensitive, so every name comparison uses this
            // comparer.
            this.stringComparer = StringComparer.OrdinalIgnoreCase;
            this.shell = new WshShell();
            this.Scope = scope;
            if (scope == EnvironmentVariableTarget.Machine)
            {
                this.variableValuePath = SYSTEM_VARIABLE_PATH;
            }
            else
            {
                this.variableValuePath = USER_VARIABLE_PATH;
            }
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
        /// Creates variable data source
        /// </summary>
        /// <param name="scope">Scope</param>
        /// <returns>Variable data source</returns>
        public static IVariableDataSource Create(EnvironmentVariableTarget scope)
        {
            return new VariableDataSource(scope);
        }

        /// <summary>
        /// Gets the variables
        /// </summary>
        /// <returns>A list of variables</returns>
        public IEnumerable<Variable> Get()
        {
            var environmentVariables = this.GetRegistryVariables();
            // ToDictionary throws on duplicate names; registry names are unique per key, so this
            // holds.
            var registryVariablesLookup = environmentVariables.ToDictionary(i => i.Name, StringComparer.OrdinalIgnoreCase);
            // Process variables fill in only names missing from the registry, such as those
            // Windows sets at logon; registry values win.
            environmentVariables.AddRange(this.GetProcessVariables().Where(i => !registryVariablesLookup.ContainsKey(i.Name)));

            return environmentVariables.OrderBy(i => i.Name);
        }

        /// <summary>
        /// Get registry variables
        /// </summary>
        /// <returns>Variable list</returns>
        private List<Variable> GetRegistryVariables()
        {
            return Environment.GetEnvironmentVariables(this.Scope)
                              .Cast<DictionaryEntry>()
                              .Select(this.ToRegistryVariable)
                              .Where(v => this.stringComparer.Compare(v.Name, "USERNAME") != 0)
                              .ToList();
        }

        /// <summary>
        /// To Registry Variable Entry
        /// </summary>
        /// <param name="entry">Entry</param>
        /// <returns>Variable</returns>
        private Variable ToRegistryVariable(DictionaryEntry entry)
        {
            Variable result = new Variable { Name = (string)entry.Key, ExpandedValue = (string)entry.Value, Value = (string)entry.Value };

            /* The registry variable might contain reference to other variables,
               but because we might not have loaded those variables yet, we actually rely
               on the registry to give us resolved value. */
            result.Value = this.GetRegistryValue((string)entry.Key, result.Value);
            return result;
        }

        /// <summary>
        /// Get Registry value
        /// </summary>
        /// <param name="name">Name of the variable</param>
        /// <param name="fallbackValue">Fallback value</param>
        /// <returns>Variable value</returns>
        private string GetRegistryValue(string name, string fallbackValue)
        {
            try
            {
                // RegRead gives the raw stored string, e.g. "%SystemRoot%\system32" rather than
                // its expansion, which stays in ExpandedValue.
                return (string)this.shell.RegRead(string.Format(this.variableValuePath, name));
            }
            catch (Exception)
            {
            }

            // Any read failure yields the value from the environment block.
            return fallbackValue;
        }

        /// <summary>
        /// Get process variables
        /// </summary>
        /// <returns>Variable array</returns>
        private IEnumerable<Variable> GetProcessVariables()
        {
            var environmentVariables = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.Process)
                                                  .Cast<DictionaryEntry>()
                                                  .Select(this.ToProcessVariable);
            string username = Environment.GetEnvironmentVariable("USERNAME");

            // A leading backslash matches a profile path segment, e.g. "C:\Users\name\AppData",
            // not the bare name inside other words.
            string userpath = "\\" + username;

            if (this.Scope == EnvironmentVariableTarget.Machine)
            {
                // Machine scope keeps only values not tied to the current user; user scope below
                // takes the complement, so each process variable lands in exactly one list.
                return environmentVariables.Where(i => !i.Value.Contains(userpath) && i.Value != username);
            }

            return environmentVariables.Where(i => i.Value.Contains(userpath) || i.Value == username);
        }

        /// <summary>
        /// To process variable
        /// </summary>
        /// <param name="entry">Entry</param>
        /// <returns>Variable</returns>
        private Variable ToProcessVariable(DictionaryEntry entry)
        {
            // Process variables are not stored in this scope's registry key, so they are shown but
            // cannot be edited.
            return new Variable { Name = (string)entry.Key, ExpandedValue = (string)entry.Value, Value = (string)entry.Value, IsReadOnly = true };
        }

        /// <summary>
        /// Set variable
        /// </summary>
        /// <param name="new">New variable</param>
        /// <param name="old">Original variable</param>
        public void Set(Variable @new, Variable old = null)
        {
            VerifyVariableIsNotNull(@new, "new");
            VerifyVariableNameIsNotEmpty(@new);

            // A change of case only is not a rename; the value is just rewritten under the
            // existing entry.
            if (old != null && this.stringComparer.Compare(@new.Name, old.Name) != 0)
            {
                // Name changed, we need to remove the old variable (with old name) and update it as a new one
                this.Remove(old);
            }

            // Writing to User or Machine scope also broadcasts the change to other windows, which
            // can make this call slow.
            this.ExecuteSet(@new);
        }

        /// <summary>
        /// Set variable asynchrously
        /// </summary>
        /// <param name="new">New variable</param>
        /// <param name="old">Original variable</param>
        public void SetAsync(Variable @new, Variable old = null)
        {
            VerifyVariableIsNotNull(@new, "new");
            VerifyVariableNameIsNotEmpty(@new);

            if (old != null && this.stringComparer.Compare(@new.Name, old.Name) != 0)
            {
                // Name changed, we need to remove the old variable (with old name) and update it as a new one
                this.Enqueue(
                    () =>
                    {
                        this.ExecuteRemove(old);
                        this.ExecuteSet(@new);
                    });

                return;
            }

            this.Enqueue(() => this.ExecuteSet(@new));
        }

        /// <summary>
        /// Removes a variable
        /// </summary>
        /// <param name="item">Variable to remove</param>
        public void Remove(Variable item)
        {
            VerifyVariableIsNotNull(item, "item");
            VerifyVariableNameIsNotEmpty(item);

            // Removing a missing name is skipped.
            bool variableExists = this.Get().Any(i => this.stringComparer.Compare(i.Name, item.Name) == 0);
            if (variableExists == false)
            {
                return;
            }

            this.ExecuteRemove(item);
        }

        /// <summary>
        /// Removes a variable asynchronously
        /// </summary>
        /// <param name="item">Variable to remove</param>
        public void RemoveAsync(Variable item)
        {
            VerifyVariableIsNotNull(item, "item");
            VerifyVariableNameIsNotEmpty(item);

            bool variableExists = this.Get().Any(i => this.stringComparer.Compare(i.Name, item.Name) == 0);
            if (variableExists == false)
            {
                return;
            }

            // A failed write on the pool thread is dropped; the caller does not see it.
            this.Enqueue(() => this.ExecuteRemove(item));
        }

        /// <summary>
        /// Verifies that a variable is not null
        /// </summary>
        /// <param name="item">Variable</param>
        /// <param name="name">ExceptionName</param>
        public static void VerifyVariableIsNotNull(Variable item, string name)
        {
            if (item == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        /// <summary>
        /// Verify that a variable name is not empty
        /// </summary>
        /// <param name="item">Variable</param>
        public static void VerifyVariableNameIsNotEmpty(Variable item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                // Checked before use because the environment APIs reject empty names.
                throw new ArgumentException("Name can't be empty");
            }
        }

        /// <summary>
        /// Queues a write on the pool after the previous one; a failed write is dropped, so it
        /// cannot end the process
        /// </summary>
        /// <param name="write">Write to run</param>
        private void Enqueue(Action write)
        {
            this.pending = this.pending.ContinueWith(
                previous =>
                {
                    try
                    {
                        write();
                    }
                    catch (Exception)
                    {
                    }
                },
                TaskScheduler.Default);
        }

        /// <summary>
        /// Execute set
        /// </summary>
        /// <param name="item">New variable value</param>
        private void ExecuteSet(Variable item)
        {
            Environment.SetEnvironmentVariable(item.Name, item.Value, this.Scope);
        }

        /// <summary>
        /// Execute remove
        /// </summary>
        /// <param name="item">Original variable value</param>
        private void ExecuteRemove(Variable item)
        {
            // A null value deletes the variable from the scope.
            Environment.SetEnvironmentVariable(item.Name, null, this.Scope);
        }
    }
}
