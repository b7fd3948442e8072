/*
 * Turns presses of the primary mouse button, or touches, into move and dash events. A press
 * records the start point and resets the dash timer. While the button is held and the pointer is
 * minimumPixelTraveledToMove from the start, StartMoveOnNewInput fires once and Move fires every
 * frame with a direction. On release, StopMoveOnNewInput fires if moving started, and Dash fires
 * for a short, long enough swipe.
 */
using System;
using UnityEngine;

public class InputController : MonoBehaviour
{
	[Header("Movement")]
	[SerializeField] private float minimumPixelTraveledToMove = 60;

	[Header("Dash")]
	[SerializeField] private float dashTimeBeforeAction = 0.2f;
	[SerializeField] private float minimumPixelTraveledToDash = 50;
	
	public Action<Vector2> Move;
	public Action<Vector2> Dash;
	public Action StartMoveOnNewInput;
	public Action StopMoveOnNewInput;
	
	
    private Vector2 startingPosition;
	private float dashTimer;
	private bool startMoving;
	
	private void Update()
	{
		// Time since the last press; compared on release.
		dashTimer += Time.deltaTime;
		
		//Tap functionality
		if (Input.GetMouseButtonDown(0))
		{
			startingPosition = Input.mousePosition;
			startMoving = false;
			dashTimer = 0;
		}
		
		//if user is moving check the distance to actually register the input
		if (Input.GetMouseButton(0))
		{
			float distance = Mathf.Abs(Vector2.Distance(startingPosition, Input.mousePosition));
			if ( distance >= minimumPixelTraveledToMove)
			{
				//Start Moving: no distance travelled -> distance travelled enough to move
				if (!startMoving)
				{
					startMoving = true;
					RaiseStartMoveOnNewInput();
				}
				// Direction runs from the press point to the pointer, normalized.
				Vector2 direction = new Vector2(Input.mousePosition.x - startingPosition.x, Input.mousePosition.y -startingPosition.y).normalized;
				RaiseMove(direction);
			}
			
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			//Stop moving
			if (startMoving)
			{
				RaiseStopMoveOnNewInput();
			}
			
			float distance = Mathf.Abs(Vector2.Distance(startingPosition, Input.mousePosition));
			// With the defaults, a release after 0.15 s and 80 px dashes; a release after 0.3 s
			// does not.
			if (dashTimer <= dashTimeBeforeAction && distance >= minimumPixelTraveledToDash)
				RaiseDash(new Vector2(Input.mousePosition.x - startingPosition.x, Input.mousePosition.y -startingPosition.y).normalized);
		}
	
	}
	
	private void RaiseStartMoveOnNewInput()
	{
		if (StartMoveOnNewInput != null)
			StartMoveOnNewInput();
	}
	
	private void RaiseStopMoveOnNewInput()
	{
		if (StopMoveOnNewInput != null)
			StopMoveOnNewInput();
	}
	
	private void RaiseMove(Vector2 direction)
	{
		if (Move != null)
			Move(direction);
	}
	
	private void RaiseDash(Vector2 direction)
	{
		if (Dash != null)
			Dash(direction);
	}
}
