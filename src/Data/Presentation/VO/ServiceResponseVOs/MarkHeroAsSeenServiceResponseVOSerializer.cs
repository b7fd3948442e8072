/*
 * Maps a mark-hero-as-seen response with no fields. Any non-null data object reads as a new empty
 * response, and writing returns an empty data object even for a null response.
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
	public class MarkHeroAsSeenServiceResponseVOSerializer : BaseDataSerializer<MarkHeroAsSeenServiceResponseVO>
	{
		public MarkHeroAsSeenServiceResponseVOSerializer()
		{
		}
		public override MarkHeroAsSeenServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new MarkHeroAsSeenServiceResponseVO();
			}
			return null;
		}
		public override IDataObject ToIDataObject(MarkHeroAsSeenServiceResponseVO data)
		{
			IDataObject result = new DataObject();
			if (data != null)
			{
			}
			return result;
		}
	}
}
