/*
 * Jitters a transform's local position around where it stood when shaking began. StartShake
 * records that position only if no shake is running, so overlapping calls extend the shake without
 * moving its base. Update then drives Shake until the countdown ends or the time scale is zero,
 * and either case restores the position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;

    public float shakeLevel = 0.3f;
    public float decreaseFactor = 1.0f;
    public float shakeTime = 5f;
    private Vector3 originalPos;
    private float shake;
    private float shakeAmount;
    private bool isShaking;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent<Canvas>().transform;
        }
    }

    public void StartShake() {
        if (!isShaking) originalPos = camTransform.localPosition;
        shake = shakeTime;
        shakeAmount = shakeLevel;
        isShaking = true; 
    }

    public void StartShake(float shakeTime, float shakeLevel) {
        if (!isShaking) originalPos = camTransform.localPosition;
        shake = shakeTime;
        shakeAmount = shakeLevel;
        isShaking = true; 
    }

    void Update()
    {
        if (isShaking) {
            Shake();
        }
    }

    void Shake()
    {
        if (shake > 0 && Time.timeScale > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            // Example: shakeTime 5 with decreaseFactor 1 lasts about five seconds, while
            // decreaseFactor 2 halves that.
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            camTransform.localPosition = originalPos;
            isShaking = false;
        }
    }
}
