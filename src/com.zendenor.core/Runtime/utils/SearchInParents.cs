namespace Zendenor
{
	using UnityEngine;

	/** Finds a component on the parents of a transform, up to a number of levels **/
	public static class SearchInParents
	{
		public static T FindComponent<T>(Transform start, int levels) where T : class
		{
			Transform parent = start.parent;
			for (int i = 0; i < levels && parent != null; i++, parent = parent.parent)
			{
				T found = parent.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
