/*
 * Turns a tagged child transform, the rotation source, toward a target, blending a little each
 * frame. Without a target it turns toward an idle point, and without either it turns back to the
 * object's own rotation. StartRotate and LookAt set the target, Reset and ResetRotation drop it,
 * and locked axes are zeroed before the direction is taken.
 */
using UnityEngine;

namespace BriroTia {
    public class RotateComponent : BriroTiaBaseItemComponent {
        public bool lockX;
        public bool lockY;
        public bool lockZ;

        protected Transform idleTarget;
		protected Transform source;

        protected bool activate;

        public float rotationSpeed = 30f;
		public float resetRotationSpeed = 5f;

		protected Vector3 lookDirection = Vector3.forward;
		/// <summary>
		/// The child carrying this tag is the one rotated; it is looked up lazily and retried every
		/// frame until found.
		/// </summary>
		protected string tagName = "rotationSource";

		public Transform Target { get; set; }

		public bool Activate { 
			get {
				return activate;
			}
			set {
				activate = value;
			}
		}

		public override void Reset()
		{
			base.Reset ();
			ResetRotation ();
		}

		public Transform Source { get { return source; } }
		public virtual void ResetRotation()
		{
			activate = false;
			Target = null;
			if( source != null ) {
				// This aligns the object's own transform to the source's current rotation.
				transform.rotation = source.rotation;
			}
		}

		public void StartRotate( Transform target=null ) {
			// A different target, including null, turns rotation on; passing the current target
			// changes nothing.
			if( target != Target ) {
				activate = true;
				Target = target;
			}
		}

		public void LookAt( Transform target ) {
			if( target == null ) {
				return;
			}

			if( target != Target ) {
				activate = true;
				Target = target;
			}


			if( source == null ) {
				source = BriroTiaExtensions.FindComponentInChildWithTag<Transform>( gameObject, tagName );
			}

			if( source != null )
			{
				Vector3 targetPosition = Target.position;
				// Snaps immediately, unlike Update's blend; the aim point has each locked axis set
				// to world zero.
				source.LookAt( new Vector3( lockX?0:targetPosition.x,lockY?0:targetPosition.y,lockZ?0:targetPosition.z ) );
			}
		}

        public virtual void Start()
        {
            // A child named IdleTarget, if present, is faced whenever there is no active target.
            idleTarget = transform.Find("IdleTarget");
        }

		public virtual void Update()
		{
			if (source == null)
			{
				source = BriroTiaExtensions.FindComponentInChildWithTag<Transform>(gameObject, tagName);
			}

			if (source != null)
			{
				if (activate && Target != null)
				{
					Vector3 targetPosition = Target.position;
					Vector3 sourcePosition = source.position;

					// Both points have locked axes zeroed, so the direction lies in the unlocked
					// axes. Because it is normalized, the blend factor is deltaTime × 30 × 0.2,
					// about 0.1 per frame at 60 fps, and 0 when the two points coincide.
					lookDirection = (new Vector3(lockX ? 0 : targetPosition.x, lockY ? 0 : targetPosition.y, lockZ ? 0 : targetPosition.z) - new Vector3(lockX ? 0 : sourcePosition.x, lockY ? 0 : sourcePosition.y, lockZ ? 0 : sourcePosition.z)).normalized;
					source.rotation = Quaternion.Lerp(source.rotation, Quaternion.LookRotation(lookDirection), Time.deltaTime * rotationSpeed * Mathf.Min(lookDirection.magnitude, 0.2f));
				}
                else if(idleTarget != null)
                {
                    Vector3 targetPosition = idleTarget.position;
                    Vector3 sourcePosition = source.position;

                    lookDirection = (new Vector3(lockX ? 0 : targetPosition.x, lockY ? 0 : targetPosition.y, lockZ ? 0 : targetPosition.z) - new Vector3(lockX ? 0 : sourcePosition.x, lockY ? 0 : sourcePosition.y, lockZ ? 0 : sourcePosition.z)).normalized;
                    source.rotation = Quaternion.Lerp(source.rotation, Quaternion.LookRotation(lookDirection), Time.deltaTime * rotationSpeed * Mathf.Min(lookDirection.magnitude, 0.2f));
                }
				else
				{
					// Without a target or idle point, the source eases back to the object's
					// rotation with a factor of 5 × deltaTime by default.
					source.rotation = Quaternion.Lerp(source.rotation, transform.rotation, resetRotationSpeed * Time.deltaTime);
				}
			}
		}
    }
}
