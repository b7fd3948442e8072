/*
 * Handles picking up a tombstone: Collect disables the collider, plays the collect effect, hides
 * the visuals and fires a Soft1 collected-resources signal at the tombstone's screen position,
 * then destroys the GameObject one second later.
 */
using System;
using Zendenor;
using UnityEngine;
using UniRx;
using Zenject;

namespace BriroTia
{
    public class Tombstone : MonoBehaviour
    {
        #region dependencies

        [Inject] public ModelSignal.DisplayCollectedResourcesSignal displayCollectedResourcesSignal;

        #endregion
        
        #region script reference
        
        public Collider boxCollider;

        #endregion

        #region Components

        [SerializeField]
        private GameObject visualGroup;
        
        [SerializeField]
        private ParticleSystem onCollectEffect;

        #endregion

        public class Factory : Factory<Tombstone>
        {
        }

        public void Collect()
        {
            // Disabling the collider first stops the tombstone from being hit again while it waits
            // to be destroyed.
            boxCollider.enabled = false;
            onCollectEffect.Play();
            visualGroup.SetActive(false);
            displayCollectedResourcesSignal.Fire(ResourceType.Soft1, Camera.main.WorldToScreenPoint(transform.position));

            // AddTo(this) disposes the timer if this component is destroyed first, so Delete is
            // not called on a destroyed object.
            Observable.Timer(new TimeSpan(0, 0, 1)).Subscribe(x =>
            {
                Delete();
            }).AddTo(this);
        }

        void Delete()
        {
            Destroy(gameObject);
        }
    }
}
