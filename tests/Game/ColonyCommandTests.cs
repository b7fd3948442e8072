/*
 * Checks the colony commands against scripted replies. Commands.Reply copies an entry of the
 * colony data file into the reply, the command is fired, and frames run until MapModel, its
 * slot-deleted signal or the resources model reflect it. One test moves a building by dragging
 * through the host's input and captures what MoveBuildingCommand would send.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace BriroTia.Tests
{
	public class ColonyCommandTests
	{
		[Fact]
		public void AddBuildingPutsTheNewSlotOnTheMap()
		{
			Game.StartToGameScene();
			var map = Game.Resolve<MapModel>();
			// The new slot, id 4 holding building id 2, is whatever the reply's AddBuilding entry
			// holds, not what the request passes.
			Commands.Reply("colony", "AddBuilding");

			Game.Resolve<AddBuildingCommand>().Fire(new AddBuildingRequestVO(3, 201, 1, 4, false));

			Assert.True(Game.RunUntil(() => map.GetSlot(4) != null, 5));
			Assert.Equal(2, map.GetSlot(4).BuildingId);
			// The same instance by id and by position shows that the map finds the one slot both
			// ways.
			Assert.Same(map.GetSlot(4), map.GetSlot(new UnityEngine.Vector3(3, 1, 4)));
			// The start's map has three slots, so one more makes four.
			Assert.Equal(4, map.Slots.Count);
			// The screen must not stay blocked once the reply is handled.
			Assert.False(Commands.Blocked);
		}

		[Fact]
		public void MoveBuildingThatTheServerRefusesShowsItsMessage()
		{
			Game.StartToGameScene();
			string shown = null;
			var displayMessage = Game.Resolve<UISignal.DisplayMessageSignal>();
			displayMessage += (message, type) => shown = message;
			// The server's error key is turned into the text asserted below and shown through
			// DisplayMessageSignal.
			Game.Reply("MoveBuilding", "{\"error\":{\"GameException\":\"RC_NEGATIVE_ALERT_025\"}}");

			Game.Resolve<MoveBuildingCommand>().Fire(new MoveBuildingRequestVO(3, 4, 1, 2));

			Assert.True(Game.RunUntil(() => shown != null, 5));
			Assert.Equal("Unlock this building in the mothership first.", shown);
		}

		// The start's drag (a finger on the screen, through Input and the camera's rays that ColonyPanel casts), and what it sent.
		static MoveBuildingRequestVO Drag(Vector3 from, Vector3 to)
		{
			MoveBuildingRequestVO sent = null;
			var move = Game.Resolve<MoveBuildingCommand>();
			// Records the request only if the drag makes the colony panel fire a move; a null
			// result means nothing was sent.
			move += r => sent = r;
			Host.Program.Drag(from, to);
			// The condition is never true, so this just steps about 15 frames (0.5 s at 1/30 s)
			// while the drag is handled.
			Game.RunUntil(() => false, 0.5f);
			return sent;
		}

		[Fact]
		public void ASelectedBuildingDraggedOntoThePathStaysUnsentAndDraggedOntoAFreeCellIsMovedThere()
		{
			Game.StartToGameScene();
			Object.FindObjectOfType<BottomPanelController>().ChangeTab(TabName.Colony);
			// Waits a second after switching tabs so that exactly one CameraController is active
			// for Single to pick.
			Game.RunUntil(() => false, 1f);
			// Clicking (1,1,1) selects the building there, which the test reads as the view of
			// slot 2.
			Object.FindObjectsOfType<CameraController>().Single(c => c.isActiveAndEnabled).ClickOnTheMap(new Vector3(1, 1, 1));
			var building = Game.Resolve<MapView>().GetSlot(Game.Resolve<MapModel>().GetSlot(2));

			// The drop on (3,1,1), which the test name calls the path, sends no request, yet the
			// view stays at the dropped position.
			Assert.Null(Drag(new Vector3(1, 1, 1), new Vector3(3, 1, 1)));
			Assert.Equal(new Vector3(3, 1, 1), building.transform.position);
			var sent = Drag(new Vector3(3, 1, 1), new Vector3(2, 1, 3));

			// The second drag starts where the building was left and sends slot 2 with the drop
			// cell's coordinates as floats.
			Assert.Equal((2, 2f, 1f, 3f), (sent.SlotId, sent.SlotX, sent.SlotY, sent.SlotZ));
		}

		[Fact]
		public void RemoveBuildingTakesTheSlotOffTheMap()
		{
			Game.StartToGameScene();
			var map = Game.Resolve<MapModel>();
			SlotVO deleted = null;
			// Listens on the slot-deleted signal, so the wait ends as soon as the deletion is
			// announced.
			Game.Resolve<ModelSignal.MapModelSlotDeletedSignal>().AddListener(slot => deleted = slot);
			Commands.Reply("colony", "RemoveBuilding");

			Game.Resolve<RemoveBuildingCommand>().Fire(new RemoveBuildingRequestVO(3));

			Assert.True(Game.RunUntil(() => deleted != null, 5));
			Assert.Equal(3, deleted.Id);
			Assert.Null(map.GetSlot(3));
			// From the start's three slots down to two.
			Assert.Equal(2, map.Slots.Count);
		}

		[Fact]
		public void CollectTombstonesTakesTheResourcesTheServerPushes()
		{
			Game.StartToGameScene();
			var resources = Game.Resolve<ResourcesModel<ResourcesVO>>();
			Commands.Reply("colony", "CollectTombstones");

			Game.Resolve<CollectTombstonesCommand>().Fire(new CollectTombstonesRequestVO());

			// Soft2 reaching 380 marks the pushed resources as applied; Soft1 comes from the same
			// reply.
			Assert.True(Game.RunUntil(() => resources.Resources.Value.Get(ResourceType.Soft2) == 380, 5));
			Assert.Equal(1500, resources.Resources.Value.Get(ResourceType.Soft1));
		}
	}
}
