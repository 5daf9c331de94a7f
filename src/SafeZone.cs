/*
 * A trigger volume that puts user units into safe mode and custom movement when they enter and
 * clears both when they leave; other unit types, and colliders whose unit lookup returns null, are
 * ignored.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SafeZone : MonoBehaviour {

	void OnTriggerEnter (Collider sender) {
		// Colliders tagged Character must carry a BodyCollider.
		if (sender.CompareTag("Character")) {
			Unit _Unit = sender.GetComponent<BodyCollider>().GetUnitComponent();
			if (_Unit == null) {
				return;
			}
			if (_Unit._Type == UnitType.User) {
				_Unit.SetSafeMode(true);
				_Unit.SetCustomMove(true);
			}
		}
	}

	void OnTriggerExit (Collider sender) {
		if (sender.CompareTag("Character")) {
			Unit _Unit = sender.GetComponent<BodyCollider>().GetUnitComponent();
			if (_Unit == null) {
				return;
			}
			if (_Unit._Type == UnitType.User) {
				_Unit.SetSafeMode(false);
				_Unit.SetCustomMove(false);
			}
		}
	}

}
