using UnityEngine;

/// <summary>
/// One received top-up request in the history list. Its check button marks the row, and
/// RecievTopUp/RejectTopUp answer every marked row by requestId_ofRecievedItem.
/// </summary>
public class ElementRecievedItem : MonoBehaviour
{
    public bool is_CheckOkayForRecievAndReject;
    public string requestId_ofRecievedItem;

    public void OnCheckClick()
    {
        is_CheckOkayForRecievAndReject = !is_CheckOkayForRecievAndReject;
    }
}
