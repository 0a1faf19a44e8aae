/*
 * A section with no behaviour of its own beyond BaseSection.
 */
using UnityEngine;
using Generator;

namespace Generator
{
public class StaticSection : BaseSection
{
	#region implemented abstract members of BaseSection
	public override void OnLoad ()
	{

	}
	
	public override void OnUnload ()
	{

	}
	#endregion
}
}
