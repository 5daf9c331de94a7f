/*
 * Drives a Unit found among this object's parents: it picks and faces targets, wanders at random,
 * heads for the finish portal, and uses potions. In League stages it also dodges bullets and uses
 * skill items. The trigger callbacks fill _TargetBullet and set or clear _MyUnit._Target, and
 * Update reads both every frame. CheckPVPAI toggles _DodgeBullet, which decides whether
 * OnTriggerEnter records new bullets. SetMyUnit must run first, from Awake, because Update
 * dereferences _MyUnit without a null check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI : MyClass
{
	private Unit _MyUnit;

	[Header("총알을 피한다")]
	public bool _DodgeBullet;

	public MyController _MyController;

	private GameObject _FinishPotal;

	public bool _GoToPotal;

	private GameObject _CustomTarget;

	public int _UseHpPotionCount;

	private int _UseSkillCount;

	private readonly string[] _SkillItemCodeList = new string[]
	{
		"Item_000050",
		"Item_000051",
		"Item_000052"
	};

	private bool _ItemCoolTime;

	private int _AddBulletLv;

	private int _SaveHP;

	private int _SkillSlotCount;

	public List<Transform> _TargetBullet = new List<Transform>();

	private void Awake()
	{
		SetMyUnit();
	}

	public void SetMyUnit()
	{
		_MyUnit = GetComponentInParent<Unit>();
		if (_MyUnit != null)
		{
			_MyUnit._Go = true;
			_MyController = _MyUnit.GetComponent<MyController>();
			string Lv1Code = _transform.parent.name;
			// Keeps the first two underscore-separated parts of the parent's name and appends Lv1,
			// so "A_B_Lv3" becomes "A_B_Lv1". A name with no underscore makes Split(...)[1] throw.
			Lv1Code = Lv1Code.Split(new char[1] { '_' })[0] + "_" + Lv1Code.Split(new char[1] { '_' })[1] + "_" + "Lv1";
			if (G2U._Char_DB.GetRow(Lv1Code) != null)
			{
				_SkillSlotCount = G2U._Char_DB.GetRow(Lv1Code)._Skill_Slot;
			}
			// Only units other than the scene's own character wander at random.
			if (MainSceneMgr.Singleton != null && _MyUnit._transform != MainSceneMgr.Singleton._MyChar)
			{
				StartCoroutine("SetRandomAngle");
			}
			if (MainSceneMgr._StageData != null && MainSceneMgr._StageData._StageMode == StageMode.League)
			{
				// Stores a baseline HP so CheckPVPAI can tell when HP has changed.
				_SaveHP = (int)_MyUnit._CharData._HP;
				if (MainSceneMgr._StageData._LeagueMode == MyLeagueMode.OneVsOne)
				{
					// The int Random.Range excludes its max, so the radius is 6 to 9 and
					// _AddBulletLv is 2 to 6. A larger _AddBulletLv makes AddTargetBullet more
					// likely to keep a bullet.
					SetRandomColliderSize(6, 10);
					_AddBulletLv = Random.Range(0, 5) + 2;
				}
				if (MainSceneMgr._StageData._LeagueMode == MyLeagueMode.FreeForAll || MainSceneMgr._StageData._LeagueMode == MyLeagueMode.TwoVsTwo)
				{
					// Here the radius is 3 or 4, and _AddBulletLv is 8 to 10, so about 90% of
					// bullets are tracked.
					SetRandomColliderSize(3, 5);
					_AddBulletLv = Random.Range(0, 3) + 8;
				}
			}
		}
	}

	public void SetCustomTarget(GameObject sender)
	{
		_CustomTarget = sender;
	}

	private void Update()
	{
		// Players and Heroes fail the type check further down and return there. Only Monster, Boss
		// and FreeForAll units reach the final block.
		if (_MyUnit._Type == MyCharType.Player)
		{
			if (_MyController != null && _MyController._ControllStart)
			{
				return;
			}
			if (_MyUnit._CustomMove)
			{
				_MyUnit._CustomMove = false;
			}
			if (_CustomTarget != null)
			{
				LookAtObject(_CustomTarget);
				return;
			}
			SetTarget();
			// The unit faces its target only while no bullets are tracked. A dead target is
			// dropped so SetTarget can pick a new one next frame.
			if (_MyUnit._Target != null && _TargetBullet.Count == 0)
			{
				if (_MyUnit._Target._IsDie)
				{
					_MyUnit._Target = null;
				}
				else
				{
					LookAtObject(_MyUnit._Target.gameObject);
				}
			}
			GoToPotal();
			UseHpPotion();
			if (MainSceneMgr._StageData._StageMode == StageMode.League)
			{
				DodgeBullet();
				CheckPVPAI();
			}
		}
		if (_MyUnit._Type == MyCharType.Hero)
		{
			SetTarget();
			if (_MyUnit._Target != null && _TargetBullet.Count == 0)
			{
				if (_MyUnit._Target._IsDie)
				{
					_MyUnit._Target = null;
				}
				else
				{
					LookAtObject(_MyUnit._Target.gameObject);
				}
			}
		}
		if (_MyUnit._Type != MyCharType.Monster && _MyUnit._Type != MyCharType.Boss && _MyUnit._Type != MyCharType.FreeForAll)
		{
			return;
		}
		if (_MyUnit._Target != null && _TargetBullet.Count == 0)
		{
			if (_MyUnit._Target._IsDie)
			{
				_MyUnit._Target = null;
			}
			else
			{
				LookAtObject(_MyUnit._Target.gameObject);
			}
		}
		UseHpPotion();
		if (MainSceneMgr._StageData._StageMode == StageMode.League)
		{
			DodgeBullet();
			CheckPVPAI();
		}
	}

	private void SetRandomColliderSize(int min, int max)
	{
		GetComponent<SphereCollider>().radius = Random.Range(min, max);
	}

	private void CheckPVPAI()
	{
		// A skill is tried only after HP differs from the saved value and while unused slots
		// remain. Each such change has a 1-in-5 chance in item mode.
		if (_UseSkillCount < _SkillSlotCount && _SaveHP != (int)_MyUnit._CharData._HP)
		{
			_SaveHP = (int)_MyUnit._CharData._HP;
			if (MainSceneMgr._StageData._IsItemMode && Random.Range(0, 5) == 0)
			{
				_UseSkillCount++;
				string SkillItemCode = _SkillItemCodeList[Random.Range(0, _SkillItemCodeList.Length)];
				((Player)_MyUnit).UseSkill(SkillItemCode);
			}
		}
		// With 700 of 1000 HP the ratio is 0.7. That is at or below 0.75, so a potion is
		// attempted, and at or above 0.65, so dodging stays on. At 0.6, dodging turns off and the
		// tracked bullets are cleared.
		float HpRatio = (float)(int)_MyUnit._CharData._HP / (float)(int)_MyUnit._CharData._PassiveData._MaxHP;
		if (MainSceneMgr._StageData._IsItemMode && HpRatio <= 0.75f)
		{
			// This coroutine can start every frame. Because _ItemCoolTime is set before the wait,
			// later starts exit at once.
			StartCoroutine("UseHpPotionInPvp");
		}
		if (HpRatio < 0.65f)
		{
			if (_DodgeBullet)
			{
				_TargetBullet.Clear();
			}
			_DodgeBullet = false;
		}
		else
		{
			_DodgeBullet = true;
		}
	}

	private IEnumerator UseHpPotionInPvp()
	{
		if (MainSceneMgr.Singleton._LeagueHpPotionList.Count == 0 || _ItemCoolTime)
		{
			yield break;
		}
		if (_UseHpPotionCount > MainSceneMgr.Singleton._LeagueHpPotionList.Count)
		{
			yield break;
		}
		_ItemCoolTime = true;
		yield return new WaitForSeconds(Random.Range(0.5f, 1f));
		if (!_MyUnit._IsDie)
		{
			((Player)_MyUnit).UseHpPotion(MainSceneMgr.Singleton._LeagueHpPotionList[0]);
			// Shuffling means the next use takes a different potion from the front of the list.
			SimpleScript.ShuffleList(MainSceneMgr.Singleton._LeagueHpPotionList);
			_UseHpPotionCount++;
			yield return new WaitForSeconds(3f);
			_ItemCoolTime = false;
		}
	}

	private void UseHpPotion()
	{
		// Applies only to the scene's own character, once its HP is at or below half its max HP.
		if (!(_MyUnit._transform != MainSceneMgr.Singleton._MyChar) && (int)_MyUnit._CharData._HP <= MyUtil.GetMaxHP(_MyUnit._CharData) * 0.5f)
		{
			MainUIMgr.Singleton._UseItemMgr.UsePotion(0);
		}
	}

	private void GoToPotal()
	{
		// Once the map is cleared but the boss is not, the unit faces the portal, which is looked
		// up once and then cached.
		if (!(bool)MainSceneMgr.Singleton._BossClear && (bool)MainSceneMgr.Singleton._MapClear)
		{
			if (_FinishPotal == null)
			{
				_FinishPotal = MainSceneMgr.Singleton.GetFinishPotal().gameObject;
			}
			LookAtObject(_FinishPotal);
			_GoToPotal = true;
		}
	}

	private void SetTarget()
	{
		if (_MyUnit._Target != null)
		{
			return;
		}
		// Chooses a random monster. A null entry leaves the unit without a target until a later
		// frame.
		List<Transform> monsterList = MainSceneMgr.Singleton._MonsterList;
		if (monsterList.Count != 0)
		{
			Transform MonsterObj = monsterList[Random.Range(0, monsterList.Count)];
			if (!(MonsterObj == null))
			{
				_MyUnit._Target = MonsterObj.GetComponent<Unit>();
			}
		}
	}

	private IEnumerator SetRandomAngle()
	{
		// Runs for the object's lifetime. It polls every 0.2 s while the unit is disabled or has a
		// target; otherwise it sets a random yaw and keeps it for 3, 4 or 5 s.
		while (true)
		{
			if (!base.enabled)
			{
				yield return new WaitForSeconds(0.2f);
				continue;
			}
			if (_MyUnit._Target != null)
			{
				yield return new WaitForSeconds(0.2f);
				continue;
			}
			Vector3 _RandomAngle = new Vector3(0f, Random.Range(0, 360), 0f);
			_MyUnit._transform.eulerAngles = _RandomAngle;
			yield return new WaitForSeconds(Random.Range(3, 6));
		}
	}

	private void LookAtObject(GameObject Sender)
	{
		Quaternion quaternion = default(Quaternion);
		// The direction is taken from this object's position, not the unit's.
		quaternion = Quaternion.LookRotation(Sender.transform.position - _transform.position, Vector3.up);
		_MyUnit.SetRotate(quaternion);
	}

	private void DodgeBullet()
	{
		if (_TargetBullet.Count == 0)
		{
			return;
		}
		float NearestDistance = float.MaxValue;
		Transform NearestBullet = null;
		float TurnSpeed = Random.Range(-10f, 10f);
		Vector3 BulletDir = Vector3.zero;
		// Finds the closest tracked bullet.
		for (int i = 0; i < _TargetBullet.Count; i++)
		{
			BulletDir += _TargetBullet[i].position - _transform.position;
			if (i >= 1)
			{
				BulletDir /= 2f;
			}
			float distance = SimpleScript.GetDistance(_TargetBullet[i], _transform);
			if (distance < NearestDistance)
			{
				NearestDistance = distance;
				NearestBullet = _TargetBullet[i];
			}
		}
		// Only a bullet within 3 units causes a turn away from it. The Slerp factor is 5 to 9
		// times deltaTime, for example 7 × 0.016 ≈ 0.11 of the remaining angle per frame.
		if (NearestDistance <= 3f)
		{
			BulletDir = NearestBullet.position - _MyUnit._transform.position;
			TurnSpeed = Random.Range(5, 10);
			Quaternion AwayRotation = Quaternion.LookRotation(BulletDir * -1f, Vector3.up);
			Quaternion NewRotation = Quaternion.Slerp(_transform.rotation, AwayRotation, TurnSpeed * Time.deltaTime);
			_MyUnit.SetRotate(NewRotation);
		}
	}

	private void OnTriggerEnter(Collider sender)
	{
		// A bullet is detected by its child collider tagged Check, whose parent carries the Bullet
		// tag.
		if (sender.CompareTag("Check"))
		{
			Transform parent = sender.transform.parent;
			if (_DodgeBullet && parent.CompareTag("Bullet"))
			{
				AddTargetBullet(parent);
			}
		}
	}

	private void OnTriggerStay(Collider sender)
	{
		// Non-Hero units take any valid, non-safe character in range as their target, unless they
		// are already chasing a Player.
		if (_MyUnit._Type != MyCharType.Hero && !sender.transform.Equals(_MyUnit._transform) && (!(_MyUnit._Target != null) || _MyUnit._Target._Type != MyCharType.Player) && sender.CompareTag("Character"))
		{
			BodyCollider bodyCollider = sender.GetComponent<BodyCollider>();
			if (!(bodyCollider == null))
			{
				Unit unitComponent = bodyCollider.GetUnitComponent();
				if (!MyUtil.CheckHitTarget(unitComponent, _MyUnit))
				{
					return;
				}
				if (unitComponent._SafeMode)
				{
					return;
				}
				_MyUnit._Target = unitComponent;
			}
		}
	}

	private void AddTargetBullet(Transform sender)
	{
		// Random.Range(0, n) is nonzero with probability (n-1)/n. When n is 0, as outside League
		// setups, it returns 0, so no bullet is ever tracked.
		if (Random.Range(0, _AddBulletLv) != 0)
		{
			bool IsNew = true;
			// The duplicate check keeps each bullet in the list at most once.
			for (int i = 0; i < _TargetBullet.Count; i++)
			{
				if (sender == _TargetBullet[i])
				{
					IsNew = false;
				}
			}
			if (IsNew)
			{
				_TargetBullet.Add(sender);
			}
		}
	}

	private void CheckBulletList()
	{
		// Iterates backwards so removals don't shift entries that haven't been checked yet. This
		// drops bullets that have been deactivated.
		for (int i = _TargetBullet.Count; i > 0; i--)
		{
			if (!_TargetBullet[i - 1].gameObject.activeSelf)
			{
				_TargetBullet.RemoveAt(i - 1);
			}
		}
	}

	private void OnTriggerExit(Collider sender)
	{
		if (sender.CompareTag("Check"))
		{
			Transform parent = sender.transform.parent;
			if (parent.CompareTag("Bullet"))
			{
				CheckBulletList();
				if (_TargetBullet.Count != 0)
				{
					_TargetBullet.Remove(parent);
				}
			}
		}
		if (!sender.CompareTag("Character"))
		{
			return;
		}
		BodyCollider bodyCollider = sender.GetComponent<BodyCollider>();
		if (!(bodyCollider == null))
		{
			Unit unitComponent = bodyCollider.GetUnitComponent();
			// Clears the target when it leaves range, so SetTarget or OnTriggerStay can pick
			// another.
			if (unitComponent == _MyUnit._Target)
			{
				_MyUnit._Target = null;
			}
		}
	}
}
