/*
 * Shows whether any quest is ready to claim by swapping the button's background sprite and
 * toggling a highlight. It works out the state once at injection and again each time the
 * quests-changed signal fires. The handler is attached in Initialize and detached in Dispose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;


namespace BriroTia
{
    public class QuestButtonComponent : MonoBehaviour, IInitializable, IDisposable
    {
        [SerializeField] private Sprite[] buttonSprites;
        [SerializeField] private Image background;

        [SerializeField]
        private GameObject highlightGroup;

        private QuestModel questModel;

        private UISignal.QuestsChangedSignal questsChangedSignal;

        [Inject]
        public void Constructor(QuestModel questModel, UISignal.QuestsChangedSignal questsChangedSignal)
        {
            this.questModel = questModel;
            this.questsChangedSignal = questsChangedSignal;

            // Called right after injection so the button shows the current quest state before any
            // change signal arrives.
            OnQuestsChanged();
        }

        public void Dispose()
        {
            // Removes the handler that Initialize added, so the signal stops calling into this
            // component.
            questsChangedSignal -= OnQuestsChanged;
        }

        public void Initialize()
        {
            questsChangedSignal += OnQuestsChanged;
        }

        public void OnQuestsChanged()
        {
            // The search stops at the first quest whose status is Completed; one such quest is
            // enough to mark the button ready. An empty quest list leaves it not ready.
            bool hasQuestCompleted = false;
            var quests = questModel.GetQuests();
            foreach (var quest in quests)
            {
                if(quest.Status == QuestStatus.Completed)
                {
                    hasQuestCompleted = true;
                    break;
                }
            }

            UpdateButtonState(hasQuestCompleted);
        }
    
        private void UpdateButtonState(bool isReady)
        {
            // buttonSprites needs at least two entries: index 1 for the ready state and index 0
            // otherwise.
            background.sprite = buttonSprites[isReady ? 1 : 0];
            highlightGroup.SetActive(isReady);
        }
    }
}
