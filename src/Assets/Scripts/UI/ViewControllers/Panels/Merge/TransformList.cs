/*
 * A component that holds a serialized, publicly readable list of Transforms.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BriroTia
{
    public class TransformList : MonoBehaviour
    {
        public List<Transform> transformList;
    }
}
