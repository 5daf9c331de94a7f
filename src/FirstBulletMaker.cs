/*
 * Spawns a given number of pooled bullets at distinct child points of this object. Each bullet
 * gets the scene-wide damage, a random speed and a random heading. The maker then destroys itself,
 * so it runs only once per placement.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirstBulletMaker : MyClass
{
    public Transform _BullatA;

    public List<Transform> _MakePosition = new List<Transform>();

    void Awake()
    {
        for (int i = 0; i < _transform.childCount; i++)
        {
            _MakePosition.Add(_transform.GetChild(i));
        }
    }

	void Start ()
    {
	    
	}

    private void MakeBullet(int Count)
    {
        List<int> _Pos = GetRandomPosition(Count);

        for (int i = 0; i < _Pos.Count; i++)
        {
            Transform _BulletTransform = MainSceneMgr.Singleton._Pool.Spawn(_BullatA);

            _BulletTransform.position = _MakePosition[_Pos[i]].position;

            Bullet _Bullet = _BulletTransform.GetComponent<Bullet>();
            _Bullet._Damage = MainSceneMgr.Singleton._BulletDamage;

            // Speed is picked from 1.5 to 3.0, and the yaw below from the whole numbers 0 to 359.
            _Bullet.SetBulletSpeed(Random.Range(1.5f, 3.0f));

            Vector3 _Angle = Vector3.zero;
            _Angle.y = Random.Range(0, 360);
            _BulletTransform.eulerAngles = _Angle;
        }

        // The maker is destroyed right after spawning, so MakeBullet cannot run again on the same
        // object.
        Destroy(gameObject);
    }

    List<int> GetRandomPosition(int Count)
    {
        // All Count indices are drawn, and if any two match the whole draw is repeated. Setting i
        // and j to 999 stops both loops after the first duplicate.
        List<int> _Pos = new List<int>();
        bool _Find = true;

        while (true)
        {
            _Pos.Clear();
            _Find = true;

            for (int i = 0; i < Count;i++)
            { 
                _Pos.Add(Random.Range(0, _MakePosition.Count));
            }

            for (int i = 0; i < _Pos.Count; i++)
            {
                for (int j = 0; j < _Pos.Count; j++)
                {
                    if (i == j)
                        continue;

                    if (_Pos[i] == _Pos[j])
                    {
                        i = 999;
                        j = 999;
                        _Find = false;
                        break;
                    }
                }
            }

            if (_Find)
                break;
        }

        return _Pos;
    }
}
