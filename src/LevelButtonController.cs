/*
 * Drives one level button on the level-select screen. init reads the level's data to set its xp
 * and kp values. It then shows the current or the locked child, depending on whether the player's
 * xp reaches unlockXP. It also records the highest unlocked button name in a static field. A press
 * hands the button to its LevelButtonsInitializer.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour
{
    public enum MissionType
	{
		StandAndDeliever,
		AtoB
	}

	public MissionType type;
	public int xp;
	public int kp;
    public GameObject currentState;
    public GameObject lockedState;
    public GameObject previosState;
	private LevelButtonsInitializer initHandler;
	public int Episode = 1;
	public int level = 1;
	public int unlockXP = 1;
	public string message = "Kill 2 Dragons.";
	public int reward = 10;
	public TextMesh[] missionNoTxt;
	public TextMesh[] KPCount;
	
	public Transform bar;
	public bool isSniperLevel = true;


    public void init(int currentXP, LevelButtonsInitializer initalizer)
    {
        initHandler = initalizer;
        // Each button needs children with these exact names; FindChild returns null for a missing
        // child, and .gameObject then throws.
        currentState = transform.FindChild("SerialCurrent").gameObject;
        lockedState = transform.FindChild("SerialNew").gameObject;
        previosState = transform.FindChild("SerialOld").gameObject;
		
		LevelData data = LevelDataLoader.Instance.getLevelData(Episode, level);
		// xp and kp both receive the same value from LMC.calculateKp for this Episode and level.
		xp = LMC.calculateKp(data); 
		kp = xp;
		
        if (unlockXP <= currentXP)
        {
            currentState.SetActive(true);
            lockedState.SetActive(false);
			
			// The GameObject name must parse as an integer, since int.Parse throws otherwise. For
			// example, an unlocked button named 7 raises MaxUnlockedLevel from 5 to 7.
			if(int.Parse(gameObject.name) > LevelButtonController.MaxUnlockedLevel){
				LevelButtonController.MaxUnlockedLevel = int.Parse(gameObject.name);
			}
        }
        else
        {
            currentState.SetActive(false);
            lockedState.SetActive(true);
        }
    }
	
	public static int MaxUnlockedLevel = 1;

    void OnSerialHuntPressed()
    {
		initHandler.LevelSelected(this);
    }
}
