/*
 * Singleton string table, loaded by Library's Instance from the resource named after this type.
 */
using UnityEngine;

namespace ObleDor.Core.Data
{
	public abstract class StringLibrary : Library<StringLibrary>
	{
		public string[] strings;
	}
}
