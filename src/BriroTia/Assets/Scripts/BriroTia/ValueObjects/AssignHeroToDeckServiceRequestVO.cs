/*
 * Request to place a hero, by id, at a given deck position; both values are fixed once the request
 * is built.
 */
namespace BriroTia
{
  public class AssignHeroToDeckServiceRequestVO : IServiceRequestVO
  {
    private readonly int heroid;
    private readonly int deckposition;

    public AssignHeroToDeckServiceRequestVO(int heroid, int deckposition)
    {
      this.heroid = heroid;
      this.deckposition = deckposition;
    }

    public int HeroId => heroid;
    public int DeckPosition => deckposition;
  }
}
