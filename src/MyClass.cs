using UnityEngine;

/// <summary>
/// Base of the game's scripts: caches transform and gameObject on first use. It declares no
/// Awake or Start, so the subclasses' own ones run.
/// </summary>
public class MyClass : MonoBehaviour
{
    private Transform m_Transform;
    private GameObject m_GameObject;

    public Transform _transform
    {
        get
        {
            if (m_Transform == null)
                m_Transform = transform;
            return m_Transform;
        }
    }

    public GameObject _gameObject
    {
        get
        {
            if (m_GameObject == null)
                m_GameObject = gameObject;
            return m_GameObject;
        }
    }
}
