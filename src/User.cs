/*
 * Declares a class with one integer userId field, not marked Serializable.
 */
using Newtonsoft.Json;

public class User{
    public int userId;
}
