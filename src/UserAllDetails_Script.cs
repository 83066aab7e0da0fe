/*
 * Holds the login input fields behind a lazily found static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserAllDetails_Script : MonoBehaviour
{
    private static UserAllDetails_Script instance;

    public static UserAllDetails_Script detailInstance
    {

        get
        {
            // Searches the scene when no instance is cached; the getter still returns null if none
            // exists.
            if (instance == null)
                instance = FindObjectOfType(typeof(UserAllDetails_Script)) as UserAllDetails_Script;
            return instance;
        }
        set { instance = value; }

    }

    public InputField mobileNumber;
    public InputField passWord;
}
