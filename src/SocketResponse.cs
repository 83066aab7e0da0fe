using System;

[Serializable]
public class SocketResponse
{
    /// <summary>
    /// data is the event's arguments serialised to a JSON array string.
    /// </summary>
    public Socket_Events socketEvent;
    public string data;
}
