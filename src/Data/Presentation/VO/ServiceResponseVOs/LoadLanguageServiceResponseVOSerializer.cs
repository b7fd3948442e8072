/*
 * Maps a language-load response holding one string, "LanguageFile", to and from a data object. A
 * null response is written as an empty object, and a null input is read as null.
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
	public class LoadLanguageServiceResponseVOSerializer : BaseDataSerializer<LoadLanguageServiceResponseVO>
	{
		public LoadLanguageServiceResponseVOSerializer()
		{
		}
		public override LoadLanguageServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				string LanguageFile_result = data.GetString("LanguageFile");

				
				return new LoadLanguageServiceResponseVO(LanguageFile_result);
			}
			return null;
		}
		public override IDataObject ToIDataObject(LoadLanguageServiceResponseVO data)
		{
			IDataObject result = new DataObject();
			if (data != null)
			{
				result.AddString("LanguageFile", data.LanguageFile);
			}
			return result;
		}
	}
}
