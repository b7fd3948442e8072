/*
 * Drives a map camera rig from touch and mouse input. Update reads one-finger drags, two-finger
 * pinches and short taps. It turns them into a target position and a target zoom. UpdateZoom and
 * UpdatePosition then ease the current values toward those targets and clamp them to the
 * configured borders, with elastic stretch. The rig moves over the ground while the child camera
 * sits back along its pitch at the zoom distance. FlyTo tweens the rig with DOTween and blocks
 * drag input until the tween completes; callers hear about map taps, UI taps and finished
 * movements through the public Action fields.
 */
using System;
using UnityEngine;
using DG.Tweening;
using BriroTia;

namespace BriroTia
{
	public class CameraController : MonoBehaviour
	{
		[HeaderAttribute("Global")]
		[SerializeField]
		private Camera camera;
		[SerializeField]
		private CameraMode cameraMode;
		[SerializeField]
		private LayerMask panningLayer;
		[SerializeField]
		private LayerMask tapLayer;
		[SerializeField]
		private Vector2 startingPosition;
		/// <summary>
		/// Y height given to the rig in SetPosition and to every tap point, so drag offsets between
		/// tap points stay horizontal.
		/// </summary>
		[SerializeField]
		private float verticalOffset;
		/// <summary>
		/// Zoom is the camera's distance from the rig along its pitch, so larger values are farther
		/// out.
		/// </summary>
		[SerializeField]
		private float startingZoom;

		[HeaderAttribute("Limits")]
		[SerializeField]
		private float xBorderMin;
		[SerializeField]
		private float xBorderMax;
		[SerializeField]
		private float zBorderMin;
		[SerializeField]
		private float zBorderMax;
		[SerializeField]
		private float xStretchLeft;
		[SerializeField]
		private float xStretchRight;
		[SerializeField]
		private bool dezoomBlockXStretch;
		[SerializeField]
		private float zStretchBottom;
		[SerializeField]
		private float zStretchTop;
		[SerializeField]
		private bool dezoomBlockZStretch;
		[SerializeField]
		private float panningStretchSpeed;

		[HeaderAttribute("Zoom")]
		[SerializeField]
		private float maxZoomValue;
		[SerializeField]
		private float minZoomValue;
		[SerializeField]
		private float maxZoomValueStretch;
		[SerializeField]
		private float minZoomValueStretch;
		[SerializeField]
		private float zoomingStretchSpeed;
		/// <summary>
		/// Used directly as a per-frame Lerp factor, not scaled by deltaTime, so it is meant to lie
		/// between 0 and 1.
		/// </summary>
		[SerializeField]
		private float zoomingSpeed;
		[SerializeField]
		private float zoomingVelocityFactor;
		[SerializeField]
		private float zoomingPinchFactor;
		[SerializeField]
		private bool doubleClickToZoom = false;
		/// <summary>
		/// When set, ClampPosition narrows the X range of targetPosition toward the border midpoint
		/// as targetZoom approaches maxZoomValue.
		/// </summary>
		[SerializeField]
		private bool zoomConstraintX = false;
		[SerializeField]
		private bool zoomConstraintZ = false;
		/// <summary>
		/// When set, an idle camera eases toward maxZoomValue instead of targetZoom.
		/// </summary>
		[SerializeField]
		private bool snapAtMaxZoom = false;		

		[HeaderAttribute("Tap")]
		[SerializeField]
		private float maximumDoubleClickTime = 0.25f;		
		

		[HeaderAttribute("Movement")]
		[SerializeField]
		private float panningSpeed;
		[SerializeField]
		private float panningVelocityFactor;
		[SerializeField]
		private float draggingTimeLimit;
		[SerializeField]
		private float staticHoldingDistance;
		/// <summary>
		/// Velocity magnitude above which a drag sets wasHolding, which stops the release from
		/// counting as a tap.
		/// </summary>
		[SerializeField]
		private float velocityHoldingTreshold;
		/// <summary>
		/// Subtracted from the followed target's position in FollowTarget mode.
		/// </summary>
		[SerializeField]
		private Vector3 centerOffset;
		/// <summary>
		/// A release counts as a tap only if it comes within tapTimeLimit seconds of the touch
		/// start and the finger stayed within tapDistanceLimit.
		/// </summary>
		[SerializeField]
		private float tapTimeLimit;
		[SerializeField]
		private float tapDistanceLimit;
		
		private bool doClamp = true;
		/// <summary>
		/// Holds a world offset, not a per-second speed; it is applied once when a drag ends.
		/// </summary>
		private Vector3 currentVelocity;
		/// <summary>
		/// Current values are what is shown; the target values are where input or tweens want them,
		/// and the Update* methods ease current toward target.
		/// </summary>
		private Vector3 currentPosition;
		private float currentZoom;

		private Transform target;
		private Vector3 targetPosition;
		private float targetZoom;

		/// <summary>
		/// cameraLocked skips the mode switch in Update and thus drag and follow updates; tapLocked
		/// skips tap tracking and tap events; zoomLocked skips pinch input.
		/// </summary>
		private bool zoomLocked;
		private bool cameraLocked;
		private bool tapLocked;
		private Movement movement;

		/// <summary>
		/// Ground points under the first finger: tapPosition for this frame, originalTapPosition
		/// where the gesture began, lastTapPosition from the previous drag frame.
		/// </summary>
		private Vector3 tapPosition;
		private Vector3 lastTapPosition;
		private Vector3 originalTapPosition;
		private float startingTapTime;
		private bool wasHolding;
		/// <summary>
		/// twoTaps is set when a pinch begins and cleared once fewer than two touches remain;
		/// oneTap is true while a single-button drag is in progress.
		/// </summary>
		private bool twoTaps;
		private bool oneTap;

		/// <summary>
		/// Cached from the camera's local X rotation in SetPosition and used by GetCameraPosition.
		/// </summary>
		private float sinCamera;
		private float cosCamera;

		private CameraShake cameraShakeComponent;

		/// <summary>
		/// When true, ClickOnUI is not raised.
		/// </summary>
		public bool LockUIClick { get; set; }

		public bool ZoomLocked
		{
			get
			{
				return zoomLocked;
			}
			set
			{
				zoomLocked = value;
			}
		}

		public bool TapLocked
		{
			get
			{
				return tapLocked;
			}

			set
			{
				tapLocked = value;
			}
		}

		public Camera Camera
		{
			get
			{
				return camera;
			}
		}

		public float ZBorderMin
		{
			get
			{
				return zBorderMin;
			}

			set
			{
				zBorderMin = value;
			}
		}

		public float ZBorderMax
		{
			get
			{
				return zBorderMax;
			}
		}

		// An action invoked for every tap on the map. Its parameter is the world
		// coordinates of the tap on the map.
		public Action<Vector3> ClickOnTheMap;

		/// <summary>
		/// Raised on a frame with all fingers up when the previous frame's first touch was over UI
		/// and no pinch was active.
		/// </summary>
		public Action ClickOnUI;

		// An action invoked when a camera movement finishes.
		public Action MovementFinished;

		void Start()
		{
			ResetPosition();
			cameraShakeComponent = GetComponent<CameraShake>();
		}

		/// <summary>
		/// The first press records the time; a second press within maximumDoubleClickTime toggles
		/// the zoom. The time is not reset after a toggle.
		/// </summary>
		void LateUpdate()
		{
			if (doubleClickToZoom)
			{
				if (IsTapOrLeftClickDownNotOnUI())
				{
					if (IsDoubleClick())
						OnDoubleClick();
					else
	                    doubleClickTime = Time.realtimeSinceStartup;
				}
			}
		}

        /// <summary>
        /// Order matters: tap, zoom and drag input set the targets first, CheckTap then sees this
        /// frame's movement state, and only then are zoom and position applied.
        /// </summary>
        void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				// A press that starts on UI blocks tap handling until all fingers are up.
				if (IsUIButton())
				{
						tapLocked = true;
				}
			}

			if (!tapLocked)
				CheckOneTap();
			if (!zoomLocked)
				CheckZoom();
			if (!cameraLocked)
			{
				switch (cameraMode)
				{
					case CameraMode.None:
						break;
					case CameraMode.FollowTarget:
						if (target != null)
						{
							targetPosition = target.position - centerOffset;
						}
						break;
					case CameraMode.Free:
						CheckDrag();
						break;
				}
			}
			if (!tapLocked)
				CheckTap();

			UpdateZoom();
			UpdatePosition();

			if (movement != Movement.Holding && movement != Movement.HoldingAndZooming)
				wasHolding = false;

			// FingersUp is also true when there are no touches at all; wasOnUI still holds the
			// previous frame's UI test when this runs.
			if (FingersUp())
			{
				tapLocked = false;
				if (!twoTaps && !LockUIClick
				    && ClickOnUI != null && wasOnUI)
					ClickOnUI();
			}
            wasOnUI = IsUIButton();

			if (Input.touchCount < 2)
				twoTaps = false;
		}

		void OnDestroy()
		{
			ClickOnTheMap = null;
		}

		/// <summary>
		/// Freezes targets at the current values and clears gesture and flight flags, so that
		/// re-enabling does not resume a drift or a stale gesture.
		/// </summary>
		void OnDisable()
		{
			targetPosition = currentPosition;
			targetZoom = currentZoom;
			currentVelocity = Vector3.zero;
			oneTap = false;
			twoTaps = false;
			movement = Movement.Idle;
			flying = false;
			followFlying = false;
			wasHolding = false;
			startingTapTime = 0.0f;
			tapLocked = false;
			DoLock(false);
		}

		private float doubleClickTime;

		private bool IsDoubleClick()
		{
			// Uses real time, so the window is not affected by Time.timeScale.
			return (Time.realtimeSinceStartup - doubleClickTime) < maximumDoubleClickTime;
		}

		private bool IsTapOrLeftClickDownNotOnUI()
		{
			return Input.GetMouseButtonDown(0) && ! IsUIButton();
		}

		/// <summary>
		/// Disable zoom constraint.
		/// </summary>
		public void ContraintZoom()
		{
			// Zeroing both stretches makes UpdateZoom clamp straight to the limits with no
			// ease-back, and the camera no longer drifts to maxZoomValue.
			snapAtMaxZoom = false;
			maxZoomValueStretch = 0;
			minZoomValueStretch = 0;
		}

		/// <summary>
		/// newPosition.x maps to local X and newPosition.y to local Z.
		/// </summary>
		public void SetPosition(Vector2 newPosition)
		{
			startingPosition = newPosition;
			transform.localPosition = new Vector3(newPosition.x, verticalOffset, newPosition.y);
			targetPosition = transform.localPosition;
			currentPosition = transform.localPosition;
			targetZoom = startingZoom;
			currentZoom = startingZoom;			
			// percentZoom runs from 0 at maxZoomValue to 1 at minZoomValue; with limits 20 and 10
			// and zoom 15 it is 0.5.
			percentZoom = (maxZoomValue - currentZoom) / (maxZoomValue - minZoomValue);

			float radCamera = ((Mathf.PI/180)*camera.transform.localEulerAngles.x);
			sinCamera = Mathf.Sin(radCamera);
			cosCamera = Mathf.Cos(radCamera);
			camera.transform.localPosition = GetCameraPosition();
		}

		public void ResetPosition()
		{
			SetPosition(startingPosition);
		}

		/// <summary>
		/// While the button is held off UI and no pinch is active, the ground point is sampled each
		/// frame, and the first frame fixes the drag origin and start time. GetInputPosition reads
		/// the first touch, or the screen origin when there is none.
		/// </summary>
		private void CheckOneTap()
		{
			if (IsTapOrLeftClickNotOnUI() && !twoTaps)
			{
				tapPosition = GetTapCoordinates(GetInputPosition(), panningLayer);
				tapPosition = new Vector3(tapPosition.x, verticalOffset, tapPosition.z);
				if (!oneTap)
				{
					originalTapPosition = tapPosition;
					lastTapPosition = tapPosition;
					startingTapTime = Time.time;
					oneTap = true;
				}
			}
			else
			{
				oneTap = false;
			}
		}

		private bool IsTapOrLeftClickNotOnUI()
		{
			return Input.GetMouseButton(0) && !IsUIButton();
		}

		/// <summary>
		/// Runs only with exactly two touches. Spreading the fingers gives a positive value, which
		/// lowers targetZoom and brings the camera closer.
		/// </summary>
		private void CheckZoom()
		{
			float zoomMovement = 0.0f;

			if (Input.touchCount == 2)
			{
				zoomMovement = CalculateDistanceBetweenTwoFingers();
				// The first finger's ground point is still sampled, so a two-finger gesture keeps
				// panning relative to that finger.
				tapPosition = GetTapCoordinates(GetInputPosition(), panningLayer);
				tapPosition = new Vector3(tapPosition.x, verticalOffset, tapPosition.z);
				ActivateZoomWithFingers();
			}

			if (zoomMovement != 0.0f)
			{
				movement = Movement.Zooming;
				targetZoom -= zoomMovement;
			}
		}

		private void ActivateZoomWithFingers()
		{
			movement = Movement.Zooming;
			// Only on the first pinch frame is the drag origin reset to the current point, so the
			// pan does not jump when the second finger lands.
			if (!twoTaps)
			{
				originalTapPosition = tapPosition;
				lastTapPosition = tapPosition;
				startingTapTime = Time.time;
				twoTaps = true;
			}
		}

		private float CalculateDistanceBetweenTwoFingers()
		{
			float zoomMovement;
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchOne.position - touchZero.position).magnitude;
			// Dividing by pixelWidth makes the step independent of resolution: a 100 px spread on
			// a 1000 px screen with factor 20 lowers targetZoom by 2.
			zoomMovement = (touchDeltaMag - prevTouchDeltaMag) * zoomingPinchFactor / camera.pixelWidth;
			return zoomMovement;
		}

		/// <summary>
		/// With LeftControl and the left button held, marks a pinch and returns
		/// zoomingVelocityFactor as a zoom step.
		/// </summary>
		private float ActivateZoomWithMouse()
		{
			if (Input.GetKey(KeyCode.LeftControl) && Input.GetMouseButton(0))
			{
				twoTaps = true;
				movement = Movement.Zooming;
				return zoomingVelocityFactor;
			}

			return 0.0f;
		}

		private void CheckDrag()
		{
			// While touching, the rig is shifted opposite to how far the ground point under the
			// finger has moved from the gesture start. It stops shifting only when those two
			// points match.
			if (oneTap || twoTaps)
			{
				if (movement == Movement.Zooming || movement == Movement.HoldingAndZooming)
				{
					movement = Movement.HoldingAndZooming;
				}
				else
				{
					movement = Movement.Holding;
				}
				Vector3 distanceBetweenTapPositions = tapPosition - originalTapPosition;
				targetPosition = currentPosition - distanceBetweenTapPositions;
				UpdateVelocity(distanceBetweenTapPositions);
				lastTapPosition = tapPosition;
			}
			else if (movement != Movement.Panning && currentVelocity != Vector3.zero)
			{
				movement = Movement.Panning;
				targetPosition = currentPosition - currentVelocity;
			}
			else
			{
				movement = Movement.Idle;
			}
		}

		private void UpdateVelocity(Vector3 distanceBetweenTapPositions)
		{
			currentVelocity = (draggingTimeLimit < (Time.time - startingTapTime)) ? distanceBetweenTapPositions * panningVelocityFactor : Vector3.zero;

			// After draggingTimeLimit, a finger held nearly still leaves no velocity, so releasing
			// it does not fling. Otherwise an offset of (2,0,0) with factor 0.5 gives velocity
			// (1,0,0), and the release target becomes current minus (1,0,0).
			if (Vector3.Distance (tapPosition, lastTapPosition) < staticHoldingDistance && (Time.time - startingTapTime) > draggingTimeLimit) {
				// Considered static if the finger doesn't move, after the dragging time limit is reached
				currentVelocity = Vector3.zero;
			} else {
				currentVelocity = distanceBetweenTapPositions * panningVelocityFactor;

				// We check if the player really did a hold to set the wasHolding flag.
				if( currentVelocity.magnitude > velocityHoldingTreshold ) {
					wasHolding = true;
				}
			}
		}

		private void CheckTap()
		{
			// The hit point comes from the mouse position raycast against tapLayer, not from
			// panningLayer.
			if (IsNotZooming() && IsScreenTap())
			{
				OnTapRelease(GetTapCoordinates(UnityEngine.Input.mousePosition, tapLayer));
			}
				
		}

		private bool IsScreenTap()
		{
			// Requires a single touch ending this frame, with no pinch, no hold and not over UI,
			// that was short and stayed small.
			return Input.touchCount == 1 && !twoTaps && !wasHolding && !IsUIButton() &&
				   Input.touches[0].phase == TouchPhase.Ended &&
				   (Time.time - startingTapTime) < tapTimeLimit &&
				   Vector3.Distance(originalTapPosition, lastTapPosition) < tapDistanceLimit;
		}

		private bool IsMouseTap()
		{
			return Input.GetMouseButtonUp(0) && !wasHolding && !IsUIButton() &&
				   (Time.time - startingTapTime) < tapTimeLimit &&
				   Vector3.Distance(originalTapPosition, lastTapPosition) < tapDistanceLimit;
		}

		private bool IsNotZooming()
		{
			// Holding states count as zooming here too, so a drag release never raises a tap.
			return movement != Movement.Zooming && movement != Movement.Holding && movement != Movement.HoldingAndZooming;
		}

		private void OnDoubleClick()
		{
			if (gameObject.activeSelf)
			{
				movement = Movement.Zooming;
				// Toggles between the ends. With limits 20 and 10, a target of 19.8 goes to 9.9
				// and anything lower goes to 20.1. UpdateZoom then clamps the overshoot to the
				// stretch range.
				if (targetZoom >= maxZoomValue - 0.25f)
				{
					targetZoom = minZoomValue - 0.1f;
				}
				else
				{
					targetZoom = maxZoomValue + 0.1f;
				}
			}
		}

		private bool FingersUp()
		{
			// An empty touch list passes the loop and returns true.
			for (int i = 0; i < Input.touches.Length; i++)
			{
				if (Input.touches[i].phase != TouchPhase.Ended)
				{
					return false;
				}
			}
			return true;
		}

		private void UpdateZoom()
		{
			// While zooming, the target is kept inside the limits plus stretch. Once zooming ends,
			// an overshoot eases back: with a maximum of 20, a stretch of 3 and a zoom of 23, each
			// frame moves the zoom toward 20 and targetZoom follows it.
			if (movement == Movement.Zooming || movement == Movement.HoldingAndZooming)
			{
				targetZoom = Mathf.Clamp(targetZoom, minZoomValue - minZoomValueStretch, maxZoomValue + maxZoomValueStretch);
				currentZoom = Mathf.Lerp(currentZoom, targetZoom, zoomingSpeed);
			}
			else if (maxZoomValueStretch > 0.0f && currentZoom > maxZoomValue)
			{
				currentZoom = Mathf.Lerp(currentZoom, maxZoomValue, Time.deltaTime * zoomingStretchSpeed);
				targetZoom = currentZoom;
			}
			else if (minZoomValueStretch > 0.0f && currentZoom < minZoomValue)
			{
				currentZoom = Mathf.Lerp(currentZoom, minZoomValue, Time.deltaTime * zoomingStretchSpeed);
				targetZoom = currentZoom;
			}
			else
			{
				currentZoom = Mathf.Lerp(currentZoom, snapAtMaxZoom ? maxZoomValue : targetZoom, zoomingSpeed);
			}

			camera.transform.localPosition = GetCameraPosition();
		}

		private void UpdatePosition()
		{
			// While flying, the tween writes currentPosition. Holding and following snap to the
			// target; everything else eases toward it.
			if (!flying)
			{
				if (movement == Movement.Holding || movement == Movement.HoldingAndZooming
					|| (cameraMode == CameraMode.FollowTarget && !followFlying))
				{
					currentPosition = targetPosition;
				}
				else
				{
					currentPosition = Vector3.Lerp(currentPosition, targetPosition, panningSpeed * Time.deltaTime);
				}	
			}
			// Compute the camera position inside the map limits, while keeping the same orienation.
			if (doClamp)
			{
				// During a pinch only Z is clamped, with its stretch included.
				if(twoTaps)
				{
					ClampZPosition();
				}
				else
				{
					ClampPosition();
				}
			}
			transform.localPosition = currentPosition;

			// A speed-limited follow counts as arrived within 0.05 units, after which following
			// snaps again.
			if (followFlying && Vector3.Distance(currentPosition, targetPosition) < 0.05f)
				followFlying = false;
		}

		private void ClampZPosition()
		{
			var zBorder = Mathf.Clamp (currentPosition.z, zBorderMin - zStretchBottom, zBorderMax + zStretchTop);
			currentPosition.z = zBorder;
		}

		private void ClampPosition()
		{
			bool isZoomedOut = IsZoomedOut();
			float xBorderMinLevel = xBorderMin;
			float xBorderMaxLevel = xBorderMax;
			float zBorderMinLevel = zBorderMin;
			float zBorderMaxLevel = zBorderMax;
			bool xCalcLogic = !isZoomedOut || !dezoomBlockXStretch;
			bool zCalcLogic = !isZoomedOut || !dezoomBlockZStretch;
			// When not dragging or panning, each border level is moved part of the way from the
			// current position to the border, so the clamp pulls the rig back gradually. With
			// xBorderMin 0, x at -4 and a factor of 0.25, the level is -3 and x becomes -3.
			if (movement != Movement.Panning && movement != Movement.Holding && movement != Movement.HoldingAndZooming)
			{
				// Stretch borders
				if (xCalcLogic && xStretchLeft > 0.0f && currentPosition.x < xBorderMin)
				{
					xBorderMinLevel = Mathf.Lerp(currentPosition.x, xBorderMin, Time.deltaTime * panningStretchSpeed);
				}
				else if (xCalcLogic && xStretchRight > 0.0f && currentPosition.x > xBorderMax)
				{
					xBorderMaxLevel = Mathf.Lerp(currentPosition.x, xBorderMax, Time.deltaTime * panningStretchSpeed);
				}
				if (zCalcLogic && zStretchBottom > 0.0f && currentPosition.z < zBorderMin)
				{
					zBorderMinLevel = Mathf.Lerp(currentPosition.z, zBorderMin, Time.deltaTime * panningStretchSpeed);
				}
				else if (zCalcLogic && zStretchTop > 0.0f && currentPosition.z > zBorderMax)
				{
					zBorderMaxLevel = Mathf.Lerp(currentPosition.z, zBorderMax, Time.deltaTime * panningStretchSpeed);
				}
				// Stop camera movement
				movement = Movement.Idle;
				currentVelocity = Vector3.zero;
			} else
			{
				// Allow to go beyond the border during movement
				if (xCalcLogic)
				{
					xBorderMinLevel -= xStretchLeft;
					xBorderMaxLevel += xStretchRight;
				}
				if (zCalcLogic)
				{
					zBorderMinLevel -= zStretchBottom;
					zBorderMaxLevel += zStretchTop;
				}
			}

			float midX = (xBorderMin + xBorderMax)/2f;
			float midZ = (zBorderMin + zBorderMax)/2f;
			// Pinning to the midpoint happens only in the moving branch, since the idle branch has
			// already set movement to Idle.
			float newX = (isZoomedOut && dezoomBlockXStretch && movement != Movement.Idle) ? midX : Mathf.Clamp (currentPosition.x, xBorderMinLevel, xBorderMaxLevel);
			float newZ = (isZoomedOut && dezoomBlockZStretch && movement != Movement.Idle) ? midZ : Mathf.Clamp (currentPosition.z, zBorderMinLevel, zBorderMaxLevel);
			currentPosition = new Vector3(newX, currentPosition.y, newZ);

			// The ratio is 0 at minZoomValue and 1 at maxZoomValue. With X borders -10 and 10 and
			// a ratio of 0.5, targetPosition's X range becomes -5 to 5, and at 1 it collapses to
			// the midpoint.
			float ratioPositionOnZoom = Mathf.InverseLerp(minZoomValue, maxZoomValue, targetZoom);
			if (zoomConstraintX)
			{
				xBorderMinLevel = Mathf.Max(xBorderMinLevel, Mathf.Lerp(xBorderMin, midX, ratioPositionOnZoom));
				xBorderMaxLevel = Mathf.Min(xBorderMaxLevel, Mathf.Lerp(xBorderMax, midX, ratioPositionOnZoom));
			}
			if (zoomConstraintZ)
			{
				zBorderMinLevel = Mathf.Max(zBorderMinLevel, Mathf.Lerp(zBorderMin, midZ, ratioPositionOnZoom));
				zBorderMaxLevel = Mathf.Min(zBorderMaxLevel, Mathf.Lerp(zBorderMax, midZ, ratioPositionOnZoom));
			}
			float targetX = Mathf.Clamp(targetPosition.x, xBorderMinLevel, xBorderMaxLevel);
			float targetZ = Mathf.Clamp(targetPosition.z, zBorderMinLevel, zBorderMaxLevel);
			targetPosition = new Vector3(targetX, currentPosition.y, targetZ);
		}

		/// <summary>
		/// Blocks drag and follow input, and taps unless asked not to, while DOTween moves
		/// currentPosition. UpdatePosition still clamps during the flight. On completion input is
		/// unlocked, MovementFinished is raised, and targetPosition returns to the destination
		/// unless the camera is following.
		/// </summary>
		public void FlyTo(Vector3 position, float time, float delay = 0.0f, Ease ease = Ease.Unset, bool tapLocked = true)
		{
			cameraLocked = true;
			this.tapLocked = tapLocked;
			finalTargetPosition = position;
			targetPosition = finalTargetPosition;
			flying = true;
			tween = DOTween.To(() => currentPosition, x => currentPosition = x, position, time)
				.SetEase(ease).SetDelay(delay).OnComplete(() =>
			{
				cameraLocked = false;
				this.tapLocked = false;
				OnMovementFinished();
				flying = false;
				if (cameraMode != CameraMode.FollowTarget)
				{
					targetPosition = finalTargetPosition;
				}
			});
		}

		/// <summary>
		/// Jumps the rig to from before starting the flight.
		/// </summary>
		public void FlyTo(Vector3 from, Vector3 to, float time, float delay = 0.0f, Ease ease = Ease.Unset)
		{
			currentPosition = from;
			transform.position = from;
			FlyTo(to, time, delay, ease, true);
		}

		/// <summary>
		/// Swaps the running tween for a one-second tween from the rig's position to the same
		/// destination; later calls do nothing while isAccelerated is set.
		/// </summary>
		public void AccelerateFlyTo()
		{
			if (!isAccelerated)
			{
				tween.Kill(false);
				currentPosition = transform.position;
				tween = DOTween.To(() => currentPosition, x => currentPosition = x, finalTargetPosition, 1f)
					.SetEase(Ease.Unset).SetDelay(0f).OnComplete(() =>
					{
						cameraLocked = false;
						tapLocked = false;
						OnMovementFinished();
						flying = false;
					});
				isAccelerated = true;
			}
		}
		private bool isAccelerated;

		public void StopFlyTo()
		{
			if (tween != null)
			{
				// Kill(false) does not run the tween's OnComplete, so the unlocking and the
				// MovementFinished event are done here instead.
				tween.Kill(false);
				cameraLocked = false;
				tapLocked = false;
				OnMovementFinished();
				flying = false;
			}
		}

		[SerializeField]
		float zMinBorderAnimationOffset = 10f;
		[SerializeField]
		float zMaxBorderAnimationOffset = 30f;

		/// <summary>
		/// With the default offsets, starting positions 0 and 50 give borders -10 and 80.
		/// </summary>
		public void UpdateZBorderLimit(float zMinStartingPosition, float zMaxStartingPosition)
		{
			zBorderMin = zMinStartingPosition - zMinBorderAnimationOffset;
			zBorderMax = zMaxStartingPosition + zMaxBorderAnimationOffset;
		}

		/// <summary>
		/// Raycasts from the first touch against tapLayer and returns Vector3.zero on a miss.
		/// </summary>
		public Vector3 GetWorldPoint()
		{
			RaycastHit hit;
            var ray = camera.ScreenPointToRay(GetInputPosition());
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, tapLayer))
            {
                Debug.DrawRay(ray.origin, ray.direction * hit.distance, Color.yellow, 2f);
                return hit.point;
            }
            return new Vector3();
        }

		public Vector3 GetWorldPoint(params string[] layers)
		{
			RaycastHit hit;
			var ray = camera.ScreenPointToRay(GetInputPosition());
			// Layer names are turned into a mask, and the hit point is moved 0.01 in Z.
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, LayerMask.GetMask(layers)))
			{
				Debug.DrawRay(ray.origin, ray.direction * hit.distance, Color.yellow, 2f);
				var point = new Vector3(hit.point.x, hit.point.y, hit.point.z + 0.01f);
                Debug.DrawLine(point, point + Vector3.up * 10f, Color.red);
				
				return point;
			}
			return new Vector3();
		}

		private Vector3 GetInputPosition()
		{
			if (Input.touchCount >= 1)
			{
				return Input.touches[0].position;
			}
			return Vector3.zero;
		}


		/// <summary>
		/// A 45 degree pitch and zoom 10 put the camera at about (0, 7.07, -7.07) from the rig.
		/// </summary>
		private Vector3 GetCameraPosition()
		{
			Vector3 cameraOffset = new Vector3(0f, currentZoom * sinCamera, -currentZoom * cosCamera);
			return cameraOffset;
		}

		/// <summary>
		/// Casts from Camera.main, not from the camera field. A hit is raised by verticalOffset and
		/// moved 0.01 in Z; a miss returns Vector3.zero.
		/// </summary>
		private Vector3 GetTapCoordinates(Vector2 position, LayerMask layer)
		{
			RaycastHit hit;
			var ray = UnityEngine.Camera.main.ScreenPointToRay(position);
			if(Physics.Raycast(ray, out hit, float.PositiveInfinity, layer))
			{
				Debug.DrawRay(ray.origin, ray.direction * hit.distance, Color.yellow, 2f); 
				Vector3 p = new Vector3(hit.point.x, hit.point.y + verticalOffset, hit.point.z + 0.01f);
				return p;
			}
			return new Vector3();
		}

		/// <summary>
		/// A value of 0 means maxZoomValue and 1 means minZoomValue; with limits 20 and 10, a value
		/// of 0.25 gives 17.5.
		/// </summary>
		public void ZoomTo(float value)
		{
			movement = Movement.Zooming;
			percentZoom = value;
			targetZoom = Mathf.Lerp(maxZoomValue, minZoomValue, value);
		}

		public void RemoveZoom(float value)
		{
			movement = Movement.Zooming;
			// Moves the zoom outward: a percentZoom of 0.5 minus 0.2 gives 0.3, so the target
			// becomes 17 with limits 20 and 10.
			percentZoom = Mathf.Clamp(percentZoom - value, 0.0f, 1.0f);
			targetZoom = Mathf.Lerp(maxZoomValue, minZoomValue, percentZoom);
		}

		public void SetTargetPosition(Vector3 position)
		{
			targetPosition = position;
		}

		public void DoLock(bool value)
		{
			cameraLocked = value;
		}

		public void SetCameraMode(CameraMode cameraMode, Transform target = null, float speed = -1.0f, bool doClamp = true)
		{
			this.cameraMode = cameraMode;
			this.target = target;
			this.doClamp = doClamp;
			// Here the target is taken without centerOffset. A speed of -1 snaps at once; any
			// other speed permanently replaces panningSpeed and eases in through followFlying.
			if (cameraMode == CameraMode.FollowTarget && target != null)
			{
				targetPosition = target.position;
				if (speed == -1f)
				{
					currentPosition = targetPosition;
				}
				else
				{
					this.panningSpeed = speed;
					followFlying = true;
				}
			}
		}

		public bool IsUIButton()
		{
			// With no EventSystem every input counts as UI. Only the first touch is checked, so a
			// mouse with no touches never counts.
			if (UnityEngine.EventSystems.EventSystem.current == null)
				return true;
			return Input.touches.Length > 0 && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId);
		}

		public bool IsZoomedOut()
		{
			// Counts as zoomed out within 0.1 of maxZoomValue.
			return currentZoom >= (maxZoomValue - 0.1f);
		}
		public bool IsPinching()
		{
			return twoTaps;
		}

		private float percentZoom;

		public void Shake()
		{
			if (cameraShakeComponent != null)
				cameraShakeComponent.StartShake();
		}

		public void Shake(float shakeTime, float shakeLevel)
		{
			if (cameraShakeComponent != null)
				cameraShakeComponent.StartShake(shakeTime, shakeLevel);
		}

		private void OnMovementFinished()
		{
			if (MovementFinished != null)
				MovementFinished();
		}

		private void OnTapRelease(Vector3 worldPoint)
		{
			if (ClickOnTheMap != null)
				ClickOnTheMap(worldPoint);
		}

		/// <summary>
		/// finalTargetPosition keeps the flight destination for the completion callback and
		/// AccelerateFlyTo. flying means a tween owns currentPosition, and followFlying means a
		/// follow is still easing in.
		/// </summary>
		private Vector3 finalTargetPosition;
		private bool followFlying;
		private bool wasOnUI;
		private bool flying;

		private Tweener tween;

		/// <summary>
		/// Holding is a drag with the finger down, Panning is the single fling after release, and
		/// HoldingAndZooming is a drag during a zoom.
		/// </summary>
		private enum Movement
		{
			Idle,
			Zooming,
			Holding,
			Panning,
			HoldingAndZooming
		}
	}
}
