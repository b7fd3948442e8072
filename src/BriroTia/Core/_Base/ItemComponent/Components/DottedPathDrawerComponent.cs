/*
 * Draws the followed agent's NavMesh path as a row of pooled dot objects, puts a marker at the
 * destination, and removes dots as the followed object walks over them. SetNewTarget picks the
 * agent to follow, and until it is called Update hides everything. When the path's end point or
 * corner count changes, Update returns every dot to the pool, rebuilds the evenly spaced positions
 * with DrawLine, and places dots taken through RequiereDot with PositionMarker. On other frames it
 * only trims the dots the hero has reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace BriroTia
{
    public class DottedPathDrawerComponent : MonoBehaviour
    {
        [SerializeField] private GameObject target;
        [SerializeField] private GameObject dotPrefab;
        [SerializeField] private Transform dotsContainer;
        /// <summary>
        /// Distance between consecutive dots along the path. Awake restores 0.5 when this is zero
        /// or negative, because DrawLine's loop subtracts spacing and could not finish with a step
        /// of zero.
        /// </summary>
        [SerializeField] private float spacing = 0.5f;
        /// <summary>
        /// Number of dots created up front for the pool, and the cap on dots placed per rebuild.
        /// More positions than this can be computed, but only the ones nearest the agent get a dot.
        /// </summary>
        [SerializeField] private int maxDots = 35;
        /// <summary>
        /// Horizontal (x/z) distance under which the hero counts as having reached a dot.
        /// </summary>
        [SerializeField] private float distanceFromDots = 0.25f;

        private NavMeshAgent agent;
        private Transform hero;

        /// <summary>
        /// Height of the destination marker. GetYAtPosition also returns it when no usable ground
        /// is found, and PositionMarker reads that value as the signal to show a dot's projector
        /// instead of its sprite.
        /// </summary>
        private readonly float projectorHeight = 2.5f;
        private readonly Vector3 defaultRotation = new Vector3(90, 0, 0);

        private Stack<GameObject> unusedDots;
        /// <summary>
        /// Projector and sprite renderer of each dot, keyed by the dot's transform. A dot must be
        /// registered here before PositionMarker can toggle it.
        /// </summary>
        private Dictionary<Transform, Projector> projectors;
        private Dictionary<Transform, SpriteRenderer> sprites;

        /// <summary>
        /// Path sample points ordered from the destination back toward the agent, so the last entry
        /// is the one nearest the hero.
        /// </summary>
        private List<Vector3> dotsPositions;
        /// <summary>
        /// Maps a sample point to the dot shown there. Points outside the maxDots window have no
        /// entry.
        /// </summary>
        private Dictionary<Vector3, GameObject> dotsIndexer;

        /// <summary>
        /// Distance from the start of the next segment to its first point. It is carried between
        /// DrawLine calls so that spacing continues across corners.
        /// </summary>
        private float distanceOverflow;

        /// <summary>
        /// Last drawn path end and corner count. Update rebuilds only when either one differs or
        /// the hero changed.
        /// </summary>
        private Vector3 lastDestination;
        private int lastCornersAmount;

        private bool heroChanged;

        private void Awake()
        {
            unusedDots = new Stack<GameObject>();
            dotsPositions = new List<Vector3>();
            dotsIndexer = new Dictionary<Vector3, GameObject>();

            projectors = new Dictionary<Transform, Projector>();
            sprites = new Dictionary<Transform, SpriteRenderer>();

            // The pool fills one dot per frame. A rebuild that happens before it finishes makes
            // RequiereDot instantiate extra dots.
            StartCoroutine(PopulatePool(maxDots));

            if (spacing <= 0)
            {
                spacing = 0.5f;
            }
        }

        private void Update()
        {
            if (agent == null)
            {
                CollectAllDots();
                target.SetActive(false);
                return;
            }

            int cornersAmount = agent.path.corners.Length;

            // A path with zero or one corner has no segment to draw.
            if (cornersAmount > 1)
            {
                Vector3 newDestination = agent.path.corners[cornersAmount - 1];

                if (heroChanged || newDestination != lastDestination || cornersAmount != lastCornersAmount)
                {
                    heroChanged = false;

                    CollectAllDots();

                    lastDestination = newDestination;
                    lastCornersAmount = cornersAmount;

                    target.SetActive(true);
                    PositionMarker(target.transform, newDestination);

                    // The first point sits one full spacing from the destination.
                    distanceOverflow = spacing;

                    // Segments are walked from the destination back to the agent, which gives
                    // dotsPositions its order.
                    for (int i = cornersAmount - 1; i > 0; i--)
                    {
                        DrawLine(agent.path.corners[i], agent.path.corners[i - 1]);
                    }

                    Stack<GameObject> reverser = new Stack<GameObject>();

                    // Only indices above Count - maxDots get a dot. With 50 positions and maxDots
                    // 35, i is 15 and j runs from 49 down to 16, which places 34 dots. With 10
                    // positions, i is -25 and all 10 get one.
                    for (int i = dotsPositions.Count - maxDots, j = dotsPositions.Count - 1; j >= 0 && j > i; j--)
                    {
                        Vector3 pos = dotsPositions[j];
                        GameObject dot = RequiereDot();
                        reverser.Push(dot);

                        dotsIndexer.Add(pos, dot);

                        PositionMarker(dot.transform, pos);
                    }
                }
                else
                {
                    // When the path is unchanged, the marker is hidden once the agent is stopped,
                    // and then reached dots are dropped.
                    if (agent.isStopped)
                    {
                        target.SetActive(false);
                    }

                    bool stop = false;

                    // Checks start at the end of the list, nearest the hero, and stop at the first
                    // point still out of reach, so points are removed in walking order only.
                    while (dotsPositions.Count > 0 && stop == false)
                    {
                        Vector3 dotPosition = dotsPositions[dotsPositions.Count - 1];

                        if (Vector2.Distance(new Vector2(hero.position.x, hero.position.z), new Vector2(dotPosition.x, dotPosition.z)) < distanceFromDots)
                        {
                            GameObject dot = null;
                            // A point outside the maxDots window has no dot, but it is still
                            // removed from the list.
                            dotsIndexer.TryGetValue(dotPosition, out dot);
                            if (dot != null)
                            {
                                CollectDot(dot);
                                dotsIndexer.Remove(dotPosition);
                            }
                            dotsPositions.Remove(dotPosition);
                        }
                        else
                        {
                            stop = true;
                        }
                    }
                }
            }
            else
            {
                CollectAllDots();
                target.SetActive(false);
            }
        }

        /// <summary>
        /// Adds points from from toward to, the first at distanceOverflow and then one every
        /// spacing, while the remaining length exceeds spacing. With spacing 0.5, a carry of 0.5
        /// and a 1.2 segment, points land at 0.5 and 1.0, the remaining length ends at 0.2, and the
        /// carry becomes 0.3.
        /// </summary>
        private void DrawLine(Vector3 from, Vector3 to)
        {
            float distance = Vector3.Distance(from, to);
            float overflow = distanceOverflow;


            for (;
                distance > spacing;
                distance -= spacing)
            {
                dotsPositions.Add(overflow * Vector3.Normalize(to - from) + from);
                overflow += spacing;
            }

            distanceOverflow = spacing - distance;
        }


        /// <summary>
        /// The destination marker always goes to projectorHeight. A dot takes its height from
        /// GetYAtPosition and then shows either its projector or its sprite.
        /// </summary>
        private void PositionMarker(Transform marker, Vector3 position)
        {
            float tempY;
            if (marker == target.transform)
            {
                tempY = projectorHeight;
            }
            else
            {
                tempY = GetYAtPosition(position);
                if (tempY == projectorHeight)
                {
                    projectors[marker].enabled = true;
                    sprites[marker].enabled = false;
                }
                else
                {
                    projectors[marker].enabled = false;
                    sprites[marker].enabled = true;
                }
            }

            marker.position = new Vector3(position.x, tempY, position.z);
            marker.eulerAngles = defaultRotation;
        }

        /// <summary>
        /// Casts straight down from one unit above position against the Map layer. A hit counts
        /// only when its y is exactly 0, 0.5 or 1, and it is returned raised by 0.001, so a hit at
        /// 0.5 gives 0.501.
        /// </summary>
        private float GetYAtPosition(Vector3 position)
        {
            RaycastHit hit;
            Ray ray = new Ray(position + Vector3.up, Vector3.down);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, LayerMask.GetMask("Map")))
            {
                if (hit.point.y == 0 || hit.point.y == 0.5f || hit.point.y == 1)
                {
                    return hit.point.y + 0.001f;
                }
            }

            return projectorHeight;
        }


        /// <summary>
        /// Creates amount inactive dots under dotsContainer and registers each one's Projector and
        /// SpriteRenderer. Yielding after each dot spreads the work over frames.
        /// </summary>
        private IEnumerator PopulatePool(int amount)
        {
            int i = 0;
            while (i < amount)
            {
                GameObject dot = Instantiate(dotPrefab, dotsContainer);
                projectors.Add(dot.transform, dot.GetComponent<Projector>());
                sprites.Add(dot.transform, dot.GetComponent<SpriteRenderer>());
                dot.SetActive(false);
                unusedDots.Push(dot);
                yield return 1;
                i++;
            }
        }

        /// <summary>
        /// Takes a pooled dot and activates it. When the pool is empty, it instantiates a new dot
        /// and registers it instead.
        /// </summary>
        private GameObject RequiereDot()
        {
            if (unusedDots.Count > 0)
            {
                GameObject dot = unusedDots.Pop();
                dot.SetActive(true);
                return dot;
            }
            else
            {
                GameObject dot = Instantiate(dotPrefab, dotsContainer);
                projectors.Add(dot.transform, dot.GetComponent<Projector>());
                sprites.Add(dot.transform, dot.GetComponent<SpriteRenderer>());
                return dot;
            }
        }

        /// <summary>
        /// Returns every displayed dot to the pool and forgets all positions.
        /// </summary>
        private void CollectAllDots()
        {
            foreach (var pos in dotsPositions)
            {
                if (dotsIndexer.ContainsKey(pos))
                {
                    CollectDot(dotsIndexer[pos]);
                }
            }
            dotsIndexer.Clear();
            dotsPositions.Clear();
        }

        private void CollectDot(GameObject dot)
        {
            dot.SetActive(false);
            unusedDots.Push(dot);
        }

        /// <summary>
        /// The parameter hides the marker field. Here target is the object to follow: its
        /// NavMeshAgent supplies the path, and its transform is measured against dots. heroChanged
        /// forces a rebuild on the next Update.
        /// </summary>
        public void SetNewTarget(GameObject target)
        {
            agent = target.GetComponent<NavMeshAgent>();
            hero = target.transform;

            heroChanged = true;
        }
    }
}
