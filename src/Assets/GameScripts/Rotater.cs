/*
 * Spins its object by rot degrees per second, optionally starting from a random yaw.
 */
using UnityEngine;

public class Rotater : MonoBehaviour
{
    public Vector3 rot;
    public bool randstart;

    void Start()
    {
        if (randstart)
            transform.eulerAngles = new Vector3(0f, Random.Range(-180f, 180));
    }

    void Update()
    {
        transform.Rotate(rot * Time.deltaTime);
    }
}
