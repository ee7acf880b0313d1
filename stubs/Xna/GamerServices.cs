// Stands in for XNA Framework 3.1's gamer services, a sign-in and marketplace service (no part of
// the game): the game runs unpaid in trial, and nobody can sign in.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        /// <summary>True: unpaid. Only a test sets it false.</summary>
        public static bool SimulateTrialMode { get; set; } = true;
        public static bool IsTrialMode { get { return SimulateTrialMode; } }
        public static bool IsVisible { get { return false; } }
        public static void ShowSignIn(int paneCount, bool onlineOnly) { Console.Out.WriteLine("guide sign-in"); }
        public static void ShowMarketplace(PlayerIndex player) { Console.Out.WriteLine("guide marketplace"); }
    }

    public class GameDefaults
    {
        public bool InvertYAxis { get; private set; }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; private set; }
    }

    public class SignedInGamer
    {
        public GameDefaults GameDefaults { get; private set; }
        public bool IsSignedInToLive { get; private set; }
        public GamerPrivileges Privileges { get; private set; }
    }

    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex player] { get { return null; } }
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }
}
