using UnityEngine;

/// <summary>
/// The angel GameManager.ActiveAngel sends across the sky with one of angel_pattern_1..4.
/// Touching it gives a normal artifact (GameManager.GetArtifact) and gives up the run's angel
/// stone; an angel whose clip ends untouched reports the angel stone achievement. The object
/// must start inactive: OnEnable is its appearance.
/// </summary>
public class AngelManager : MonoBehaviour
{
	Animation anim;

	void Awake()
	{
		anim = GetComponent<Animation>();
	}

	void OnEnable()
	{
		ActiveSpeed(0.5f);

		// The first angel ever seen waits in the air behind its tip; closing the tip
		// (GameManager.DeactiveTutorialTipAngel) resumes it at 0.5. The tip is refused while
		// paused, after game over or at a break, and then the angel just flies on.
		if (GameManager.Instance.tutorialTipAngel == 0)
		{
			GameManager.Instance.ActiveTutorialTipAngel();
			if (GameManager.Instance.tutorialTipAngel == 1)
				ActiveSpeed(0f);
		}
	}

	void Update()
	{
		if (!anim.isPlaying)
		{
			SocialManager.Instance.UnlockProgressAngelStoneAchievements();
			gameObject.SetActive(false);
		}
	}

	public void ActiveSpeed(float speed)
	{
		for (int i = 1; i <= 4; i++)
		{
			anim["angel_pattern_" + i.ToString()].speed = speed;
		}
	}

	void OnTouchEnter(Touch touch)
	{
		TouchAngel();
	}

	void OnPress(bool isDown)
	{
		if (isDown)
			TouchAngel();
	}

	void TouchAngel()
	{
		if (GameManager.Instance.GetState() != GameManager.GameState.PLAY)
			return;

		GameManager.Instance.DisableAngelStone();
		AchievementsManager.Instance.AddTouchAngel();
		GameManager.Instance.GetArtifact();
		gameObject.SetActive(false);
	}
}
