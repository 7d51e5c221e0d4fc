/*
 * Shows the player's point total in a small panel and fades the number back in when new points are
 * shown.
 */
using UnityEngine;

public class InGamePointsPanel : MonoBehaviour
{
    public static InGamePointsPanel instance;
    
    public SpriteText m_pointsText;

    public SimpleSprite back;

    private Vector3 showPosition;
    private Vector3 hidePosition;
    private Color col, col2;
    public AudioSource sound;

    void Awake() {
        instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        showPosition = new Vector3(9, 10, -35);
        hidePosition = new Vector3(-30, 10, -35);

        col = m_pointsText.renderer.material.GetColor("_Color");

        // The panel starts with the points already earned, at showPosition.
        m_pointsText.Text = InGamePointsManager.instance.checkEarnedPoints().ToString();
        this.transform.position = showPosition;
    }

    public void showPoints(int p){
        col.a = 0.3f;
        m_pointsText.Text = p.ToString();
        m_pointsText.renderer.material.SetColor("_Color", col);
        // Cancelling first restarts the fade from the beginning when points arrive during a
        // running fade.
        CancelInvoke("AlphaOff");
        InvokeRepeating("AlphaOff", 0.5f, 0.02f);

        sound.Play();
    }

    void AlphaOff(){
        if (m_pointsText.renderer.material.GetColor("_Color").a >= 1f) {
                CancelInvoke("AlphaOff");           
        } else {
            // Alpha goes from 0.3 up by 0.01 every 0.02 seconds, so about 70 steps, roughly 1.4
            // seconds after the half-second delay, until the check above stops it.
            col.a += 0.01f;
                m_pointsText.renderer.material.SetColor("_Color", col);
        }
    }
}
