/*
 * Base for behaviours attached to a section: BaseSection calls the public Section methods, which
 * forward to overridable hooks.
 */
using UnityEngine;

namespace Generator
{
public abstract class SectionComponent : MonoBehaviour
{
	[HideInInspector, SerializeField]
	private BaseSection section;
	public BaseSection Section { get { return section; } }

	/// <summary>
	/// In the editor, finds and stores the owning section on this object or a parent; the field is
	/// serialized, so the link is kept at runtime.
	/// </summary>
	private void OnValidate()
	{
		if(null == section)
		{
			section = GetComponent<BaseSection>();
			if(null == section)
			{
				section = GetComponentInParent<BaseSection>();
			}
		}
	}

	public void SectionLoaded()
	{
		OnLoad();
	}

	public void SectionUnloaded()
	{
		OnUnload();
	}

	public void SectionEntered()
	{
		OnEntered();
	}

	public void SectionExited()
	{
		OnExited();
	}


	protected virtual void OnLoad(){}
	protected virtual void OnUnload(){}
	protected virtual void OnEntered(){}
	protected virtual void OnExited(){}
}
}
