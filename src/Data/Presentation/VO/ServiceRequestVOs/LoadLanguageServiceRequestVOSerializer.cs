/*
 * Maps a language-load request to and from a data object under the single string key "Language".
 * Both methods must use the same key for a round trip to work.
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
	public class LoadLanguageServiceRequestVOSerializer : BaseDataSerializer<LoadLanguageServiceRequestVO>
	{
		public LoadLanguageServiceRequestVOSerializer()
		{
		}
		public override LoadLanguageServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				string Language_result = data.GetString("Language");

				
				return new LoadLanguageServiceRequestVO(Language_result);
			}
			return null;
		}
		public override IDataObject ToIDataObject(LoadLanguageServiceRequestVO data)
		{
			IDataObject result = new DataObject();
			// A null request gives an empty data object, not null.
			if (data != null)
			{
				result.AddString("Language", data.Language);
			}
			return result;
		}
	}
}
