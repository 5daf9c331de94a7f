/*
 * Quit panel: GameOff exits the application, and the static reference is set only while the panel
 * exists.
 */
using UnityEngine;

public class GameOffUI : MonoBehaviour 
{
	public static GameOffUI SingleTon;

	void Awake()
	{
		SingleTon = this;
	}

	// Use this for initialization
	void Start () {
	}

	public void GameOff()
	{
		Application.Quit ();
	}

	public void DestroyUI()
	{
		Destroy (gameObject);
	}
	
	protected void OnDestroy()
	{
		SingleTon = null;
	}
}
