/*
 * Keeps alters sorted by ascending priority, equal priorities in insertion order, and folds a
 * value through the matching ones in that order.
 */
namespace Zendenor.GamePlay.Components
{
	using System.Collections.Generic;

	/** The alters put on a component, applied in priority order to the values it computes **/
	public class AlterList
	{
		private readonly List<IAlter> alters = new List<IAlter>();

		public void Add(IAlter alter)
		{
			// FindLastIndex gives -1 when every priority is higher, so the alter goes first; with
			// priorities 1,2,2,5 a new 2 gives index 2 and lands at 3.
			int index = alters.FindLastIndex(a => a.Priority <= alter.Priority);
			alters.Insert(index + 1, alter);
		}

		public bool Remove(IAlter alter)
		{
			return alters.Remove(alter);
		}

		public void RemoveAll(AlterProperty property, int channel)
		{
			alters.RemoveAll(a => a.Property == property && a.Channel == channel);
		}

		public void Clear()
		{
			alters.Clear();
		}

		public float Compute(AlterProperty property, float value, int channel)
		{
			foreach (IAlter alter in alters)
			{
				if (alter.Property == property && (alter.Channel == -1 || alter.Channel == channel))
				{
					value = alter.Apply(value);
				}
			}
			return value;
		}
	}
}
