/*
 * Declares a serializable class with one integer userId property and empty constructor.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class GetMatchId
{
    public int userId { get; set; }

    public GetMatchId()
    {

    }

}
