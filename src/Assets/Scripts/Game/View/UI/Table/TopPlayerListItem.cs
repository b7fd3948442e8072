/*
 * A Unity component that declares no fields or methods of its own.
 */
using UnityEngine;

namespace BriroTia
{
    public class TopPlayerListItem : MonoBehaviour
    {
    }
}
