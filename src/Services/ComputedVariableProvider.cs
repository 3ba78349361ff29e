/*
 * Finds the process's environment variables that appear in neither the user nor the system
 * registry store. It then splits them by whether their expanded value refers to the current user.
 * Get asks each of the three keyed repositories for its variables, subtracts by name, and then
 * filters by the requested scope.
 */
using Autofac.Features.Indexed;
using Eveditor.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eveditor.Services
{
    public class ComputedVariableProvider
    {
        static readonly StringComparer StringComparer = StringComparer.OrdinalIgnoreCase;
        static readonly IEqualityComparer<Variable> VariableComparer = new VariableByNameComparer();
        static readonly VariableValueExpander Expander = new VariableValueExpander();

        readonly IIndex<EnvironmentScope, IVariableRepository> repositories;

        public ComputedVariableProvider(IIndex<EnvironmentScope, IVariableRepository> repositories)
        {
            this.repositories = repositories;
        }

        public IEnumerable<Variable> Get(EnvironmentScope scope)
        {
            var user = repositories[EnvironmentScope.User].Get();
            var system = repositories[EnvironmentScope.System].Get();
            var process = repositories[EnvironmentScope.Process].Get();
            // Except matches by name, ignoring case, and also drops repeated names, keeping the
            // first process entry. The subtraction and filtering are deferred, so they run again
            // each time the result is enumerated.
            var computed = process.Except(system, VariableComparer).Except(user, VariableComparer);
            var username = Environment.UserName;
            var userpath = @"\" + username;
            // The System scope keeps the variables not tied to the user. Every other scope, User
            // and Process alike, gets the user-tied ones.
            var indicator = scope == EnvironmentScope.System
                ? (Func<Variable, bool>)(i => !IsUserSensitive(i.Value, username, userpath))
                : (Func<Variable, bool>)(i => IsUserSensitive(i.Value, username, userpath));
            return computed.Where(indicator);
        }

        bool IsUserSensitive(string value, string username, string userpath)
        {
            value = Expander.Expand(value);
            return value.Contains(userpath) || StringComparer.Equals(value, username);
        }


        class VariableByNameComparer : IEqualityComparer<Variable>
        {
            public bool Equals(Variable x, Variable y)
            {
                return StringComparer.Equals(x.Name, y.Name);
            }

            public int GetHashCode(Variable obj)
            {
                // A constant hash sends every lookup to Equals, so matching rests on the
                // case-insensitive name test alone.
                return 0;
            }
        }
    }
}
