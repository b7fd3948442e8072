/*
 * Empty response for assigning a hero to a defense slot; it carries no data.
 */
namespace BriroTia
{
  public class AssignHeroToDefenseResponseVO : IServiceResponseVO
  {
    public AssignHeroToDefenseResponseVO()
    {

    }
  }
}
