/*
 * Draws a label over a mothership structure with its level, an upgradable icon, an upgrade
 * countdown or a claim icon. Init sets the structure to follow, and Refresh stores its level
 * record. LateUpdate recomputes the upgrade state every frame against server time, so the
 * countdown ticks without further Refresh calls. It also moves the label to the structure's screen
 * point.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class StructureStatusInfosComponent : MonoBehaviour
    {
        [Inject] private ServerModel serverModel;

        [SerializeField] private RagnaUIText levelLabel;
        [SerializeField] private RagnaUIText timerLabel;
        [SerializeField] private GameObject levelGroup;
        [SerializeField] private GameObject upgradableIcon;
        [SerializeField] private GameObject upgradingGroup;
        [SerializeField] private GameObject claimIcon;
        [SerializeField] private Vector3 worldOffset = new Vector3(0f, 2f, 0f);

        private MothershipStructureRenderer structureRenderer;
        private MothershipStructureLevelVO levelVO;

        public void Init(MothershipStructureRenderer structureRenderer)
        {
            this.structureRenderer = structureRenderer;
        }

        public void Refresh(MothershipStructureLevelVO levelVO, bool isUpgradable)
        {
            this.levelVO = levelVO;
            // A level of 0 hides the whole level group, but the label text is still written.
            levelGroup.SetActive(levelVO.Level > 0);
            levelLabel.text = levelVO.Level.ToString();
            // The upgradable icon stays hidden during an upgrade, even if the caller passes true.
            upgradableIcon.SetActive(isUpgradable && levelVO.Status != MothershipStructureStatus.Upgrading);
            UpdateUpgradeStatus();
        }

        private void LateUpdate()
        {
            // Until Refresh has run there is no level record, so the status is left alone.
            if (levelVO != null)
            {
                UpdateUpgradeStatus();
            }
            if (structureRenderer != null && Camera.main != null)
            {
                // WorldToScreenPoint gives pixel coordinates for the point worldOffset above the
                // structure. With the default offset, that is 2 units above it.
                transform.position = Camera.main.WorldToScreenPoint(structureRenderer.transform.position + worldOffset);
            }
        }

        private void UpdateUpgradeStatus()
        {
            // Remaining seconds are the end time minus server UTC. Example: end 1000 and now 940
            // give 60, so the timer shows; at 0 or less the claim icon replaces it.
            int remainingTime = levelVO.EndUpgradeTime - serverModel.UTCTime.Value;
            bool isUpgrading = levelVO.Status == MothershipStructureStatus.Upgrading;
            upgradingGroup.SetActive(isUpgrading && remainingTime > 0);
            claimIcon.SetActive(isUpgrading && remainingTime <= 0);
            if (isUpgrading && remainingTime > 0)
            {
                timerLabel.text = remainingTime.ToTimeString();
            }
        }

        public class Factory : Factory<StructureStatusInfosComponent>
        { }
    }
}
