using System;

[Serializable]
public class SocketRequest
{
    /// <summary>
    /// One request waits in SocketController's queue until it is emitted. Either
    /// plainDataToBeSend (a plain string) or jsonDataToBeSend (a decoded JSON object) is set; the
    /// other stays null.
    /// </summary>
    public string emitEvent;
    public string plainDataToBeSend;
    public object jsonDataToBeSend;
    public string requestDataStructure;
    public Socket_Events expectedResponseEvent;
}
