/*
 * Places Larry when arriving from a matching previous scene. Each spawn point compares its
 * m_LastSceneName with the stored last scene; non-matching ones destroy themselves, and the match
 * adds Larry and then removes itself. Spawn points are removed on saved-game loads.
 */
using UnityEngine;

public class LarrySpawnPoint : MonoBehaviour
{
    public string m_LastSceneName;
    public GameObject m_WalkFromObject;
    public bool m_AutoDestroy = true;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // If we're loading the game, kill the Larry spawn point.
        if (GameManager.GetInstance().GetLoadState() == GameManager.eLoadState.SavedGame)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        if (m_AutoDestroy == true && GameVariables.GetInstance() != null)
        {
            string lastSceneName = GameVariables.GetInstance().GetString(eGameVariable.LastSceneName);

            // Arriving from the cab map counts as arriving from the taxi, so Room200Taxi spawn
            // points serve both.
            if (lastSceneName == "Room205CabMap")
            {
                lastSceneName = "Room200Taxi";
            }

            // Only the spawn point matching the previous scene survives this check.
            if (m_LastSceneName != lastSceneName)
            {
                Destroy(gameObject);
            }
            else if (PlayerController.GetInstance() != null)
            {
                // With no walk-from object, Larry appears on the spawn point. Otherwise he appears
                // at that object and walks to the spawn point.
                if (m_WalkFromObject == null)
                {
                    PlayerController.GetInstance().AddLarryObject(gameObject.transform.position);
                }
                else
                {
                    PlayerController.GetInstance().AddLarryObject(m_WalkFromObject.transform.position);
                    PlayerController.GetInstance().WalkToDestinationObject(gameObject);
                }

                // Destroying the spawn point after spawning makes the spawn happen once. Until
                // PlayerController exists, the check is retried every frame.
                Destroy(gameObject);
            }
        }
    }
}
