/*
 * Serializable body holding a room number and a room id, both strings.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class Rematch_Match_PDF
{
    public string roomNo;
    public string roomId;
}
