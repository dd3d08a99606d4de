/*
 * Moves platform in a loop through platformMovePoints at moveSpeed units per second, starting at
 * startMovePoint, which is then reused as the current index.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {
    public GameObject platform;
    Transform currentPoint;

    public Transform[] platformMovePoints;
    public int startMovePoint;
    public float moveSpeed = 5f;

    // Use this for initialization
    void Start ()
    {
        currentPoint = platformMovePoints[startMovePoint];
    }
	
	// Update is called once per frame
	void Update ()
    {
        platform.transform.position = Vector3.MoveTowards(platform.transform.position, currentPoint.position, Time.deltaTime * moveSpeed);
        // MoveTowards lands exactly on the target once it is within one step, so this equality is
        // reached; with 3 points the index goes from 2 to 3 and wraps to 0.
        if (platform.transform.position == currentPoint.position)
        {
            startMovePoint += 1;

            if (startMovePoint == platformMovePoints.Length)
            {
                startMovePoint = 0;
            }
            currentPoint = platformMovePoints[startMovePoint];
        }
	}

    public void SetSpeed(float s)
    {
        moveSpeed = s;
    }
}
