/*
 * Camera modes; None is 0, the default for an unset value.
 */
namespace BriroTia
{
	public enum CameraMode
	{
		None,
		FollowTarget,
		Free
	}
}
