/*
 * Zenject signal carrying a cost plus positive and negative callbacks.
 */
namespace BriroTia
{
	using System;
	using Zenject;

	public class ShowConvertResourcesSmallCommand : Signal<ShowConvertResourcesSmallCommand, ResourcesVO, Action, Action> { }
}
