/*
 * Converts GetServerEnvironmentResponseVO to and from IDataObject by nesting two child objects.
 * "ServerEnvironment" uses ServerEnvironmentVOSerializer and "Manifest" uses
 * AssetBundleManifestVOSerializer; null input reads as null.
 */
using Zendenor;

namespace BriroTia
{
	public class GetServerEnvironmentResponseVOSerializer : BaseDataSerializer<GetServerEnvironmentResponseVO>
	{
		public GetServerEnvironmentResponseVOSerializer()
		{
		}

		override public GetServerEnvironmentResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				ServerEnvironmentVO serverEnvironment = new ServerEnvironmentVOSerializer().FromIDataObject(data.GetDataObject("ServerEnvironment"));
				// The key "Manifest" must match the one written in ToIDataObject below. Renaming
				// either side alone breaks reading objects produced by the other.
				AssetBundleManifestVO manifest = new AssetBundleManifestVOSerializer().FromIDataObject(data.GetDataObject("Manifest"));


				return new GetServerEnvironmentResponseVO(serverEnvironment, manifest);
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetServerEnvironmentResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddDataObject("ServerEnvironment", new ServerEnvironmentVOSerializer().ToIDataObject(data.ServerEnvironment));
				dataObject.AddDataObject("Manifest", new AssetBundleManifestVOSerializer().ToIDataObject(data.Manifest));

			}

			return dataObject;
		}
	}
}
