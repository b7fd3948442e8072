/*
 * Maps a visual effect's Id and AssetResourceId to and from an IDataObject, each direction using
 * the same two keys.
 */
namespace BriroTia
{
	using Zendenor;

	public class VisualEffectVOSerializer : BaseDataSerializer<VisualEffectVO>
	{

		public VisualEffectVOSerializer()
		{
		}

		public override VisualEffectVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// A key that is missing or holds no int value reads as 0, so an empty data object
				// gives an effect with both fields 0.
				return new VisualEffectVO(data.ContainsKey("Id") && data.GetInt("Id").HasValue ? data.GetInt("Id").Value : 0, data.ContainsKey("AssetResourceId") && data.GetInt("AssetResourceId").HasValue ? data.GetInt("AssetResourceId").Value : 0);
			}
			return null;
		}

		public override IDataObject ToIDataObject(VisualEffectVO data)
		{
			IDataObject dataObject = new DataObject();
			if (data != null)
			{
				dataObject.AddInt("Id", data.Id);
				dataObject.AddInt("AssetResourceId", data.AssetResourceId);
			}
			return dataObject;
		}
	}
}
