using UnityEngine;
using System.Collections;

/// <summary>
/// The player: what is held, the arms' switch animation, health while the Huntsman zaps, death and
/// the win.
/// </summary>
public class PlayerManagerMk2 : MonoBehaviour
{
	//SINGLETON
	private static PlayerManagerMk2 instance;
	public static PlayerManagerMk2 Instance{get{ return instance;}}

	//EVENTS
	public delegate void PlayerEvent();
	public event PlayerEvent OnSetAnimationDelayCallback;
	public event PlayerEvent PhoneArmFinishedMoving;

	public Flags.ToyType toyHeld = Flags.ToyType.None;
	public Flags.ToyType holdingKey = Flags.ToyType.None;
	public bool doorSwitchInUse;
	public bool portraitSwitchInUse;
	public bool fullscreen;
	public bool ghostTalking;
	public bool isTorchOn;
	public PhoneInHandControl phoneInHand;
	public ArmControl armControl;

	public float health = 100f;
	public float healthDrainPerSecond = 10f;

	PickupControl toyInHand;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
	{
		HuntsmanHuntingControl hhc = FindObjectOfType(typeof(HuntsmanHuntingControl)) as HuntsmanHuntingControl;

		if (hhc)
		{
			hhc.SetPlayerData(this, transform);
		}
	}

	void Update()
	{
		if (toyHeld != Flags.ToyType.None && Input.GetButtonUp("Drop"))
		{
			PickupControl toy = toyInHand;
			toyHeld = Flags.ToyType.None;
			toyInHand = null;
			toy.Drop();
		}
	}

	/// <summary>
	/// Sets the arms' animator bool, waits, resets it and raises OnSetAnimationDelayCallback.
	/// </summary>
	public IEnumerator SetAnimationBoolDelayedCallback(string name, bool state, float delay)
	{
		Animator anim = armControl.ReturnArm().GetComponent<Animator>();
		anim.SetBool(name, state);

		yield return new WaitForSeconds(delay);

		anim.SetBool(name, !state);

		if (OnSetAnimationDelayCallback != null)
		{
			OnSetAnimationDelayCallback();
		}
	}

	/// <summary>
	/// The maze key is pocketed; a toy goes into the hand.
	/// </summary>
	public void DoPickup(GameObject item, Flags.ToyType toy)
	{
		PickupControl puc = item.GetComponent<PickupControl>();

		if (toy == Flags.ToyType.KeyToMaze)
		{
			holdingKey = toy;
			puc.PickedUp();
			item.SetActive(false);
			return;
		}

		toyHeld = toy;
		toyInHand = puc;
		item.transform.parent = armControl.ReturnPivot();
		item.transform.localPosition = Vector3.zero;
		puc.PickedUp();

		if (InGameHelpManager.Instance && InGameHelpManager.Instance.showInGameHelp)
		{
			InGameHelpManager.Instance.ShowInteractionHelpText(Flags.InGameHelpTextFlags.Drop);
		}

		if (GameStateManager.Instance)
		{
			GameStateManager.Instance.DoToyPickedUp(toy, puc.pickupBelongsTo);
		}
	}

	public void HuntsmanHasGotYouRunAway()
	{
		InGameUiManager.Instance.ShowHealthBar(health);
		StartCoroutine("DrainHealth");
	}

	IEnumerator DrainHealth()
	{
		while (health > 0f)
		{
			yield return null;

			// He stopped waiting to zap and walked off.
			if (!HuntsmanManager.Instance.idleZapping)
			{
				YouGotAwayFromHim();
				yield break;
			}

			health -= healthDrainPerSecond * Time.deltaTime;
			InGameUiManager.Instance.SetHealthBar(health);
		}

		InstantDeath();
	}

	public void YouGotAwayFromHim()
	{
		StopCoroutine("DrainHealth");
		InGameUiManager.Instance.HideHealthBar();
	}

	/// <summary>
	/// The game is lost: the lose film, then GameOver.
	/// </summary>
	public void InstantDeath()
	{
		if (AppManager.Instance.GAMEOVER)
			return;

		StopCoroutine("DrainHealth");
		AppManager.Instance.endGameState = Flags.EndGame.Lose;
		AppManager.Instance.GAMEOVER = true;
		LevelManager.Instance.LoadLevelNow(Flags.Levels.LoseMovie);
	}

	public void DoWinFade()
	{
		LevelManager.Instance.LoadLevelNow(Flags.Levels.GameOver);
	}
}
