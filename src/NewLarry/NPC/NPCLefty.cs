/*
 * Sets up a bar NPC. Start instantiates the drink-menu panel and hands it the select-drink
 * dialogue, and Update runs the hint check once LeftyHints exists. The remaining methods start
 * dialogues. AskForHint writes a hint index to RandomNumber before starting an intro dialogue,
 * preferring a new hint and falling back to a random one. OnDestroy resets RandomNumber.
 */
using UnityEngine;

public class NPCLefty : MonoBehaviour
{
    public GameObject m_LeftySpeakerObject;
    public GameObject m_LeftyPanelPrefab;
    /// <summary>
    /// Taken from the menu instantiated in Start; ShowDrinks reveals it.
    /// </summary>
    private UIBistateInteractivePanel m_LeftyPanel;

    public GameObject m_SelectDrinkDialogue;
    public GameObject m_PayingDialogue;
    public GameObject m_DrinkingDialogue;
    public GameObject m_DrunkDialogue;

    public GameObject m_NewHintIntroDialogue;
    public GameObject m_OldHintIntroDialogue;

    private bool m_CheckHints = true;

    void Start()
    {
        // Create drink menu
        GameObject drinkMenuObj = Instantiate( m_LeftyPanelPrefab ) as GameObject;
        m_LeftyPanel = drinkMenuObj.GetComponent<UIBistateInteractivePanel>();
        LeftyMenu menuScript = drinkMenuObj.GetComponent<LeftyMenu>();
        menuScript.SetDialogue( m_SelectDrinkDialogue );
    }

    void OnDestroy()
    {
        GameVariables.GetInstance().ResetRandomNumber();
    }

    void Update()
    {
        // Do it on update so the hints can set their variables when they start
        if( m_CheckHints == true &&
            LeftyHints.GetInstance() != null )
        {
            LeftyHints.GetInstance().CheckHints();
            m_CheckHints = false;
        }
    }

    void AskForHint()
    {
        int hintIndex = LeftyHints.GetInstance().GetNewHintIndex();
        // A result of -1 means no new hint is available. In that case a random index is written
        // instead and the old-hint intro plays, so RandomNumber is set on both paths.
        if( hintIndex != -1 )
        {
            GameVariables.GetInstance().UpdateInt( eGameVariable.RandomNumber, hintIndex );
            GameManager.GetInstance().DoVerbOverrideBase( m_NewHintIntroDialogue );
        }
        else
        {
            hintIndex = LeftyHints.GetInstance().GetRandomHintIndex();
            GameVariables.GetInstance().UpdateInt( eGameVariable.RandomNumber, hintIndex );
            GameManager.GetInstance().DoVerbOverrideBase( m_OldHintIntroDialogue );
        }
    }

    void ShowDrinks()
    {
        m_LeftyPanel.Reveal();
    }

    public void ShowPayingDialogue()
    {
        GameManager.GetInstance().DoVerbOverrideBase( m_PayingDialogue );
    }

    public void ShowDrinkingDialogue()
    {
        GameManager.GetInstance().DoVerbOverrideBase( m_DrinkingDialogue );
    }

    public void ShowDrunkDialogue()
    {
        GameManager.GetInstance().DoVerbOverrideBase( m_DrunkDialogue );
    }
}
