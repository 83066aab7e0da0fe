/*
 * Wheel-slot gate that deactivates itself when the ball hits it, but only for the slot named by
 * the server's result. On each collision with a Ball-tagged object it parses UiManager's
 * servernumber string, looks up all_WinNumbers at that index, and compares that entry's object
 * name with its own. If the names match and the shared countOfColide is still zero, it increments
 * the counter, deactivates itself and unparents BallSpawner's ball. After the first match, no gate
 * running this code opens again until countOfColide returns to zero, which this file does only in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class VerticleBallGate : MonoBehaviour {

    /// <summary>
    /// Parsed server number used as the index into all_WinNumbers. TryParse writes 0 here when the
    /// text is not a valid integer.
    /// </summary>
    int serverNumberInt;
    void Start()
    {
        // Every gate's Start writes zero into the shared counter, so it is zero once the gates are
        // created.
        UiManager.SharedInstance.countOfColide = 0;
        serverNumberInt = 0;
    }

    void OnCollisionEnter(Collision other)
    {
        // The tag comparison is exact and case-sensitive. Any other colliding object is ignored.
        if (other.gameObject.tag == "Ball")
        {
            // The success flag is discarded, so unparsable text leaves index 0. "00" parses
            // successfully to 0, although its case below never uses the index.
            int.TryParse(UiManager.SharedInstance.servernumber, out serverNumberInt);
          

            // Switches on the raw string, not the parsed int, so "0" and "00" stay separate. Text
            // such as "05" parses to 5 but matches no case, so nothing happens.
            switch (UiManager.SharedInstance.servernumber)
            {
                // Worked case: "0" gives index 0. This gate opens only if its name equals the name
                // of all_WinNumbers[0]'s object and no gate has opened yet.
                case "0":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        // Raising the counter to 1 makes every later hit, on this gate or any
                        // other, fail the countOfColide == 0 test.
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        // An inactive object gets no more collision callbacks, so this gate stops
                        // reacting after it opens.
                        gameObject.SetActive(false);
                        // Clearing the parent keeps the ball's world position, but the ball stops
                        // following its former parent's transform.
                        BallSpawner.ins.ball.transform.parent = null ;
                    }
                    break;
                // "1" reads all_WinNumbers[1]. A gate whose name differs from that entry's object
                // name leaves the ball attached.
                case "1":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "2" reads slot 2. A second hit on the opened gate can't happen because the gate
                // is inactive, and other gates fail the counter test.
                case "2":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "3": the gate named like all_WinNumbers[3]'s object is the only one that can
                // open.
                case "3":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;

                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // The name check runs before the counter check, so all_WinNumbers[4] is indexed on
                // every Ball hit, even after a gate has opened.
                case "4":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "5" parses to 5, so the gate compares itself with all_WinNumbers[5].
                case "5":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // Names are compared with ordinal string equality, so a gate matches
                // all_WinNumbers[6] only if case and spacing agree exactly.
                case "6":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "7": index 7. If the names match but countOfColide is already 1, the gate stays
                // active and the ball stays parented.
                case "7":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "8" indexes slot 8. Every numeric case from "0" to "36" runs the same three
                // steps on a match.
                case "8":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "9": slot 9. A gate named after a different number ignores this result even when
                // struck.
                case "9":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "10" parses to 10, so the lookup reads the eleventh entry of all_WinNumbers.
                case "10":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                       BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "11": index 11, using the same match-then-open steps as the earlier cases.
                case "11":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "12" uses slot 12. Only the first matching gate per counter reset increments
                // countOfColide.
                case "12":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "13": the gate opens only when its name matches all_WinNumbers[13]'s object
                // name.
                case "13":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "14" reads slot 14. A non-matching gate is left active and keeps receiving Ball
                // collisions.
                case "14":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "15": index 15. On a match the ball is freed from its parent right after the
                // gate deactivates.
                case "15":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "16" indexes slot 16. Both the name test and the zero-counter test must hold.
                case "16":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "17": slot 17. The counter goes from 0 to 1, never higher, because the zero test
                // guards the increment.
                case "17":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "18" uses index 18 for the lookup against this gate's own name.
                case "18":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "19": the gate named like all_WinNumbers[19]'s object opens on its first Ball
                // hit.
                case "19":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "20" reads slot 20. A hit on any other gate changes nothing.
                case "20":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "21": index 21. A match deactivates this gate and detaches BallSpawner's ball.
                case "21":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "22" indexes slot 22. The counter guard stops a second matching gate from
                // opening.
                case "22":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "23": slot 23, same three steps on a match.
                case "23":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "24" reads index 24 and compares that entry's object name with this gate's.
                case "24":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "25": the gate opens only if its name equals the name of all_WinNumbers[25]'s
                // object and the counter is zero.
                case "25":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "26" uses slot 26. BallSpawner.ins.ball must exist when a match occurs, since
                // its transform is changed.
                case "26":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "27": index 27. Hits from objects not tagged Ball never reach this switch.
                case "27":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "28" reads slot 28, so only a gate named like that entry's object can open.
                case "28":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "29": index 29. After it opens, countOfColide stays 1 until something sets it
                // back to zero.
                case "29":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "30" indexes slot 30 with the same guarded steps.
                case "30":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "31": slot 31. This gate's name must equal that entry's object name exactly.
                case "31":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "32" uses index 32. A match raises the shared counter so no other gate opens.
                case "32":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "33": slot 33, opened only by a matching gate on the first qualifying hit.
                case "33":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "34" reads index 34. The name test decides which gate reacts.
                case "34":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "35": index 35. A match deactivates the gate and unparents the ball.
                case "35":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "36" reads index 36, so all_WinNumbers needs at least 37 entries or any Ball hit
                // with this result throws IndexOutOfRangeException.
                case "36":
                    if (gameObject.name == UiManager.SharedInstance.all_WinNumbers[serverNumberInt].gameObject.name && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
                // "00" also parses to 0, but this case skips all_WinNumbers and compares this
                // object's name with the literal "00", so that gate needs exactly that name.
                case "00":
                    if (gameObject.name =="00" && UiManager.SharedInstance.countOfColide == 0)
                    {
                        UiManager.SharedInstance.countOfColide = UiManager.SharedInstance.countOfColide + 1;
                        gameObject.SetActive(false);
                        BallSpawner.ins.ball.transform.parent = null;
                    }
                    break;
            }
        }
    }


    
    

}
