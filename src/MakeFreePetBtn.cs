/*
 * Opens the free-pet ad prompt under the main UI when the lobby's free-pet button is touched.
 */
using UnityEngine;

public class MakeFreePetBtn : MonoBehaviour 
{
	public void TouchBtn()
	{
		SimpleScript.MakeObjectWithParent( "UI/Lobby/MakeFreePetUI", MyUtil.GetMainUI() );
	}
}
