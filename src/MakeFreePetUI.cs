/*
 * Offers a free pet in exchange for watching a rewarded Unity Ads video. RunAds removes the
 * lobby's free-pet button and shows a loading overlay, then plays the ad. HandleShowResult grants
 * the pet only when the view finished, then removes the overlay and this panel and saves.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MakeFreePetUI : MonoBehaviour 
{
	void Start()
	{
	
	}
	
	public void TouchDestroyUI()
	{
		Destroy( gameObject );
	}
	
	public void RunAds()
	{
		// When no ad is ready, an alert is shown and nothing else changes.
		if( Advertisement.IsReady() == false )
		{
			MyUtil.ShowAlertWithLocalizeKey( AlertType.Red, "NoAds_01" );
			return;
		}
		
		Transform _FreePetBtnTr = MyUtil.GetMainUI().transform.FindChild( "MakeFreePetBtn" );
		Destroy( _FreePetBtnTr.gameObject );
		
		GameObject _UnityAdsLoading = SimpleScript.MakeObjectWithParent( "UI/Lobby/UnityAdsLoading", MyUtil.GetMainUI() );
		_UnityAdsLoading.name = "UnityAdsLoading";
		
		ShowOptions _Option = new ShowOptions();
		_Option.resultCallback += HandleShowResult;
		Advertisement.Show ( "rewardedVideo", _Option );
	}
	
	void HandleShowResult( ShowResult result )
	{
		// Skipped or failed results still close the panel and save, but _hasFreePet stays
		// unchanged and no pet is made.
		if( result == ShowResult.Finished )
		{
			SimpleScript.MakeObjectWithParent( "Effect/LobbyScene/WhiteEffect_01", MyUtil.GetMainUI() );
			
			MyUtil.AddEventCode( "pet_Free(" + MyUtil.GetConfigDB()._Free_Pet_MaxValue.ToString() + ")" );
			UserMgr.Singleton._hasFreePet = false;
			PetMgr.Singleton.MakePet();
		}

		Transform _LoadingTr = MyUtil.GetMainUI().transform.FindChild( "UnityAdsLoading" );
		if( _LoadingTr != null )
			Destroy( _LoadingTr.gameObject );
		Destroy( gameObject );
		
		UserMgr.Singleton.SaveUserData();
	}
}
