using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zendenor;

namespace BriroTia
{
	/**
	 * we keep our custom TagList for
	 * entites, but we also map the zendenor tag names
	 * here to use to make it easier to interact with
	 * the tag system if we need to - TNOTE: we should be carefull of
	 * what we check for in the console at organization time
	 * */
	public class RagnaTagList
	{
		public const string ATTACKER = "Attacker";
		public const string DEFENDER = "Defender";
		public const string SHIELDED_ATTACKER = "ShieldedAttacker";
		public const string SHIELDED_DEFENDER = "ShieldedDefender";
		public const string SKILL        = "Skill";
		public const string SELF_DETECT  = "SelfDetect";
		public const string CHARMED  = "Charmed";
		public const string DRONE_SPAWNER  = "DroneSpawner";
		public const string HERO		 = "Hero";
		public const string MINION		 = "Minion";
		public const string BUILDING		 = "Building";

		/// <summary>
		/// Zendenor tag slots. InvertTags relies on TAG0/TAG1 being Attacker/Defender and TAG4/TAG5
		/// being ShieldedAttacker/ShieldedDefender.
		/// </summary>
		public const InternalTag Attacker = InternalTag.TAG0;
		public const InternalTag Defender = InternalTag.TAG1;
		public const InternalTag Charmed  = InternalTag.TAG2;
		public const InternalTag Skill        = InternalTag.TAG3;
		public const InternalTag ShieldedAttacker  = InternalTag.TAG4;
		public const InternalTag ShieldedDefender  = InternalTag.TAG5;
		public const InternalTag Minion   		= InternalTag.TAG6;
		public const InternalTag Trap   		= InternalTag.TAG7;

		/// <summary>
		/// Swaps attacker and defender, plain and shielded, in place; other tags keep their order.
		/// The list is copied first because it is cleared while being rebuilt.
		/// </summary>
		public static void InvertTags(IList<string> tags)
		{
			List<string> temp = new List<string>(tags);
			tags.Clear();

			foreach(string tag in temp)
			{
				if(tag == ATTACKER) tags.Add(DEFENDER);
				else if(tag == DEFENDER) tags.Add(ATTACKER);
				else if(tag == SHIELDED_ATTACKER) tags.Add(SHIELDED_DEFENDER);
				else if(tag == SHIELDED_DEFENDER) tags.Add(SHIELDED_ATTACKER);
				else tags.Add(tag);
			}
		}

		/// <summary>
		/// Only one side of each pair is swapped. If both TAG0 and TAG1 are set, TAG0 is removed
		/// and only TAG1 remains; the same applies to TAG4/TAG5.
		/// </summary>
		public static void InvertTags(TagList tags)
		{
			//Invert Attacker and Defender
			if(tags.HasTag(Zendenor.InternalTag.TAG0))
			{
				tags.RemoveTag(Zendenor.InternalTag.TAG0);
				tags.AddTag(Zendenor.InternalTag.TAG1);
			}
			else if (tags.HasTag(Zendenor.InternalTag.TAG1))
			{
				tags.RemoveTag(Zendenor.InternalTag.TAG1);
				tags.AddTag(Zendenor.InternalTag.TAG0);
			}

			//Invert Attacker and Defender with Shield
			if(tags.HasTag(Zendenor.InternalTag.TAG4))
			{
				tags.RemoveTag(Zendenor.InternalTag.TAG4);
				tags.AddTag(Zendenor.InternalTag.TAG5);
			}
			else if (tags.HasTag(Zendenor.InternalTag.TAG5))
			{
				tags.RemoveTag(Zendenor.InternalTag.TAG5);
				tags.AddTag(Zendenor.InternalTag.TAG4);
			}
		}

		/// <summary>
		/// Same swaps as the TagList overload, applied to filter entries, with the same result when
		/// both sides are present.
		/// </summary>
		public static void InvertTags(TagFilter tags)
		{
			//Invert Attacker and Defender
			if(tags.HasTag(Zendenor.InternalTag.TAG0))
			{
				tags.RemoveFilter(Zendenor.InternalTag.TAG0);
				tags.AddFilter(Zendenor.InternalTag.TAG1);
			}
			else if (tags.HasTag(Zendenor.InternalTag.TAG1))
			{
				tags.RemoveFilter(Zendenor.InternalTag.TAG1);
				tags.AddFilter(Zendenor.InternalTag.TAG0);
			}

			//Invert Attacker and Defender with Shield
			if(tags.HasTag(Zendenor.InternalTag.TAG4))
			{
				tags.RemoveFilter(Zendenor.InternalTag.TAG4);
				tags.AddFilter(Zendenor.InternalTag.TAG5);
			}
			else if (tags.HasTag(Zendenor.InternalTag.TAG5))
			{
				tags.RemoveFilter(Zendenor.InternalTag.TAG5);
				tags.AddFilter(Zendenor.InternalTag.TAG4);
			}
		}
	}
}
