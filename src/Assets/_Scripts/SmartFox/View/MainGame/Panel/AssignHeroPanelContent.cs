/*
 * Builds one selectable item per hero above level 0 for a single building slot and records which
 * hero the player picks for it. Init creates the items and starts the selection at the slot's
 * current hero. Each click goes through OnItemSelected, which can reject the pick, and then
 * Refresh redraws every item's state. OnDeactivated writes the final pick into the slot, fires the
 * assign command even if the pick did not change, and then destroys the items. Init must run
 * before any click or close, because both read currentSlot.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class AssignHeroPanelContent : BasePopupContent
    {
        [Inject]
        private HeroModel                   heroModel { get; set; }

        [Inject]
        private MapModel                    mapModel { get; set; }

        [Inject]
        private GlobalResourcesManager      resourcesManager { get; set; }

        [Inject]
        private AssignHeroToDefenseCommand  assignHeroToDefenseCommand { get; set; }

        [Inject]
        private UISignal.DisplayMessageSignal displayMessageSignal { get; set; }

        [SerializeField]
        private AssignHeroItem heroItemPrefab;

        [SerializeField]
        private Transform heroItemRoot;

        /// <summary>
        /// Created fresh by each Init call and stays null until then, which is why OnDeactivated
        /// null-checks it before tearing items down.
        /// </summary>
        private List<AssignHeroItem> items;

        /// <summary>
        /// Starts as the slot's current hero and changes only when OnItemSelected accepts a pick;
        /// OnDeactivated commits whatever value it holds at close.
        /// </summary>
        private int selectedHeroId;

        private BuildingSlot currentSlot;



        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }

        internal void Init(BuildingSlot slot)
        {
            currentSlot = slot;

            items = new List<AssignHeroItem>();

            List<UserHeroVO> list = new List<UserHeroVO>(heroModel.GetOrderedUserHeroes());

            // Seeding the selection from the slot makes the hero already on this slot show as
            // Selected on first draw.
            selectedHeroId = slot.SlotVO.HeroId;

            foreach(UserHeroVO userHero in list)
            {
                // Heroes at level 0 get no item, so they can never be picked.
                if(userHero.Level > 0)
                {
                    AssignHeroItem item = Instantiate<AssignHeroItem>(heroItemPrefab);
                    item.transform.SetParent(heroItemRoot, false);

                    items.Add(item);

                    item.HeroIcon.texture = resourcesManager.GetResourceById<Texture2D>(userHero.HeroVO.IconId);
                    item.ClassImage.texture = resourcesManager.GetResourceById<Texture2D>(userHero.HeroVO.ClassIconResourceId);

                    item.HeroId = userHero.Id;
                    item.OnSelected += OnItemSelected;

                    // The Rarity enum value is used as an index, so the heroRarityBackground array
                    // must follow the enum's order and have an entry for every rarity used.
                    item.Background.sprite = resourcesManager.AssetResources.heroRarityBackground[(int)userHero.HeroVO.Rarity];

                    item.LevelText.text = userHero.Level.ToString();
                }
            }

            Refresh();
        }

        /// <summary>
        /// Rejects a click on the hero that is already selected and a click on a hero bound to any
        /// other slot, showing a negative alert for each. Otherwise it stores the id and redraws.
        /// </summary>
        private void OnItemSelected(int      id)
        {
            if(selectedHeroId == id)
            {
                displayMessageSignal.Fire("RC_NEGATIVE_ALERT_055".ToLocalizedString(), MessageType.Negative);
                return;
            }

            // Excluding this slot's own id means the hero already on this slot does not count as
            // taken.
            bool alreadyAssigned = mapModel.Slots.Find(s => s.HeroId == id && s.Id != currentSlot.SlotVO.Id) != null;

            if(alreadyAssigned)
            {
                displayMessageSignal.Fire("RC_NEGATIVE_ALERT_056".ToLocalizedString(), MessageType.Negative);
                return;
            }

            selectedHeroId = id;

            Refresh();
        }

        /// <summary>
        /// Exactly one of the three markers is active per item: Selected when it is the pick,
        /// AlreadyAssigned when another slot holds it, and Unselected otherwise. For example, a
        /// hero on another slot that is not the pick shows only AlreadyAssigned.
        /// </summary>
        private void Refresh()
        {
            foreach(AssignHeroItem item in items)
            {
                bool alreadyAssigned = mapModel.Slots.Find(s => s.HeroId == item.HeroId && s.Id != currentSlot.SlotVO.Id) != null;

                item.AlreadyAssigned.SetActive(alreadyAssigned && item.HeroId != selectedHeroId);
                item.Selected.SetActive(item.HeroId == selectedHeroId);
                item.Unselected.SetActive(!alreadyAssigned && item.HeroId != selectedHeroId);
            }
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();

            // The local slot VO is updated before the request goes out, so the view shows the new
            // hero without waiting for a reply.
            currentSlot.SlotVO.HeroId = selectedHeroId;
            assignHeroToDefenseCommand.Fire(new AssignHeroToDefenseRequestVO(currentSlot.SlotVO.Id, selectedHeroId));


            if(items != null)
            {
                foreach(AssignHeroItem item in items)
                {
                    // Unsubscribing before Destroy keeps destroyed items from holding a handler to
                    // this panel.
                    item.OnSelected -= OnItemSelected;
                    Destroy(item.gameObject);
                }
                items.Clear();
            }
        }
    }
}
