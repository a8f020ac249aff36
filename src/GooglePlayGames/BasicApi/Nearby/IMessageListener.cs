/*
 * Declares callbacks for a message arriving from a remote endpoint, with a reliability flag, and
 * for that endpoint disconnecting.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
    public interface IMessageListener
    {
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
