/*
 * Creates the dialogue panel for a close-up as a child of this object, links its DialogueMenu back
 * here, stores picked options in RandomNumber and blinks the portrait at random.
 */
using UnityEngine;

/// <summary>
///  Maintains the DialoguePanel for a CloseUpScene and DialogueNavigator.
///  Place on the main CloseUp manager object.
/// </summary>
public class CloseUpDialogue : MonoBehaviour 
{
  private const float m_BlinkFrequency = 0.003f;
  private const float m_BlinkBufferTime = 3f;

  public GameObject m_DialoguePanelPrefab;
  [HideInInspector]
  public DialogueMenu m_DialogueMenu;
  public SuperSprite m_BlinkAnimation;
  private float m_BlinkBufferCountdown;

  private void Start()
  {
    GameObject go = Instantiate(m_DialoguePanelPrefab) as GameObject;
    go.transform.parent = gameObject.transform;
    go.transform.localPosition = Vector3.zero;
    go.transform.localScale = Vector3.one;

    m_DialogueMenu = go.GetComponent<DialogueMenu>();
    m_DialogueMenu.SetCloseUpDialogue(this);
  }

  private void OnDestroy()
  {
    GameVariables.GetInstance().ResetRandomNumber();
  }

  public virtual void Update()
  {
    if (m_BlinkAnimation != null)
    {
      if (!m_BlinkAnimation.IsAnimating())
      {
	m_BlinkAnimation.Hide(true);
	// After each blink there is a 3 s gap. Then every frame has a 0.003 chance to blink, so at 60
	// frames per second a blink comes on average about 5.6 s after the gap.
	if (m_BlinkBufferCountdown > 0f)
	{
	  m_BlinkBufferCountdown -= Time.deltaTime;
	} else
	{
	  float r = Random.value;
	  if (r < m_BlinkFrequency)
	  {
	    m_BlinkAnimation.PlayAnim(0);
	    m_BlinkBufferCountdown = m_BlinkBufferTime;
	  }
	}
      }
    }
  }

  public virtual void SelectOption(int optionIndex)
  {
    // The picked option is kept in RandomNumber until OnDestroy resets it.
    GameVariables.GetInstance().UpdateInt(eGameVariable.RandomNumber,
					  optionIndex);
  }

}
