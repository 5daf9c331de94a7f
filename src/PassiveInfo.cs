/*
 * Shows one passive's localized name and value; SetPassiveType must come first, because SetValue
 * formats with the stored type name.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class PassiveInfo : MonoBehaviour {

	public UILabel _Title;
	public UILabel _Value;

	string _PassiveType;

	public void SetPassiveType(string PassiveType) 
	{
		_PassiveType = PassiveType;
		// Enum.Parse throws if the string is not a PassiveType member name.
		_Title.text = MyUtil.GetPassiveName( (PassiveType)Enum.Parse(typeof(PassiveType), PassiveType));
	}

	public void SetValue( float Value)
	{
		_Value.text = MyUtil.GetPassiveValueString( _PassiveType, Value);
	}
}
