using Microsoft.Xna.Framework;

namespace GRID_XNA_INDIE {
  // Custom event argument which inlcudes the index of the player who triggered the event.

  public class PlayerIndexEventArgs : System.EventArgs {
    PlayerIndex playerIndex;

    public PlayerIndexEventArgs(PlayerIndex playerIndex) {
      this.playerIndex = playerIndex;
    }

    // Gets the index of the player who triggered this event.
    public PlayerIndex PlayerIndex {
      get { return playerIndex; }
    }
  }
}
