/*
 * Holds one language's code, version and key-to-text map, filled from JSON by LitJson.
 */
using System;
using System.Collections.Generic;

namespace BriroTia
{
	public class LanguageModel
	{
		public LanguageModel() {

		}
		
		public string Language { get; set; }
		public int Version { get; set; }
		public Dictionary<string,string> Strings { get; set; }
		
	}
}
