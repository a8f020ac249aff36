/*
 * Declares the callback shape for a received multiplayer invitation, with a flag for
 * auto-accepting it.
 */
namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
