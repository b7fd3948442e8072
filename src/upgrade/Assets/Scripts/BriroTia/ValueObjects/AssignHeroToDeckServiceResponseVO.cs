/*
 * Empty response for assigning a hero to a deck; it carries no data beyond its IServiceResponseVO
 * type.
 */
namespace BriroTia
{
  public class AssignHeroToDeckServiceResponseVO : IServiceResponseVO
  {
    public AssignHeroToDeckServiceResponseVO()
    {

    }
  }
}
