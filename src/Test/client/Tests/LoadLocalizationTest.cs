/*
 * Fires the init-language command and waits, within timeout, for the language-ready signal. The
 * handler only detaches itself and ends the wait, so the test consists of receiving the signal in
 * time; no content of the loaded language is checked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia.Tests
{
	public class LoadLocalizationTest : MonoBehaviour
	{
		[Inject]
		private InitLanguageCommand initLanguageCommand;
		[Inject]
		private ModelSignal.LanguageReadySignal languageReadySignal;
		
		private bool isLoaded;
		private TestsManager testsManager;
		
		[SerializeField]
		private float timeout = 3f;
		
		public void OnLanguageLoaded()
		{
			languageReadySignal -= OnLanguageLoaded;
			isLoaded = true;
		}

		[RagnaTest]
		public IEnumerator LoadLanguage(TestsManager testsManagerInstance)
		{
			languageReadySignal += OnLanguageLoaded;
			testsManager = testsManagerInstance;
			isLoaded = false;
			float t = 0;
			
			initLanguageCommand.Fire();
			while (!isLoaded)
			{
				yield return null;
				t = t + Time.deltaTime;
				testsManager.Assert(t < timeout, "Language loading timeout");
			}
		}
	}	
}
