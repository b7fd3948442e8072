namespace Zendenor
{
	using System;
	using UnityEngine;

	/** A component that alters its target for a while (Alter) until it stops **/
	public interface IAlterComponent : IItemComponent
	{
		event EventHandler OnAlterActivated;
		event EventHandler OnAlterDeactivated;

		GameObject Target { get; set; }

		void Alter();
		void Stop();
	}
}
