// Stand-in for Microsoft.Xna.Framework.GamerServices, XNA's Xbox LIVE Guide and marketplace,
// which MonoGame does not have and no registry serves. It is a plain stand-in, not a marketplace:
// the game is always unpaid, so it runs in trial mode; only a test's own call may change that.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        static bool isTrialMode = true;

        /// <summary>
        /// True while the game has not been bought, which with this stand-in is always.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
        }

        /// <summary>
        /// For tests only: plays the part of a finished purchase, or of a new trial.
        /// </summary>
        internal static void SetTrialModeForTest(bool trial)
        {
            isTrialMode = trial;
        }

        /// <summary>
        /// The marketplace would offer the purchase here; there is no marketplace, so the game
        /// stays unpaid.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    /// <summary>
    /// In XNA this component pumps the Guide; the stand-in Guide needs no pumping.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
