/*
 * Carries a single Name string under the key Name. Reading passes the getter's result to the
 * constructor with no default, and a null data object writes as an empty DataObject.
 */
namespace BriroTia
{
	using Zendenor;

	public class SetUserNameRequestVOSerializer: BaseDataSerializer<SetUserNameRequestVO>
	{
		public SetUserNameRequestVOSerializer()
		{
		}

		public override SetUserNameRequestVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				string name = data.GetString("Name");

				return new SetUserNameRequestVO( name );
			}


			return null;
		}

		public override IDataObject ToIDataObject(SetUserNameRequestVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddString("Name", data.Name);

			}

			return result;
		}
	}
}
