/*
 * Marks variables as computed, protected or expandable.
 */
using System;

namespace Eveditor.ViewModel
{
	/// <summary>
	/// Flags combine by bitwise OR; Computed with Expandable gives 5.
	/// </summary>
	[Flags]
	public enum VariableAttributes
	{
		None = 0,
		Computed = 1,
		Protected = 2,
		Expandable = 4
	}
}
