/*
 * A repository for a registry-backed scope. Reads, writes and deletes all go through the injected
 * accessor. Values of kind ExpandString become expandable variables. After each completed set or
 * remove, a settings-change broadcast is queued so other programs can reload the environment. The
 * notifier is static and shared by every instance.
 */
using System.Collections.Generic;
using System.Linq;
using Eveditor.Model;
using Microsoft.Win32;

namespace Eveditor.Services
{
    public class RegistryVariableRepository : VariableRepository
    {
        static readonly SystemNotifier Notifier = new SystemNotifier();

        readonly IRegistryAccessor accessor;

        public RegistryVariableRepository(EnvironmentScope scope, VariableValidator validator, IRegistryAccessor accessor)
            : base(scope, validator)
        {
            this.accessor = accessor;
        }

        public override IEnumerable<Variable> Get()
        {
            var list = new List<Variable>();

            List<RegistryValue> values = accessor.Get();

            // Each registry value is converted by the private CreateVariable overload, which maps
            // the value kind to the expandable flag.
            list.AddRange(values.Select(CreateVariable));

            return list;
        }

        public override Variable Get(string name)
        {
            return CreateVariable(accessor.Get(name));
        }

        protected override void ExecuteSet(Variable variable)
        {
            accessor.Set(variable.Name, variable.Value);
        }

        protected override void ExecuteRemove(Variable variable)
        {
            accessor.Remove(variable.Name);
        }

        protected override void OnAfterSet(Variable @new, Variable old)
        {
            base.OnAfterSet(@new, old);
            // This runs only after the write and any removal of an old name have returned, so a
            // failing write sends no notification.
            Notifier.Notify();
        }

        protected override void OnAfterRemove(Variable item)
        {
            base.OnAfterRemove(item);
            Notifier.Notify();
        }

        Variable CreateVariable(RegistryValue item)
        {
            // Only ExpandString counts as expandable; String and any other kind become
            // non-expandable variables.
            return CreateVariable(item.Name, item.Value, item.Kind == RegistryValueKind.ExpandString);
        }
    }
}
