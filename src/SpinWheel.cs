using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The spin wheel: its segments show the values WebServices.GetAllSpinWheelValue loaded. A spin
/// turns the wheel for spinTime seconds onto one value at random, then credits it through
/// WebServices.UpdateUserDetails. spinning is true while it turns.
/// </summary>
public class SpinWheel : MonoBehaviour
{
    public static SpinWheel Instance;
    public bool spinning;
    public Transform wheel;
    public Text[] segmentTexts;
    public Text resultText;
    public float spinTime = 4f;
    public int fullTurns = 5;
    public List<string> values = new List<string>();
    float angle;

    void Awake()
    {
        Instance = this;
    }

    public void SetValues(List<string> wheelValues)
    {
        values = wheelValues;
        for (int i = 0; i < segmentTexts.Length; i++)
        {
            segmentTexts[i].text = i < values.Count ? values[i] : string.Empty;
        }
        resultText.text = string.Empty;
    }

    public void Spin()
    {
        if (spinning || values.Count == 0)
            return;
        SoundController.Instance.PlayClickSound();
        StartCoroutine(CO_Spin(Random.Range(0, values.Count)));
    }

    /// <summary>Segment i sits at i * (360 / count) degrees; the wheel eases out onto it.</summary>
    IEnumerator CO_Spin(int index)
    {
        spinning = true;
        resultText.text = string.Empty;
        float segment = 360f / values.Count;
        float start = angle;
        float target = start - (start % 360f) + 360f * fullTurns + index * segment;
        float time = 0;
        while (time < spinTime)
        {
            time += Time.deltaTime;
            float t = Mathf.Clamp01(time / spinTime);
            float next = start + (target - start) * (1 - (1 - t) * (1 - t) * (1 - t));
            wheel.Rotate(0, 0, next - angle);
            angle = next;
            yield return null;
        }
        // On the online table the chips the player has now are the table's, its open bets included (the server takes
        // them when the round is settled); in the menu they are GamePoints.
        NumbersColliderScript table = NumbersColliderScript.instance;
        long chips = table != null ? table.availableChips + table.betAmount : long.Parse(GameManeger.SharedInstance.GamePoints);
        WebServices.instance.UpdateUserDetails((chips + long.Parse(values[index])).ToString(), GameManeger.SharedInstance.UserName, true, values[index]);
        spinning = false;
    }

    public void ShowWin(string amount)
    {
        resultText.text = "You won " + amount;
        SoundController.Instance.PlayWinSound();
        NumbersColliderScript table = NumbersColliderScript.instance;
        if (table != null)
        {
            // GamePoints is now the server's total; the table shows it less the open bets.
            table.availableChips = long.Parse(GameManeger.SharedInstance.GamePoints) - table.betAmount;
            InGameUiManager.instance.updateAmountText("" + table.availableChips, "" + table.betAmount);
        }
    }
}
