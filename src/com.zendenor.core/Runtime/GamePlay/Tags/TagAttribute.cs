namespace Zendenor
{
	using System;
	using UnityEngine;

	/** Marks an InternalTag field to be shown with the tag names in the inspector **/
	[AttributeUsage(AttributeTargets.Field)]
	public class TagAttribute : PropertyAttribute
	{
	}
}
