/*
 * Immutable holder of one friend's display name, fixed at construction.
 */
namespace Zendenor
{
	public class SocialFriend
	{
		public SocialFriend(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }
	}
}
