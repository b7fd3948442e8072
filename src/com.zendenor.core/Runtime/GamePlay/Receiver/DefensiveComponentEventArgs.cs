namespace Zendenor
{
	using System;

	/** An attack on a defensive component, by its attacker **/
	public class DefensiveComponentEventArgs : EventArgs
	{
		public IOffensiveComponent Attacker { get; private set; }

		public DefensiveComponentEventArgs(IOffensiveComponent attacker)
		{
			Attacker = attacker;
		}
	}
}
