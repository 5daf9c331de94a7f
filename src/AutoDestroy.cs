using UnityEngine;

public class AutoDestroy : MyClass
{
	public float DestroyTime;

	// Use this for initialization
	void Start()
	{
		// Calls the private Destroy method below by name, which removes the whole GameObject after
		// DestroyTime seconds.
		Invoke("Destroy", DestroyTime);
	}

	void Destroy()
	{
		Destroy(_gameObject);
	}

}
