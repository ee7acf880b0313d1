/*
 * What the sky is doing, and where on earth it is seen from. Default is the state before any menu
 * choice; Hunt and Explore look from the northern latitude.
 */
namespace JalneLin
{
    public enum SpaceMode
    {
        Default,
        Play,
        Practice,
        ScreenSaver,
    }

    public enum SpaceLocation
    {
        Default,
        Northern,
    }
}
