/*
 * Keyed store of MinionVO objects with DataModel's lookup rules.
 */
namespace BriroTia {
    public class MinionModel : DataModel<MinionVO> {
        public MinionModel() {
        }
    }
}
