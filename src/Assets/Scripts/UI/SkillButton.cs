/*
 * A component with no behaviour of its own, plus a Zenject factory type that creates it.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class SkillButton : MonoBehaviour
    {
        public class Factory : Factory<SkillButton> { }
    }
}
