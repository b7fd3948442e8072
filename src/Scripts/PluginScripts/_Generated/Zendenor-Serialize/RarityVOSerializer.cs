/*
 * Converts RarityVO to and from IDataObject. Id falls back to 0 when absent, while Name and
 * HexColor pass through the string getter and setter under the same keys.
 */
namespace BriroTia
{
	using Zendenor;

	public class RarityVOSerializer: BaseDataSerializer<RarityVO>
	{
		public RarityVOSerializer()
		{
		}

		public override RarityVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				int id;
				if( data.ContainsKey( "Id" ) && data.GetInt( "Id" ).HasValue )
				{
					id = (data.GetInt( "Id" ).Value);
				}
				else
				{
					id = (0);
				}

				// The strings have no default. The getter's result for a missing key is passed on
				// unchanged.
				string name = data.GetString( "Name" );
				string hexColor = data.GetString( "HexColor" );

				return new RarityVO( id,
									   name,
									   hexColor );
			}


			return null;
		}

		public override IDataObject ToIDataObject(RarityVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddInt("Id", data.Id);
				result.AddString("Name", data.Name);
				result.AddString("HexColor", data.HexColor);

			}

			return result;
		}
	}
}
