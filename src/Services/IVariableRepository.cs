/*
 * Lists, looks up, stores and removes environment variables for one scope; Set takes the new
 * variable and optionally the old one.
 */
using System.Collections.Generic;
using Eveditor.Model;

namespace Eveditor.Services
{
	public interface IVariableRepository
	{
		EnvironmentScope Scope { get; }

		IEnumerable<Variable> Get();

		Variable Get(string name);

		void Set(Variable @new, Variable old = null);

		void Remove(Variable item);
	}
}
