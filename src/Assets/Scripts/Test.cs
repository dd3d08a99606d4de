/*
 * Each physics step, a linecast from start to end against groundMask sets isGround, and the line
 * is drawn green on a hit and red otherwise.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    // Jump system
    public bool isGround;
    public Transform start, end;
    public LayerMask groundMask;

    void Start()
    {
        Debug.Log("Hello");
    }

    void FixedUpdate()
    {
        isGround = Physics.Linecast(start.position, end.position, groundMask);
        Debug.DrawLine(start.position, end.position, isGround ? Color.green : Color.red);
        Debug.Log("Hello");
    }

    void OnCollisionEnter(Collision other) {
        Debug.Log("Hello" + other.transform.name);
    }
}
