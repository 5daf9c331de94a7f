/*
 * Drives a pooled enemy projectile along its forward axis on the ground plane and damages player
 * units it touches. Awake caches the rigidbody, resets speed to _MaxSpeed and subscribes Die to
 * MainSceneMgr.MyDestroyBullet. SetBulletSpeed arms the bullet when it is fired, and FixedUpdate
 * moves or halts it according to _go. Die can be reached from the dead line, a hit or the
 * broadcast; it spawns the optional effect, returns the bullet to the pool and, for homing
 * bullets, decrements the shared homing count and clears the sight's target.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Bullet : MyClass {
	public BulletType _Type;
	public bool _isDie;
	public ObscuredInt _Damage;
	public bool _go;
	Rigidbody _rigidbody;
	public ObscuredFloat _MaxSpeed;
	ObscuredFloat _Speed;
	public GameObject _DieEffect;

	Transform _Obj;

	void Awake()
	{
		_rigidbody = GetComponent<Rigidbody>();
		_Speed = _MaxSpeed;
		MainSceneMgr.MyDestroyBullet += Die;
		Transform _BodyTemp = _transform.FindChild("Obj");
	}

	public void SetBulletSpeed(float Speed) {
		if (_Obj != null) {
			_Obj.transform.eulerAngles = Vector3.zero;
		}
		_isDie = false;
		_go = true;

		_Speed = Speed;
	}

	/// <summary>
	/// Tilts the body -45 degrees on x and stretches its z scale by 1.5, for example from 1 to 1.5.
	/// </summary>
	void SetTopViewAngle() {
		Transform _Body = transform.Find ("Obj/Body");

		_Body.transform.localEulerAngles = new Vector3 (-45, 0, 0);

		Vector3 _LocalScale = _Body.transform.localScale;
		_LocalScale.z = _LocalScale.z * 1.5f;
		
		_Body.transform.localScale = _LocalScale;
	}

	void FixedUpdate()
	{
		if (_go) {
			Go ();		
		} else {
			_rigidbody.velocity = Vector3.zero;
		}
	}

	void Go() {
		_rigidbody.velocity = Vector3.zero;
		// Velocity is zeroed before AddForce on every physics step, so speed does not build up
		// across steps. The push scales with _Speed, deltaTime, ConfigScript._MagicNumber and 5.
		_rigidbody.AddForce(_transform.forward * (float)_Speed * Time.deltaTime * ConfigScript._MagicNumber * 5f);

		Vector3 _TargetPosition = _transform.position;
		// Keeps the bullet pinned to y = 0.
		_TargetPosition.y = 0;

		_transform.position = _TargetPosition;
	}

	void OnTriggerEnter(Collider sender) {
		if (sender.CompareTag("DeadLine")) {
			Die();		
		}
		else if (sender.CompareTag("Character")) {
			// Blank bullets pass through characters without dealing damage or dying.
			if (_Type == BulletType.Blank) {
				return;
			}

			Unit _Unit = sender.GetComponent<BodyCollider>().GetUnitComponent();
			// Only units of Player type are damaged, and the bullet then dies. The AttackerData's
			// AtkerUnit is the unit that was hit.
			if (_Unit != null && (int)_Unit._Type == (int)MyCharType.Player) {
				AttackerData _AtkerData = new AttackerData();
				_AtkerData._isBullet = true;
				_AtkerData.Critical = false;
				_AtkerData.AtkerUnit = _Unit;
				_AtkerData.AtkerPosition = _transform.position;
				_AtkerData.Damage = _Damage;
				
				_Unit.SetDamage(_AtkerData);	
				Die();
			}
		}
	}

	void Die() {
		// The _isDie guard makes repeat calls do nothing, so the bullet is despawned and the
		// homing count is decremented only once per life.
		if (_isDie) {
			return;
		}
		_isDie = true;
		Transform _EffectObj;
		if (_DieEffect != null) {
			_EffectObj = MainSceneMgr.Singleton._Pool.Spawn (_DieEffect.transform);
			_EffectObj.position = _transform.position;
		}
		MainSceneMgr.Singleton._Pool.Despawn (this.transform);
		if (_Type == BulletType.Homming) {
			MainSceneMgr.Singleton._CurrentHomingBulletCount--;			
			GetComponentInChildren<BulletSight>()._Target = null;
		}
	}
}
