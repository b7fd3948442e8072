/*
 * A component with no fields or methods of its own.
 */
using UnityEngine;

namespace BriroTia
{
    public class AxeRotator : MonoBehaviour
    {
    }
}
