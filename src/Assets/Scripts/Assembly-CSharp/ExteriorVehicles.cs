/*
 * Holds vehicle images with sounds, hides all images at start, and returns one entry at random.
 */
using UnityEngine;
using System;

[Serializable]
public class VehicleData
{
	public GameObject m_Image;
	public AudioSource m_SoundEffect;
}

public class ExteriorVehicles : MonoBehaviour
{
	public VehicleData[] m_VehiclesArray;
	
	// Use this for initialization
	private void Start ()
	{
		for (int i=0; i<m_VehiclesArray.Length; i++)
		{
			m_VehiclesArray[i].m_Image.SetActive(false);
		}
	}
	
	public VehicleData GetVehicle()
	{
		// The integer Range excludes its max, so the index is always within the array.
		int vehicleInt = UnityEngine.Random.Range(0, m_VehiclesArray.Length);
		return m_VehiclesArray[vehicleInt];
	}
}
