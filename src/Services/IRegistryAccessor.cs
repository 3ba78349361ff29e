/*
 * Reads, writes and removes named values under one registry key, given by Root and Path.
 */
using System.Collections.Generic;
using Eveditor.Model;
using Microsoft.Win32;

namespace Eveditor.Services
{
	public interface IRegistryAccessor
	{
		RegistryKey Root { get; }

		string Path { get; }

		List<RegistryValue> Get();

		RegistryValue Get(string name);

		void Set(string name, string value);

		void Remove(string name);
	}
}
