using UnityEngine;

/// <summary>
/// The table carousel of the table-selection screen (MainMenuController's TableArray, page dots
/// and arrows). DefoltValueSet puts it back on the first table.
/// </summary>
public class Playerselection : MonoBehaviour
{
    public static Playerselection Instance;

    void Awake()
    {
        Instance = this;
    }

    public void DefoltValueSet()
    {
        MainMenuController controller = MainMenuController.Instance;
        controller.currentTableNo = 0;
        controller.is_endAnimatonOfTable = true;
        GameManeger.SharedInstance.currentTableIndex = 0;
        for (int i = 0; i < controller.TableArray.Length; i++)
        {
            controller.TableArray[i].SetActive(i == 0);
            controller.selectedDots[i].SetActive(i == 0);
        }
        controller.TableArray[0].transform.position = controller.CenterObj.position;
        controller.leftbtn.SetActive(false);
        controller.rightbtn.SetActive(controller.TableArray.Length > 1);
    }
}
