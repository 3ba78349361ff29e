using System;
using System.Collections.Generic;
using System.Linq;
using Eveditor.Model;

namespace Eveditor.Services
{
	/// <summary>
	/// This is the abstraction that allows data sources other than the registry.
	/// At the moment the only way I can think of going with this is the egt
	/// files, and binding them to the same structure. Isolated storage is
	/// perhaps another way.
	/// </summary>
	public interface IVariableDataSource
	{
		/// <summary>
		/// Identifies the scope. EnvironmentVariableTarget is the current
		/// mechanism for asking about that.
		/// </summary>
		EnvironmentVariableTarget Scope { get; }

		/// <summary>
		/// Synchronously retrieves the Variable list.
		/// </summary>
		IEnumerable<Variable> Get();

		/// <summary>
		/// Adds (if old == null) the specified item to the variable source, or
		/// replaces the old with the same. Synchronous version.
		/// </summary>
		void Set(Variable @new, Variable old = null);

		/// <summary>
		/// Adds (if old == null) the specified item to the variable source, or
		/// replaces the old with the same. Asynchronous version.
		/// </summary>
		void SetAsync(Variable @new, Variable old = null);

		/// <summary>
		/// Removes the specified item from the variable source. Synchronous version.
		/// </summary>
		void Remove(Variable item);

		/// <summary>
		/// Removes the specified item from the variable source. Asynchronous version.
		/// </summary>
		void RemoveAsync(Variable item);
	}
}
