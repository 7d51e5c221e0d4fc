/*
 * Stores one player-entered string per eMadLibs value and, when the player arrives at the QuikMart
 * exterior with every question answered, sets the payphone ringing.
 */
using UnityEngine;
using System;

public class MadLibs : MonoBehaviour 
{
    static MadLibs m_Instance;

    /// <summary>
    /// Sized from the enum when the object is constructed; entries never set stay null.
    /// </summary>
    private string [] m_MadLibsArray = new string[Enum.GetValues(typeof(eMadLibs)).Length];

    void Awake()
    {
        if (m_Instance == null) m_Instance = this;
        else
        {
            Destroy(gameObject);
            Debug.LogWarning("Tried to create another MadLibs.");
        }
    }

    public static MadLibs GetInstance()
    {
        return m_Instance;
    }

    public string[] GetMadLibsArray()
    {
        return m_MadLibsArray;
    }

    public void SetString(eMadLibs ind, string str)
    {
        int index = (int)ind;

        if (index >= 0 && index < m_MadLibsArray.Length)
        {
            m_MadLibsArray[index] = str;
        }
    }

    /// <summary>
    /// Out-of-range values give an empty string, but a valid index that was never set returns null.
    /// </summary>
    public string GetString(eMadLibs ind)
    {
        int index = (int)ind;

        if (index >= 0 && index < m_MadLibsArray.Length)
        {
            return m_MadLibsArray[index];
        }

        return string.Empty;
    }

    /// <summary>
    /// Unity calls this after each scene load. It fires only when the question counter equals the
    /// number of entries, meaning every question is done, and the player did not arrive from the
    /// payphone scene.
    /// </summary>
    void OnLevelWasLoaded (int level)
    {
        if (GameVariables.GetInstance().GetString(eGameVariable.CurrentSceneName) == "Room500QuikMartExterior" &&
            GameVariables.GetInstance().GetString(eGameVariable.LastSceneName)    != "Room505Payphone" &&
            GameVariables.GetInstance().GetInt(eGameVariable.MadlibsQuestionNumber) == m_MadLibsArray.Length)
        {
            GameVariables.GetInstance().UpdateBool(eGameVariable.PayphoneRinging, true);

            // Put back to beginning so we don't get loop
            GameVariables.GetInstance().UpdateInt(eGameVariable.MadlibsQuestionNumber, -1);
        }
    }


}
