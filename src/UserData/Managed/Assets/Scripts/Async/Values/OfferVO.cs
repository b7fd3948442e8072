/*
 * Minimal read-only offer record that holds only a name string.
 */
namespace BriroTia
{
    public class OfferVO
    {
        private readonly string name;

        public OfferVO(string name)
        {
            this.name = name;
        }

        public string Name { get { return name; } }
    }
}
