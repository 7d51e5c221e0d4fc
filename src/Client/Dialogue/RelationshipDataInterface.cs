/*
 * Serializable records that pair a game variable ID with a set or check status and typed values,
 * which default to zero or an empty string.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[System.Serializable]
public class VariableUpdate
{
    public bool showElement = false;
	public eGameVariable		varID;
	public eSetVariableStatus	setVarStatus;
	public int					varInt = 0;
	public float				varFloat = 0.0f;
	public string				varString = string.Empty;
}

[System.Serializable]
public class VariableCheck
{
    /// <summary>
    /// Defaults to true here, unlike the update's false.
    /// </summary>
    public bool showElement = true;
	public eGameVariable		varID;
	public eCheckVariableStatus	checkVarStatus;
	public int					varInt = 0;
	public string				varString = string.Empty;
}
