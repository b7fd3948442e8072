/*
 * Maps a ProjectileVO to and from an IDataObject, with six ids that default to 0 when absent and
 * one optional shield effect id that keeps its absence as null.
 */
using Zendenor;

namespace BriroTia
{
    public class ProjectileVOSerializer : BaseDataSerializer<ProjectileVO>
    {
        public ProjectileVOSerializer() : base() {}

        public override ProjectileVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            // For example, an object holding only PrefabAssetId 12 reads as Id 0, PrefabAssetId 12
            // and every other required id 0.
            int l_Id = (data.ContainsKey("Id") && data.GetInt("Id").HasValue) ? data.GetInt("Id").Value : 0;
			int l_PrefabAssetId = (data.ContainsKey("PrefabAssetId") && data.GetInt("PrefabAssetId").HasValue) ? data.GetInt("PrefabAssetId").Value : 0;
			int l_ValueObjectId = (data.ContainsKey("ValueObjectId") && data.GetInt("ValueObjectId").HasValue) ? data.GetInt("ValueObjectId").Value : 0;
			int l_OnAttackEffectId = (data.ContainsKey("OnAttackEffectId") && data.GetInt("OnAttackEffectId").HasValue) ? data.GetInt("OnAttackEffectId").Value : 0;
			int l_TrailEffectId = (data.ContainsKey("TrailEffectId") && data.GetInt("TrailEffectId").HasValue) ? data.GetInt("TrailEffectId").Value : 0;
			int l_OnDamageEffectId = (data.ContainsKey("OnDamageEffectId") && data.GetInt("OnDamageEffectId").HasValue) ? data.GetInt("OnDamageEffectId").Value : 0;
			// Only the key's presence is checked and GetInt's nullable result is kept as is, so a
			// missing key gives null rather than 0 and callers can tell no shield effect apart
			// from id 0.
			int? l_OnAttackShieldEffectId = data.ContainsKey("OnAttackShieldEffectId") ? data.GetInt("OnAttackShieldEffectId") : null;
			return new ProjectileVO (l_Id, l_PrefabAssetId, l_ValueObjectId, l_OnAttackEffectId, l_TrailEffectId, l_OnDamageEffectId, l_OnAttackShieldEffectId);
        }

        public override IDataObject ToIDataObject(ProjectileVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				l_DataObject.AddInt ("Id", data.Id);
				l_DataObject.AddInt ("PrefabAssetId", data.PrefabAssetId);
				l_DataObject.AddInt ("ValueObjectId", data.ValueObjectId);
				l_DataObject.AddInt ("OnAttackEffectId", data.OnAttackEffectId);
				l_DataObject.AddInt ("TrailEffectId", data.TrailEffectId);
				l_DataObject.AddInt ("OnDamageEffectId", data.OnDamageEffectId);
				// The nullable id is handed to AddInt unchanged, with no 0 substitution of the
				// kind the other ids get on reading.
				l_DataObject.AddInt ("OnAttackShieldEffectId", data.OnAttackShieldEffectId);
			}
			return l_DataObject;
        }
    }
}
