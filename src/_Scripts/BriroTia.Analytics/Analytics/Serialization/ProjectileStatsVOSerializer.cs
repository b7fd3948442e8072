/*
 * Maps a ProjectileStatsVO to and from an IDataObject, nesting the Projectile through
 * ProjectileVOSerializer, storing AttackType as an int and AOERange as a float list. Absent or
 * valueless scalar keys read as 0, while the nested projectile and the list are passed on as their
 * getters return them.
 */
using System.Collections.Generic;
using Zendenor;

namespace BriroTia
{
    public class ProjectileStatsVOSerializer : BaseDataSerializer<ProjectileStatsVO>
    {
        public ProjectileStatsVOSerializer() : base() {}

        public override ProjectileStatsVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            // If GetDataObject yields null, ProjectileVOSerializer returns null and the stats
            // carry no projectile.
            ProjectileVO l_Projectile = new ProjectileVOSerializer().FromIDataObject(data.GetDataObject("Projectile"));
			// Cast without a range check, so a missing AttackType becomes (AttackType)0.
			AttackType l_AttackType = (AttackType)((data.ContainsKey("AttackType") && data.GetInt("AttackType").HasValue) ? data.GetInt("AttackType").Value : 0);
			float l_AttackRate = (data.ContainsKey("AttackRate") && data.GetFloat("AttackRate").HasValue) ? data.GetFloat("AttackRate").Value : 0;
			float l_AttackDelay = (data.ContainsKey("AttackDelay") && data.GetFloat("AttackDelay").HasValue) ? data.GetFloat("AttackDelay").Value : 0;
			float l_AttackValue = (data.ContainsKey("AttackValue") && data.GetFloat("AttackValue").HasValue) ? data.GetFloat("AttackValue").Value : 0;
			float l_Speed = (data.ContainsKey("Speed") && data.GetFloat("Speed").HasValue) ? data.GetFloat("Speed").Value : 0;
			// AOERange gets no default, unlike AOEMultiplier, which reads as 0 when missing.
			List<float> l_AOERange = data.GetFloatList("AOERange");
			float l_AOEMultiplier = (data.ContainsKey("AOEMultiplier") && data.GetFloat("AOEMultiplier").HasValue) ? data.GetFloat("AOEMultiplier").Value : 0;
			int l_NumberOfProjectilesByEmission = (data.ContainsKey("NumberOfProjectilesByEmission") && data.GetInt("NumberOfProjectilesByEmission").HasValue) ? data.GetInt("NumberOfProjectilesByEmission").Value : 0;
			return new ProjectileStatsVO (l_Projectile, l_AttackType, l_AttackRate, l_AttackDelay, l_AttackValue, l_Speed, l_AOERange, l_AOEMultiplier, l_NumberOfProjectilesByEmission);
        }

        public override IDataObject ToIDataObject(ProjectileStatsVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				// A null Projectile is still written, as the empty object ProjectileVOSerializer
				// builds for null, so reading it back can give a projectile with zero ids instead
				// of null.
				l_DataObject.AddDataObject ("Projectile", new ProjectileVOSerializer ().ToIDataObject (data.Projectile));
				l_DataObject.AddInt ("AttackType", (int)data.AttackType);
				l_DataObject.AddFloat ("AttackRate", data.AttackRate);
				l_DataObject.AddFloat ("AttackDelay", data.AttackDelay);
				l_DataObject.AddFloat ("AttackValue", data.AttackValue);
				l_DataObject.AddFloat ("Speed", data.Speed);
				l_DataObject.AddFloatList ("AOERange", data.AOERange);
				l_DataObject.AddFloat ("AOEMultiplier", data.AOEMultiplier);
				l_DataObject.AddInt ("NumberOfProjectilesByEmission", data.NumberOfProjectilesByEmission);
			}
			return l_DataObject;
        }
    }
}
