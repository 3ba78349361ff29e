/*
 * A read-only repository over the current process's environment block. Both Get overloads read
 * through System.Environment. Set and Remove still run the base-class validation first, and then
 * fail with NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Eveditor.Model;

namespace Eveditor.Services
{
    public class ProcessVariableRepository : VariableRepository
    {
        public ProcessVariableRepository(VariableValidator validator) : base(EnvironmentScope.Process, validator)
        {
        }

        public override IEnumerable<Variable> Get()
        {
            return Environment
                .GetEnvironmentVariables(EnvironmentVariableTarget.Process)
                .Cast<DictionaryEntry>()
                .Select(de => new Variable(Scope, (string) de.Key, (string) de.Value, false));
        }

        public override Variable Get(string name)
        {
            // A name that is not present yields a null value, which is passed to the variable as
            // it is.
            var value = Environment.GetEnvironmentVariable(name, EnvironmentVariableTarget.Process);

            return CreateVariable(name, value, true);
        }

        protected override void ExecuteSet(Variable variable)
        {
            throw new NotSupportedException();
        }

        protected override void ExecuteRemove(Variable variable)
        {
            throw new NotSupportedException();
        }
    }
}
