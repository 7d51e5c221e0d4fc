/*
 * Runs an age check screen as a state machine driven from Update. A warning page gives way to an
 * age-group choice: two of the six groups fail to the main menu, and the rest lead to a quiz drawn
 * without repeats from fifty questions. Each age choice or answer shows a right or wrong stamp for
 * two seconds while input is ignored. Any text queued behind the stamp then appears on a paper
 * panel, which a click, Escape or touch release advances. m_AgeVerState and the shared m_Answered
 * flag decide what each advance does, and four correct answers or the cheat input end in a new
 * game.
 */
using System.Collections.Generic;
using UnityEngine;

public class AgeVerification : MonoBehaviour
{
	/// <summary>
	/// Seconds a stamp stays revealed before Update dismisses it and shows any queued text.
	/// </summary>
	private const float m_StampTime = 2f;
	/// <summary>
	/// Question numbers run from 1 to this value, and each question takes six consecutive string
	/// ids.
	/// </summary>
	private const int m_TotalQuestions = 50;
	/// <summary>
	/// Success is reached at m_QuestionsAsked - 1, so four correct answers finish the quiz.
	/// </summary>
	private const int m_QuestionsAsked = 5;
	public GameObject m_SGWarning;
	
	public GameObject m_AgeQueryPanel;
	public UIStateToggleBtn m_AgeGroup1;
	public UIStateToggleBtn m_AgeGroup2;
	public UIStateToggleBtn m_AgeGroup3;
	public UIStateToggleBtn m_AgeGroup4;
	public UIStateToggleBtn m_AgeGroup5;
	public UIStateToggleBtn m_AgeGroup6;
	
	public GameObject m_TextDisplay;
	public SpriteText m_TextDisplayText;
	public SpriteText m_TextDisplayTitle;
	public AudioSource m_SFXPaper;
	
	public UIBistateInteractivePanel m_StampsPanel;
	public GameObject m_StampRight;
	public GameObject m_StampWrong;
	public AudioSource m_SFXStampWrong;
	public AudioSource m_SFXStampRight;
	
	public GameObject m_QuestionPanel;
	public SpriteText m_Question;
	public UIStateToggleBtn m_OptionA;
	public UIStateToggleBtn m_OptionB;
	public UIStateToggleBtn m_OptionC;
	public UIStateToggleBtn m_OptionD;
	
	private eAgeVerState m_AgeVerState;
	private float m_StampTimer;
	/// <summary>
	/// -1 means no question has been shown yet; ShowQuestion uses it to activate the question panel
	/// on first use.
	/// </summary>
	private int m_QuestionCount = -1;
	private int[] m_QuestionNumbers = new int[m_TotalQuestions];
	private int m_correctAnswer = 0;
	private string m_Answer;
	private int m_WrongCount = 0;
	/// <summary>
	/// Single-selection lock shared by the age buttons and the answer buttons: the first press sets
	/// it, and only ShowQuestion clears it, so later presses are reset to untoggled.
	/// </summary>
	private bool m_Answered = false;
    
	private enum eAgeVerState {
		SGWarning, AgeQuery, StartQuestions, ShowQuestion, Questioning, Failed, Succeeded, TriggeredCheat, Cheating, LoadNewGame, Done
	}
	
	// Use this for initialization
	void Awake () {
		FontManager.m_instance.setChildren(gameObject);
	}
	
	void Start () {
		m_correctAnswer = 0;
		
		m_AgeQueryPanel.SetActive(false);
		m_QuestionPanel.SetActive(false);
		m_TextDisplay.SetActive(false);
		
		GameManager.GetInstance().SetSceneState( eSceneState.TransitionIn );
        GameManager.GetInstance().HidePointer(false);
    }
	
    void OnDestroy()
    {
        GameManager.GetInstance().SavePreferences();
    }
	
	// Update is called once per frame
	void Update ()
	{
		// Done is set once a scene load or new game has been requested, so no further input is
		// handled.
		if (m_AgeVerState == eAgeVerState.Done) return;
		
		// process stamp timings
		if (m_StampsPanel.IsShowing)
		{
			// While a stamp is up, all input is skipped; text stored with delayShow is shown only
			// when the panel is dismissed.
			if (m_StampTimer < m_StampTime) m_StampTimer += Time.deltaTime;
			else 
			{ 
				m_StampsPanel.Dismiss();
				
				// show text box if stamp showed before panel dismissed
				if (m_TextDisplayText.text != string.Empty)
				{ 
					m_TextDisplay.SetActive(true);
					m_SFXPaper.Play();
				}
			}
			return;
		}
		
		if ( GameManager.GetInstance().ForTouchInput() )
		{
			if (m_AgeVerState == eAgeVerState.TriggeredCheat)
			{
				// Waits until every finger is lifted, so releasing the gesture is not taken as an
				// advance.
				if (Input.touchCount == 0) m_AgeVerState = eAgeVerState.Cheating;
			}
			else if (m_AgeVerState == eAgeVerState.Questioning && Input.touchCount == 3)
			{
				// Cheat detector
				// check touch area - must be 1 top-right and 2 bottom-left (may not be all on one finger)
				
				float cornerSize = Screen.height * 0.5f;
				// Corners are squares of half the screen height: on 1920x1080 the size is 540, so
				// top-right means x > 1380 and y > 540, and bottom-left means x < 540 and y < 540.
				Vector2 tr = new Vector2(Screen.width - cornerSize, Screen.height - cornerSize);
				Vector2 bl = new Vector2(cornerSize, cornerSize);
				int count_tr = 0;
				int count_bl = 0;
				
				for (int i=0; i<3; i++)
				{
					Touch t = Input.GetTouch(i);
					if (t.position.x > tr.x && t.position.y > tr.y) count_tr++;
					else if (t.position.x < bl.x && t.position.y < bl.y) count_bl++;
				}
				if (count_tr == 1 && count_bl == 2)
				{
					SetTextDisplay("<stringid:45,341>");
					m_AgeVerState = eAgeVerState.TriggeredCheat;
				}
			}
			else if (Input.touchCount > 0)
			{
				foreach (Touch t in Input.touches)
				{
					// Each finger ending this frame advances once, so two lifted together advance
					// twice.
					if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) AdvanceText();
				}
			}
		}
		else if (m_AgeVerState == eAgeVerState.Questioning && Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.X))
		{
			// cheated!
			SetTextDisplay("<stringid:45,341>");
			// Unlike the touch gesture, the key combination switches straight to Cheating, and the
			// next advance shows the closing text.
			m_AgeVerState = eAgeVerState.Cheating;
		}
		else if (Input.GetKeyUp(KeyCode.Escape) || Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
			AdvanceText();
		
		// After a right answer no text is queued, so the next question appears once the stamp is
		// gone; after a wrong one the open text panel blocks this until AdvanceText closes it.
		if ( m_AgeVerState == eAgeVerState.ShowQuestion
		    && m_correctAnswer < (m_QuestionsAsked - 1) 
			&& !m_TextDisplay.activeSelf )
		{
			ShowQuestion();
		}
		else if ( m_AgeVerState == eAgeVerState.Succeeded 
		    && !m_TextDisplay.activeSelf )
		{
			// Success waits for the stamp to clear, then shows the closing text; the advance after
			// it starts the new game.
			m_QuestionPanel.SetActive(false);
			SetTextDisplay("<stringid:45,340>", "<stringid:45,339>");
			m_AgeVerState = eAgeVerState.LoadNewGame;
		}
	}
	
	/// <summary>
	/// Handles one release. The warning page gives way to the age query; otherwise only an open
	/// text panel reacts: Failed loads the main menu, LoadNewGame starts a game, and other states
	/// close the panel and continue.
	/// </summary>
	void AdvanceText()
	{
		if (m_SGWarning.activeSelf)
		{
			m_SGWarning.SetActive(false);
			m_AgeQueryPanel.SetActive(true);
			m_AgeVerState = eAgeVerState.AgeQuery;
			m_SFXPaper.Play();
		}
		else if (m_TextDisplay.activeSelf)
		{
			if (m_AgeVerState == eAgeVerState.Failed) 
			{ 
				GameManager.GetInstance().LoadScene("MainMenu");
				m_AgeVerState = eAgeVerState.Done; 
			}
			else if (m_AgeVerState == eAgeVerState.LoadNewGame) 
			{ 
				m_QuestionPanel.SetActive(false);
				GameManager.GetInstance().StartNewGame();
				m_AgeVerState = eAgeVerState.Done; 
			}
			else
			{
				DismissTextDisplay();
			
				// StartQuestions follows an accepted age, ShowQuestion follows a wrong answer's
				// text, and Cheating swaps the notice for the closing text.
				if (m_AgeVerState == eAgeVerState.StartQuestions) StartQuestions();
				else if (m_AgeVerState == eAgeVerState.ShowQuestion && m_QuestionCount < m_QuestionNumbers.Length - 1) ShowQuestion ();
				else if (m_AgeVerState == eAgeVerState.Cheating) { SetTextDisplay("<stringid:45,342>", "<stringid:45,346>"); m_AgeVerState = eAgeVerState.LoadNewGame; }
			}
		}
	}
	
	void DismissTextDisplay()
	{
		m_TextDisplay.SetActive(false);
		m_TextDisplayText.Text = string.Empty;
		m_TextDisplayTitle.Text = string.Empty;
	}
	
	/// <summary>
	/// With delayShow the text is only stored; Update reveals it after the stamp because that text
	/// is not empty.
	/// </summary>
	void SetTextDisplay(string text, string title = "", bool delayShow = false)
	{
		m_TextDisplayText.Text = text;
		m_TextDisplayTitle.Text = title;
		if (!delayShow)
		{ 
			m_TextDisplay.SetActive(true);
			m_SFXPaper.Play();
		}
	}
	
	/// <summary>
	/// Groups 1 and 6 fail, while groups 2 to 5 go on to the questions.
	/// </summary>
	void AgeGroup1()
	{
		SetAgeVerState(eAgeVerState.Failed, m_AgeGroup1, "<stringid:45,325>", "<stringid:45,345>");
	}
	
	void AgeGroup2()
	{
		SetAgeVerState(eAgeVerState.StartQuestions, m_AgeGroup2, "<stringid:45,326>", "<stringid:45,344>");
	}

	void AgeGroup3()
	{
		SetAgeVerState(eAgeVerState.StartQuestions, m_AgeGroup3, "<stringid:45,327>", "<stringid:45,344>");
	}
	
	void AgeGroup4()
	{
		SetAgeVerState(eAgeVerState.StartQuestions, m_AgeGroup4, "<stringid:45,328>", "<stringid:45,344>");
	}
	
	void AgeGroup5()
	{
		SetAgeVerState(eAgeVerState.StartQuestions, m_AgeGroup5, "<stringid:45,329>", "<stringid:45,344>");
	}
	
	void AgeGroup6()
	{
		SetAgeVerState(eAgeVerState.Failed, m_AgeGroup6, "<stringid:45,330>", "<stringid:45,345>");
	}
	
	void StartQuestions()
	{
		m_AgeQueryPanel.SetActive (false);
		
		// choose the questions here
		for (int c = 0; c < m_TotalQuestions; c++)
		{
			// A draw already present earlier in the array is retried by stepping c back, so the
			// array ends as a permutation of 1 to 50.
			int rnd = UnityEngine.Random.Range(0, m_TotalQuestions) + 1; // 1-50
			
			if (c == 0) m_QuestionNumbers[c] = rnd;
			else
			{
				bool theSame = false;
				for (int j = c-1; j >= 0; j--)
				{
					if (m_QuestionNumbers[j] == rnd) 
					{ 
						theSame = true; 
						break;
					}
				}
				
				if (theSame == false) m_QuestionNumbers[c] = rnd;
				else c--; // do this value again
			}
		}
		
		// Dismissing this intro through AdvanceText in the ShowQuestion state brings up the first
		// question.
		SetTextDisplay("<stringid:45,331>", "<stringid:45,344>");
		m_AgeVerState = eAgeVerState.ShowQuestion;
	}
	
	void PickOptionA()
	{
		// An option is correct when its letter appears in the answer string loaded by
		// ShowQuestion.
		Answered(m_Answer.Contains("a"), m_OptionA);
	}
	
	void PickOptionB()
	{
		Answered(m_Answer.Contains("b"), m_OptionB);
	}
	
	void PickOptionC()
	{
		Answered(m_Answer.Contains("c"), m_OptionC);
	}
	
	void PickOptionD()
	{
		Answered(m_Answer.Contains("d"), m_OptionD);
	}
	
	/// <summary>
	/// A right answer stamps and moves to Succeeded or the next question; a wrong one queues the
	/// explanation behind the stamp and leaves m_correctAnswer unchanged.
	/// </summary>
	private void Answered(bool correct, UIStateToggleBtn option)
	{
		if (m_Answered) 
		{
			option.SetToggleState(0);
			return;
		}
		else m_Answered = true;
		
		if (correct)
		{
			ShowStampRight();
			m_correctAnswer++;
			if (m_correctAnswer >= m_QuestionsAsked - 1) m_AgeVerState = eAgeVerState.Succeeded;
			else m_AgeVerState = eAgeVerState.ShowQuestion;
		}
		else
		{
			m_WrongCount++;
			string body = LocalizationManager.GetString(45,333) + "\n\n" + LocalizationManager.GetString(45,334);
			m_AgeVerState = eAgeVerState.ShowQuestion;
			SetTextDisplay(body, "<stringid:45,347>", true);
			ShowStampWrong();
		}
	}
	
	private void ShowQuestion()
	{
		m_Answered = false;
		
		m_OptionA.SetToggleState(0);
		m_OptionB.SetToggleState(0);
		m_OptionC.SetToggleState(0);
		m_OptionD.SetToggleState(0);
		
		if (m_QuestionCount == -1) m_QuestionPanel.SetActive(true);
		m_SFXPaper.Play();
		m_QuestionCount++;
		// After all 50 questions the order wraps to the start.
		if (m_QuestionCount >= m_QuestionNumbers.Length) m_QuestionCount = 0;
		
		int qnum = m_QuestionNumbers[m_QuestionCount];
		if (qnum < 1 || qnum > m_TotalQuestions)
		{
			// something went wrong
			m_QuestionCount = 0;
			qnum = m_QuestionNumbers[m_QuestionCount];
		}
		
		// Six ids per question starting at 3: question 1 uses 3 for its text, 4 to 7 for its
		// options and 8 for its answer; question 50 uses 297 to 302.
		int ID = 3 + (qnum - 1) * 6;

        m_Question.Text = "<stringid:45," + ID + ">";
		
		string option = LocalizationManager.LocalizeString("<stringid:45," + ++ID + ">");
		m_OptionA.Text = option.Remove(0, 3); // because of "A)" "B)" etc.
		option = LocalizationManager.LocalizeString("<stringid:45," + ++ID + ">");
		m_OptionB.Text = option.Remove(0, 3);
		option = LocalizationManager.LocalizeString("<stringid:45," + ++ID + ">");
		m_OptionC.Text = option.Remove(0, 3);
		option = LocalizationManager.LocalizeString("<stringid:45," + ++ID + ">");
		m_OptionD.Text = option.Remove(0, 3);
		
		m_Answer = LocalizationManager.GetString(45, ++ID);
		m_AgeVerState = eAgeVerState.Questioning;
		
		if (GameManager.GetInstance().GetLastAgeQuestionNum() < m_TotalQuestions)
            GameManager.GetInstance().SetLastAgeQuestionNum(qnum, true);
	}
	

	void ShowStampRight()
	{
		// Resetting the timer gives Update the full two seconds before it shows queued text.
		m_TextDisplay.SetActive(false);
		m_StampRight.SetActive(true);
		m_StampWrong.SetActive(false);
		m_StampsPanel.Reveal();
		m_SFXStampRight.PlayDelayed(0.5f);
		m_StampTimer = 0;
	}
	
	void ShowStampWrong()
	{
		// Same as ShowStampRight with the other stamp and sound; each sound starts half a second
		// after the reveal.
		m_TextDisplay.SetActive(false);
		m_StampWrong.SetActive(true);
		m_StampRight.SetActive(false);
		m_StampsPanel.Reveal();
		m_SFXStampWrong.PlayDelayed(0.5f);
		m_StampTimer = 0;
	}
	
	/// <summary>
	/// Age choices pass their button and take the shared m_Answered lock; the text is stored
	/// without showing, so it appears after the stamp.
	/// </summary>
	void SetAgeVerState(eAgeVerState avs, UIStateToggleBtn button = null, string textDisplayText = "", string textDisplayTitle = "")
	{
		// ensure single selection for non-problem inputs
		if (button != null)
		{
			if (m_Answered) 
			{
				button.SetToggleState(0);
				return;
			}
			else m_Answered = true;
		}

		m_AgeVerState = avs;
		m_TextDisplayText.Text = textDisplayText;
		m_TextDisplayTitle.Text = textDisplayTitle;
		
		// Only Failed and StartQuestions show a stamp; any other state just sets the text.
		switch(m_AgeVerState)
		{
			case eAgeVerState.Failed: ShowStampWrong(); break;
			case eAgeVerState.StartQuestions: ShowStampRight(); break;
		}
	}
}
