/*
 * Holds the active language's strings in one static dictionary that every caller shares.
 * InitFromString replaces it from JSON. Get returns the stored string, or the key wrapped in
 * hashes when it is missing, so "title" gives "#title#".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace BriroTia
{
	public class Language
	{

        private static IDictionary<string, string> languageDictionary = null;

		public Language()
		{

		}

		public static void InitFromString(string jsonText)
		{
			LanguageModel lm = LitJson.JsonMapper.ToObject<LanguageModel>(jsonText);
			languageDictionary = new Dictionary<string, string>(lm.Strings);
		}

		public static string Get(string key)
		{
			string value;
			if(languageDictionary != null && languageDictionary.TryGetValue(key, out value))
            {
				return value;
            }

			return "#"+key+"#";
		}
        

    }
}
