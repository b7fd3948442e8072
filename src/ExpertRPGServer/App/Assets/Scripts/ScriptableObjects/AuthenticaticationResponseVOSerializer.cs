/*
 * Serializes the authentication reply, which holds a user id string and two flags. The flags say
 * whether an update is needed and whether maintenance is on.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class AuthenticaticationResponseVOSerializer : BaseDataSerializer<AuthenticaticationResponseVO>
	{
		public override AuthenticaticationResponseVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				string UserId = data.GetString ("UserId");
				// Both flags default to false when missing or null, so a payload without them
				// reads as no update needed and no maintenance.
				bool IsUpdateNeeded = (data.ContainsKey ("IsUpdateNeeded") && data.GetBoolean ("IsUpdateNeeded") != null) ? data.GetBoolean ("IsUpdateNeeded").Value : false;
				bool IsMaintenance = (data.ContainsKey ("IsMaintenance") && data.GetBoolean ("IsMaintenance") != null) ? data.GetBoolean ("IsMaintenance").Value : false;
				return new AuthenticaticationResponseVO (UserId, IsUpdateNeeded, IsMaintenance);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (AuthenticaticationResponseVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				// For a non-null reply all three keys are always written, whatever their values.
				dataObject.AddString ("UserId", data.UserId);
				dataObject.AddBoolean ("IsUpdateNeeded", data.IsUpdateNeeded);
				dataObject.AddBoolean ("IsMaintenance", data.IsMaintenance);
			}

			return dataObject;
		}
	}
}
