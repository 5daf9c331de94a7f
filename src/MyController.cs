using UnityEngine;

/// <summary>
/// Marks the player's own character and steers it by hand with the arrow keys: while a key is
/// held, _ControllStart is set (the AI stands back) and the unit turns and moves that way.
/// </summary>
public class MyController : MonoBehaviour
{
    public bool _ControllStart;

    private Unit _MyUnit;

    void Awake()
    {
        _MyUnit = GetComponent<Unit>();
    }

    void Update()
    {
        Vector3 _Dir = Vector3.zero;
        if (Input.GetKey(KeyCode.UpArrow))
            _Dir.z += 1;
        if (Input.GetKey(KeyCode.DownArrow))
            _Dir.z -= 1;
        if (Input.GetKey(KeyCode.RightArrow))
            _Dir.x += 1;
        if (Input.GetKey(KeyCode.LeftArrow))
            _Dir.x -= 1;

        _ControllStart = _Dir.magnitude > 0;
        // With no key held and no auto play the unit stands; the AI clears this again to walk.
        if (!_ControllStart && _MyUnit != null && (_MyUnit._AI == null || !_MyUnit._AI.gameObject.activeInHierarchy))
            _MyUnit.SetCustomMove(true);
        if (!_ControllStart || _MyUnit == null || _MyUnit._IsDie || !_MyUnit._Go)
            return;

        _MyUnit.SetRotate(Quaternion.LookRotation(_Dir, Vector3.up));
        _MyUnit.SetCustomMove(true);
        _MyUnit.CustomMove();
    }
}
