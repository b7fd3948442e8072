/*
 * Moves the camera's lower Z border by the current map's size. One frame later it repositions the
 * bottom cloud object along that border, or hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BriroTia;

public class ConstraintToMapSize : MonoBehaviour
{

	[SerializeField]
	int minMapSize = 45;
	[SerializeField]
	int minSizeOffset = -10;

	[SerializeField]
	bool useCloud;
	[SerializeField]
	float offsetCameraToCloud = 10f;

	CameraController cameraController;

	/// <summary>
	/// Each unit of MapSize above minMapSize moves the border one unit lower: a size of 60 with the
	/// defaults gives ZBorderMin -25.
	/// </summary>
	internal IEnumerator Refresh(MapBehaviour currentMap)
	{
		float size = currentMap.MapSize;
		var diff = size - minMapSize;
		if( cameraController == null )
		{
			cameraController = GetComponent<CameraController>();
		}
		
		cameraController.ZBorderMin = minSizeOffset - diff;

		yield return null; // Needed for cloud to updates its possition from its camera position, don't remove

		var cloudBottom = GameObject.FindGameObjectWithTag("CloudBottom");
        if (cloudBottom != null)
        {
            if (useCloud)
            {
                var localPosition = cloudBottom.transform.localPosition;
                // The cloud sits offsetCameraToCloud beyond the new border; with useCloud off it
                // is deactivated instead.
                localPosition.z = cameraController.ZBorderMin + offsetCameraToCloud;
                cloudBottom.transform.localPosition = localPosition;
            }
            cloudBottom.SetActive(useCloud);
        }
    }
}
