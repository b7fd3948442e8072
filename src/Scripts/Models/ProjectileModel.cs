/*
 * Projectile data model that adds nothing to its DataModel base for ProjectileVO.
 */
namespace BriroTia
{
    public class ProjectileModel : DataModel<ProjectileVO>
    {
    }
}
