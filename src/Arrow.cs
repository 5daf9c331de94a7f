/*
 * Drives a pooled projectile fired by a Unit. SetArrow places it at the gun and, when
 * _ReplicationAngle has entries, spawns extra copies through SetReplicationArrow at fanned yaw
 * offsets. Each fixed step, Go pushes it forward and AutoDespawn counts its lifetime. A trigger
 * hit on a hittable Character applies damage and hands it back to the pool. CheckShooterDistance
 * moves the visual body up or down depending on how near the shooter and the target are.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Arrow : MyClass {

	GameObject _Shooter;
	public Transform _Target;
	Transform _MyObj;
	Unit _MyUnit;
	Rigidbody _Rigidbody;
	public ObscuredFloat _Speed;
	public ObscuredFloat _DestroyTime;
	Transform _BodyObj;
	Transform _BodyParent;
	bool _IsCheck;
	public  float _Time;
	bool _isDie;
	/// <summary>
	/// Multiplier applied to both normal and critical damage in OnTriggerEnter, but only when it is
	/// above zero.
	/// </summary>
	float _CustomDamagePerATK;
	public float [] _ReplicationAngle; 

	void Awake(){
		_Rigidbody = GetComponent<Rigidbody>();
		// Subscribes to a shared static event, so a scene-wide destroy request also sends this
		// arrow back to the pool.
		MainSceneMgr.MyDestroyObject += Despawn;
		_BodyParent = _transform.FindChild("Body/Parent");
		_BodyObj = _BodyParent.FindChild("Obj");
	}

	public void SetCustomDamagePerATK(float CustomDamage){
		_CustomDamagePerATK = CustomDamage;
	}

	void AutoDespawn(){
		if(_isDie)
			return;

		_Time += Time.deltaTime;
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so _Time counts simulated seconds.
		// _isDie stops this from firing again on later steps.
		if(_Time >= _DestroyTime){
			_isDie = true;
			Despawn();
		}
	}
	
	void Despawn(){
		// Returns early for an inactive object. The timer, a trigger and the scene-wide event can
		// all call this.
		if(gameObject.activeSelf == false)
			return;
		_IsCheck = false;
		MainSceneMgr.Singleton._Pool.Despawn(_transform);
	}

	public void SetArrow(Transform Gun, Unit Shooter, Transform Target){
		// Pooled arrows are reused, so the lifetime state is reset on every shot.
		_Time = 0f;
		_isDie = false;
		_Shooter = Shooter._gameObject;
		_MyUnit = Shooter;
		_MyObj = _MyUnit._transform;
		_Target = Target;
		_transform.position = Gun.position;
		_transform.eulerAngles = Gun.eulerAngles;
		// Runs after the position and rotation are set, because replicas copy this transform. It
		// also turns this arrow itself.
		CheckReplication();
		SetBody();
		_IsCheck = true;
		// Stopping by name first leaves a reused arrow with a single distance loop.
		StopCoroutine("CheckShooterDistance");
		StartCoroutine("CheckShooterDistance");
	}

	//_Angle 는 -값이 왼쪽으로 틀어지고 +값이 오른쪽으로 틀어짐.
	public void SetReplicationArrow(Transform Gun, Unit Shooter, Transform Target, float Angle){
		
		_Time = 0f;
		_isDie = false;
		_Shooter = Shooter._gameObject;
		_MyUnit = Shooter;
		_MyObj = _MyUnit._transform;
		_Target = Target;
		_transform.position = Gun.position;
		Vector3 _Angle = Gun.eulerAngles;
		_Angle.y += Angle;
		_transform.eulerAngles = _Angle;
		// Unlike SetArrow, this never calls CheckReplication, so replicas spawn no replicas of
		// their own.
		SetBody();
		_IsCheck = true;
		
		StopCoroutine("CheckShooterDistance");
		StartCoroutine("CheckShooterDistance");
	}

	void CheckReplication(){
		// An empty array leaves a single arrow.
		if(_ReplicationAngle.Length == 0)
			return;

		float _AngleSum = 0;
		for(int i = 0; i < _ReplicationAngle.Length; ++i)
			_AngleSum+=_ReplicationAngle[i]; 

		// This arrow is turned back by half the summed angles, and each replica adds the running
		// sum to that shifted yaw. For {10, 10} this arrow ends at -10, and the replicas at 0 and
		// +10 relative to the gun.
		Vector3 _Angle = _transform.localEulerAngles;
		_Angle.y-=(_AngleSum/2);
		_transform.localEulerAngles = _Angle;
		
		float _AngleOffset = 0f;
		for(int i = 0; i < _ReplicationAngle.Length; ++i){
			Vector3 _ArrowAngle = _transform.localEulerAngles;
			_AngleOffset+=_ReplicationAngle[i];
			_ArrowAngle.y=_AngleOffset;
			// 애로우 생성.
			Transform arrow = MainSceneMgr.Singleton._Pool.Spawn(_gameObject);
			arrow.GetComponent<Arrow>().SetReplicationArrow(_transform, _MyUnit, _Target, _ArrowAngle.y);
		}

	}

	IEnumerator SetAutoUp(){
		if(_BodyParent == null)
			yield break;
		// Raises the body 10 units for 0.75 seconds, then resets it.
		_BodyParent.localPosition = new Vector3(0, 10, 0);
		yield return new WaitForSeconds(0.75f);
		_BodyParent.localPosition = Vector3.zero;
	}

	void FixedUpdate(){
		Go();
		AutoDespawn();
	}

	IEnumerator CheckShooterDistance(){
		// The body starts 25 units up. Every 0.2 seconds it drops to zero within 2 units of the
		// target, or returns to 25 while within 5 units of the shooter. Between those ranges it
		// keeps its last height.
		Vector3 _Pos = new Vector3(0, 25, 0);
		_BodyParent.localPosition = _Pos;
		while(true){
			yield return new WaitForSeconds(0.2f);
			if(_Target == null)
				continue;

			float _Dis = Vector3.Distance(_Target.position, _transform.position);
			if(_Dis <= 2f){
				_BodyParent.localPosition = Vector3.zero;
				continue;
			}

			float _MyDis = Vector3.Distance(_MyObj.position, _transform.position);
			if(_MyDis < 5f){
				_BodyParent.localPosition = _Pos;
			}
		}
	}

	void SetBody(){
		if(_BodyObj != null){
			// The visual body's yaw is offset 90 degrees from the arrow's heading.
			_BodyObj.transform.localEulerAngles = new Vector3(_transform.eulerAngles.x, _transform.eulerAngles.y+90, _transform.eulerAngles.z);
		}
	}

	void Go(){
		// Velocity is cleared every step, so this step's AddForce alone sets the motion instead of
		// building up speed.
		_Rigidbody.velocity = Vector3.zero;
		_Rigidbody.AddForce(_transform.forward * _Speed * 5f * Time.deltaTime* ConfigScript._MagicNumber);
	}

	void OnTriggerEnter(Collider sender){
		// No return follows, so execution goes on to the Character check.
		if(sender.CompareTag ("ArrowDead"))
			Despawn ();
		// The shooter's own object is excluded, and MyUtil.CheckHitTarget decides the rest.
		if(sender.gameObject.Equals(_Shooter) == false && sender.CompareTag("Character")){
			Unit _Unit = sender.GetComponent<BodyCollider>().GetUnitComponent();
			bool _CanHit = MyUtil.CheckHitTarget(_Unit, _MyUnit);
			if(_CanHit == false)
				return; 
			ObscuredInt _Damage = MyUtil.GetDamage(_MyUnit._CharData, _Unit._CharData, _Unit._Type);
			ObscuredInt _CriDamage =  MyUtil.GetCriticalDamage(_MyUnit._CharData, _Damage);

			// Both values are scaled and truncated. Damage 100 and critical 150 with factor 1.5
			// give 150 and 225.
			if(_CustomDamagePerATK > 0){
				_Damage = (int)(_Damage*_CustomDamagePerATK);
				_CriDamage = (int)(_CriDamage*_CustomDamagePerATK);
			}

			AttackerData _AtkData = new AttackerData();
			_AtkData._isBullet = false;
			_AtkData.Critical = false;
			_AtkData.Damage = _Damage;
			_AtkData.AtkerUnit = _MyUnit;
			_AtkData.AtkerPosition = _transform.position;

			// The hit counts as critical only when the critical value exceeds normal damage. In
			// the example above, 225 replaces 150.
			if(_Damage < _CriDamage){
				_AtkData.Damage = _CriDamage;
				_AtkData.Critical = true;
			}
				
			_Unit.SetDamage(_AtkData);
			// A single hit uses up the arrow.
			Despawn();
		}
	}
}
