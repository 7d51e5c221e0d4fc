/*
 * Keeps one instance reachable through GetInstance; any later copy destroys its GameObject in
 * Awake. LookAtMagazine runs this object's verb override through GameManager.
 */
using UnityEngine;

public class QuikMartInteriorMagazine : MonoBehaviour {

	private static QuikMartInteriorMagazine m_Instance;
	void Awake()
	{
		if( m_Instance == null )
		{
			m_Instance = this;
		}
		else
		{
			Destroy( gameObject );
			Debug.LogWarning( "Tried to create another QuikMartInteriorMagazine." );
		}
	}
	
	public static QuikMartInteriorMagazine GetInstance()
	{
		return m_Instance;
	}

	public void LookAtMagazine()
	{
		GameManager.GetInstance().DoVerbOverrideBase( gameObject );
	}
}
