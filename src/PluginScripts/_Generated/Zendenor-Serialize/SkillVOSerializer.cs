/*
 * Maps SkillVO to and from IDataObject. Ints, booleans and the Type enum default to 0 or false
 * when a key is missing or has no value. Strings and the int and string lists are taken straight
 * from their getters with no fallback. The enum is stored as its int value in both directions.
 * Writing emits every property under the key that reading looks for, so edit both methods together
 * when a field is added or renamed.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zendenor;

	public class SkillVOSerializer: BaseDataSerializer<SkillVO>
	{
		public SkillVOSerializer()
		{
		}

		public override SkillVO FromIDataObject(IDataObject data)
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

				// There is no ContainsKey guard here. Whatever GetString returns for an absent key
				// is passed on unchanged, and Description and Icon behave the same way.
				string name = data.GetString( "Name" );
				string description = data.GetString( "Description" );

				SkillType type;
				int typeInt;
				if( data.ContainsKey( "Type" ) && data.GetInt( "Type" ).HasValue )
				{
					typeInt = (data.GetInt( "Type" ).Value);
				}
				else
				{
					typeInt = (0);
				}
				// The cast does not check range. A stored 7 becomes (SkillType)7 even if no member
				// has that value, and a missing key becomes (SkillType)0.
				type = (SkillType) typeInt;

				int prefabAssetId;
				if( data.ContainsKey( "PrefabAssetId" ) && data.GetInt( "PrefabAssetId" ).HasValue )
				{
					prefabAssetId = (data.GetInt( "PrefabAssetId" ).Value);
				}
				else
				{
					prefabAssetId = (0);
				}

				string icon = data.GetString( "Icon" );
				List<string> detectionTags = data.GetStringList("DetectionTags");
				List<string> detectableTags = data.GetStringList("DetectableTags");

				int onSkillEffectId;
				if( data.ContainsKey( "OnSkillEffectId" ) && data.GetInt( "OnSkillEffectId" ).HasValue )
				{
					onSkillEffectId = (data.GetInt( "OnSkillEffectId" ).Value);
				}
				else
				{
					onSkillEffectId = (0);
				}

				int iconId;
				if( data.ContainsKey( "IconId" ) && data.GetInt( "IconId" ).HasValue )
				{
					iconId = (data.GetInt( "IconId" ).Value);
				}
				else
				{
					iconId = (0);
				}

				// Like the two string lists above, this has no default. The constructor receives
				// whatever GetIntList returns.
				List<int> OnAdditionalSkillEffectId = data.GetIntList("OnAdditionalSkillEffectId");

				bool followParent;
				if( data.ContainsKey( "FollowParent" ) && data.GetBoolean( "FollowParent" ).HasValue )
				{
					followParent = (data.GetBoolean( "FollowParent" ).Value);
				}
				else
				{
					followParent = (false);
				}

				bool doTransfertSkill;
				if( data.ContainsKey( "DoTransfertSkill" ) && data.GetBoolean( "DoTransfertSkill" ).HasValue )
				{
					doTransfertSkill = (data.GetBoolean( "DoTransfertSkill" ).Value);
				}
				else
				{
					doTransfertSkill = (false);
				}

				// The arguments are positional, and several share the type int or string. Swapping
				// two of them would compile and silently mix up fields.
				return new SkillVO( id,
									name,
									description,
									type,
									prefabAssetId,
									icon,
									detectionTags,
									detectableTags,
									onSkillEffectId,
									iconId,
									OnAdditionalSkillEffectId,
									followParent,
									doTransfertSkill );
			}


			return null;
		}

		public override IDataObject ToIDataObject(SkillVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddInt("Id", data.Id);
				result.AddString("Name", data.Name);
				result.AddString("Description", data.Description);
				result.AddInt("Type", (int)data.Type);
				result.AddInt("PrefabAssetId", data.PrefabAssetId);
				result.AddString("Icon", data.Icon);
				result.AddStringList("DetectionTags", data.DetectionTags);
				result.AddStringList("DetectableTags", data.DetectableTags);
				result.AddInt("OnSkillEffectId", data.OnSkillEffectId);
				result.AddInt("IconId", data.IconId);
				result.AddIntList("OnAdditionalSkillEffectId", data.OnAdditionalSkillEffectId);
				result.AddBoolean("FollowParent", data.FollowParent);
				result.AddBoolean("DoTransfertSkill", data.DoTransfertSkill);

			}

			return result;
		}
	}
}
