/*
 * Fetches a language file. On success it loads the text into Language before firing
 * LanguageReadySignal, so listeners to that signal find the strings already in place.
 */
using Zenject;

namespace BriroTia
{
	public class LoadLanguageCommand : BaseServiceSignal<LoadLanguageCommand,LoadLanguageServiceRequestVO>
	{
	}
	
	public class LoadLanguageCommandHandler : BaseServiceCommandHandler<LoadLanguageServiceRequestVOSerializer, LoadLanguageServiceRequestVO, LoadLanguageServiceResponseVOSerializer, LoadLanguageServiceResponseVO>
	{
		[Inject] private ModelSignal.LanguageReadySignal languageReadySignalTrigger;

		public LoadLanguageCommandHandler ()
		{
			serviceId = "LoadLanguage";
		}
		
		override protected void DoSuccess(LoadLanguageServiceResponseVO data)
		{
			Language.InitFromString(data.LanguageFile);
			languageReadySignalTrigger.Fire();
		}
	}
}
