/*
 * Renders 3D objects into square RenderTextures using cameras kept in two registries. Asset ids
 * map to copies of a prefab group holding a camera and a "Container" child, each placed on the x
 * axis starting at 10000 and 100 apart. String ids map to cameras registered from outside with no
 * owned object. Callers get an infos entry, call GetTexture with a size, and free it with
 * ReleaseTexture and ReleaseSystem. Both dictionaries are created on the first add, so the lookups
 * and releases check them for null.
 */
using System.Collections.Generic;
using Zenject;
using UnityEngine;

namespace BriroTia
{
    /// <summary>
    /// This is a system that generates an object in front of his up camera, and spit a RenderTexture of its camera
    /// </summary>
    public class TextureRenderSystem : MonoBehaviour
    {
        /// <summary>
        /// Container of all assets created by this system
        /// </summary>
        private Dictionary<int, TextureRenderSystemInfos> generatedSystems;
        /// <summary>
        /// Holds cameras added through RegisterCamera under string ids, and their infos have no
        /// system object.
        /// </summary>
        private Dictionary<string, TextureRenderSystemInfos> registredSystems;

        /// <summary>
        /// The object that contain the Up camera. This object need to have a Container child, where will
        /// be instanciate the shows objects 
        /// </summary>
        [SerializeField] private GameObject renderSystemGroup;
        [Inject] private GlobalResourcesManager globalResourcesManager;

        /// <summary>
        /// The x position for the next instantiated group. Each new asset system moves it by 100,
        /// so the first sits at 10000, the second at 10100 and the third at 10200. Releasing a
        /// system does not move it back.
        /// </summary>
        private int systemXPosition = 10000;

        /// <summary>
        /// Pairs a camera with the object it came from and owns at most one RenderTexture at a
        /// time.
        /// </summary>
        public class TextureRenderSystemInfos
        {
            private RenderTexture rendText;
            public Camera cam;
            public GameObject system;

            public TextureRenderSystemInfos(Camera cam, GameObject system)
            {
                this.cam = cam;
                // Disabled at construction so the camera does not render every frame until
                // GetTexture enables it. RegisterCamera therefore disables the camera it is given.
                this.cam.enabled = false;
                this.system = system;
            }

            public void ReleaseTexture()
            {
                if (this.cam != null)
                {
                    this.cam.enabled = false;
                    this.cam.targetTexture = null;
                }

                // Called even when the camera is gone. The field is cleared so that the next
                // GetTexture builds a new texture.
                Destroy(rendText);
                rendText = null;
            }

            /// <summary>
            /// Returns a square texture with side dimension and a 16-bit depth buffer, reusing the
            /// current one when its width matches. For example, GetTexture(256) twice reuses one
            /// texture, while a later GetTexture(512) destroys it and makes a 512 one. The camera
            /// also renders once immediately.
            /// </summary>
            public RenderTexture GetTexture(int dimension)
            {
                this.cam.enabled = true;
                if (rendText == null)
                {
                    rendText = new RenderTexture(dimension, dimension, 16);
                }
                else if (rendText.width != dimension)
                {
                    // ReleaseTexture also disables the camera, so after a size change the camera
                    // stays disabled and only the explicit Render below draws into the new
                    // texture.
                    ReleaseTexture();
                    rendText = new RenderTexture(dimension, dimension, 16);
                }

                cam.targetTexture = rendText;
                cam.Render();
                return rendText;
            }
        }
        
        /// <summary>
        /// Destroys the group instantiated for this asset, which includes its camera, and drops the
        /// entry. The entry's RenderTexture is not destroyed here, only in ReleaseTexture. An
        /// unknown id does nothing.
        /// </summary>
        public void ReleaseSystem(int assetId)
        {
            TextureRenderSystemInfos infos;
            if (this.generatedSystems != null && this.generatedSystems.TryGetValue(assetId, out infos))
            {
                if (infos.system != null)
                {
                    Destroy(infos.system);
                }
                this.generatedSystems.Remove(assetId);
            }
        }

        /// <summary>
        /// For registered cameras, system is null, so this only removes the entry and leaves the
        /// camera in place.
        /// </summary>
        public void ReleaseSystem(string id)
        {
            TextureRenderSystemInfos infos;
            if (this.registredSystems != null && this.registredSystems.TryGetValue(id, out infos))
            {
                if (infos.system != null)
                {
                    Destroy(infos.system);
                }
                this.registredSystems.Remove(id);
            }
        }

        public TextureRenderSystemInfos GetRenderSystem(int assetId)
        {
            TextureRenderSystemInfos infos = null;

            // An id of -1 returns null without creating anything. Any other id returns the
            // existing entry or builds a new one.
            if (assetId != -1)
            {
                if (this.generatedSystems != null && this.generatedSystems.TryGetValue(assetId, out infos))
                {
                    return infos;
                }
                else
                {
                    GameObject instanceRenderSystemGroup =
                        Instantiate(renderSystemGroup, new Vector3(systemXPosition, 0, 0), Quaternion.identity);
                    // Advanced right after use, so every new group gets its own x position 100
                    // further along.
                    systemXPosition += 100;
                    Camera renderCamera = instanceRenderSystemGroup.GetComponentInChildren<Camera>();

                    // The asset prefab is looked up by id, cloned, and placed under the group's
                    // "Container" child at its local origin. Passing false keeps its local
                    // transform values instead of its world position.
                    GameObject asset = Instantiate(globalResourcesManager.GetResourceById<GameObject>(assetId));
                    asset.transform.SetParent(instanceRenderSystemGroup.transform.Find("Container"), false);
                    asset.transform.localPosition = Vector3.zero;

                    if (this.generatedSystems == null)
                    {
                        this.generatedSystems = new Dictionary<int, TextureRenderSystemInfos>();
                    }

                    infos = new TextureRenderSystemInfos(renderCamera, instanceRenderSystemGroup);
                    // Add cannot collide here, because TryGetValue above found no entry for this
                    // id.
                    this.generatedSystems.Add(assetId, infos);
                }
            }

            return infos;
        }

        public TextureRenderSystemInfos GetRenderSystem(string id)
        {
            TextureRenderSystemInfos infos;

            if (this.registredSystems != null && this.registredSystems.TryGetValue(id, out infos))
            {
                return infos;
            }

            // Returns null for an unknown id or when no camera has been registered yet, and never
            // creates anything.
            return null;
        }

        public void RegisterCamera(string id, Camera cam)
        {
            TextureRenderSystemInfos infos = new TextureRenderSystemInfos(cam, null);

            if (this.registredSystems == null)
            {
                this.registredSystems = new Dictionary<string, TextureRenderSystemInfos>();
            }

            // Dictionary.Add throws if the id is already registered, so ReleaseSystem(id) has to
            // run before the same id is registered again.
            this.registredSystems.Add(id, infos);
        }
    }
}
