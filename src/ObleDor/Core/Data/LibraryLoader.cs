/*
 * Library<T> lazy-loads one ScriptableObject asset from Resources, named after the type, and keeps
 * it alive across scene loads. LibraryLoader is itself loaded as a resource, and it loads and
 * caches libraries by name from the libraries folder.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObleDor.Core.Data
{
	public abstract class BaseLibrary : ScriptableObject
	{
		protected BaseLibrary()
		{
		}
	}

	public abstract class Library<T> : BaseLibrary where T : ScriptableObject
	{
		private static T instance;
		[SerializeField] private string libraryName;

		protected Library()
		{
		}

		public static T Instance
		{
			get
			{
				if (null == instance)
				{
					Load();
				}

				return instance;
			}
		}

		public static void Load()
		{
			if (null == instance)
			{
				// Type.ToString gives the namespace-qualified name, so the asset must be named
				// that way.
				instance = Resources.Load<T>(typeof(T).ToString());
				DontDestroyOnLoad(instance);
			}
		}
	}

	public class LibraryLoader : MonoBehaviour
	{
		private static LibraryLoader instance;
		private Dictionary<string, BaseLibrary> libraries = new Dictionary<string, BaseLibrary>();

		public LibraryLoader()
		{
		}

		public Library<T> GetLibrary<T>(string name) where T : ScriptableObject
		{
			BaseLibrary library;

			// Failed loads are not cached, so a missing name goes back to Resources on every call.
			if (!libraries.TryGetValue(name, out library))
			{
				library = Resources.Load<BaseLibrary>("libraries/" + name);

				if (null == library)
				{
					return null;
				}

				DontDestroyOnLoad(library);
				libraries.Add(name, library);
			}

			// A cached asset that is not a Library<T> yields null here.
			return library as Library<T>;
		}

		public static LibraryLoader Instance
		{
			get
			{
				if (null == instance)
				{
					instance = Resources.Load<LibraryLoader>("librariesLoader");
					DontDestroyOnLoad(instance);
				}

				return instance;
			}
		}

		private void OnDestroy()
		{
			// Clearing the static lets the next Instance access load a fresh copy.
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
