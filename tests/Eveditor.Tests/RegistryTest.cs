/*
 * Base for registry tests, with parallel runs disabled because every test shares the same keys.
 * The constructor makes sure both environment keys exist, notes each PATH value and builds the
 * scope index. Dispose deletes every value named with Prefix, puts back the noted PATH values, and
 * clears prefixed process variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Indexed;
using Eveditor.Common;
using Eveditor.Model;
using Eveditor.Services;
using Eveditor.ViewModel;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eveditor.Tests
{
    /// <summary>
    /// Gives each test the repositories the Bootstrapper registers, on the registry keys the Windows
    /// host always has, and removes what the test wrote.
    /// </summary>
    public abstract class RegistryTest : IDisposable
    {
        /// <summary>
        /// Every name a test writes must start with this so that Dispose removes it.
        /// </summary>
        protected const string Prefix = "EVEDITOR_TEST_";

        /// <summary>
        /// The order matters: index 0 is the user key and index 1 the system key, for both the
        /// index below and Stored.
        /// </summary>
        readonly IRegistryAccessor[] accessors =
        {
            new RegistryAccessor(Registry.CurrentUser, "Environment"),
            new RegistryAccessor(Registry.LocalMachine, @"System\CurrentControlSet\Control\Session Manager\Environment")
        };
        readonly RegistryValue[] paths;

        protected RegistryTest()
        {
            foreach (var accessor in accessors)
                accessor.Root.CreateSubKey(accessor.Path).Dispose();
            // This holds null for a key that has no PATH, and then Dispose does not write PATH
            // back.
            paths = accessors.Select(a => a.Get().FirstOrDefault(v => v.Name == "PATH")).ToArray();

            var validator = new VariableValidator();
            Repositories = new Index
            {
                { EnvironmentScope.User, new RegistryVariableRepository(EnvironmentScope.User, validator, accessors[0]) },
                { EnvironmentScope.System, new RegistryVariableRepository(EnvironmentScope.System, validator, accessors[1]) },
                { EnvironmentScope.Process, new ProcessVariableRepository(validator) }
            };
        }

        protected Index Repositories { get; private set; }

        /// <summary>
        /// Reads the raw registry value and bypasses the repositories. Any scope other than User
        /// reads the system key.
        /// </summary>
        protected RegistryValue Stored(EnvironmentScope scope, string name)
        {
            return accessors[scope == EnvironmentScope.User ? 0 : 1].Get().FirstOrDefault(v => v.Name == name);
        }

        public void Dispose()
        {
            for (var i = 0; i < accessors.Length; i++)
            {
                // PATH is always removed and then restored from the snapshot, so a test's PATH
                // edits do not stay behind.
                foreach (var value in accessors[i].Get().Where(v => v.Name.StartsWith(Prefix) || v.Name == "PATH"))
                    accessors[i].Remove(value.Name);
                if (paths[i] != null)
                    accessors[i].Set("PATH", paths[i].Value);
            }

            // This also clears prefixed variables that tests set in this process directly.
            foreach (string name in Environment.GetEnvironmentVariables().Keys)
            {
                if (name.StartsWith(Prefix))
                    Environment.SetEnvironmentVariable(name, null);
            }
        }

        /// <summary>
        /// A dictionary that also serves as the Autofac index, so view models can be given
        /// repositories by scope.
        /// </summary>
        protected class Index : Dictionary<EnvironmentScope, IVariableRepository>, IIndex<EnvironmentScope, IVariableRepository>
        {
        }

        /// <summary>
        /// Stands in for VariableListViewModel, whose filtered view needs WPF.
        /// </summary>
        protected class ListDouble : IVariableList
        {
            public List<VariableViewModel> Items = new List<VariableViewModel>();

            public VariableViewModel SelectedItem { get; private set; }

            public void BindTo(IEnumerable<VariableViewModel> items)
            {
                Items = items.ToList();
            }

            public void AddOrUpdate(VariableViewModel item)
            {
                // Replacing by name keeps one entry per name, as the real list does.
                Remove(item);
                Items.Add(item);
            }

            public void Remove(VariableViewModel item)
            {
                Items.RemoveAll(i => i.Name == item.Name);
            }

            public void Create()
            {
                // This raises the event with no null check, so the manager must have subscribed
                // before the call.
                CreateItem(this, EventArgs.Empty);
            }

            public void Select(string name)
            {
                // Single throws unless exactly one item has that name.
                SelectedItem = Items.Single(i => i.Name == name);
                SelectItem(this, new EventArgs<VariableViewModel>(SelectedItem));
            }

            public void RemoveSelected()
            {
                // This removes the item picked by the last Select.
                RemoveItem(this, new EventArgs<VariableViewModel>(SelectedItem));
            }

            public event EventHandler CreateItem;
            public event EventHandler<EventArgs<VariableViewModel>> RemoveItem;
            public event EventHandler<EventArgs<VariableViewModel>> SelectItem;
            public event EventHandler Refresh;
            public event EventHandler Empty;
        }
    }
}
