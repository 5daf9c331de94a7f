/*
 * Asks the game server for this country's lobby or PvP records and has it remove each one whose
 * connect date is more than _CheckDay days before the server date. Start runs GetLastConnectPlayer
 * once. That coroutine waits for MyServerTime, posts the request, parses the reply and starts one
 * RemoveLobbyPlayer coroutine per old record. Both coroutines pick their endpoint from _MyType.
 */
using UnityEngine;
using System.Collections;

public class CheckLastConnectPlayer : MonoBehaviour
{
	public static bool _CheckLobby = true;
	public static bool _CheckPvp = true;
	public int _CheckDay;
	public MyCheckPlayerType _MyType;
	
	// Use this for initialization
	void Start()
	{
		StartCoroutine("GetLastConnectPlayer");	
	}
	
	IEnumerator GetLastConnectPlayer()
	{
		// A false static flag for this instance's type ends the check at once; passing both tests
		// sets both flags to true.
		if (_MyType == MyCheckPlayerType.LobbyPlayer && !_CheckLobby)
		{
			yield break;
		}
		_CheckLobby = true;

		if (_MyType == MyCheckPlayerType.PvpPlayer && !_CheckPvp)
		{
			yield break;
		}
		_CheckPvp = true;
		
		while (true)
		{
			if (MyServerTime._isDone)
			{
				break;
			}
			yield return null;
		}
		
		string _Url = string.Empty;
		
		if (_MyType == MyCheckPlayerType.LobbyPlayer)
		{
			_Url = "https://game-server.example/IB/Get_LobbyPlayer_ConnectTime_01.php";
		}
		else if (_MyType == MyCheckPlayerType.PvpPlayer)
		{
			_Url = "https://game-server.example/IB/Get_Pvp_Rank_ConnectTime_01.php";
		}
		
		WWWForm _WwwForm = new WWWForm();
		_WwwForm.AddField("countryCode", MyUtil.GetCountryCode());
		_WwwForm.AddField("count", 1.ToString());
		
		WWW _www = new WWW(_Url, _WwwForm);
		
		yield return _www;
		
		// A network error or an empty reply ends the check with no removals.
		if (_www.error == null)
		{
			string _Reply = _www.text.Trim();
			
			if (_Reply.Equals(string.Empty))
			{
				yield break;
			}
			
			// Records are split on '@', and each record holds a number and a connect time split on
			// '$'.
			string[] _Records = _Reply.Split ('@');
			
			int _DataCount = _Records.Length;
			
			for (int i = 0; i < _DataCount; i++)
			{
				string _No = _Records[i].Split ('$')[0];
				string _ConnectTime = _Records[i].Split ('$')[1];
				System.DateTime _SelectConnectTime = System.DateTime.Parse(_ConnectTime).Date;

				// Only dates are compared: with _CheckDay 7, a record from 8 days ago is removed
				// and one from exactly 7 days ago is kept.
				if (_SelectConnectTime.AddDays(_CheckDay) < MyServerTime._CurrentTime.Date)
				{
					StartCoroutine("RemoveLobbyPlayer", _No);
				}
			}
		}
	}

	IEnumerator RemoveLobbyPlayer(string no)
	{
		string _Url = string.Empty;
		
		if (_MyType == MyCheckPlayerType.LobbyPlayer)
		{
			_Url = "https://game-server.example/IB/Remove_LobbyPlayer_01.php";
		}
		else if (_MyType == MyCheckPlayerType.PvpPlayer)
		{
			_Url = "https://game-server.example/IB/Remove_Pvp_Rank_01.php";
		}
		
		WWWForm _WwwForm = new WWWForm();
		_WwwForm.AddField("countryCode", MyUtil.GetCountryCode());
		_WwwForm.AddField("no", no);

		WWW _www = new WWW(_Url, _WwwForm);

		print ("asdfasdf");

		yield return _www;

		if (_www.error == null)
		{
			Debug.Log(no + "_오래된 데이터를 삭제 했습니다.");
		}
	}

}
