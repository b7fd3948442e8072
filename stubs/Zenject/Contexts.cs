// Replacement for Zenject: MonoInstaller, the project context (one container for the run) and the scene contexts (a child container per scene).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
	public abstract class MonoInstaller : MonoBehaviour
	{
		protected DiContainer Container { get; private set; }

		public abstract void InstallBindings();

		internal void Install(DiContainer container)
		{
			Container = container;
			InstallBindings();
		}
	}

	public abstract class Context : MonoBehaviour
	{
		public List<MonoInstaller> Installers = new List<MonoInstaller>();

		public DiContainer Container { get; private set; }

		protected void Install(DiContainer parent, Transform defaultParent, Func<IEnumerable<GameObject>> roots)
		{
			Container = new DiContainer(parent) { DefaultParent = defaultParent, Roots = roots };
			var sceneObjects = roots().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true))
				.Where(b => !(b is Context) && !(b is MonoInstaller)).ToList();
			foreach (var installer in Installers)
			{
				Container.Inject(installer);
				installer.Install(Container);
			}
			Engine.PlaceholderComponentAdded += InjectPlaceholder;
			foreach (var behaviour in sceneObjects) Container.QueueForInject(behaviour);
			Container.FlushInjects();
			Container.Start();
		}

		// as the prefab's instantiation would have injected it; what the container is instantiating, it injects itself
		void InjectPlaceholder(Component component)
		{
			if (!(component is MonoBehaviour) || component.gameObject.scene != gameObject.scene || Container.Instantiating(component.transform)) return;
			try { Container.Inject(component); }
			catch (Exception e) { Debug.LogError("Zenject: could not inject " + component + ": " + e); }
		}

		protected void Start()
		{
			Container.Initialize();
		}

		protected void Update()
		{
			Container.Tick();
		}

		protected void OnDestroy()
		{
			Engine.PlaceholderComponentAdded -= InjectPlaceholder;
			Container.Dispose();
		}
	}

	[DefaultExecutionOrder(-10000)]
	public class ProjectContext : Context
	{
		/// <summary>
		/// Null until a ProjectContext wakes, so a SceneContext then builds a container with no
		/// parent; Zenject's Instance creates the project context from a Resources prefab on first
		/// access.
		/// </summary>
		public static ProjectContext Instance { get; private set; }

		void Awake()
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			Install(null, transform, () => new[] { gameObject });
		}
	}

	[DefaultExecutionOrder(-9999)]
	public class SceneContext : Context
	{
		void Awake()
		{
			var project = ProjectContext.Instance;
			Install(project != null ? project.Container : null, null, () => gameObject.scene.GetRootGameObjects());
		}
	}
}
