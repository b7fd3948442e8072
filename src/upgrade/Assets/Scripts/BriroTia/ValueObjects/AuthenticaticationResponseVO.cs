/*
 * Authentication response holding the user id and two flags, one for a needed update and one for
 * maintenance. The constructor sets all three once, and they are only read afterwards.
 */
namespace BriroTia
{
  public class AuthenticaticationResponseVO : IServiceResponseVO
  {
    private readonly string userid;
    private readonly bool isupdateneeded;
    private readonly bool ismaintenance;

    public AuthenticaticationResponseVO(string userid, bool isupdateneeded, bool ismaintenance)
    {
      this.userid = userid;
      this.isupdateneeded = isupdateneeded;
      this.ismaintenance = ismaintenance;
    }

    public string UserId => userid;
    public bool IsUpdateNeeded => isupdateneeded;
    public bool IsMaintenance => ismaintenance;
  }
}
