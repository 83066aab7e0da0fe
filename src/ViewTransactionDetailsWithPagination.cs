/*
 * Declares a serializable class carrying a single integer currentpage field.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class ViewTransactionDetailsWithPagination{
    public int currentpage;
}
