/*
 * Shows a shield mesh around the item and animates the mesh material's _Alpha with DOTween. A hit
 * tweens alpha to 0.4. Shield destruction sets it to 0.8, fades it to 0, and then hides the mesh.
 */
using DG.Tweening;
using UnityEngine;

namespace BriroTia
{
    public class ShieldEffectComponent : BriroTiaBaseItemComponent
    {
        public GameObject ShieldPrefab;

        GameObject shieldInstance;

        ShieldComponent defensiveComponent;

        Material shieldMaterial;

        private void Start()
        {
            defensiveComponent = GetCachedItemComponent<ShieldComponent>();
            // Nothing is created or hooked if the component is inactive at Start or if no
            // ShieldComponent exists.
            if (isActive && defensiveComponent != null)
            {
                shieldInstance = Instantiate(ShieldPrefab, transform);
                // Renderer.material gives this instance its own material copy, so its tweens do
                // not touch other shields.
                shieldMaterial = shieldInstance.GetComponent<MeshRenderer>().material;
                defensiveComponent.OnDestroyedShield += OnShieldDestroy;
                defensiveComponent.OnAttackedShield += OnShieldDamage;
            }
        }

        void OnShieldDamage(object sender, Zendenor.DefensiveComponentEventArgs e)
        {
            // Stops any running tween on the material before starting the new one.
            DOTween.Kill(shieldMaterial, false);
            shieldMaterial.DOFloat(0.4f, "_Alpha", 0.3f).SetLoops(1, LoopType.Yoyo);
        }

        void OnShieldDestroy(object sender, System.EventArgs e)
        {
            defensiveComponent.OnDestroyedShield -= OnShieldDestroy;
            DOTween.Kill(shieldMaterial, false);
            shieldMaterial.SetFloat("_Alpha", 0.8f);
            shieldMaterial.DOFloat(0, "_Alpha", 0.3f).OnComplete(() =>
            {
                shieldInstance.SetActive(false);
            });
        }
    }
}
