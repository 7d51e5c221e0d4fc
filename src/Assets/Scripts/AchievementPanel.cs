using UnityEngine;

// Tells the player that an achievement was earned, and shows the final post at the end of the game.
// Sits on GameManager's achievement panel prefab, beside its UIBistateInteractivePanel.

public class AchievementPanel : MonoBehaviour
{
	public static AchievementPanel m_This;

	// The panel's text
	public SpriteText m_AchievementText;

	// Seconds the panel stays up
	public float m_ShowTime = 4.0f;

	// The link that goes with a share, as AchievementsManager shares
	private const string m_ShareLink = " http://link.example/reloaded";

	private UIBistateInteractivePanel m_Panel;

	void Awake()
	{
		if (m_This == null)
		{
			m_This = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another AchievementPanel.");
		}

		FontManager.m_instance.setChildren(gameObject);
		m_Panel = gameObject.GetComponent<UIBistateInteractivePanel>();
	}

	// Shows the achievement just earned, then goes away
	public void ShowEarnedAchievement(eAchievement achievementID)
	{
		ShowText(AchievementsManager.GetInstance().m_achievementShareText[(int)achievementID]);
	}

	// The end of the game: shows the final post and shares it with the platforms the player is linked to
	public void showFinalPost()
	{
		string finalPost = AchievementsManager.GetInstance().m_achievementShareText[(int)eAchievement.FinishedGame];
		ShowText(finalPost);

		if (SocialManager.instance != null && SocialManager.instance.isInited)
		{
			SocialManager.instance.Share(finalPost + m_ShareLink);
		}
	}

	private void ShowText(string text)
	{
		m_AchievementText.Text = text;
		m_Panel.Reveal();

		// Restart the countdown if the panel was already up
		CancelInvoke("HidePanel");
		Invoke("HidePanel", m_ShowTime);
	}

	private void HidePanel()
	{
		m_Panel.Hide();
	}
}
