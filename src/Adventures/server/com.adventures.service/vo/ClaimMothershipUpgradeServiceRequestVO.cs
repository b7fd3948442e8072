/*
 * Request naming a structure template by int id together with a bypassTimer flag, both fixed at
 * construction. The id is not checked here, and the class only stores the flag without acting on
 * it itself.
 */
namespace BriroTia
{
    public class ClaimMothershipUpgradeServiceRequestVO : IServiceRequestVO
    {
        #region Fields

        private readonly int structureTemplateId;
        private readonly bool bypassTimer;

        #endregion

        #region Constructors

        public ClaimMothershipUpgradeServiceRequestVO(int structureTemplateId, bool bypassTimer)
        {
            this.structureTemplateId = structureTemplateId;
            this.bypassTimer = bypassTimer;
        }

        #endregion

        #region Properties

        public int StructureTemplateId { get { return structureTemplateId; } }
        public bool BypassTimer        { get { return bypassTimer; } }

        #endregion
    }
}
