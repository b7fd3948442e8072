/*
 * Two string constants whose values equal their own field names.
 */
namespace BriroTia
{
    public static class TextureRenderSystemID
    {
        public const string Mothership = "Mothership";
        public const string MothershipRoom = "MothershipRoom";
    }
}
