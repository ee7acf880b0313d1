/*
 * Shows the credits image across the whole screen, as CharlesMessier shows its picture;
 * CreditsScreen above it takes the input.
 */
namespace JalneLin
{
    class Credits : CharlesMessier
    {
        public Credits()
        {
            textureName = "textures/credits";
        }
    }
}
