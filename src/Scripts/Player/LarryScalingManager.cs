/*
 * Gives Larry a size that depends on his depth (z). A single instance is reachable through
 * GetInstance. The Room380Rooftop balcony gets a fixed scale, and other depths are interpolated
 * linearly between two z caps.
 */
using UnityEngine;

public class LarryScalingManager : MonoBehaviour
{
    public float m_MinScaleZCap;
    public float m_MaxScale = 1.0f;
    public float m_MinScale = 1.0f;
    public float m_MaxScaleZCap = -5.0f;

    static private LarryScalingManager m_Instance;

	void Awake ()
    {
        // The first instance to wake becomes the singleton. Any later one destroys its whole
        // GameObject, including other components on it.
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            Debug.LogWarning("Tried to create another LarryScalingManager.");
        }
	}

    static public LarryScalingManager GetInstance()
    {
        return m_Instance;
    }
	
	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public float GetScale(Vector3 currentPosition)
    {
        // This scene and flag combination overrides all depth scaling with a fixed value.
        if(GameVariables.GetInstance() != null && 
           GameVariables.GetInstance().GetString(eGameVariable.CurrentSceneName) == "Room380Rooftop" && GameVariables.GetInstance().GetBool(eGameVariable.OnBalcony))
        {
            return 0.18f;
        }

        // Larger z is farther away, so z at or beyond m_MinScaleZCap clamps to m_MinScale. If the
        // two caps are equal, these two checks catch every z and the division below is never
        // reached.
        if(currentPosition.z >= m_MinScaleZCap)
        {
            return m_MinScale;
        }
        else if (currentPosition.z <= m_MaxScaleZCap)
        {
            return m_MaxScale;
        }

        // the scale is between m_MinScaleZCap and m_MaxScaleZCap
        float zBetween = m_MinScaleZCap - m_MaxScaleZCap;
        // Example: caps 0 and -5, scales 1 and 2, z = -2 gives distance 2, fraction 2/5 = 0.4, and
        // scale 0.4 * (2 - 1) + 1 = 1.4.
        float distance = m_MinScaleZCap - currentPosition.z;
        // calculate percent z position / scale span between the two caps
        float scale = ((distance / zBetween) * (m_MaxScale - m_MinScale)) + m_MinScale;
        
        return scale;
    }
}
