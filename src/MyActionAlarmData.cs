/*
 * Plain data record of four public fields with no behavior.
 */
using UnityEngine;
using DG.Tweening;
using System;
internal class MyActionAlarmData
{
    public Int32 _Code;
    public string _Nick;
    public Int32 _InfoType;
    public string _Value;
    

}
