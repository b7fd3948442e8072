/*
 * Gathers scene name strings as compile-time constants, so callers share one spelling of each
 * name.
 */
using UnityEngine;

namespace BriroTia
{
	public class SceneList 
	{
		public const string COMBAT 		= "Combat";
		public const string LOADING 	= "Loading";
		public const string PRELOADING 	= "Preloading";
		public const string GAME		= "Game";
		public const string SEASON_END	= "SeasonEnd";
	}
}
