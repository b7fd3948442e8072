/*
 * Rotation is switched on in Start and survives Reset, because ResetRotation does nothing here.
 */
using UnityEngine;

namespace BriroTia {
    public class RotateComponentOnMovement : RotateComponent
    {
		public override void Start()
		{
			base.Start();
			activate = true;
			if (source == null)
			{
				source = BriroTiaExtensions.FindComponentInChildWithTag<Transform>(gameObject, tagName);
			}
		}

		public override void ResetRotation()
		{ }
	}
}
