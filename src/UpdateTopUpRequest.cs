/*
 * Declares a serializable class pairing a request id with a status string.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class UpdateTopUpRequest{
    public string requestId;
    public string status;
}
