/*
 * Declares an empty serializable class with no fields or other members.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class Transaction{
}
