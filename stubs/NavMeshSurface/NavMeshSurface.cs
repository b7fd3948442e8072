// Stand-in for NavMeshComponents' NavMeshSurface (UnityEngine.AI): agents here walk straight to their destination,
// so a surface has no mesh to bake.
namespace UnityEngine.AI
{
    public class NavMeshSurface : MonoBehaviour
    {
        /// <summary>
        /// Bakes nothing here; the real component builds a NavMesh from the scene.
        /// </summary>
        public void BuildNavMesh() { }
    }
}
