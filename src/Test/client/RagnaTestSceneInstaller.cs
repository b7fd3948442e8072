/*
 * Zenject installer for the test scene that declares seven command signals and routes each one to
 * a handler's Execute method. InstallBindings runs the model, signal and manager steps in that
 * order. The model and manager steps bind nothing, so every binding comes from BindSignals.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;

namespace BriroTia.Tests
{
	public class RagnaTestSceneInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			BindModels();
			BindSignals();
			BindManager ();
		}

		private void BindManager()
		{
		}

		private void BindSignals()
		{
			// Each signal is declared before it is bound. The two-type-argument form binds a
			// signal that carries a request VO, and AsSingle makes the container create one shared
			// handler instance for all fires.
			Container.DeclareSignal<GetServerEnvironmentCommand>();
			Container.BindSignal<GetServerEnvironmentRequestVO, GetServerEnvironmentCommand>()
				.To<GetServerEnvironmentCommandHandler>(x => x.Execute).AsSingle();

			Container.DeclareSignal<InitLanguageCommand>();
			// This signal carries no parameter, so its handler's Execute takes none.
			Container.BindSignal<InitLanguageCommand>()
				.To<InitLanguageCommandHandler>(x => x.Execute).AsSingle();

			Container.DeclareSignal<LoadLanguageCommand>();
			Container.BindSignal<LoadLanguageServiceRequestVO, LoadLanguageCommand>()
				.To<LoadLanguageCommandHandler>(x => x.Execute).AsSingle();
			
			Container.DeclareSignal<GetServerDataCommand>();
			Container.BindSignal<GetServerDataRequestVO, GetServerDataCommand>()
			.To<GetServerDataCommandHandler>(x => x.Execute).AsSingle();
			
			Container.DeclareSignal<LoadGameDataCommand>();
			Container.BindSignal<LoadGameDataServiceRequestVO, LoadGameDataCommand>()
			.To<LoadGameDataCommandHandler>(x => x.Execute).AsSingle();	
			
			Container.DeclareSignal<GetMothershipDataCommand>();
			Container.BindSignal<GetMothershipDataRequestVO, GetMothershipDataCommand>()
				.To<GetMothershipDataCommandHandler>(x => x.Execute).AsSingle();	

			Container.DeclareSignal<GetUserDataCommand>();
			Container.BindSignal<GetUserDataRequestVO, GetUserDataCommand>()
			.To<GetUserDataCommandHandler>(x => x.Execute).AsSingle();	
		}

		private void BindModels()
		{
		}
	}
}
