using UnityEngine;

public class Rotater : MonoBehaviour
{
    public float speed = 150;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 45), Time.deltaTime*speed);
    }
}
