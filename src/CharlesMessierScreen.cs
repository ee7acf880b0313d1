/*
 * Takes the input over the CharlesMessier picture as CreditsScreen does over the credits: A,
 * Start or B go back to the main menu.
 */
namespace JalneLin
{
    class CharlesMessierScreen : CreditsScreen
    {
    }
}
