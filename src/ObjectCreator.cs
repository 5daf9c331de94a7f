/*
 * Spawns pooled bullets from this object at random intervals until the map is cleared. BulletData
 * describes one bullet: its prefab, a random yaw spread, a random sideways offset and its speed
 * text. BulletMaker takes its interval text from its own _MakeTime or from the scene manager's
 * stage values. It parses range strings such as "0.1~0.5", and homing bullets obey a cap shared
 * through MainSceneMgr.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

[System.Serializable]
public class BulletData
{
	public Transform _Bullet;
	
	[Header("랜덤 각도 -Angle~Anglle")]
	public float _Angle;
	
	[Header("랜덤 x Position")]
	public float _XPosition;

	[Header("총알 속도, ex> 1, 1~5")]
	public string _Speed = "1";
}

public class BulletMaker : MyClass
{
	public BulletData _Bullet;
	
	[Header("총알이 나오는 시간, ex) 0.1~0.5 or 0.1")]
	public string _MakeTime = "0.1~0.5";

	[Header("스테이지의 정보에 따라 적용이 된다.")]
	public bool _SetStageDB;

	[Header("유도 총알을 날린다.")]
	public bool _IsHomingBullet;

	private long _MakeBulletCount;
	
	public float[] _RangeTimeArr = new float[2];
	
	// Use this for initialization
	void Start()
	{
		StartCoroutine("MakeBullet");
	}
	
	void SetMakeTime()
	{
		if (_SetStageDB)
		{
			// A stage bullet time of "-1" leaves _MakeTime and _RangeTimeArr as they were.
			if (MainSceneMgr.Singleton._BulletTime.Equals("-1"))
			{
				return;
			}
				
			if (_IsHomingBullet)
			{
				_MakeTime = MainSceneMgr.Singleton._HomingBulletTime;
				_RangeTimeArr = ConvertStringToArr(MainSceneMgr.Singleton._HomingBulletTime);
			}
			else
			{
				_MakeTime = MainSceneMgr.Singleton._BulletTime;
				_RangeTimeArr = ConvertStringToArr(MainSceneMgr.Singleton._BulletTime);
			}
		}
		else
		{
			_RangeTimeArr = ConvertStringToArr(_MakeTime);
		}
	}

	/// <summary>
	/// Spaces are removed and '.' is the decimal mark: "0.1 ~ 0.5" gives [0.1, 0.5] and "0.3" gives
	/// [0.3, 0.3]. Any text after a second '~' is ignored.
	/// </summary>
	float[] ConvertStringToArr(string sender)
	{
		float[] _TimeArr = new float[2];
		
		string _ConversionString = sender.Replace(" ", string.Empty);

		if (_ConversionString.Split('~').Length == 1)
		{
			_TimeArr[0] = float.Parse(_ConversionString, CultureInfo.InvariantCulture);
			_TimeArr[1] = _TimeArr[0];
		}
		else
		{
			_TimeArr[0] = float.Parse(_ConversionString.Split('~')[0], CultureInfo.InvariantCulture);
			_TimeArr[1] = float.Parse(_ConversionString.Split('~')[1], CultureInfo.InvariantCulture);
		}
		
		return _TimeArr;
	}
	
	IEnumerator MakeBullet()
	{
		if (CustomData._NoBullet)
		{
			yield break;
		}

		
		SetMakeTime();
		
		// Outside League mode, a stage bullet time of "-1" stops this maker; in League mode it
		// keeps firing with whatever range is already set.
		if (MainSceneMgr._StageData._StageMode != StageMode.League)
		{
			if (MainSceneMgr.Singleton._BulletTime.Equals("-1"))
			{
				yield break;
			}
		}

		while(true)
		{
			if (MainSceneMgr.Singleton._MapClear)
			{
				yield break;
			}

			if (_IsHomingBullet)
			{
				// Homing bullets count toward a cap kept on the scene manager, and nothing here
				// lowers that count, so at the cap the loop only waits.
				if (MainSceneMgr.Singleton._MaxHomingBulletCount > MainSceneMgr.Singleton._CurrentHomingBulletCount)
				{
					MainSceneMgr.Singleton._CurrentHomingBulletCount++;
					SetBullet(_Bullet);

					_MakeBulletCount ++;
				}
			}
			else
			{
				SetBullet(_Bullet);

				_MakeBulletCount ++;
			}
			// The float overload of Random.Range includes both ends, so equal ends give a fixed
			// interval.
			yield return new WaitForSeconds(Random.Range(_RangeTimeArr[0], _RangeTimeArr[1]));
		}
	}
	
	
	void SetBullet(BulletData sender)
	{
		var _CurObject = MainSceneMgr.Singleton._Pool.Spawn(sender._Bullet);
		Transform _ParentObject = _CurObject.transform.parent;
		
		// Parenting the bullet to this transform for a moment makes the x offset follow this
		// object's own axis. Restoring the old parent keeps the resulting world position.
		_CurObject.transform.parent = _transform;
		Vector3 _RandomValue = new Vector3(Random.Range(-sender._XPosition, sender._XPosition), 0, 0);
		_CurObject.localPosition = _RandomValue;
		_CurObject.transform.parent = _ParentObject;
		
		Vector3 _EulerValue = Vector3.zero;
		_EulerValue = new Vector3(0, Random.Range(-sender._Angle, sender._Angle), 0);
		
		_CurObject.eulerAngles = _transform.eulerAngles + _EulerValue;
		
		var _Bullet = _CurObject.GetComponent<Bullet>();
		_Bullet._go = false;
		_Bullet._Damage = MainSceneMgr.Singleton._BulletDamage;
		
		// The speed text is parsed again for every bullet, so "1~5" gives each bullet its own
		// speed.
		float[] _SpeedArr = ConvertStringToArr(sender._Speed);
		
		_Bullet.SetBulletSpeed(Random.Range(_SpeedArr[0], _SpeedArr[1]));
	}
}
