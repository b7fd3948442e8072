/*
 * Runs the crate opening animation and holds the scene references that are used to present the
 * rewards. Init shows this object, instantiates a crate prefab under animationContainer, enables
 * the prefab's Animator after a delay, and hooks every OnEnterBehaviourState on it so that
 * entering the states named Open and Bump calls the matching public callbacks. Tap drives the
 * animator through its Tap trigger and End through its End bool. Clear also runs whenever the
 * object is disabled; it destroys the crate instance and drops both callbacks, so they have to be
 * set again after the object has been disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class OpenCrateController : MonoBehaviour
    {
        /// <summary>
        /// Called when the crate's animator enters its Open state; null means nothing is called.
        /// </summary>
        public Action Open;
        /// <summary>
        /// Called when the animator enters its Bump state.
        /// </summary>
        public Action Bump;

        [SerializeField] Transform animationContainer;

        [Header("Card animation settings")]
        [SerializeField] Transform     card;
        [SerializeField] MeshRenderer  cardRenderer;
        [SerializeField] MeshRenderer  cardFront;
        [SerializeField] Vector3       cardOpenPos;
        [SerializeField] Vector3       cardEndPos;
        [SerializeField] Vector3       cardStartScale;
        [SerializeField] Vector3       cardStartRotation;
        [SerializeField] Vector3       cardEndRotation;
        /// <summary>
        /// Indexed by rarity in UpdateRarityEffect: 0 Common, 1 Rare, 2 Epic, 3 Legendary.
        /// </summary>
        [SerializeField] List<ParticleSystem> rarityParticleSystemList;

        [SerializeField] public Transform      rewardScreen;
        [SerializeField] public Transform      recapRewardScreen;


        [Header("Miscellaneous")] [SerializeField] public GameObject    messageGroup;
        [SerializeField] public RagnaUIText        messageLabel;
        [SerializeField] public RagnaUIText        cardCountLabel;
        [SerializeField] public RectTransform      cards;

        [Header("Recap")] [SerializeField] public List<HorizontalLayoutGroup> horizontalLayoutGroupList;

        [Header("Hero group")]
        [SerializeField] public RectTransform    heroGroup;
        [SerializeField] public RectTransform    heroGroupIcon;
        [SerializeField] public RectTransform    heroGroupFooter;
        [SerializeField] public RectTransform    heroGroupLevel;
        [SerializeField] public RectTransform    heroGroupNameBox;
        [SerializeField] public RectTransform    heroGroupQuantityBox;
        [SerializeField] public RagnaUIText      heroNameLabel;
        [SerializeField] public RagnaUIText      heroTypeLabel;
        [SerializeField] public RagnaUIText      heroRarityLabel;
        [SerializeField] public RagnaUIText      rewardAmountLabel;
        [SerializeField] public GameObject       heroLevelGroup;
        [SerializeField] public RagnaUIText      heroLevelLabel;
        [SerializeField] public Slider           promoteSlider;
        [SerializeField] public RagnaUIText      promoteLabel;
        [SerializeField] public RawImage         heroIcon;
        [SerializeField] public Image            promoteSliderFill;
        [SerializeField] public Image            promoteIcon;
        [SerializeField] public Image            heroRarityBox;
        [SerializeField] public Image            valueRarityBox;
        [SerializeField] public GameObject       isNewHero;

        [Header("Currency group")]
        [SerializeField] public RectTransform    currencyGroup;
        [SerializeField] public RectTransform    currencyGroupIcon;
        [SerializeField] public RectTransform    currencyGroupFooter;
        [SerializeField] public RectTransform    currencyGroupNameBox;
        [SerializeField] public RectTransform    currencyGroupQuantityBox;
        [SerializeField] public RagnaUIText      currencyNameLabel;
        [SerializeField] public RagnaUIText      currencyRewardAmountLabel;
        [SerializeField] public Slider           currencySlider;
        [SerializeField] public RagnaUIText      currencyLabel;
        [SerializeField] public RawImage         currencyIcon;
        [SerializeField] public Image            currencySliderFill;
        [SerializeField] public Image            currencySliderIcon;

        private          Animator animator;

        /// <summary>
        /// Seconds between Init and enabling the crate's Animator.
        /// </summary>
        [SerializeField] private float delayBeforeCrateFall = 0.5f;

        /// <summary>
        /// Read-only access to the serialized card references and poses.
        /// </summary>
        public Transform Card
        {
            get
            {
                return this.card;
            }
        }

        public Vector3 CardOpenPos
        {
            get
            {
                return this.cardOpenPos;
            }
        }

        public Vector3 CardEndPos
        {
            get
            {
                return this.cardEndPos;
            }
        }

        public Vector3 CardStartScale
        {
            get
            {
                return this.cardStartScale;
            }
        }

        public Vector3 CardStartRotation
        {
            get
            {
                return this.cardStartRotation;
            }
        }

        public Vector3 CardEndRotation
        {
            get
            {
                return this.cardEndRotation;
            }
        }

        public MeshRenderer CardFront
        {
            get
            {
                return this.cardFront;
            }
        }

        public MeshRenderer CardRenderer
        {
            get
            {
                return this.cardRenderer;
            }
        }

        void Awake()
        {
            // Starts hidden; Init is what shows it.
            this.gameObject.SetActive(false);
        }

        void OnDisable()
        {
            Clear();
        }

        public void Clear()
        {
            // Destroys the whole crate instance, since the animator sits on its root. The null
            // check covers a controller that has not been given a crate.
            if (this.animator != null)
                GameObject.Destroy(this.animator.gameObject);
            Open = null;
            Bump = null;
        }

        public void Init(GameObject cratePrefab)
        {
            // Activation comes first because Unity does not start coroutines on an inactive
            // GameObject.
            this.gameObject.SetActive(true);

            var crateInstance = GameObject.Instantiate(cratePrefab, animationContainer);
            animator = crateInstance.GetComponent<Animator>();

            StartCoroutine(ActivatAnimatorAfterDelay());

            // Every state behaviour of the new crate reports its state entries to OnStateEnter.
            var stateEvents = animator.GetBehaviours<OnEnterBehaviourState>();
            foreach (var ownEnterBehaviourState in stateEvents)
                ownEnterBehaviourState.OnStateEnterAction += OnStateEnter;
        }

        /// <summary>
        /// Waits delayBeforeCrateFall seconds (0.5 unless set in the inspector) before enabling the
        /// Animator. Deactivating this object stops the coroutine.
        /// </summary>
        IEnumerator ActivatAnimatorAfterDelay()
        {
            yield return new WaitForSeconds(delayBeforeCrateFall);
            animator.enabled = true;
        }

        void OnStateEnter(string name)
        {
            // Only the Open and Bump state names are acted on, and only when a callback is set;
            // other names are ignored.
            if (name == "Open" && Open != null)
            {
                Open();
            }
            else if (name == "Bump" && Bump != null)
            {
                Bump();
            }
        }

        public void Tap()
        {
            if (this.animator != null)
            {
                // Does nothing before Init has created the animator.
                animator.SetTrigger("Tap");
            }
        }

        public void End()
        {
            // Unlike Tap, this has no null check, so Init must have been called first.
            this.animator.SetBool("End", true);
        }

        public void UpdateRarityEffect(HeroRarity rarity)
        {
            if (rarityParticleSystemList != null)
            {
                // Every effect is stopped and cleared first, so at most one rarity effect plays. A
                // rarity outside the four listed leaves all effects stopped, and a null list skips
                // everything.
                foreach (var system in rarityParticleSystemList)
                {
                    system.Stop();
                    system.Clear();
                }
                
                switch (rarity)
                {
                    case HeroRarity.Common:
                        rarityParticleSystemList[0].Play();
                        break;
                    case HeroRarity.Rare:
                        rarityParticleSystemList[1].Play();
                        break;
                    case HeroRarity.Epic:
                        rarityParticleSystemList[2].Play();
                        break;
                    case HeroRarity.Legendary:
                        rarityParticleSystemList[3].Play();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
