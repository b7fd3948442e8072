/*
 * Sends the "CollectTombstones" request. DoSuccess is empty, so success changes no client state
 * beyond the server messages the base handler dispatches, and failures use the base error display
 * and timeout handling.
 */
namespace BriroTia
{
    public class CollectTombstonesCommand : BaseServiceSignal<
    								CollectTombstonesCommand,
    								CollectTombstonesRequestVO>
    {

    }

    public class CollectTombstonesCommandHandler : BaseServiceCommandHandler<
    												CollectTombstonesRequestVOSerializer,
    												CollectTombstonesRequestVO,
    												CollectTombstonesResponseVOSerializer,
    												CollectTombstonesResponseVO>
    {
    	public CollectTombstonesCommandHandler()
    	{
    		this.serviceId = "CollectTombstones";
    	}

        protected override void DoSuccess(CollectTombstonesResponseVO data)
        {
        }
    }
}
