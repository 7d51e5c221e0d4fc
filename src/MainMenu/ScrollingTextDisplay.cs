/*
 * Shows a text resource as a scrolling list on a panel that slides in, scrolls to the end by
 * itself and then hides. A caller fills the list first with SetText or SetTextMultiPerLine, which
 * split the resource into row items. The caller then calls StartScrolling, which arms a state
 * machine that Update advances each frame: a one-second wait, a scroll from position 0 to 1 at the
 * given rate, another one-second pause, then Hide on the panel. Start adds slide animations to the
 * panel's transitions so it moves between off-screen and on-screen positions.
 */
using UnityEngine;
using System.IO;

public class ScrollingTextDisplay : MonoBehaviour 
{
    /// <summary>
    /// States that Update advances in turn; in None, Update leaves the list alone.
    /// </summary>
    private enum eScrollState
    {
        None,
        Wait,
        Scrolling,
        DoneScrolling    
    }

    /// <summary>
    /// Seconds waited both before scrolling starts and after it reaches the end.
    /// </summary>
    const float m_Delay = 1.0f;  
    public UIScrollList m_List;
    public GameObject m_ListRowPrefab;

    public GameObject m_BGHorizontal;
    public GameObject m_BGVertical;

    private TextAsset m_TextAsset;

    /// <summary>
    /// Fraction of the list scrolled per second; at 0.1 a scroll from the top reaches the end in
    /// about ten seconds.
    /// </summary>
    private float m_ScrollSpeed;
    /// <summary>
    /// Seconds left in the current Wait or DoneScrolling pause.
    /// </summary>
    private float m_Countdown;
    private eScrollState m_ScrollState;

    private UIBistateInteractivePanel m_Panel;

    void Start() 
    {
        // pos and offpos differ only in y, so the slide is a vertical move of 30 units.
        Vector3 pos = new Vector3(0,0,-46);
        Vector3 offpos = new Vector3(0,-30,-46);
        this.gameObject.transform.position = offpos;

        m_Panel = this.gameObject.GetComponent<UIBistateInteractivePanel>();
        // Transition 0 slides from offpos up to pos and turns the advance pointer on as it starts;
        // transition 2 slides back down and turns it off when it ends.
        EZTransition trans = m_Panel.Transitions.list[0];
        AnimParams param = trans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        param.easing = EZAnimation.EASING_TYPE.Linear;
        param.mode = EZAnimation.ANIM_MODE.FromTo;
        param.vec = offpos;
        param.vec2 = pos;
        trans.AddTransitionStartDelegate(TransitionStartDelegate);

        trans = m_Panel.Transitions.list[2];
        param = trans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        param.easing = EZAnimation.EASING_TYPE.Linear;
        param.mode = EZAnimation.ANIM_MODE.FromTo;
        param.vec = pos;
        param.vec2 = offpos;
        trans.AddTransitionEndDelegate(TransitionEndDelegate);
    }

    private void TransitionStartDelegate(EZTransition transition)
    {
        GameManager.GetInstance().ShowAdvancePointer(true);
    }

    private void TransitionEndDelegate(EZTransition transition)
    {
        GameManager.GetInstance().ShowAdvancePointer(false);
    }

    void Update()
    {
        // Set again every frame while the panel is showing.
        if(m_Panel.IsShowing)
        {
            GameManager.GetInstance().ShowAdvancePointer(true);
        }

        switch(m_ScrollState)
        {
            case eScrollState.Wait:
                if(m_Countdown > 0.0f)
                    m_Countdown -= Time.deltaTime;
                else
                {
                    m_ScrollState = eScrollState.Scrolling;
                    GameManager.GetInstance().BlockInput(false);
                }
                break;
            case eScrollState.Scrolling:
                float pos = m_List.ScrollPosition;
                if(pos < 1.0f)
                {
                    // Example: at speed 0.1 and a 0.02 s frame, 0.95 becomes 0.952; the clamp
                    // makes the last step land on exactly 1, so the next frame switches to
                    // DoneScrolling.
                    pos += (Time.deltaTime * m_ScrollSpeed);
                    if(pos > 1.0f)
                        pos = 1.0f;
                    m_List.ScrollListTo(pos);
                }
                else
                {
                    m_ScrollState = eScrollState.DoneScrolling;
                    // Restarting the countdown gives the finished text a pause before the panel
                    // hides.
                    m_Countdown = m_Delay;
                }    
                break;

            case eScrollState.DoneScrolling:
                if(m_Countdown > 0.0f)
                    m_Countdown -= Time.deltaTime;
                else
                {
                    m_ScrollState = eScrollState.None;
                    this.gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
                }
                break;

        }
    }

    public void SetText(string filename)
    {
        // Only the first call loads anything; while a text asset is held, later calls return, so
        // the list is filled once.
        if(m_TextAsset != null) 
            return;

        // Read the file and display it line by line.
        m_TextAsset = Resources.Load(filename) as TextAsset;
        StringReader sr = new StringReader (m_TextAsset.text);
	
        string buffer = null;
        
        bool done = false;
        while (done == false)
        {
            // Groups up to 1000 source lines into each list item, so 2500 lines give items of
            // 1000, 1000 and 500 lines. Each line gets a newline in front, so an item's text
            // starts with one.
            for(int i=0; i<1000; i++)
            {
                string row = sr.ReadLine ();
                if (row == null)
                {
                    done = true;
                    break;
                }
                
                buffer += '\n';
                buffer += row;
            }

            GameObject listItemObject = (GameObject)Instantiate(m_ListRowPrefab);
            UIListItem item = listItemObject.GetComponent<UIListItem>();
            item.Text = buffer;

            m_List.AddItem(listItemObject);
            buffer = null;
        }

    }

    public void SetTextMultiPerLine(string filename)
    {
        if(m_TextAsset != null) 
            return;

        // Switches to the horizontal background for this comma-joined layout.
        m_BGVertical.SetActive(false);
        m_BGHorizontal.SetActive(true);
        // Read the file and display it line by line.
        m_TextAsset = Resources.Load(filename) as TextAsset;
        StringReader sr = new StringReader (m_TextAsset.text);
	
        string buffer = null;
        string bufferLine = null;
        int countLineNumber = 0;
		
        bool done = false;
        while (done == false)
        {
            // Packs short source lines into comma-separated display lines of at most 75 characters
            // and groups 100 of them into each list item.
            string row = sr.ReadLine ();
            if (row == null)
            {
                done = true;
                if (bufferLine != null)
                {
                    if (buffer != null)
                        buffer += ",\n";
                    buffer += bufferLine;
                    bufferLine = null;
                }
            }
            else {
                if (bufferLine == null) {
                    bufferLine += row;
                }
                else if ((bufferLine.Length + row.Length + 3) <= 75)
                {
                    bufferLine += ", "+row;
                
                } else {
                    if (buffer != null)
                        buffer += ",\n";
                    buffer += bufferLine;
                    bufferLine = row;
                    countLineNumber++;
                }
            
            }

            // Also runs at the end of input, so the remaining lines form a last item that may be
            // shorter.
            if(countLineNumber == 100 || done == true)
            {
                countLineNumber = 0;
                GameObject listItemObject = (GameObject)Instantiate(m_ListRowPrefab);
                UIListItem item = listItemObject.GetComponent<UIListItem>();
                item.Text = buffer;

                m_List.AddItem(listItemObject);
                buffer = null;
            }

        }

    }

    /// <summary>
    /// Call this after the list is filled; resetting ScrollPosition to 0 starts each run from the
    /// top, and the Wait state first delays one second.
    /// </summary>
    public void StartScrolling(float scrollSpeed=0.1f)
    {
        m_ScrollState = eScrollState.Wait;
       
        m_ScrollSpeed = scrollSpeed;
        m_Countdown = m_Delay;
        m_List.ScrollPosition = 0.0f;
    }

}
