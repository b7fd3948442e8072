/*
 * Serializes a tutorial scenario: a trigger enum, the current step index, an id, a display flag
 * with its localization key, and two nested lists, Steps and StatsOverrides. Each list element is
 * delegated to TutorialStepVOSerializer or StatsOverrideVOSerializer. Reading always produces
 * non-null lists, which are empty when GetDataObjectList yields null. Writing reads the Count of
 * both lists, so it expects them to be non-null.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
	public class TutorialVOSerializer : BaseDataSerializer<TutorialVO>
	{
		public TutorialVOSerializer()
		{
		}

		public override TutorialVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				TutorialScenarioTriggerType ScenarioTrigger_data = (TutorialScenarioTriggerType)(data.ContainsKey("ScenarioTrigger") ? data.GetInt("ScenarioTrigger") ?? 0 : 0);
				int CurrentStepIndex_data = data.ContainsKey("CurrentStepIndex") ? data.GetInt("CurrentStepIndex") ?? 0 : 0;
				List<TutorialStepVO> Steps_list = null;
				List<IDataObject> TmpSteps_list = data.GetDataObjectList("Steps");
				// With no list present, Steps becomes an empty list rather than null. For example,
				// an object holding only CurrentStepIndex 2 reads back with zero steps and zero
				// stats overrides.
				if(TmpSteps_list != null)
				{
					int Steps_count = TmpSteps_list.Count;
					Steps_list = new List<TutorialStepVO>(Steps_count);
					for(int i = 0; i < Steps_count; i++)
					{
						// A new element serializer is created for each item. A null entry in the
						// source list becomes a null step, since TutorialStepVOSerializer returns
						// null for null input.
						Steps_list.Add(new TutorialStepVOSerializer().FromIDataObject(TmpSteps_list[i]));
					}
				}
				else
				{
					Steps_list = new List<TutorialStepVO>();
				}
				bool ShowFakeCycleDisplay_data = data.ContainsKey("ShowFakeCycleDisplay") ? data.GetBoolean("ShowFakeCycleDisplay") ?? false : false;
				string FakeCycleDisplayLocKey_data = data.GetString("FakeCycleDisplayLocKey");
				string Id_data = data.GetString("Id");
				List<StatsOverrideVO> StatsOverrides_list = null;
				List<IDataObject> TmpStatsOverrides_list = data.GetDataObjectList("StatsOverrides");
				if(TmpStatsOverrides_list != null)
				{
					int StatsOverrides_count = TmpStatsOverrides_list.Count;
					StatsOverrides_list = new List<StatsOverrideVO>(StatsOverrides_count);
					for(int i = 0; i < StatsOverrides_count; i++)
					{
						StatsOverrides_list.Add(new StatsOverrideVOSerializer().FromIDataObject(TmpStatsOverrides_list[i]));
					}
				}
				else
				{
					StatsOverrides_list = new List<StatsOverrideVO>();
				}

				return new TutorialVO(ScenarioTrigger_data, CurrentStepIndex_data, Steps_list, ShowFakeCycleDisplay_data, FakeCycleDisplayLocKey_data, Id_data, StatsOverrides_list);
			}

			return null;
		}

		public override IDataObject ToIDataObject(TutorialVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("ScenarioTrigger", (int)data.ScenarioTrigger);
				dataObject.AddInt("CurrentStepIndex", data.CurrentStepIndex);
				// Elements are written in list order, so step order survives a round trip. A null
				// step is written as an empty DataObject, which reads back as a step with default
				// fields, not as null.
				List<IDataObject> TmpSteps_list = new List<IDataObject>();
				for(int i = 0, Steps_count = data.Steps.Count; i < Steps_count; i++)
				{
					TmpSteps_list.Add(new TutorialStepVOSerializer().ToIDataObject(data.Steps[i]));
				}
				dataObject.AddDataObjectList("Steps", TmpSteps_list);
				dataObject.AddBoolean("ShowFakeCycleDisplay", data.ShowFakeCycleDisplay);
				dataObject.AddString("FakeCycleDisplayLocKey", data.FakeCycleDisplayLocKey);
				dataObject.AddString("Id", data.Id);
				List<IDataObject> TmpStatsOverrides_list = new List<IDataObject>();
				for(int i = 0, StatsOverrides_count = data.StatsOverrides.Count; i < StatsOverrides_count; i++)
				{
					TmpStatsOverrides_list.Add(new StatsOverrideVOSerializer().ToIDataObject(data.StatsOverrides[i]));
				}
				dataObject.AddDataObjectList("StatsOverrides", TmpStatsOverrides_list);
			}

			return dataObject;
		}
	}
}
