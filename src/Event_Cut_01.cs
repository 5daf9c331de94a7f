/*
 * Plays a one-time scripted cutscene once the first box object disappears, then saves the event
 * and moves to the next map. Update only polls for the trigger, and the StartScene_A coroutine
 * does the rest as a timed sequence of camera moves, bullet reveals, dialogue lines, object
 * toggles and screen effects. The player's movement and attacks are frozen from the coroutine's
 * first frame. The event code is stored and saved before the fade completes and the scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Event_Cut_01 : MonoBehaviour
{
    public GameObject[] _Box;
    public GameObject _ElfObj;

    public GameObject _SatanObj;
    public GameObject _BulletObj;
    public GameObject _SpawnEffect;


    /// <summary>
    /// Cleared just before the coroutine starts, so Update launches the cutscene only once.
    /// </summary>
    bool _Check = true;

    void Start()
    {
    }

    protected void Update()
    {
        if (_Check)
        {
            // A destroyed GameObject compares equal to null in Unity, so either destroying or
            // deactivating the first box triggers the scene.
            if (_Box[0] == null || _Box[0].activeSelf == false)
            {
                _Check = false;
                // The coroutine is started by name, so this string must match the method name
                // exactly.
                StartCoroutine("StartScene_A");
            }
        }
    }

    IEnumerator StartScene_A()
    {
        Elf_01 _Elf = _ElfObj.GetComponent<Elf_01>();

        _Box[1].SetActive(true);

        Player _Player = MainSceneMgr.Singleton._MyChar.GetComponent<Player>();

        _Player._Go = false;
        _Player._AtkStop = true;

        yield return new WaitForSeconds(0.5f);

        GameObject _PlayerCam = GameObject.Find("PlayerCam");
        UnityStandardAssets.Cameras.AutoCam _AutoCam = _PlayerCam.GetComponent<UnityStandardAssets.Cameras.AutoCam>();
        // Clearing the auto-cam target stops it following the player, so the tween below can move
        // the camera freely.
        _AutoCam.SetTarget(null);

        float CamMoveTime = 2.0f;

        Vector3 _Pos = _Box[1].transform.position;
        _Pos.z += 5.0f;

        iTween.MoveTo(_AutoCam.gameObject, _Pos, CamMoveTime);

        Transform _BulletList = _Box[1].transform.FindChild("Bullet");

        int _BulletCount = _BulletList.childCount;

        SimpleScript.MakeObjectWithParent("Effect/MainScene/WhiteEffect_01", MainUIMgr.Singleton._EffectUI);

        MainUIMgr.Singleton.ShowZipjoonUI();

        _Elf.Talk("Elf_Talk_09");
      	
        for (int i = 0; i < _BulletCount; i++)
        {
            ShakeCamera._myShakeCam.StartShake(4.0f, _Pos);

            Vector3 _RandomRotate = Vector3.zero;
            // Integer Random.Range excludes its upper bound and gives 0 to 44, so each bullet gets
            // a yaw between -22 and 22 degrees.
            _RandomRotate.y = Random.Range(0, 45) - 22;

            Transform _Bullet = _BulletList.GetChild(i);

            _Bullet.localEulerAngles = _RandomRotate;

            _Bullet.gameObject.SetActive(true);                      	

            yield return new WaitForSeconds(0.04f);

            // The second line plays halfway through the reveal; with 9 bullets it fires after
            // bullet index 4.
            if (i == _BulletCount / 2)
            {
                _Elf.Talk("Elf_Talk_10");
            }
        }

        yield return new WaitForSeconds(1.5f);

        MainUIMgr.Singleton.ShowZipjoonUI();

        SimpleScript.MakeObjectWithParent("Effect/MainScene/WhiteEffect_01", MainUIMgr.Singleton._EffectUI);
        ShakeCamera._myShakeCam.StartShake(3.0f, _Pos);

        _ElfObj.transform.localScale = Vector3.zero;

        Vector3 _ElfPos = _ElfObj.transform.position;
        _ElfPos.z = 8.0f;
        _ElfObj.transform.position = _ElfPos;

        _SatanObj.SetActive(true);

        _Player.SetFace(MyFaceState.Wow);
        _Elf.Talk("Elf_Talk_04");

        yield return new WaitForSeconds(4.0f);

        _Elf.Talk("Elf_Talk_05");

        yield return new WaitForSeconds(4.0f);
        _Elf.Talk("Elf_Talk_06");

        yield return new WaitForSeconds(4.0f);

        _Elf.Talk("Elf_Talk_07");

        _BulletObj.SetActive(true);

        yield return new WaitForSeconds(5.0f);

        SimpleScript.MakeObjectWithParent("Effect/MainScene/WhiteEffect_01", MainUIMgr.Singleton._EffectUI);
        ShakeCamera._myShakeCam.StartShake(6.0f, _Pos);

        _SatanObj.SetActive(false);

        //신이팍터짐
        _SpawnEffect.SetActive(true);
        _Elf.Talk("Elf_Talk_08");

        yield return new WaitForSeconds(2.0f);

        //페이드아웃
        GameObject _FIFO = SimpleScript.MakeObjectWithParent("UI/FIFO", MainUIMgr.Singleton._EffectUI);
        _FIFO.GetComponent<FIFO>()._Type = FIFOType.FadeOut;

        // The event code is recorded and saved before the next map loads, so the played cutscene
        // is kept in the user data.
        UserMgr.Singleton._EventCodeList.Add("Event_Cut_01");
        UserMgr.Singleton.SaveUserData();

        yield return new WaitForSeconds(1.5f);

        //맵이동
        SimpleScript.LoadScene("NextMap");
    }
}
