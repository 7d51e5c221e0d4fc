/*
 * Runs an eight-question quiz on a panel that slides on and off screen, then passes the answers to
 * a purchase dialogue. Each slide-in shows the next question. Each answer locks input, records a
 * text id and schedules the next question half a second later. After the eighth answer the panel
 * hides, and BuyCondom copies the recorded answers into the dialogue, puts the condom in inventory
 * marked unpaid and runs the dialogue. SetSpeakerObject must be called before the panel is
 * revealed, because that object speaks the questions.
 */
using UnityEngine;

public class CondomMenu : MonoBehaviour
{
	public UIBistateInteractivePanel m_Panel;

	public UIStateToggleBtn m_Button1;

	public UIStateToggleBtn m_Button2;

	public UIStateToggleBtn m_Button3;

	public UIStateToggleBtn m_Button4;

	public GameObject m_BuyCondomDialogue;

	private GameObject m_SpeakerObject;

	private QuikMartInteriorCondom m_CondomScript;

	private bool m_Answered;

	/// <summary>
	/// One slot per question; SelectAnswer fills each slot with the text id recorded for that
	/// answer.
	/// </summary>
	private string[] m_Selections = new string[8];

	/// <summary>
	/// Starts at -1 because ShowQuestion increments before use, so the first question is index 0.
	/// </summary>
	private int m_QIndex = -1;

	private void Awake()
	{
		FontManager.m_instance.setChildren(base.gameObject);
	}

	private void Start()
	{
		// Transition 0 slides the panel up from the offscreen point to the onscreen one, and
		// transition 2 slides it back down along the same straight line.
		Vector3 onscreenPosition = new Vector3(0f, 0f, -48.5f);
		Vector3 offscreenPosition = new Vector3(0f, -30f, -48.5f);
		base.gameObject.transform.position = offscreenPosition;
		EZTransition transition = this.m_Panel.Transitions.list[0];
		AnimParams animParams = transition.AddElement(EZAnimation.ANIM_TYPE.Translate);
		animParams.easing = EZAnimation.EASING_TYPE.Linear;
		animParams.mode = EZAnimation.ANIM_MODE.FromTo;
		animParams.vec = offscreenPosition;
		animParams.vec2 = onscreenPosition;
		transition.AddTransitionStartDelegate(new EZTransition.OnTransitionStartDelegate(this.TransitionStartDelegate));
		transition = this.m_Panel.Transitions.list[2];
		animParams = transition.AddElement(EZAnimation.ANIM_TYPE.Translate);
		animParams.easing = EZAnimation.EASING_TYPE.Linear;
		animParams.mode = EZAnimation.ANIM_MODE.FromTo;
		animParams.vec = onscreenPosition;
		animParams.vec2 = offscreenPosition;
		transition.AddTransitionEndDelegate(new EZTransition.OnTransitionEndDelegate(this.TransitionEndDelegate));
	}

	private void TransitionStartDelegate(EZTransition transition)
	{
		GameManager.GetInstance().ShowDefaultPointer(true);
		// The first question appears as soon as the slide-in starts.
		this.ShowQuestion();
	}

	private void TransitionEndDelegate(EZTransition transition)
	{
		GameManager.GetInstance().ShowDefaultPointer(false);
	}

	public void SetSpeakerObject(GameObject gobj)
	{
		this.m_SpeakerObject = gobj;
		this.m_BuyCondomDialogue.GetComponent<InteractiveObjects>().m_SpeakerObject = this.m_SpeakerObject;
	}

	private void ShowQuestion()
	{
		this.m_Answered = false;
		this.m_Button1.SetToggleState(0);
		this.m_Button2.SetToggleState(0);
		this.m_Button3.SetToggleState(0);
		this.m_Button4.SetToggleState(0);
		UIManager.instance.UnlockInput();
		this.m_QIndex++;
		// Text ids come in blocks of five per question: the question at 309 + 5 × index, then its
		// four answers. Example: index 2 gives question 319 and answers 320 to 323.
		if (this.m_QIndex < 8)
		{
			int stringId = 309;
			stringId += this.m_QIndex * 5;
			TextDisplay.GetInstance().PreventAutoDismiss(true);
			TextDisplay.GetInstance().ShowSpeakerText("<stringid:38," + stringId + ">", eTextSpeaker.ThisNPC, this.m_SpeakerObject, false);
			stringId++;
			this.m_Button1.Text = "<stringid:38," + stringId + ">";
			stringId++;
			this.m_Button2.Text = "<stringid:38," + stringId + ">";
			stringId++;
			this.m_Button3.Text = "<stringid:38," + stringId + ">";
			stringId++;
			this.m_Button4.Text = "<stringid:38," + stringId + ">";
		}
		else
		{
			// Reset to -1 so the next reveal starts again from the first question.
			this.m_QIndex = -1;
			GameManager.GetInstance().BlockInput(true);
			this.m_Panel.Hide();
			TextDisplay.GetInstance().PreventAutoDismiss(false);
			this.BuyCondom();
		}
	}

	private void SelectAnswer(int buttonNum)
	{
		// Only the first click on a question counts; later clicks just untick the box that was
		// pressed.
		if (this.m_Answered)
		{
			this.UncheckBox(buttonNum);
			return;
		}
		this.m_Answered = true;
		int stringId;
		// Questions 2, 5 and 7 record ids from separate blocks instead of the answer text shown;
		// for example, button 3 on question 5 records 394. Other questions record the shown
		// answer, for example question 1 with button 2 gives 309 + 5 + 2 = 316.
		if (this.m_QIndex == 2)
		{
			stringId = 388 + buttonNum - 1;
		}
		else if (this.m_QIndex == 5)
		{
			stringId = 392 + buttonNum - 1;
		}
		else if (this.m_QIndex == 7)
		{
			stringId = 384 + buttonNum - 1;
		}
		else
		{
			stringId = 309 + this.m_QIndex * 5 + buttonNum;
		}
		this.m_Selections[this.m_QIndex] = "<stringid:38," + stringId + ">";
		UIManager.instance.LockInput();
		// Invoked by name, so renaming ShowQuestion breaks this call; input stays locked until
		// ShowQuestion unlocks it.
		base.Invoke("ShowQuestion", 0.5f);
	}

	private void UncheckBox(int buttonNum)
	{
		if (buttonNum == 1)
		{
			this.m_Button1.SetToggleState(0);
		}
		else if (buttonNum == 2)
		{
			this.m_Button2.SetToggleState(0);
		}
		else if (buttonNum == 3)
		{
			this.m_Button3.SetToggleState(0);
		}
		else
		{
			this.m_Button4.SetToggleState(0);
		}
	}

	private void Button1()
	{
		this.SelectAnswer(1);
	}

	private void Button2()
	{
		this.SelectAnswer(2);
	}

	private void Button3()
	{
		this.SelectAnswer(3);
	}

	private void Button4()
	{
		this.SelectAnswer(4);
	}

	private void BuyCondom()
	{
		VerbOverrideBase buyCondomOverride = this.m_BuyCondomDialogue.GetComponent<VerbOverrideBase>();
		// The eight selections fill verb actions 3 to 10, so the dialogue needs at least 11
		// actions.
		for (int i = 0; i < this.m_Selections.Length; i++)
		{
			buyCondomOverride.m_VerbActionsList[i + 3].showText = this.m_Selections[i];
		}
		GameVariables.GetInstance().UpdateBool(eGameVariable.PaidForCondom, false);
		InventoryManager.GetInstance().SetItemState(eInventoryItem.Condom, eInventoryItemState.InInventory);
		GameManager.GetInstance().BlockInput(false);
		GameManager.GetInstance().DoVerbOverrideBase(this.m_BuyCondomDialogue);
	}

	public void SetCondomScript(QuikMartInteriorCondom cs)
	{
		this.m_CondomScript = cs;
	}

	/// <summary>
	/// Forwards to the script given to SetCondomScript, which must be called first.
	/// </summary>
	private void ShowCrowd()
	{
		this.m_CondomScript.ShowCrowd();
	}

	private void HideCrowd()
	{
		this.m_CondomScript.HideCrowd();
	}
}
