/*
 * Portal trigger: when the player's character enters after the map is cleared, it plays a sound
 * and starts MainSceneMgr's next-map coroutine, and in Dungeon mode it turns off that character's
 * AI object. Leaving before the map is cleared, or seven seconds after the portal starts, switches
 * the door light off through SetDoor(false).
 */
using UnityEngine;
using System.Collections;

public class Potal : MonoBehaviour {

	void Start() {
		StartCoroutine( "AutoClosePotal" );
	}

	private IEnumerator AutoClosePotal() {
		yield return new WaitForSeconds( 7.0f );
		MainSceneMgr.Singleton.SetDoor( false ); // Potal Close Light
	}

	void OnTriggerExit( Collider sender ) {
		if ( sender.CompareTag("Character") ) {
			// BodyCollider leads to the owning unit; only the player's own character counts.
			Unit _Unit = sender.GetComponent<BodyCollider>().GetUnitComponent();
			if ( _Unit._transform == MainSceneMgr.Singleton._MyChar ) {
				if ( MainSceneMgr.Singleton._MapClear == false ) {
					MainSceneMgr.Singleton.SetDoor( false ); // Potal Close Light
				}
			}
		}
	}
	
	void OnTriggerEnter( Collider sender ) {
		if ( sender.CompareTag("Character") ) {
			Unit _Unit = sender.GetComponent<BodyCollider>().GetUnitComponent();
			if ( _Unit._transform == MainSceneMgr.Singleton._MyChar ) {
				if ( MainSceneMgr.Singleton._MapClear ) {
					MyAudioMgr.instance.PlaySound( "Potal_01" );
					MainSceneMgr.Singleton.StartCoroutine( "GotoNextMap" );
					MainSceneMgr.Singleton.SetPotalColorPlayer();

                   

						if (MainSceneMgr._StageData._StageMode == StageMode.Dungeon)
 
						{
							// In Dungeon mode the AI found among the character's children is
							// deactivated; a character without an AI is skipped.
							AI AIcomponent = _Unit.GetComponentInChildren<AI>();
							if (AIcomponent != null)
							{
								AIcomponent._gameObject.SetActive(false);
							}
						}
				}
			}
		}
	}
}
