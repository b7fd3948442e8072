namespace Zendenor
{
	using System.Collections.Generic;

	/** The project's tag names: each name owns one InternalTag bit, in the order of the tag settings; a new name takes the next free bit **/
	public static class TagManager
	{
		private static readonly List<string> names = new List<string> { "Attacker", "Defender", "Charmed", "Skill", "ShieldedAttacker", "ShieldedDefender", "Minion", "Trap" };

		public static InternalTag GetTagByName(string name)
		{
			int index = names.IndexOf(name);
			if (index < 0 && names.Count < 31)
			{
				names.Add(name);
				index = names.Count - 1;
			}
			return index < 0 ? InternalTag.None : (InternalTag)(1 << index);
		}

		public static InternalTag ConvertTagListNameToTag(IList<string> tagNames)
		{
			InternalTag tags = InternalTag.None;
			if (tagNames != null)
			{
				foreach (string name in tagNames)
				{
					tags |= GetTagByName(name);
				}
			}
			return tags;
		}
	}
}
