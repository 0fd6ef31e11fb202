/*
 * Runs a horizontal level-select carousel. Start swaps locked levels for their lock objects, lays
 * out every entry along x, and builds one dot indicator per entry. Update drags the shared parent
 * with the pointer; on release, setEndPosition picks the new screen from the swipe direction and
 * the lerp eases the parent to that screen's stored offset. The current screen number drives the
 * indicators, the visible KM/RS texts, and which level Play loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ScrollViewScript : MonoBehaviour
{
	public GameObject Loading;

	public GameObject LevelUnlockAlert;

	public GameObject[] Lock;
	public GameObject[] KMText;
	public GameObject[] RSText;
	public GameObject playBtn;
	public GameObject backBtn;
	public List<Transform> objects;
	public Transform objectsParent;
	public Transform positionIndicatorsParent;
 
	public float distanceBetweenIndicators = 1;
	public float minDistanceToScroll;
	public float twoObjectsDistance;
 
	public GameObject indicatorPrefabRef;
	public Sprite blankSpriteRef;
	public Sprite SelectedSpriteRef; 

	/// <summary>
	/// Parent x offsets, one per entry, that center each entry; filled by
	/// arrangeAndInitializePositions.
	/// </summary>
	private float[] positions;
	private GameObject[] indicators;
	private Vector3 targetPosition;
	private Vector3 positionDiff;
	private int maxScreens;
	/// <summary>
	/// One-based index into objects, so array lookups use currentScreenNum - 1.
	/// </summary>
	private int currentScreenNum;
 
	private bool moving;
	private bool performLerp;
 
	private float currentPosition;
	private float startingPosition;
	private int levelUnlock = 2;


    void Start()
    {
		// An unset key reads as 0, which is then treated as 2.
		levelUnlock = PlayerPrefs.GetInt("LevelUnlock");
		if (levelUnlock == 0) {
			levelUnlock = 2;
		}
		for (int i = 0; i < Lock.Length; i++) {
			// With levelUnlock 4, Lock[0] and Lock[1] are hidden; Lock[2] onward replace
			// objects[3] onward. objects[0] is never replaced.
			if (levelUnlock - 3 >= i) {
				Lock[i].SetActive(false);
			} else {
				objects[i+1].gameObject.SetActive(false);
				objects[i+1] = Lock[i].transform;
			}
		}

        // Must run after the lock swap so that positions and indicators count the lock transforms
        // in their slots.
        initializeScrollView();
		for (int i = 0; i < KMText.Length; i++) {
			if (i == 0) {
				KMText[i].SetActive(true);
				RSText[i].SetActive(true);
			} else {
				KMText[i].SetActive(false);
				RSText[i].SetActive(false);
			}
		}
		Loading.SetActive(false);
		LevelUnlockAlert.SetActive(false);
    }
 
    void initializeScrollView()
    {
        initializeVariables();
        arrangeAndInitializePositions();
        instantiatePositionIndicator();
        refreshCurrentScreenIndicator();
    }
 
    void initializeVariables()
    {
        moving = false;
        currentScreenNum = 1;
        maxScreens = objects.Count;
        positions = new float[maxScreens];
    }
 
    void arrangeAndInitializePositions()
    {
        currentPosition = 0;
        int positionCount = 0;
        // With twoObjectsDistance 8, entries sit at x 0, 8, 16 and positions holds 0, -8, -16, the
        // parent x that brings each entry to the origin.
        foreach (Transform trans in objects)
        {
            trans.localPosition =
                new Vector3(currentPosition, trans.position.y, trans.position.z);
            positions[positionCount] = -currentPosition;
            currentPosition += twoObjectsDistance;
            positionCount++;
        }
    }
 
    void instantiatePositionIndicator()
    {
        // Indicators start left of 0: four at spacing 1 begin at -2 and go -2, -1, 0, 1, while
        // three begin at -1 and go -1, 0, 1.
        float indicatorPositionStart = maxScreens * distanceBetweenIndicators;
        float indicatorPositionWork = 0;
        indicatorPositionWork -=
            ((maxScreens % 2) == 0) ? (indicatorPositionStart / 2) :
            ((indicatorPositionStart -
                distanceBetweenIndicators) / 2);
        indicators = new GameObject[maxScreens];
        for (int i = 0; i < maxScreens; i++)
        {
            GameObject ind =
                Instantiate(indicatorPrefabRef) as GameObject;
            ind.transform.parent = positionIndicatorsParent;
            ind.transform.position = new Vector3(indicatorPositionWork,
                ind.transform.position.y, ind.transform.position.z);
            indicatorPositionWork += distanceBetweenIndicators;
            indicators[i] = ind;
        }
    }
 
    void refreshCurrentScreenIndicator()
    {
        for (int i = 0; i < maxScreens; i++)
        {
            if (i+1 == currentScreenNum)
            {
				indicators[i].GetComponent<SpriteRenderer>().sprite = SelectedSpriteRef;
            }
            else
            {
				indicators[i].GetComponent<SpriteRenderer>().sprite = blankSpriteRef;
            }
        }
    }
 
    void Update()
    {
        // The pointer offset from the parent is stored so that dragging keeps the grab point under
        // the pointer.
        if (Input.GetMouseButtonDown(0))
        {
            targetPosition = objectsParent.position;
            positionDiff = Camera.main.ScreenToWorldPoint(Input.mousePosition) - objectsParent.position;
            moving = true;
            startingPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (moving)
            {
                performLerp = true;
                setEndPosition();
            }
            moving = false;
        }
 
        // Dragging also needs GetTouchState to be true, which is the case only with exactly one
        // touch in Began, Stationary or Moved.
        if (moving && GetTouchState())
        {
            targetPosition.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - positionDiff.x;
            objectsParent.position = targetPosition;
        }
        else if (performLerp)
        {
            performLerpToTargetPosition();
        }
    }
 
    void setEndPosition()
    {
        // A positive difference means the pointer moved left past the threshold, so the next
        // screen is chosen; a drag shorter than minDistanceToScroll either way keeps the current
        // screen.
        if((startingPosition -
            Camera.main.ScreenToWorldPoint(
            Input.mousePosition).x) > minDistanceToScroll)
        {
			if (currentScreenNum < maxScreens){
                // The screen comes from the dragged parent x: at x -9, (int)(1.125) + 2 gives
                // screen 3, clamped to the entry count.
                currentScreenNum = (int)(targetPosition.x / -8) + 2;
				if (currentScreenNum > objects.Count){
					currentScreenNum = objects.Count;
				}
				for (int i = 0; i < KMText.Length; i++) {
				    if (i == currentScreenNum-1) {
						KMText[i].SetActive(true);
						RSText[i].SetActive(true);
					} else {
						KMText[i].SetActive(false);
						RSText[i].SetActive(false);
					}
				}
			}
        }
        else if ((startingPosition -
            Camera.main.ScreenToWorldPoint(
            Input.mousePosition).x) < -minDistanceToScroll)
        {
            if(currentScreenNum > 1){
                // At x -9 this gives screen 2 and is clamped to at least 1.
                currentScreenNum = (int)(targetPosition.x / -8) + 1;
				if (currentScreenNum < 1){
					currentScreenNum = 1;
				}
				for (int i = 0; i < KMText.Length; i++) {
				    if (i == currentScreenNum-1) {
						KMText[i].SetActive(true);
						RSText[i].SetActive(true);
					} else {
						KMText[i].SetActive(false);
						RSText[i].SetActive(false);
					}
				}
			}
        }
 
        refreshCurrentScreenIndicator();
        targetPosition = objectsParent.position;
        // Every release snaps the target to a stored entry offset, whichever branch ran.
        targetPosition.x = positions[currentScreenNum - 1];
    }
 
    void performLerpToTargetPosition()
    {
        positionDiff = objectsParent.position;
        // Each frame closes 10% of the remaining gap, and it snaps exactly once within 0.1.
        positionDiff.x = Mathf.Lerp(objectsParent.position.x,
            targetPosition.x, 0.1f);
        objectsParent.position = positionDiff;
        if (Mathf.Abs(objectsParent.position.x - targetPosition.x) < 0.1f)
        {
            performLerp = false;
            objectsParent.position = targetPosition;
        }
    }
 
    bool GetTouchState()
    {
        if (Input.touchCount > 0 && Input.touchCount < 2)
        {
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began){
				return true;
			} else if (touch.phase == TouchPhase.Stationary){
				return true;
			} else if (touch.phase == TouchPhase.Moved){
				return true;
			} else if (touch.phase == TouchPhase.Ended){
				return false;
			} else if (touch.phase == TouchPhase.Canceled){
				return false;
			}
       }
		return false;
    }

	public void Back(){
	    Loading.SetActive(true);
		playBtn.SetActive(false);
		backBtn.SetActive(false);
		for (int i = 0; i < KMText.Length; i++) {
			KMText[i].SetActive(false);
			RSText[i].SetActive(false);
		}
		Application.LoadLevelAsync("MainMenu");
	}

	public void Play(){
		print(objects[currentScreenNum-1].name);
		print(currentScreenNum+"lock");
		// A screen counts as locked when its transform name is the screen number followed by
		// "lock", such as "3lock" for screen 3.
		if (objects[currentScreenNum-1].name!=currentScreenNum+"lock"){
			Loading.SetActive(true);
			playBtn.SetActive(false);
			backBtn.SetActive(false);
			for (int i = 0; i < KMText.Length; i++) {
				KMText[i].SetActive(false);
				RSText[i].SetActive(false);
			}
			// The chosen level is saved before loading the scene named "Level" plus that number.
			PlayerPrefs.SetInt ("Level", currentScreenNum);
			Application.LoadLevelAsync("Level"+currentScreenNum);
		} else {
			LevelUnlockAlert.SetActive(true);
			StartCoroutine (AlertLevelUnlock ());
		}
	}

	IEnumerator AlertLevelUnlock(){
		// Hides the locked-level alert after one second.
		yield return new WaitForSeconds (1);
		LevelUnlockAlert.SetActive (false);
	}

}
