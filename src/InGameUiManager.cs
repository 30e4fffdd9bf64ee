/*
 * Singleton that shows, hides and fills a health bar, drawing health as a percentage of the fill
 * object's starting x scale.
 */
using UnityEngine;

public class InGameUiManager : MonoBehaviour
{
	//SINGLETON
	private static InGameUiManager instance;
	
	public static InGameUiManager Instance{get{ return instance;}}

	public GameObject healthBar;
	public GameObject healthBarFill;
	private Vector3 heathBarFillStartSize;

	void Awake ()
	{
	    if (instance == null)
        {
            instance = this;
        }
        else
        {  
            // A second copy destroys its whole GameObject and returns before reading the bar
            // references.
            DestroyImmediate(this.gameObject); 
            return;
        }
		
		this.heathBarFillStartSize = this.healthBarFill.transform.localScale;
		this.healthBar.SetActive(false);
	}
	

	//events
	public void ShowHealthBar(float health)
	{
		SetHealthBar(health);
		ShowHealthBar();
	}
	
	public void ShowHealthBar()
	{
		this.healthBar.SetActive(true);
	}

	public void SetHealthBar(float health)
	{	
		float h = health;
		
		//safe guard, lock min
		if(h < 0) h = 0;

		

		// Only x scales: health 50 on a start x of 2 gives 1. Values over 100 are not capped, so
		// 150 gives 3.
		this.healthBarFill.transform.localScale = new Vector3(this.heathBarFillStartSize.x * h / 100, this.heathBarFillStartSize.y, this.heathBarFillStartSize.z);
	}

	public void SetHealthBarFull(){
		SetHealthBar(100f);
	}

	public void SetHealthBarEmpty(){
		SetHealthBar(0f);
	}
	
	public void HideHealthBar()
	{
		this.healthBar.SetActive(false);
	}


}
