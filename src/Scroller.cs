/*
 * Drives a horizontal, endlessly wrapping carousel of chip amounts on a UI canvas, with a dimmed
 * background row that scrolls the opposite way. Init filters the chips by the current game state's
 * limits, lays both rows out at fixed spacing and records their edge positions. Update then turns
 * mouse drags inside a bottom screen band into decaying momentum, wraps chips that pass an edge
 * round to the other end, snaps the row to the nearest slot when it slows, and scales chips by
 * their distance from the centre. When the row settles, the chip at near-full scale is reported as
 * the selection. Tapping a side chip through MoveAtSelectedChips steps the row one slot toward it.
 * The background row follows the front row only through ScrollBackgroundScroll, which has to run
 * after every move of objectToScroll.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scroller : MonoBehaviour 
{
	private const float DISTANCE_BETWEEN_CHIPS = 250;
	private const float DISTANCE_BETWEEN_BACKGROUND_CHIPS = 250;
	private const float BASE_WIDTH = 1920;
	public RectTransform objectToScroll;
	public RectTransform backgroundObjectToScroll;
	public float SPEED;
	public float MAX_SPEED;
	public float REDUCING_SPEED;
	public float MINIMUM_REQUIRE_SPEED_TO_REDUCE_SPEED;
	public float DISTANCE_FROM_MIDDLE_TO_SCALE;
	public float MAX_SCALE;
	public float CENTER_MOVE_SPEED;
	public Color backgroundChipsColor;
	/// <summary>
	/// Mouse position from the previous frame, refreshed in LateUpdate and on press, so
	/// CalculateDrag adds only this frame's movement.
	/// </summary>
	Vector3 deltaPos;
	bool isMouseDown = false;
	/// <summary>
	/// Signed momentum in screen units per frame: positive moves the front row right, and its sign
	/// also picks the wrap direction.
	/// </summary>
	float dragAmount = 0f;
	public RectTransform[] childObject;
	public RectTransform[] backGroundChildObject;
	/// <summary>
	/// World x of the leftmost chip (x) and rightmost chip (y), and of the container (z) as the
	/// centre, all captured in Init before the row is moved.
	/// </summary>
	Vector3 boundries;
	Vector3 backgroundChipsBoundries;
	/// <summary>
	/// Local position of objectToScroll at the last ScrollBackgroundScroll call, used to measure
	/// how far it has moved since then.
	/// </summary>
	Vector3 objectToScrollDeltaPos;
	/// <summary>
	/// Target local position for the step started by MoveAtSelectedChips.
	/// </summary>
	Vector3 selectedChipsPos;
	public float distanceBetweenTwoObjects;
	private float MIN_SCALE;
	private float MIDDLE_OBJECT_SCALE;
	private float DISTANCE_BETWEEN_MIN_MAX_SCALE;
	/// <summary>
	/// Set once the row has snapped and FindCenterChips has reported, so the report happens once
	/// per settle; cleared on each new press.
	/// </summary>
	bool isCenterChipsAssigned = false;
	bool isClickedOnChips = false;
	bool canSelectChips = true;
	bool isMovingRightSide = false;

	public Rect screenBoundries;

	/// <summary>
	/// The loading panel is hidden by a delayed Invoke in Init. Invoke looks methods up by their
	/// string name, so renaming OffLoadingPannal or FindCenterChips silently stops those calls.
	/// </summary>
	void Start()
	{
		if (UiManager.SharedInstance)
		{
			UiManager.SharedInstance.ShowLoading (true);
		}
		Init ();
	}

	void OffLoadingPannal()
	{
		if (UiManager.SharedInstance)
		{
			UiManager.SharedInstance.ShowLoading (false);
		}
	}

	void Init()
	{
		ChipsCriterias chipsCriterias = WebServices.instance.GetChipsCriterias ();
		long MIN_CHIPS_TO_SHOW = 1;
		long MAX_CHIPS_TO_SHOW = 1000;
		// Any state not listed keeps the defaults of 1 to 1000.
		switch (GameState.Instance.CURRENT_STATE)
		{
		case GStates.ONLINE_MULTIPLAYER:
			MIN_CHIPS_TO_SHOW = chipsCriterias.OnlineMultiplayer.MIN_CHIPS_TO_SHOW;
			MAX_CHIPS_TO_SHOW = chipsCriterias.OnlineMultiplayer.MAX_CHIPS_TO_SHOW;
			break;
		case GStates.PLAY_WITH_FRIENDS:
			MIN_CHIPS_TO_SHOW = chipsCriterias.PlayWithFriends.MIN_CHIPS_TO_SHOW;
			MAX_CHIPS_TO_SHOW = chipsCriterias.PlayWithFriends.MAX_CHIPS_TO_SHOW;
			break;
		case GStates.TOURNAMENT:
			MIN_CHIPS_TO_SHOW = chipsCriterias.Tournament.MIN_CHIPS_TO_SHOW;
			MAX_CHIPS_TO_SHOW = chipsCriterias.Tournament.MAX_CHIPS_TO_SHOW;
			break;
		case GStates.SINGLE_PLAYER:
		case GStates.LIVE:
			MIN_CHIPS_TO_SHOW = chipsCriterias.SinglePlayer.MIN_CHIPS_TO_SHOW;
			MAX_CHIPS_TO_SHOW = chipsCriterias.SinglePlayer.MAX_CHIPS_TO_SHOW;
			break;
		default:
			break;
		}

		for (int i = 0; i < objectToScroll.childCount; i++)
		{
			// Each chip's GameObject name must parse as a long; long.Parse throws otherwise.
			long amount = long.Parse (objectToScroll.GetChild (i).name);
			if (amount < MIN_CHIPS_TO_SHOW || amount > MAX_CHIPS_TO_SHOW)
			{
				// DestroyImmediate detaches the child at once, so the next child shifts into index
				// i and i-- makes the loop check that index again. A deferred Destroy would leave
				// the child counted.
				DestroyImmediate (objectToScroll.GetChild (i).gameObject);
				i--;
			}
		}



		// The copy of chip 0 is appended as the last child. The wrap rule places the two end slots
		// at the same point of the loop, so chip 0 and this copy overlap there. At least one chip
		// must survive the filter, or GetChild(0) throws.
		Instantiate (objectToScroll.GetChild (0).gameObject, objectToScroll);
		childObject = new RectTransform[objectToScroll.childCount];
        int pairedChildsCount = objectToScroll.childCount;
        if (pairedChildsCount % 2 != 0)
        {
            pairedChildsCount--;
        }
		// With 5 chips the paired count is 4, so the row starts at -500 and the chips land at
		// -500, -250, 0, 250 and 500.
		float DISTANCE_FROM_START = DISTANCE_BETWEEN_CHIPS * (pairedChildsCount / 2);
		DISTANCE_FROM_START *= -1f;
		float backgroundStartDistance = DISTANCE_FROM_START;

		for(int i = 0; i < childObject.Length; i++)
		{
			childObject[i] = objectToScroll.GetChild (i).gameObject.GetComponent<RectTransform> ();
			Vector3 pos = childObject [i].localPosition;
			pos.x = DISTANCE_FROM_START;
			childObject [i].localPosition = pos;
			DISTANCE_FROM_START += DISTANCE_BETWEEN_CHIPS;
		}

        // The background row is built only when more than four paired chips exist. It is filled in
        // reverse child order, shrunk to 0.8 of the chip scale, tinted, and stripped of its Button
        // so it cannot be tapped.
        if (pairedChildsCount > 4)
        {
            for (int i = childObject.Length - 1; i >= 0; i--)
            {
                RectTransform newBackObject = Instantiate(childObject[i].gameObject, backgroundObjectToScroll).GetComponent<RectTransform>();
                Destroy(newBackObject.GetComponent<Button>());
                newBackObject.localScale = childObject[i].localScale * 0.8f;
                newBackObject.GetComponent<RawImage>().color = backgroundChipsColor;
                newBackObject.GetChild(0).gameObject.GetComponent<Text>().color = backgroundChipsColor;
                Vector3 pos = newBackObject.localPosition;
                pos.x = backgroundStartDistance;
                newBackObject.localPosition = pos;
                backgroundStartDistance += DISTANCE_BETWEEN_BACKGROUND_CHIPS;
            }
        }

		backGroundChildObject = new RectTransform[backgroundObjectToScroll.childCount];
		DISTANCE_FROM_START = DISTANCE_BETWEEN_BACKGROUND_CHIPS * (pairedChildsCount/2);
		DISTANCE_FROM_START *= -1f;
		for(int i = 0; i < backgroundObjectToScroll.childCount; i++)
		{
			backGroundChildObject[i] = backgroundObjectToScroll.GetChild (i).gameObject.GetComponent<RectTransform> ();
			Vector3 pos = backGroundChildObject [i].localPosition;
			pos.x = DISTANCE_FROM_START;
			backGroundChildObject [i].localPosition = pos;
			DISTANCE_FROM_START += DISTANCE_BETWEEN_CHIPS;
		}

		MIDDLE_OBJECT_SCALE = MAX_SCALE * 0.95f;

		// Slot spacing taken from the laid-out positions; CalculateCenterDistance snaps to
		// multiples of it.
		distanceBetweenTwoObjects = childObject [1].localPosition.x - childObject [0].localPosition.x;
		// The resting scale is whatever chip 0 has in the scene, and ScaleObject grows chips from
		// it up to MAX_SCALE.
		MIN_SCALE = childObject [0].localScale.x;
		// Screen.width is an int, but dividing by the float constant gives a fractional ratio: a
		// 960-wide screen halves SPEED.
		float BASE_RATIO = Screen.width / BASE_WIDTH;
		SPEED *= BASE_RATIO;

		objectToScrollDeltaPos = objectToScroll.localPosition;

		boundries = new Vector3 (childObject[0].position.x, childObject[childObject.Length-1].position.x, objectToScroll.position.x);
		// Without a background row (a paired count of 4 or less, above) there are no background
		// edges to keep.
		if (backGroundChildObject.Length > 0)
		{
			backgroundChipsBoundries = new Vector3 (backGroundChildObject[0].position.x, backGroundChildObject[backGroundChildObject.Length-1].position.x, backgroundObjectToScroll.position.x);
		}
		DISTANCE_BETWEEN_MIN_MAX_SCALE = MAX_SCALE - MIN_SCALE;
		// The rectangle's width is used as the right edge in IsInBoundry, so touches count between
		// 32% and 64% of the screen width and within the bottom 13% of its height.
		screenBoundries = new Rect(Screen.width * .32f, 0, Screen.width * .64f, Screen.height * .13f);

		// Chip 0 is hidden so the overlapping end slot shows only its copy.
		childObject [0].GetChild (0).gameObject.SetActive (false);
		childObject [0].GetComponent<RawImage> ().enabled = false;
		if (backGroundChildObject.Length > 0)
		{
			backGroundChildObject [0].GetChild (0).gameObject.SetActive (false);
			backGroundChildObject [0].GetComponent<RawImage> ().enabled = false;
		}

		Invoke ("FindCenterChips",1);
		Invoke ("OffLoadingPannal", 1.5f);
		float xDiff = objectToScroll.position.x - childObject [0].position.x;
		// Moves the container so chip 0 sits on the centre, and the background row the other way.
		// dragAmount is set to 1 for a moment so CheckChildPos wraps both rows as for a drag to the
		// right, then reset to 0 so no momentum carries into the first frame.
		objectToScroll.Translate (xDiff, 0, 0);
		ScrollBackgroundScroll ();
		dragAmount = 1f;
		CheckChildPos ();
		dragAmount = 0f;
	}

	void Update()
	{
		CheckInput ();

		if (isMouseDown) {
			CalculateDrag ();
		}

		// Momentum above the threshold keeps coasting and blocks chip taps. Below it, momentum is
		// dropped, and once the mouse is released the row eases either to a tapped chip or to the
		// nearest slot.
		if (dragAmount < -MINIMUM_REQUIRE_SPEED_TO_REDUCE_SPEED || dragAmount > MINIMUM_REQUIRE_SPEED_TO_REDUCE_SPEED)
		{
			canSelectChips = false;
			ReduceScrollSpeed ();
			CheckChildPos ();
			Scroll ();
		}
		else
		{
			dragAmount = 0f;
			if (!isMouseDown)
			{
				if (isClickedOnChips) {
					// Moves three times faster than the ordinary snap. Wrapping is skipped during
					// this move and done once on arrival.
					objectToScroll.localPosition = Vector3.MoveTowards (objectToScroll.localPosition, selectedChipsPos, SPEED * CENTER_MOVE_SPEED * 3);
					if (objectToScroll.localPosition == selectedChipsPos) {
						isClickedOnChips = false;
						canSelectChips = true;
						AdjustChildPosWhileMovingAtSelectedChips (isMovingRightSide);
					}
					ScrollBackgroundScroll ();
				} else {
					Vector3 toMoveAt = objectToScroll.localPosition; 
					toMoveAt.x += CalculateCenterDistance ();
					objectToScroll.localPosition = Vector3.MoveTowards (objectToScroll.localPosition, toMoveAt, SPEED * CENTER_MOVE_SPEED);
					// Exact equality works because MoveTowards returns the target itself once it
					// is within one step.
					if (!isCenterChipsAssigned && objectToScroll.localPosition == toMoveAt) {
						isCenterChipsAssigned = true;
						FindCenterChips ();
						canSelectChips = true;
					}
					ScrollBackgroundScroll ();
				}
			}
		}
		ScaleObject ();
	}

	void LateUpdate()
	{
		deltaPos = Input.mousePosition;
	}

	void CheckInput()
	{
		// Only a press inside the band starts a drag. Leaving the band or releasing the button
		// ends it, and the built-up momentum then coasts on.
		if (Input.GetMouseButtonDown (0) && IsInBoundry(Input.mousePosition))
		{
			isCenterChipsAssigned = false;
			dragAmount = 0f;
			deltaPos = Input.mousePosition;
			isMouseDown = true;
		}

		if (isMouseDown && !IsInBoundry (Input.mousePosition)) {
			isMouseDown = false;
		}

		if (Input.GetMouseButtonUp (0))
		{
			isMouseDown = false;
		}
	}

	void CalculateDrag()
	{
		Vector3 currentPos = Input.mousePosition;
		Vector3 diffPos = currentPos - deltaPos;
		dragAmount += diffPos.x;
		// Clamping the sum keeps a fast flick from exceeding MAX_SPEED per frame.
		dragAmount = Mathf.Clamp (dragAmount, -MAX_SPEED, MAX_SPEED);
	}

	void ReduceScrollSpeed()
	{
		// REDUCING_SPEED is a per-frame multiplier, so a value below 1 decays the momentum
		// geometrically until it drops under the threshold in Update.
		dragAmount *= REDUCING_SPEED;
	}
		
	void Scroll()
	{
        Vector3 distance = new Vector3();
        distance.x = dragAmount;
        objectToScroll.Translate(distance);
		ScrollBackgroundScroll ();

	}

    float CalculateCenterDistance()
    {
        // C# % keeps the sign of the left operand. With spacing 250: x=90 gives -90 (to 0), x=200
        // gives +50 (to 250), x=-200 gives -50 (to -250), and x=-600 gives +100 (to -500).
        float currentValue = objectToScroll.localPosition.x % distanceBetweenTwoObjects;
        if (currentValue > 0f)
        {
            if (currentValue < distanceBetweenTwoObjects / 2f)
            {
                return -currentValue;
            }
            else
            {
                return distanceBetweenTwoObjects - currentValue;
            }
        }
        else if (currentValue < 0)
        {
            if (currentValue > -(distanceBetweenTwoObjects / 2f))
            {
                return currentValue * -1f;
            }
            else
            {
                return -(distanceBetweenTwoObjects + currentValue);
            }
        }
        else
        {
            return 0f;
        }
    }

 	/// <summary>
 	/// A chip pushed past the right edge reappears the same overshoot past the left edge, and the
 	/// other way round: at edges -500 and 500, a chip at 510 moves to -490. A dragAmount of exactly
 	/// 0 takes the leftward branch.
 	/// </summary>
 	void CheckChildPos()
	{
		for (int i = 0; i < childObject.Length; i++)
		{
			if (dragAmount > 0) {
				if (childObject [i].position.x > boundries.y) {
					Vector3 pos = childObject [i].position;
					pos.x = boundries.x;
					float toAdd = (childObject [i].position.x - boundries.y);

					pos.x += toAdd;
					childObject [i].position = pos;
				}
			}
			else
			{
				if (childObject [i].position.x < boundries.x) {
					Vector3 pos = childObject [i].position;
					pos.x = boundries.y;
					float toAdd = (childObject [i].position.x - boundries.x);
					pos.x += toAdd;
					childObject[i].position = pos;
				}
			}
		}
		CheckBackgroundChips ();
	}

	void CheckBackgroundChips()
	{
		for (int i = 0; i < backGroundChildObject.Length; i++)
		{
			// The background moves opposite to the front row, so a rightward drag wraps background
			// chips off the left edge instead.
			if (dragAmount > 0) {
				if (backGroundChildObject [i].position.x < backgroundChipsBoundries.x) {
					Vector3 pos = backGroundChildObject [i].position;
					pos.x = backgroundChipsBoundries.y;
					float toAdd = (backGroundChildObject [i].position.x - backgroundChipsBoundries.x);
					pos.x += toAdd;
					backGroundChildObject[i].position = pos;
				}
			}
			else
			{
				if (backGroundChildObject [i].position.x > backgroundChipsBoundries.y) {
					Vector3 pos = backGroundChildObject [i].position;
					pos.x = backgroundChipsBoundries.x;
					float toAdd = (backGroundChildObject [i].position.x - backgroundChipsBoundries.y);
					pos.x += toAdd;
					backGroundChildObject[i].position = pos;
				}
			}
		}

		// Same test and wrap as the first pass, applied again.
		for (int i = 0; i < backGroundChildObject.Length; i++)
		{
			if (dragAmount > 0) {
				if (backGroundChildObject [i].position.x < backgroundChipsBoundries.x) {
					Vector3 pos = backGroundChildObject [i].position;
					pos.x = backgroundChipsBoundries.y;
					float toAdd = (backGroundChildObject [i].position.x - backgroundChipsBoundries.x);

					pos.x += toAdd;
					backGroundChildObject [i].position = pos;
				}
			}
			else
			{
				if (backGroundChildObject [i].position.x > backgroundChipsBoundries.y) {
					Vector3 pos = backGroundChildObject [i].position;
					pos.x = backgroundChipsBoundries.x;
					float toAdd = (backGroundChildObject [i].position.x - backgroundChipsBoundries.y);
					pos.x += toAdd;
					backGroundChildObject[i].position = pos;
				}
			}
		}
	}

	void ScaleObject()
	{
		for (int i = 0; i < childObject.Length; i++)
		{
			// Uses the centre x from boundries, not the container's current position.
			float distance = childObject [i].position.x - boundries.z;
			if (distance < 0) {
				distance *= -1f;
			}
			if (distance < DISTANCE_FROM_MIDDLE_TO_SCALE) {
				// Linear ramp from MAX_SCALE at the centre to MIN_SCALE at
				// DISTANCE_FROM_MIDDLE_TO_SCALE. With a range of 250, a scale from 1 to 1.5 and a
				// distance of 50: (200/250)·0.5 = 0.4, giving 1.4.
				float valueToAdd = (DISTANCE_FROM_MIDDLE_TO_SCALE - distance) / (DISTANCE_FROM_MIDDLE_TO_SCALE);
				valueToAdd *= DISTANCE_BETWEEN_MIN_MAX_SCALE;
				childObject [i].localScale = Vector3.one * (MIN_SCALE + valueToAdd);
			} else {
				childObject [i].localScale = Vector3.one * MIN_SCALE;
			}
		}
	}

	void ScrollBackgroundScroll()
	{
		// Adds the negative of the container's movement since the last call, then records the new
		// position. A container move without this call is picked up by the next call in one jump.
		Vector3 distanceTravelled = objectToScrollDeltaPos - objectToScroll.localPosition;
		Vector3 pos = backgroundObjectToScroll.localPosition;
		pos += distanceTravelled;
		backgroundObjectToScroll.localPosition = pos;
		objectToScrollDeltaPos = objectToScroll.localPosition;
	}

	public void FindCenterChips()
	{
		int objectIndex = 0;
		for (int i = 0; i < childObject.Length; i++)
		{
			// Picks the last chip at or above 95% of MAX_SCALE; if none qualifies, index 0 is
			// reported.
			if (childObject [i].localScale.x >= MIDDLE_OBJECT_SCALE)
			{
				objectIndex = i;
			}
		}

		if (NumbersColliderScript.instance)
		{
			// The chip's tag is parsed as an int for the collider script, but passed as a string
			// to the UI manager.
			NumbersColliderScript.instance.AssignCenterChipsIndex(int.Parse(childObject[objectIndex].gameObject.tag));
		}
		else if (UiManager.SharedInstance)
		{
			UiManager.SharedInstance.SelectChipButton (childObject [objectIndex].gameObject.tag);
		}
	}

	public void MoveAtSelectedChips(RectTransform rectTransform)
	{
		// Taps are ignored while the row is moving or when the tapped chip already sits at the
		// centre.
		if (!canSelectChips || rectTransform.localScale.x >= MIDDLE_OBJECT_SCALE) {
			return;
		}
		// Always steps exactly one slot, whatever the distance: a chip right of centre moves the
		// container one slot left. isMovingRightSide records which wrap direction to apply on
		// arrival.
		if (rectTransform.position.x > boundries.z) {
            selectedChipsPos = objectToScroll.localPosition;
            selectedChipsPos.x += -DISTANCE_BETWEEN_CHIPS;
			isMovingRightSide = false;
		} else {
			selectedChipsPos = objectToScroll.localPosition;
            selectedChipsPos.x += DISTANCE_BETWEEN_CHIPS;
			isMovingRightSide = true;
		}
		isClickedOnChips = true;
		canSelectChips = false;

		if(SoundController.Instance != null)
		{
			SoundController.Instance.PlayClickSound();
		}
	}

	/// <summary>
	/// Same wrap as CheckChildPos and CheckBackgroundChips, but the direction comes from the
	/// finished tap step rather than from dragAmount, which is zero by then.
	/// </summary>
	void AdjustChildPosWhileMovingAtSelectedChips(bool isMoveRight)
	{
		for (int i = 0; i < childObject.Length; i++)
		{
			if (isMoveRight) {
				if (childObject [i].position.x > boundries.y) {
					Vector3 pos = childObject [i].position;
					pos.x = boundries.x;
					float toAdd = (childObject [i].position.x - boundries.y);

					pos.x += toAdd;
					childObject [i].position = pos;
				}
			}
			else
			{
				if (childObject [i].position.x < boundries.x) {
					Vector3 pos = childObject [i].position;
					pos.x = boundries.y;
					float toAdd = (childObject [i].position.x - boundries.x);
					pos.x += toAdd;
					childObject[i].position = pos;
				}
			}
		}

		for (int i = 0; i < backGroundChildObject.Length; i++)
		{
			if (isMoveRight) {
				if (backGroundChildObject [i].position.x < backgroundChipsBoundries.x) {
					Vector3 pos = backGroundChildObject [i].position;
					pos.x = backgroundChipsBoundries.y;
					float toAdd = (backGroundChildObject [i].position.x - backgroundChipsBoundries.x);
					pos.x += toAdd;
					backGroundChildObject[i].position = pos;
				}
			}
			else
			{
				if (backGroundChildObject [i].position.x > backgroundChipsBoundries.y) {
					Vector3 pos = backGroundChildObject [i].position;
					pos.x = backgroundChipsBoundries.x;
					float toAdd = (backGroundChildObject [i].position.x - backgroundChipsBoundries.y);
					pos.x += toAdd;
					backGroundChildObject[i].position = pos;
				}
			}
		}
	}

	bool IsInBoundry(Vector3 pos)
	{
		// Input.mousePosition has its origin at the bottom-left, so the height test accepts only
		// the bottom strip of the screen.
		if (pos.y < screenBoundries.height && pos.x > screenBoundries.x && pos.x < screenBoundries.width) {
			return true;
		}
		return false;
	}
}
