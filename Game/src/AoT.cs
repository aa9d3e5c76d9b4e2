/*
 * Serializable effect record with a type, a time, a turn count, a value and an effect object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AoT
{
	public EAoT m_Type;
	public float m_Time;
	public int m_Turns;
	public int m_Value;
	public GameObject m_Effect;
	
	/// <summary>
	/// Copies type, time, turns and value but leaves m_Effect unset.
	/// </summary>
	public AoT(AoT src)
	{
		m_Type = src.m_Type;
		m_Time = src.m_Time;
		m_Turns = src.m_Turns;
		m_Value = src.m_Value;
	}
	
	public AoT(EAoT Type, int Value)
	{
		m_Type = Type;
		m_Value = Value;
	}
	
	public AoT(EAoT Type)
	{
		m_Type = Type;
	}
}
