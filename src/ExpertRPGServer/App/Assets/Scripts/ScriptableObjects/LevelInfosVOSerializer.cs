/*
 * Converts level progression data between LevelInfosVO and IDataObject: XP, Level, the experience
 * needed for the next level, and a nested ResourcesVO reward. The three ints default to 0 when
 * absent. The reward goes through ResourcesVOSerializer in both directions under the key Reward.
 */
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class LevelInfosVOSerializer : BaseDataSerializer<LevelInfosVO>
	{
		public override LevelInfosVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				int XP = (data.ContainsKey ("XP") && data.GetInt ("XP") != null) ? data.GetInt ("XP").Value : 0;
				int Level = (data.ContainsKey ("Level") && data.GetInt ("Level") != null) ? data.GetInt ("Level").Value : 0;
				int ExperienceNeededForNextLevel = (data.ContainsKey ("ExperienceNeededForNextLevel") && data.GetInt ("ExperienceNeededForNextLevel") != null) ? data.GetInt ("ExperienceNeededForNextLevel").Value : 0;
				BriroTia.ResourcesVO Reward = new ResourcesVOSerializer ().FromIDataObject (data.GetDataObject ("Reward"));
				return new LevelInfosVO (XP, Level, ExperienceNeededForNextLevel, Reward);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LevelInfosVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("XP", data.XP);
				dataObject.AddInt ("Level", data.Level);
				dataObject.AddInt ("ExperienceNeededForNextLevel", data.ExperienceNeededForNextLevel);
				// The reward is nested as its own data object rather than flattened, which matches
				// the GetDataObject read in FromIDataObject.
				dataObject.AddDataObject ("Reward", new ResourcesVOSerializer ().ToIDataObject (data.Reward));
			}

			return dataObject;
		}
	}
}
