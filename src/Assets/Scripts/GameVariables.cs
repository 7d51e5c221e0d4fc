using UnityEngine;
using System;
using System.Collections.Generic;

public class GameVariables : MonoBehaviour
{
	static GameVariables m_Instance;

	[System.Serializable]
	public class VariableStatus
	{
		public eGameVariable	varID;
		public bool				varBool;
		public int				varInt;
		public float			varFloat;
		public string			varString;
	}

	// One status for every eGameVariable, indexed by (int)varID
	private List<VariableStatus> m_VariableList;

	private bool m_CabaretTimePaused = false;

	void Awake()
	{
		if (m_Instance == null) m_Instance = this;
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another GameVariables.");
		}

		SetDefaults();
	}

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	public static GameVariables GetInstance()
	{
		return m_Instance;
	}

	// The values a new game starts with
	private void SetDefaults()
	{
		m_VariableList = new List<VariableStatus>();

		for (int i = 0; i < Enum.GetValues(typeof(eGameVariable)).Length; i++)
		{
			VariableStatus varStatus = new VariableStatus();
			varStatus.varID = (eGameVariable)i;
			varStatus.varString = string.Empty;

			// Things that have not happened yet and intros not yet shown
			string varName = varStatus.varID.ToString();
			if (varName.StartsWith("Never") || varName.StartsWith("FirstTime") ||
				(varName.StartsWith("Show") && varName.EndsWith("Intro")))
			{
				varStatus.varBool = true;
			}

			m_VariableList.Add(varStatus);
		}

		// Larry starts with $94: enough for a cab ride (16 to 24) and the whole
		// QuikMart bill (magazine 10, condom 15, box wine 20, breath spray 3),
		// with a blackjack bet of 10 left over.
		m_VariableList[(int)eGameVariable.TotalMoney].varInt = 94;

		// No dialogue branch selected
		m_VariableList[(int)eGameVariable.RandomNumber].varInt = -1;

		// The mad libs start at the beginning
		m_VariableList[(int)eGameVariable.MadlibsQuestionNumber].varInt = -1;

		// Channels count from 1 (SecretRoomTV plays m_TVMusic[TVChannel - 1])
		m_VariableList[(int)eGameVariable.TVChannel].varInt = 1;

		// Faith's first attempt
		m_VariableList[(int)eGameVariable.FaithMainAttemptNum].varInt = 1;

		// Until the story changes them: the guy is in the disco cage, the cabaret
		// show is on, Faith is on the 8th floor and the sex cabinet is locked
		m_VariableList[(int)eGameVariable.CageGuyPresent].varBool = true;
		m_VariableList[(int)eGameVariable.CabaretShowOn].varBool = true;
		m_VariableList[(int)eGameVariable.FaithOn8thFloor].varBool = true;
		m_VariableList[(int)eGameVariable.SexCabinetLocked].varBool = true;
	}

	void Update()
	{
		// The cabaret show keeps going while Larry is elsewhere
		if (!m_CabaretTimePaused)
		{
			m_VariableList[(int)eGameVariable.CabaretTime].varFloat += Time.deltaTime;
		}
	}

	public bool GetBool(eGameVariable varID)
	{
		return m_VariableList[(int)varID].varBool;
	}

	public int GetInt(eGameVariable varID)
	{
		return m_VariableList[(int)varID].varInt;
	}

	public string GetString(eGameVariable varID)
	{
		return m_VariableList[(int)varID].varString;
	}

	public float GetFloat(eGameVariable varID)
	{
		return m_VariableList[(int)varID].varFloat;
	}

	public void UpdateBool(eGameVariable varID, bool value)
	{
		m_VariableList[(int)varID].varBool = value;
	}

	public void UpdateInt(eGameVariable varID, int value)
	{
		m_VariableList[(int)varID].varInt = value;
	}

	public void UpdateString(eGameVariable varID, string value)
	{
		m_VariableList[(int)varID].varString = value;
	}

	public void UpdateVariableStatus(VariableUpdate varUpdate)
	{
		VariableStatus varStatus = m_VariableList[(int)varUpdate.varID];

		switch (varUpdate.setVarStatus)
		{
		case eSetVariableStatus.SetBoolToTrue:
			varStatus.varBool = true;
			break;
		case eSetVariableStatus.SetBoolToFalse:
			varStatus.varBool = false;
			break;
		case eSetVariableStatus.AddToInteger:
			varStatus.varInt += varUpdate.varInt;
			break;
		case eSetVariableStatus.SetString:
			varStatus.varString = varUpdate.varString;
			break;
		case eSetVariableStatus.SetInteger:
			varStatus.varInt = varUpdate.varInt;
			break;
		case eSetVariableStatus.SetFloat:
			varStatus.varFloat = varUpdate.varFloat;
			break;
		}
	}

	public bool CheckVariableStatus(VariableCheck varCheck)
	{
		VariableStatus varStatus = m_VariableList[(int)varCheck.varID];

		switch (varCheck.checkVarStatus)
		{
		case eCheckVariableStatus.BoolIsTrue:
			return varStatus.varBool;
		case eCheckVariableStatus.BoolIsFalse:
			return !varStatus.varBool;
		case eCheckVariableStatus.IntEquals:
			return varStatus.varInt == varCheck.varInt;
		case eCheckVariableStatus.IntNotEquals:
			return varStatus.varInt != varCheck.varInt;
		case eCheckVariableStatus.IntGreaterThan:
			return varStatus.varInt > varCheck.varInt;
		case eCheckVariableStatus.IntLessThan:
			return varStatus.varInt < varCheck.varInt;
		case eCheckVariableStatus.StringEquals:
			return varStatus.varString == varCheck.varString;
		case eCheckVariableStatus.StringNotEquals:
			return varStatus.varString != varCheck.varString;
		}

		return true;
	}

	// Save and load
	public List<VariableStatus> GetVariableList()
	{
		return m_VariableList;
	}

	public void SetVariableStatus(VariableStatus varStatus)
	{
		m_VariableList[(int)varStatus.varID] = varStatus;
	}

	public void PauseCabaretTime(bool pause)
	{
		m_CabaretTimePaused = pause;
	}

	public void ResetRandomNumber()
	{
		m_VariableList[(int)eGameVariable.RandomNumber].varInt = -1;
	}
}
