/*
 * Adds no members to RenderInstance; SkyRenderManager checks for this type to send an instance to
 * its alpha-blended sun list.
 */
namespace RenveBex.Torque.RenderManager
{
    public class SunRenderInstance : RenderInstance
    {
    }
}
