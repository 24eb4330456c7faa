/*
 * Sets up the level-select buttons that are children of this object and handles a level choice. It
 * copies the chosen button's settings into Constants, loads that level's data and tells MainMenu
 * to start play.
 */
using UnityEngine;
using System.Collections; 

public class LevelButtonsInitializer : MonoBehaviour
{
	private int selectedLevel;
	public tk2dUIScrollableArea scroll;
	public Transform content;
	private ScaleAnimation anim;
	void Start()
	{
		selectedLevel = PreferenceManager.getLevelNumber();
		
	    StartCoroutine(init());
	}

	IEnumerator init()
	{
		yield return new WaitForSeconds(0.2f);
		
		int xp = Constants.getPlayerXp(); 
		int max = transform.childCount;
		
		// The static maximum outlives scene loads, so it is reset before the buttons raise it
		// again.
		LevelButtonController.MaxUnlockedLevel = 1;
		
		for (int i = 0; i < max; i++)
		{ 
			// Every child must carry a LevelButtonController, or GetComponent returns null and the
			// loop throws.
			transform.GetChild(i).GetComponent<LevelButtonController>().init(xp, this); 
		}
	}

	public void LevelSelected(LevelButtonController info)
	{ 
		selectedLevel = int.Parse(info.gameObject.name); 
		Constants.CashReward = info.reward;  
		Constants.Level_Message = info.message;
		Constants.Level_XP = info.xp;
		Constants.Selected_Level = selectedLevel;
		Constants.CurrentLevelRequiresSniper = info.isSniperLevel;
		
		// The data index is the button name minus one, so a button named 3 loads index 2 of
		// Constants.CURRENT_EPISODE.
		LevelData data = LevelDataLoader.Instance.getLevelData( Constants.CURRENT_EPISODE,  selectedLevel - 1);
		LMC.currentLevelData = data;
		FindObjectOfType<MainMenu>().SendMessage("OnPlayButtonPressed");
	}
	
	public void setScrollPos(LevelButtonController info)
	{
		Vector3 a = content.position;
		Vector3 b = info.transform.position;
		
		a.y = 0;
		a.z = 0; 
		b.y = 0;
		b.z = 0; 
		
		float dist = Vector3.Distance(a, b); 
		// Only the x distance counts. For example, content at x 0, a button at x 3 and a
		// ContentLength of 12 give a scroll value of 0.25.
		scroll.Value = dist / scroll.ContentLength;
	}
}
