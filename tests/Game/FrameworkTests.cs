/*
 * Tests the scheduling and task framework, plus two game flows that end in analytics. A Step task
 * logs its start time and asks the scheduler to complete it one second later, with success or
 * failure. Queues of Steps show delayed start, sequencing and stopping on failure. The analytics
 * test replies to a server call with a canned payload and checks that the same event reaches the
 * Unity, Amplitude and Facebook sinks. The purchase test checks that a declined payment grants
 * nothing and logs a single failure event.
 */
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;
using Zendenor;
using UnityAnalytics = UnityEngine.Analytics.Analytics;

namespace BriroTia.Tests
{
	public class FrameworkTests
	{
		// A step of a queued task that completes once the scheduler has waited a second for it.
		class Step : SimpleTask
		{
			readonly IScheduler scheduler;
			readonly string id;
			readonly List<(string Id, float Time)> log;
			readonly bool success;

			public Step(IScheduler scheduler, string id, List<(string, float)> log, bool success = true)
			{
				this.scheduler = scheduler;
				this.id = id;
				this.log = log;
				this.success = success;
			}

			public override void Run()
			{
				log.Add((id, Time.time));
				// Completion is scheduled under the step's own id with a one-second delay. That is
				// why consecutive steps in a queue are about one second apart.
				scheduler.ScheduleTask(id, 1, null, _ => OnTaskComplete(new TaskEventArgs(success)));
			}
		}

		[Fact]
		public void TheSchedulerRunsAQueuedTaskAfterItsDelayOnTheFrameClock()
		{
			Game.StartToGameScene();
			var scheduler = new GameObject("Scheduler").AddComponent<MonoScheduler>();
			var log = new List<(string Id, float Time)>();
			var queue = new QueuedTask();
			queue.AddTask(new Step(scheduler, "a", log));
			queue.AddTask(new Step(scheduler, "b", log));
			bool done = false;
			queue.TaskComplete += (_, e) => done = e.Success;
			float start = Time.time;
			// The queue starts after a two-second delay. The cancelled task is removed before any
			// frame runs, so it never logs.
			scheduler.ScheduleTask("queue", 2, queue, task => ((ITask)task).Run());
			scheduler.ScheduleTask("cancelled", 1, null, _ => log.Add(("cancelled", Time.time)));
			scheduler.RemoveScheduledTask("cancelled");

			// Nothing may log within 1.9 seconds, and the queue must still be pending at that
			// point.
			Assert.False(Game.RunUntil(() => log.Count > 0, 1.9f));
			Assert.True(scheduler.IsScheduled("queue"));
			Assert.True(Game.RunUntil(() => done, 4f));

			Assert.False(scheduler.IsScheduled("queue"));
			Assert.Equal(new[] { "a", "b" }, log.Select(l => l.Id));
			// Step a should start near two seconds and b about one second later. The wide ranges
			// allow for frame-step rounding.
			Assert.InRange(log[0].Time - start, 1.9f, 3.1f);
			Assert.InRange(log[1].Time - log[0].Time, 0.95f, 2.1f);
		}

		[Fact]
		public void AQueuedTaskStopsAtAFailedStepAndReportsTheFailure()
		{
			Game.StartToGameScene();
			var scheduler = new GameObject("Scheduler").AddComponent<MonoScheduler>();
			var log = new List<(string Id, float Time)>();
			var queue = new QueuedTask();
			queue.AddTask(new Step(scheduler, "a", log, success: false));
			queue.AddTask(new Step(scheduler, "b", log));
			bool? success = null;
			queue.TaskComplete += (_, e) => success = e.Success;
			// Run is called directly here, with no scheduler delay, so step a starts at once.
			queue.Run();

			Assert.True(Game.RunUntil(() => success != null, 4f));
			Assert.False(success);
			// Frames keep running for up to two seconds so that b would have time to appear if the
			// queue wrongly went on past the failure.
			Game.RunUntil(() => log.Count > 1, 2f);
			Assert.Equal(new[] { "a" }, log.Select(l => l.Id));
		}

		[Fact]
		public void AnAnalyticsEventFiredByTheGameReachesEveryBoundTarget()
		{
			Game.StartToGameScene();
			// All three sinks are cleared first, so only events raised by this level-up are
			// counted.
			UnityAnalytics.Events.Clear();
			Amplitude.Instance.Events.Clear();
			FB.AppEvents.Clear();
			Game.Reply("LevelUpHero", "{\"scriptData\":{\"Success\":true,\"Data\":{\"HeroId\":1}}}");

			Game.Resolve<LevelUpHeroCommand>().Fire(new LevelUpHeroServiceRequestVO(1, false));
			Game.RunUntil(() => UnityAnalytics.Events.Count > 0, 2f);

			// The same payload has to arrive in each sink, even though each one names its
			// dictionary differently.
			var expected = new Dictionary<string, object> { { "Level", 2 }, { "ItemId", "1" } };
			Assert.Equal(new[] { "Hero_Upgrade" }, UnityAnalytics.Events.Select(e => e.Name));
			Assert.Equal(expected, UnityAnalytics.Events[0].Data);
			Assert.Equal(new[] { "Hero_Upgrade" }, Amplitude.Instance.Events.Select(e => e.Name));
			Assert.Equal(expected, Amplitude.Instance.Events[0].Properties);
			Assert.Equal(new[] { "Hero_Upgrade" }, FB.AppEvents.Select(e => e.Name));
			Assert.Equal(expected, FB.AppEvents[0].Parameters);
		}

		[Fact]
		public void ADeclinedPurchaseGrantsNothingAndIsLoggedAsAnIAPFailure()
		{
			Game.StartToGameScene();
			Amplitude.Instance.Events.Clear();
			var shop = Game.Resolve<IProductShopManager>();
			var results = new List<ProductPurchaseResultVO>();
			int packRequests = 0;
			var purchasePack = Game.Resolve<PurchasePackCommand>();
			purchasePack += _ => packRequests++;

			Assert.IsType<RagnaProductManager>(shop);
			Assert.Contains("com.brirotia.gems.small", shop.ProductList.Keys);
			shop.Purchase("com.brirotia.gems.small", results.Add);
			// A condition that is never true just runs one second of frames, giving the purchase
			// time to settle.
			Game.RunUntil(() => false, 1f);

			Assert.Empty(results);
			Assert.Equal(0, packRequests);
			var failure = Assert.Single(Amplitude.Instance.Events);
			Assert.Equal("IAP_Failure", failure.Name);
			Assert.Equal(new Dictionary<string, object> { { "Label", "PaymentDeclined" }, { "ItemId", "com.brirotia.gems.small" } }, failure.Properties);
		}
	}
}
