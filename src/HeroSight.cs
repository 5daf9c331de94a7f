/*
 * Watches a trigger around a Hero for the Player. On contact, the hero and the player each say a
 * random localized line. If this hero is the leader while a delivery is running, it also completes
 * the delivery with a log entry, a countdown, effects and a sound. The sight object then
 * deactivates itself, so this happens once.
 */
using UnityEngine;

public class HeroSight : MyClass
{
    Hero _MyUnit;
    Transform _Parent;
    int _TalkDbCount, _DoneTalkDbCount;

    void Awake()
    {
        _Parent = transform.parent;
        _MyUnit = _Parent.GetComponent<Hero>();

        // These entry counts set the range that GetRandomTalkCode picks from.
        _TalkDbCount = MyUtil.GetTalkDBCount("Hero_Talk_");
        _DoneTalkDbCount = MyUtil.GetTalkDBCount("DeliveryDone_Talk_");
    }

    void OnTriggerEnter(Collider sender)
    {
        if (sender.transform.Equals(_Parent))
            return;

        if (sender.CompareTag("Character"))
        {
            Unit _Component = sender.GetComponent<BodyCollider>().GetUnitComponent();

            if (_Component._Type == MyCharType.Player)
            {
                if (_MyUnit._Leader &&
                    (bool)MainSceneMgr.Singleton._StartDelivery)
                {
                    // _DontTalk is cleared first so the leader is allowed to speak.
                    _MyUnit._DontTalk = false;
                    _MyUnit.Talk(MyUtil.GetLocalizeTextWithKey("고마워!"));
                    MainUIMgr.Singleton.ShowLog(MyLogType.System, MyUtil.GetLocalizeTextWithKey("Done_01"));
                    MainSceneMgr.Singleton.StartCoroutine("MapClearCountDown");
                    MainSceneMgr.Singleton.HideDeliveryHere();
                    MainSceneMgr.Singleton.ShowDeliveryEffect();
                    MainUIMgr.Singleton.HideLine();
                    SimpleScript.MakeObjectWithParent("Effect/MainScene/WhiteEffect_01", MainUIMgr.Singleton._MainUI);

                    MyAudioMgr.instance.PlaySound("Arrow_01");
                }

                _MyUnit.Talk(MyUtil.GetLocalizeTextWithKey(GetRandomTalkCode("Hero_Talk_", _TalkDbCount)));
                _Component.Talk(MyUtil.GetLocalizeTextWithKey(GetRandomTalkCode("DeliveryDone_Talk_", _DoneTalkDbCount)));
                _gameObject.SetActive(false);
            }
        }
    }

    string GetRandomTalkCode(string TalkCode, int Count)
    {
        // A count of 5 gives suffixes 1 to 5, such as "TalkDB/Hero_Talk_3". A count of 0 still
        // gives 1, because Random.Range(0, 0) returns 0.
        return "TalkDB/" + TalkCode + (UnityEngine.Random.Range(0, Count) + 1).ToString();
    }
}
