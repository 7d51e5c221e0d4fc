/*
 * Single-instance holder for a list of scene names, which Unity serializes as a public field so it
 * can be set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneList : MonoBehaviour 
{
    static SceneList m_Instance;

    public List<string> m_SceneNamesList;

    void Awake()
    {
        if (m_Instance == null) m_Instance = this;
        else
        {
            Destroy (gameObject);
            Debug.LogWarning ("Tried to create another SceneList.");
        }
    }

    public static SceneList GetInstance()
    {
        return m_Instance;
    }
}
