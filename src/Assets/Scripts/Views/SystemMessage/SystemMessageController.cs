/*
 * Shows short coloured feedback messages and forwards quest-progress displays, driven by injected
 * UI signals. Each message is a copy of an inactive template, placed under the template's parent
 * and stacked above it. It stays in a list until its fade completes, and then the oldest entry is
 * removed and destroyed.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using UnityEngine;
	using Zenject;

	public class SystemMessageController : MonoBehaviour
	{
		[Inject] private UISignal.DisplayMessageSignal displayMessageSignal;
		[Inject] private UISignal.DisplayQuestProgressSignal displayQuestProgressSignal;
		[Inject] private AudioManager audioManager;

		[SerializeField] private QuestProgress questProgress;
		[SerializeField] private SystemMessage systemMessagePrefab;
		public Color positiveColor;
		public Color negativeColor;

		private List<SystemMessage> messagesList;

		/// <summary>
		/// Zenject calls this after field injection; OnDestroy removes the same handlers.
		/// </summary>
		[Inject]
		private void Init()
		{
			displayMessageSignal += OnDisplayMessage;
			displayQuestProgressSignal += OnDisplayQuestProgress;
		}

		private void OnDestroy()
		{
			displayMessageSignal -= OnDisplayMessage;
			displayQuestProgressSignal -= OnDisplayQuestProgress;
		}

		private void Start()
		{
			// Keeps the controller and its messages alive across scene loads.
			Object.DontDestroyOnLoad(this.gameObject);
			this.systemMessagePrefab.gameObject.SetActive(false);
			this.messagesList = new List<SystemMessage>();
		}

		private void OnDisplayMessage(string message, MessageType type)
		{
			DisplayMessage(message, (type == MessageType.Positive));
		}

		private void DisplayMessage(string text, bool isPositive)
		{
			Color feedbackTextColor = (isPositive) ? this.positiveColor : this.negativeColor;
			// The template is inactive, so each copy starts hidden until Setup has run.
			GameObject newMessage = Instantiate(this.systemMessagePrefab.gameObject);
			if (newMessage != null)
			{
				audioManager.PlaySound(isPositive ? AudioList.PositiveFeedback : AudioList.NegativeFeedback);
				SystemMessage systemMessage = newMessage.GetComponent<SystemMessage>();
				systemMessage.Setup(text, feedbackTextColor, isPositive);
				systemMessage.gameObject.SetActive(true);
				systemMessage.transform.SetParent(this.systemMessagePrefab.transform.parent, false);

				this.messagesList.Add(systemMessage);
				int j = 0;
				foreach (SystemMessage item in messagesList)
				{
					// Older messages sit higher; e.g. with three messages the offsets above the
					// template are 390, 260 and 130, newest lowest.
					item.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, this.systemMessagePrefab.GetComponent<RectTransform>().anchoredPosition.y + 130 * (messagesList.Count - j));
					j++;
				}
				
				systemMessage.FadeComplete += OnHideComplete;
				systemMessage.Play();
			}
		}

		private void OnHideComplete()
		{
			// Assumes fades end in creation order: whichever message finishes, the first list
			// entry is the one removed.
			this.messagesList[0].FadeComplete -= OnHideComplete;
			SystemMessage oldestMessage = this.messagesList[0];
			this.messagesList.RemoveAt(0);

			Destroy(oldestMessage.gameObject);
		}

		private void OnDisplayQuestProgress(QuestProgressVO questProgressVO, float initialProgressvalue)
		{
			this.questProgress.Display(questProgressVO, initialProgressvalue);
		}
	}
}
