// Replacement for Zenject: injection attributes and the life-cycle interfaces.
using System;

namespace Zenject
{
	/// <summary>
	/// Parameters cannot carry this attribute here, unlike Zenject's.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor)]
	public class InjectAttribute : Attribute
	{
		public object Id { get; set; }
	}

	public interface IInitializable
	{
		void Initialize();
	}

	public interface ITickable
	{
		void Tick();
	}
}
