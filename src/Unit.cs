/*
 * Battle unit component. Awake finds the Collider, Body and EffectPos children, hides an optional
 * Hit child and collects sprite materials that use one cutout shader. Each physics step Go clears
 * velocity and, unless the unit is stopped, dead or custom-moved, pushes it forward by passive
 * move speed. Each late update SetBody mirrors the body to match the facing. SetDamage is the hit
 * entry point: it handles invincibility, dodge, labels, sound, HP loss, death and a small sideways
 * push. Effects and labels are spawned from the MainSceneMgr pools, and tints are written through
 * the collected materials' _AddColor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;

public class Unit : MyClass {
	
	public Unit _Target;

	/// <summary>
	/// While true, SetDamage changes nothing; monsters and bosses still show the hit effect and an
	/// invincible label.
	/// </summary>
	public bool _SafeMode;
	[HideInInspector]
	public bool _CustomMove;


	public CharData		_CharData;
	public MyCharType	_Type;
	private Color		_DamageColor = Color.red;

	/// <summary>
	/// SetJustSprite clears this; while false, Go only zeroes velocity.
	/// </summary>
	public bool _Go = true;
	public GameObject _DamageEffect;

	[HideInInspector]
	public bool _IsDie;
	[HideInInspector]
	public Rigidbody _Rigidbody;
	[HideInInspector]
	public Transform _Body;

	private GameObject 	_EffectPos;			// Effect를 생성시킬 수 있는 Pos.
	[HideInInspector]
	public Char_Info 	_CharInfoUI;
	[HideInInspector]
	public List<Material>	_CharMat = new List<Material>();

	[HideInInspector]
	public Transform	_Collider;
	[HideInInspector]
	public Transform	_HitObj;/// 몬스터가 Default Collider를 이용하여 충돌체크를 하지 않고 따로 만든 hit_Obj를 이용해
			//  충돌체크를 함.
	private GameObject 	_TalkObj;

	private GameObject	_EffectUI;		// Effect Pool

	[HideInInspector]
	public bool		_JustSprite;	// 단순히 Sprite만 화면ㄴ에 출력할 것.

	[HideInInspector]
	public bool		_DontTalk;

	[HideInInspector]
	public int		_UnitID;			// 유니크한 ID값을 가짐.
	[HideInInspector]
	public int		_EnemyUnitID;		// 적 Unit의 UnitID값. Key로서의 역할.

	[HideInInspector]
	public AI 		_AI;

	public string[] _AtkSound;
	public string[] _DamageSound;

	 public virtual void Awake()
	{
		// The prefab needs Collider, Body and EffectPos/Pos children; Collider and EffectPos/Pos
		// are used without null checks.
		_Collider = _transform.FindChild("Collider");
		_Body = _transform.FindChild("Body");
		_EffectPos = _transform.FindChild("EffectPos/Pos").gameObject;

		_Rigidbody = GetComponent<Rigidbody>();
		 // Hit is optional and starts inactive when present.
		 _HitObj = _Collider.FindChild("Hit"); 
		if(_HitObj != null)
		{
			_HitObj.gameObject.SetActive(false);
		}

		SetCharMat();
	}
	public virtual void Start()
	{

	}

	public virtual void SetJustSprite()
	{
		_Go = false;
		_JustSprite = true;
		// Needs an AutoAngle component on Body.
		_transform.FindChild("Body").GetComponent<AutoAngle>().enabled = false;
		_Collider.gameObject.SetActive(false);

		Transform _AI_Object = _transform.FindChild("AI");
		if(_AI_Object != null)
		{
			_AI_Object.gameObject.SetActive(false);
		}
	}

	public void HideUnit()
	{
		_Body.gameObject.SetActive(false);
	}
	public void UnHideUnit()
	{
		_Body.gameObject.SetActive(true);
	}


	/// <summary>
	/// Rejects a hit only when it carries the same ID as the last accepted one. Example: IDs 5, 5,
	/// 7, 5 give true, false, true, true.
	/// </summary>
	public bool CheckDamageID(int UnitID)
	{
		if(_EnemyUnitID == UnitID)	
		{
			return false;
		}
		_EnemyUnitID = UnitID;

		return true;
	}

	/// <summary>
	/// Draws until the value differs from the current ID, so the new ID never repeats the old one;
	/// Random.Range's int upper bound is exclusive, so int.MaxValue is never picked.
	/// </summary>
	public void ChangeUnitID()
	{
		while(true)
		{
			int _RandomValue = Random.Range(int.MinValue, int.MaxValue);
			if(_UnitID != _RandomValue)
			{
				_UnitID = _RandomValue;
				break;
			}
		}
	}

	public string GetCharCode()
	{
		if(_CharData == null)	return null;

		// Indexes the skin list by the current skin index, casting both obscured values.
		return (string)_CharData._Skin[(int)_CharData._CurrentSkinIndex];
	}

	public void SetTopViewAngle()
	{
		
		Transform _CharBody = _Body.FindChild("Char");
				
		_CharBody.transform.localEulerAngles = new Vector3(-45, 0, 0);
		Vector3 _PreScale = _CharBody.transform.localScale;
		// This stacks on every call: Z scale goes 1 → 1.5 → 2.25.
		_PreScale.z = _PreScale.z * 1.5f;
		_CharBody.transform.localScale = _PreScale;
	} 

	/// <summary>
	/// One-shot: the first call sets _DontTalk, so later calls return at once.
	/// </summary>
	public void Talk(string Text)
	{
		if(_DontTalk == true)
			return;

		if(_EffectUI ==null)
		{
			_EffectUI = GameObject.FindWithTag("EffectUI");
		}

		// The talk bubble is created once under the EffectUI-tagged object and reused, placed 150
		// units above the unit.
		if ( _TalkObj == null)
		{
			_TalkObj = SimpleScript.MakeObjectWithParent("UI/TalkUI", _EffectUI);

		}
		_TalkObj.SetActive(true);
		_TalkObj.GetComponent<TalkUI>().SetText(Text);
		
		SetWorldPostionToUIScreenScript _SetWorldPostionToUIScreenScript = _TalkObj.GetComponent<SetWorldPostionToUIScreenScript>();
		_SetWorldPostionToUIScreenScript.SetTarget(_gameObject);
	
		_SetWorldPostionToUIScreenScript.AddPos = new Vector3(0, 150, 0);
		_DontTalk = true;
	}

	/// <summary>
	/// Loads the prefab from Resources on every call before spawning it from the pool.
	/// </summary>
	public Transform ShowBodyEffectWithGameObject(string Path, bool SetPivotPoint)
	{		
		Transform _Object = Resources.Load<Transform>(Path);
		Transform _Effect = MainSceneMgr.Singleton._Pool.Spawn(_Object);

		SetEffectParent(_Effect, SetPivotPoint);

		return _Effect;
	}
	public void DespwanTransform(Transform Obj)
	{
		MainSceneMgr.Singleton._Pool.Despawn( Obj );
	}
	public Transform ShowBodyEffectWithGameObject(Transform Obj, bool SetPivotPoint)
	{
		Transform _Effect = MainSceneMgr.Singleton._Pool.Spawn(Obj);
		
		SetEffectParent(_Effect, SetPivotPoint);
		
		return _Effect;
	}

	/// <summary>
	/// Only positions the effect, with no parenting: at EffectPos, or at the unit's own position
	/// when SetPivotPoint is true.
	/// </summary>
	void SetEffectParent(Transform Effect, bool SetPivotPoint)
	{
		Effect.position = _EffectPos.transform.position;
		if(SetPivotPoint)
		{
			Effect.position = _transform.position;
		}
	}

	void FixedUpdate()
	{
		Go();
	}
	void LateUpdate()
	{
		SetBody();
	}


	public virtual void SetRandomBodyAngle()
	{
		Vector3 _RandomVector = Vector3.zero;
		_RandomVector.y = Random.Range(0, 360);
		_transform.eulerAngles = _RandomVector;
	}
	public virtual void SetBodyAngle(Vector3 AngleVector)
	{
		_transform.eulerAngles = AngleVector;
	}
	private void SetCharMat()
	{
		SpriteRenderer[] renderers = _transform.GetComponentsInChildren<SpriteRenderer>(true);
		for( int i = 0; i < renderers.Length; i++ )
		 {
			 if( renderers[i].material.shader.name.Equals ("Custom/Transparent Cutout") )
			 {
				 _CharMat.Add( renderers[i].material );
			 }
		 }
	}

	public virtual void MakeCharHpWithName(string SpriteName, string Name, string PrefabName, bool ShowHpLabel)
	{
		// Builds the HP bar only once; later calls are ignored.
		if(_CharInfoUI != null)		return;

		_CharInfoUI = SimpleScript.MakeObjectWithParent(PrefabName, MainUIMgr.Singleton._WorldUI).GetComponent<Char_Info>();
		_CharInfoUI.SetHpSprite(SpriteName);
		_CharInfoUI.SetName(Name);
		_CharInfoUI.SetTarget(this);
		_CharInfoUI.GetComponent<AutoTargetPosition>().SetTarget(_transform);
		_CharInfoUI.ReloadHp();

		_CharInfoUI.SetHpUIPosition(_transform.FindChild("HpUIPos"));

		if(ShowHpLabel == false)
		{
			_CharInfoUI.HideHpLabel();
		}
	} 

	public virtual void Go()
	{
		// Velocity is cleared every step first, so a stopped or dead unit halts instead of
		// drifting.
		_Rigidbody.velocity = Vector3.zero;

		if(_Go == false || _IsDie == true)	return;

		if(_CustomMove == false)
		{
			_Rigidbody.AddForce(_transform.forward * GetMoveSpeed() * Time.deltaTime * ConfigScript._MagicNumber);
		}
	}

	float GetMoveSpeed()
	{
		if(_CharData == null)	return 0.0f;

		float tempResultValue = 0.0f;
		tempResultValue = _CharData._PassiveData._MoveSpeed;
		// Result is base × (1 + bonus / 100). Example: base 4 and bonus 25 give 5.
		tempResultValue += tempResultValue * ((float)_CharData._PassiveData._IncMoveSpeed * 0.01f);

		return tempResultValue;
	}

	/// <summary>
	/// Applies the same force as Go but skips the _Go and _IsDie checks.
	/// </summary>
	public void CustomMove()
	{
		_Rigidbody.velocity = Vector3.zero;
		_Rigidbody.AddForce(_transform.forward * GetMoveSpeed() * Time.deltaTime * ConfigScript._MagicNumber);
	}

	public void PlayAttackSound()
	{
		if(_AtkSound == null || _AtkSound.Length == 0)
		{
			return;
		}

		int _RandomValue = Random.Range(0, _AtkSound.Length);
		MyAudioMgr.instance.PlaySound(_AtkSound[_RandomValue]);
	}

	void PlayDamageSound()
	{
		if(_DamageSound == null || _DamageSound.Length == 0)
		{
			return;
		}

		int _RandomValue = Random.Range(0, _DamageSound.Length);
		MyAudioMgr.instance.PlaySound(_DamageSound[_RandomValue]);
	}

	/// <summary>
	/// Order: restart the flash, show the effect, play the sound, roll dodge, then apply the damage
	/// or show the miss label, then push. The push happens on misses and killing blows too.
	/// </summary>
	public virtual void SetDamage(AttackerData AD)
	{
		if(_SafeMode == true)
		{
			if(_Type == MyCharType.Monster || _Type == MyCharType.Boss)
			{
				ShowDamageEffect();
				ShowInvincibleLabel();
			}
			return;	// 개체 무적모드.
		}


		// Stopping first restarts the flash on rapid hits instead of running overlapping
		// coroutines.
		StopCoroutine("SetDamageColor");
		StartCoroutine("SetDamageColor");
		ShowDamageEffect();
		PlayDamageSound();

		// 닷지되었을 경우 - 닷지 공식 - Chance가 해당 확률보다 작아야만 공격이 가능하다.


		if(AD._isBullet == false) // 회피공격이 아닐 경우.
		if(SimpleScript.CheckProbability(_CharData._PassiveData._Miss) == true)
		{
			// The dodge roll runs only when AD._isBullet is false; a hit dodge zeroes the damage,
			// which sends it to the miss branch.
			AD.Damage = 0;
		}

		if(AD.Damage <= 0)		// MISS는 강제로 데미지를 0으로 셋팅시 발생하기 때문에 MISS라고 간주하고 MISS 라벨 출력.
		{
			// Negative damage lands here too, but ShowMissLabel needs exactly 0, so it shows
			// nothing and HP stays the same.
			ShowMissLabel(AD);
		}
		else
		{
			ShowDamageLabel(AD);
			// Example: HP 30 and damage 45 give -15, clamped to 0, which triggers Die.
			_CharData._HP -= AD.Damage;
			_CharData._HP = System.Math.Max ( _CharData._HP, 0 );

			if(_CharInfoUI != null)
			{
				ReloadHp();
			}

			if(_CharData._HP <= 0)
			{
				Die();
			}
		}

		Push(AD.AtkerPosition);
	}

	public void ShowMissLabel(AttackerData AD)
	{
		if(AD.Damage != 0)		// 음수값일 때는 체력을 강탈.
		{
			return;
		}

		Color _LabelColor;
		if(_Type == MyCharType.Monster)
		{
			_LabelColor = Color.white;
		}
		else
		{
			_LabelColor = (Color.white);
		}

		Transform _DamageLabel_Clone = MainSceneMgr.Singleton._UIPool.Spawn(Resources.Load("UI/MainScene/MissLabel") as GameObject);
		_DamageLabel_Clone.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget(_gameObject);
		
		_DamageLabel_Clone.GetComponentInChildren<UILabel>().color = _LabelColor;

	}

	public void ShowDamageLabel(AttackerData AD)
	{
		if(AD.Damage <= 0)		// 음수값일 때는 체력을 강탈.
		{
			return;
		}

		Color _LabelColor;

		if(_Type == MyCharType.Monster)
			_LabelColor = Color.red;
		else
			_LabelColor = Color.white;

		// The critical branch ends with the same colours as the non-critical one: monsters red,
		// everyone else white.
		if(AD.Critical == true)		// Critical일 때는 색 반전.
		{
			_LabelColor = Color.white;
			if(_Type == MyCharType.Monster)
				_LabelColor = Color.red;
		}

		Transform _DamageLabel_Clone = MainSceneMgr.Singleton._UIPool.Spawn(Resources.Load("UI/MainScene/DamageLabel") as GameObject);
		_DamageLabel_Clone.GetComponent<DamageLabel>().SetDamageLabel(AD.Damage, _LabelColor, _gameObject, AD.Critical);
	}

	public void ShowInvincibleLabel()
	{
		Transform _DamageLabel_Clone = MainSceneMgr.Singleton._UIPool.Spawn(Resources.Load("UI/MainScene/InvincibleDamageLabel") as GameObject);
		_DamageLabel_Clone.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget(_gameObject);
			
	}

	/// <summary>
	/// Waits 0.06 s, then checks safe mode again. Unlike SetDamage, it shows no invincible label
	/// here.
	/// </summary>
	public IEnumerator SetDoubleDamage(AttackerData AD)
	{	
		yield return new WaitForSeconds(0.06f);
		
		if(_SafeMode == true)	// 개체 무적모드.
		{
			yield break;
		}

		MainUIMgr.Singleton.ShowZipjoonUI();
		SetDamage(AD);

		if(_IsDie == true)	yield break;

		Color DamageColor = new Color(32f/255f, 89f/255f, 255);

		Transform _DamageLabel_Clone = MainSceneMgr.Singleton._UIPool.Spawn(Resources.Load("UI/MainScene/DoubleDamageLabel") as GameObject);
		// SetDamage may have zeroed AD.Damage on a dodge, and that value is what this label shows.
		_DamageLabel_Clone.GetComponent<DamageLabel>().SetDamageLabel(AD.Damage, DamageColor, _gameObject);

		


	}
	public void ReloadHp()
	{
		_CharInfoUI.ReloadHp();
	}



	/// <summary>
	/// Red for 0.15 s, then _AddColor is set to black.
	/// </summary>
	IEnumerator SetDamageColor()
	{
		SetCharColor(_DamageColor);

		yield return new WaitForSeconds(0.15f);

		SetCharColor(Color.black);
	}

	public void SetCharColor(Color CharColor)
	{

		for( int i = 0; i < _CharMat.Count; i++)
		 {
			_CharMat[i].SetColor("_AddColor", CharColor);
		 }
	}

	public void SetUsePotalColor()
	{
		if(_IsDie == true)		return;

		StartCoroutine("PotalColor");
	}

	IEnumerator PotalColor()
	{
		Color _UsePotalColor = Color.cyan;
			
		// Fade-in goes 0.0 to 0.9 in 10 steps of 0.02 s. After a 0.2 s hold, the fade-out goes 1.0
		// to 0.0 in 11 steps.
		for(int i = 0; i < 10; i++)
		{
			float _C = ( (float)i/10f );
			SetCharColor ( _UsePotalColor * new Color( _C, _C, _C) );
			yield return new WaitForSeconds(0.02f);
		}

		yield return new WaitForSeconds (0.2f);

		for(int i = 10; i >= 0; i--)
		{
			float _C = ( (float)i/10f );
			SetCharColor ( _UsePotalColor * new Color( _C, _C, _C) );
			yield return new WaitForSeconds(0.02f);
		}
	}


	/// <summary>
	/// Keeps only the yaw by zeroing local X and Z.
	/// </summary>
	public void SetRotate(Quaternion sender)
	{
		_transform.rotation = sender;
		
		Vector3 tempVector = _transform.localEulerAngles;
		tempVector.x = 0;
		tempVector.z = 0;
		_transform.localEulerAngles = tempVector;
	}
	public void SetRotate(Vector3 sender)
	{
		Vector3 tempVector = sender;
		tempVector.x = 0;
		tempVector.z = 0;
		_transform.localEulerAngles = tempVector;
	}



	void Push(Vector3 FromPosition)
	{
		// Units with move speed zero or below are never pushed.
		if(_CharData._PassiveData._MoveSpeed <= 0)	return;

		// Shifts 0.35 along world X, away from the attacker; equal X pushes toward negative.
		if(_transform.position.x <= FromPosition.x)
		{
			_transform.position = _transform.position + new Vector3(-0.35f, 0, 0);

		}
		else
		{
			_transform.position = _transform.position + new Vector3(0.35f, 0, 0);
		}
	}

	void SetBody()
	{
		if(_JustSprite == false)
		{
			// eulerAngles.y is in [0,360). Yaw in (0,180] mirrors the body and turns the collider
			// 180 on Z. Example: yaw 90 gives scale -1 and collider (0,-90,180), while yaw 270
			// gives scale 1 and (0,-270,0). The collider is always counter-rotated by the yaw.
			if(_transform.eulerAngles.y <= 180 && _transform.eulerAngles.y != 0)					
			{
				_Body.localScale = new Vector3(-1, 1, 1);
				_Collider.localEulerAngles = new Vector3(0, -_transform.eulerAngles.y, 180);
			}
			else if(_transform.eulerAngles.y == 0)
			{
				_Body.localScale = new Vector3(1, 1, 1);
				_Collider.localEulerAngles = new Vector3(0, -_transform.eulerAngles.y, 0);
			}
			else
			{
				_Body.localScale = new Vector3(1, 1, 1);
				_Collider.localEulerAngles = new Vector3(0, -_transform.eulerAngles.y, 0);
			}
		}
		else
		{
			_Body.localScale = new Vector3(1, 1, 1);
			_Collider.localEulerAngles = new Vector3(0, -_transform.eulerAngles.y, 0);
		}
	}

	public void SetCustomMove(bool sender)
	{
		_CustomMove = sender;
	}
	public void SetSafeMode(bool sender)
	{
		_SafeMode = sender;
	}
	void Die()
	{
		// Once this is set, Go stops moving the unit, SetDoubleDamage skips its label and
		// SetUsePotalColor does nothing.
		_IsDie = true;
		_Rigidbody.velocity = Vector3.zero;
		_Collider.gameObject.SetActive(false);
	}

	void ShowDamageEffect()
	{
		if(_DamageEffect == null)		return;

		ShowBodyEffectWithGameObject(_DamageEffect.transform, false);
	}

}
