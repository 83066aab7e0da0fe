using UnityEngine;

/// <summary>
/// The texts ScreenContainer shows for a property icon; the icons with fewer lines leave the
/// later ones empty.
/// </summary>
public class IconsDetailsScript : MonoBehaviour
{
    public string Item_Name;
    public string first_details;
    public string second_details;
    public string third_details;
    public string fourth_details;
    public string fifth_details;
    public string six_details;
}
