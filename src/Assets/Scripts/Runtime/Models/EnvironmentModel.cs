/*
 * Keyed store of EnvironmentVO objects with DataModel's lookup rules.
 */
namespace BriroTia {
    public class EnvironmentModel : DataModel<EnvironmentVO> {
        public EnvironmentModel() {
        }
    }
}
