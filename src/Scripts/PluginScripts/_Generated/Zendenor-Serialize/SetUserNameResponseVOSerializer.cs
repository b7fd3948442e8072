/*
 * Stores the one Boolean field of SetUserNameResponseVO under the key Result.
 */
namespace BriroTia
{
	using Zendenor;

	public class SetUserNameResponseVOSerializer: BaseDataSerializer<SetUserNameResponseVO>
	{
		public SetUserNameResponseVOSerializer()
		{
		}

		public override SetUserNameResponseVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				bool result;
				// A Result that is missing or holds no Boolean value reads as false, so an empty
				// object cannot be told apart from a stored false.
				if( data.ContainsKey( "Result" ) && data.GetBoolean( "Result" ).HasValue )
				{
					result = (data.GetBoolean( "Result" ).Value);
				}
				else
				{
					result = (false);
				}

				return new SetUserNameResponseVO( result );
			}


			return null;
		}

		public override IDataObject ToIDataObject(SetUserNameResponseVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddBoolean("Result", data.Result);

			}

			return result;
		}
	}
}
