/*
 * On every enable, it takes a random local offset within ±50 on x and ±30 on y, and a uniform
 * scale between 1 and 1.3.
 */
using UnityEngine;

public class DamageRandomPos : MonoBehaviour
{
    protected void OnEnable()
    {
        float randomX = Random.Range(-50.0f, 50.0f);
        float randomY = Random.Range(-30.0f, 30.0f);
        this.transform.localPosition = new Vector3(randomX, randomY, 0);

        float randomScale = Random.Range(1.0f, 1.3f);
        this.transform.localScale = new Vector3(randomScale, randomScale, randomScale);
    }
}
