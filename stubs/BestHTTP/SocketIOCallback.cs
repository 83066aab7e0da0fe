// Stands in for BestHTTP's Socket.IO event callback type (BestHTTP.SocketIO.Events).
namespace BestHTTP.SocketIO.Events
{
    public delegate void SocketIOCallback(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args);
}
