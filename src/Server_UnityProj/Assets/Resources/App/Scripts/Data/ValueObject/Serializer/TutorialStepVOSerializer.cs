/*
 * Maps one tutorial step to and from an IDataObject, field by field. The Trigger, Action and
 * Layout enums are written as ints and cast back, and strings pass through unchanged. Ints, floats
 * and booleans default to 0, 0f or false when absent or null. MapCoordinate is the only nested
 * value: it is written as a child object through an inherited Vector3 overload of ToIDataObject
 * and read back through the inherited ToVector3.
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
	public class TutorialStepVOSerializer : BaseDataSerializer<TutorialStepVO>
	{
		public TutorialStepVOSerializer()
		{
		}

		public override TutorialStepVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				string Id_data = data.GetString("Id");
				// The enum casts do no range check, so any stored int becomes the enum value,
				// including numbers that have no named member.
				TutorialTriggerType Trigger_data = (TutorialTriggerType)(data.ContainsKey("Trigger") ? data.GetInt("Trigger") ?? 0 : 0);
				TutorialActionType Action_data = (TutorialActionType)(data.ContainsKey("Action") ? data.GetInt("Action") ?? 0 : 0);
				int ActionResourceId_data = data.ContainsKey("ActionResourceId") ? data.GetInt("ActionResourceId") ?? 0 : 0;
				string TargetTag_data = data.GetString("TargetTag");
				bool PauseGame_data = data.ContainsKey("PauseGame") ? data.GetBoolean("PauseGame") ?? false : false;
				string Text_data = data.GetString("Text");
				TutorialLayout Layout_data = (TutorialLayout)(data.ContainsKey("Layout") ? data.GetInt("Layout") ?? 0 : 0);
				int IconResourceId_data = data.ContainsKey("IconResourceId") ? data.GetInt("IconResourceId") ?? 0 : 0;
				bool Immediate_data = data.ContainsKey("Immediate") ? data.GetBoolean("Immediate") ?? false : false;
				float MinStepsDuration_data = data.ContainsKey("MinStepsDuration") ? data.GetFloat("MinStepsDuration") ?? 0f : 0f;
				// A missing MapCoordinate key, or a null result from ToVector3, gives
				// default(Vector3), which is (0, 0, 0).
				Vector3 MapCoordinate_data = (data.ContainsKey("MapCoordinate") ? ToVector3(data.GetDataObject("MapCoordinate")) ?? default(Vector3) : default(Vector3));
				bool LogAnalytics_data = data.ContainsKey("LogAnalytics") ? data.GetBoolean("LogAnalytics") ?? false : false;

				return new TutorialStepVO(Id_data, Trigger_data, Action_data, ActionResourceId_data, TargetTag_data, PauseGame_data, Text_data, Layout_data, IconResourceId_data, Immediate_data, MinStepsDuration_data, MapCoordinate_data, LogAnalytics_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(TutorialStepVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddString("Id", data.Id);
				dataObject.AddInt("Trigger", (int)data.Trigger);
				dataObject.AddInt("Action", (int)data.Action);
				dataObject.AddInt("ActionResourceId", data.ActionResourceId);
				dataObject.AddString("TargetTag", data.TargetTag);
				dataObject.AddBoolean("PauseGame", data.PauseGame);
				dataObject.AddString("Text", data.Text);
				dataObject.AddInt("Layout", (int)data.Layout);
				dataObject.AddInt("IconResourceId", data.IconResourceId);
				dataObject.AddBoolean("Immediate", data.Immediate);
				dataObject.AddFloat("MinStepsDuration", data.MinStepsDuration);
				// This call resolves to the Vector3 overload from the base class, not to this
				// method, because the argument is a Vector3 and not a TutorialStepVO.
				dataObject.AddDataObject("MapCoordinate", ToIDataObject(data.MapCoordinate));
				dataObject.AddBoolean("LogAnalytics", data.LogAnalytics);
			}

			return dataObject;
		}
	}
}
