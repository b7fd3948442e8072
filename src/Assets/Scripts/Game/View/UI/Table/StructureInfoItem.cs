/*
 * Shows one mothership structure level as a clickable tile, or as a blank coming-soon tile. Init
 * fills the name, level, icon and the locked, upgradable and upgrading markers from a
 * MothershipStructureLevelVO and keeps that object. InitAsComingSoon clears the object and
 * disables the button. OnClick passes the kept object to OnClickAction, so a coming-soon tile, or
 * one with no action set, does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class StructureInfoItem : MonoBehaviour
    {
        [Inject] GlobalResourcesManager globalResourcesManager;
        [Inject] MothershipModel mothershipModel;

        [SerializeField] private BriroTiaButton mainButton;
        [SerializeField] private RawImage icon;
        [SerializeField] private RagnaUIText nameLabel;
        [SerializeField] private RagnaUIText levelLabel;
        [SerializeField] private GameObject lockedGroup;
        [SerializeField] private GameObject upgradableIcon;
        [SerializeField] private GameObject upgradingIcon;
        [SerializeField] private GameObject comingSoonGroup;

        /// <summary>
        /// Set by the owner, and called with the level object passed to the last Init.
        /// </summary>
        public Action<MothershipStructureLevelVO> OnClickAction;

        private MothershipStructureLevelVO vo;

        public BriroTiaButton MainButton
        {
            get { return mainButton; }
        }

        public void Init(int structureId, MothershipStructureLevelVO vo)
        {
            this.vo = vo;
            comingSoonGroup.SetActive(false);
            mainButton.interactable = true;
            nameLabel.text = vo.StructureTemplate.Name.ToLocalizedString();
            levelLabel.text = vo.Level.ToString();
            icon.texture = globalResourcesManager.GetResourceById<Texture2D>(vo.StructureTemplate.IconId);
            // A structureId of -1 skips the locked query and hides the locked marker. The
            // upgradable query below still runs for any id.
            lockedGroup.SetActive(structureId != -1 && mothershipModel.IsSubStructureLocked(structureId, vo.TemplateId));
            upgradableIcon.SetActive(mothershipModel.IsUpgradable(structureId, vo.TemplateId));
            upgradingIcon.SetActive(vo.Status == MothershipStructureStatus.Upgrading);
        }

        public void InitAsComingSoon()
        {
            vo = null;
            comingSoonGroup.SetActive(true);
            mainButton.interactable = false;
            nameLabel.text = string.Empty;
            levelLabel.text = string.Empty;
            lockedGroup.SetActive(false);
            upgradableIcon.SetActive(false);
            upgradingIcon.SetActive(false);
        }

        public void OnClick()
        {
            if (vo != null && OnClickAction != null)
            {
                OnClickAction(vo);
            }
        }

        private void OnDestroy()
        {
            // Clearing the delegate drops this object's reference to the handler and to whatever
            // the handler captured.
            OnClickAction = null;
        }

        public class Factory : Factory<StructureInfoItem>
        { }
    }
}
