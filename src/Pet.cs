using UnityEngine;

/// <summary>
/// A pet in battle: it follows the player's character at the player's speed. Coin pets also
/// pick up coins and items they touch (Coin and StageItem check the pet type).
/// </summary>
public class Pet : Unit
{
    public PetType _PetType;
    private float _FollowDistance = 2f;

    public override void Awake()
    {
        base.Awake();

        _Type = MyCharType.Pet;
        if (_CharData == null)
            _CharData = new CharData();
    }

    void Update()
    {
        if (_JustSprite)
            return;

        if (_Target == null)
        {
            if (MainSceneMgr.Singleton == null || MainSceneMgr.Singleton._MyChar == null)
                return;
            _Target = MainSceneMgr.Singleton._MyChar.GetComponent<Unit>();
        }

        Vector3 _Dir = _Target._transform.position - _transform.position;
        _Dir.y = 0;
        _Go = _Dir.magnitude > _FollowDistance;
        if (_Go)
        {
            SetRotate(Quaternion.LookRotation(_Dir, Vector3.up));
            _CharData._PassiveData._MoveSpeed = _Target._CharData._PassiveData._MoveSpeed;
        }
    }
}
