/*
 * Scrolls its content upward at speed units per second while active. Once the content passes
 * scrollLength, it jumps back to the start.
 */
using UnityEngine;

namespace BriroTia
{
    public class ScrollingText : MonoBehaviour
    {
        [SerializeField]
        private RectTransform content;

        [SerializeField]
        private float speed = 50f;

        [SerializeField]
        private float scrollLength = 2000f;

        private bool isScrolling;

        public void StartScrolling()
        {
            // Starting always restarts from the origin, even if scrolling was already running.
            content.anchoredPosition = Vector2.zero;
            isScrolling = true;
        }

        public void StopScrolling()
        {
            isScrolling = false;
        }

        private void Update()
        {
            if (isScrolling)
            {
                Vector2 position = content.anchoredPosition + new Vector2(0f, speed * Time.deltaTime);
                // Wrapping resets x as well as y. Example: with a speed of 50 and a length of
                // 2000, one loop takes 40 seconds.
                content.anchoredPosition = position.y > scrollLength ? Vector2.zero : position;
            }
        }
    }
}
