using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The table-selection view: shows the chosen table (double or single zero) under tableParent
/// with the table camera. While isCamAnimationRunning the table turns on its own; the view screen
/// stops it and a drag turns the table by hand. ResetValue turns it back to its start.
/// </summary>
public class CameraScroller : MonoBehaviour
{
    public static CameraScroller instance;
    public bool isCamAnimationRunning;
    public GameObject tableParent;
    public float rotateSpeed = 10f;
    public float dragSpeed = 0.3f;
    Quaternion startRotation;
    bool isDragging;
    Vector3 lastMousePosition;

    void Awake()
    {
        instance = this;
        startRotation = tableParent.transform.rotation;
    }

    void Update()
    {
        if (!tableParent.activeInHierarchy)
            return;
        if (isCamAnimationRunning)
        {
            tableParent.transform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
            lastMousePosition = Input.mousePosition;
        }
        if (isDragging)
        {
            tableParent.transform.Rotate(0, (Input.mousePosition.x - lastMousePosition.x) * dragSpeed, 0);
            lastMousePosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
        }
    }

    public void ResetValue()
    {
        isDragging = false;
        tableParent.transform.rotation = startRotation;
    }

    /// <summary>
    /// Shows the table at GameManeger.currentTableIndex with its double zero or single zero layout
    /// (SelectNumber_SigleZeroDubbleZerotable 0 or 1), and marks the chosen table's button.
    /// </summary>
    public void SigleZeroDubbleZerotable()
    {
        bool isSingleZero = GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable == 1;
        for (int i = 0; i < tableParent.transform.childCount; i++)
        {
            tableParent.transform.GetChild(i).gameObject.SetActive(i == GameManeger.SharedInstance.currentTableIndex);
        }
        Transform table = tableParent.transform.GetChild(GameManeger.SharedInstance.currentTableIndex);
        table.Find("DubbleZero").gameObject.SetActive(!isSingleZero);
        table.Find("SingleZero").gameObject.SetActive(isSingleZero);
        MainMenuController controller = MainMenuController.Instance;
        controller.SingleTableButton.GetComponent<Image>().sprite = isSingleZero ? controller.SingleTableActive : controller.SingleTableDeActive;
        controller.DubbleTableButton.GetComponent<Image>().sprite = isSingleZero ? controller.DubbleTableDeActive : controller.DubbleTableActive;
    }

    /// <summary>Entering the table screens (true) shows the table and its camera; leaving hides them.</summary>
    public void onScreenChange(bool onTable)
    {
        MainMenuController.Instance.tableSelectionCam.SetActive(onTable);
        tableParent.SetActive(onTable);
        isCamAnimationRunning = onTable;
        ResetValue();
    }
}
