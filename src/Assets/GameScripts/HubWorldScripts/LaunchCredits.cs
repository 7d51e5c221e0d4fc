/*
 * Turns on the credits panel, its UI panel and the fireworks updater at Start if any of them are
 * disabled.
 */
using UnityEngine;

public class LaunchCredits : MonoBehaviour
{
    public CreditsPanel s;
    public UIPanel s1;
    public CreditsFireworksUpdate s2;

    void Start()
    {
        if (!s.enabled)
        {
            s.enabled = true;
        }

        if (!s1.enabled)
        {
            s1.enabled = true;
        }

        if (!s2.enabled)
        {
            s2.enabled = true;
        }
    }



}
