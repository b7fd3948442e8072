/*
 * Caches its GameObject's RectTransform and Image in Awake so that callers can read them through
 * properties; both stay null until Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class MarkerComponent : MonoBehaviour
{
    public RectTransform MarkerRectTransform  { get; private set; }
    public Image         Image              { get; private set; }


    private void Awake()
    {
        MarkerRectTransform = GetComponent<RectTransform>();
        Image               = GetComponent<Image>();
    }
}
