/*
 * Patrols a body object along the x positions of a waypoint array and flips its scale to face its
 * direction of travel. Each physics step it moves toward the current waypoint and, on reaching it,
 * advances the index with wraparound. Once the player collider object is gone, it spawns blood at
 * the last recorded body position and destroys itself.
 */
using UnityEngine;

public class LandEnemy : MonoBehaviour {

    public Transform[] TargetPoints;
    private Transform currentTargetPoit;
    public int StartPoint;
    int TotalPoint;
    public float Speed;

    public GameObject BloodParticle;
    public GameObject body;
    public GameObject playerCollider;
    Vector3 tempPar;
    // Use this for initialization
    void Start ()
    {
        TotalPoint = TargetPoints.Length;
        // StartPoint must be a valid index into TargetPoints.
        currentTargetPoit = TargetPoints[StartPoint];
    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        if(playerCollider == null)
        {
            // tempPar holds the body position recorded on the previous step, so the blood appears
            // where the body last was.
            Instantiate(BloodParticle, tempPar, Quaternion.identity);
            Destroy(this.gameObject);
        }
      if( body!= null)
        {

            float dis = body.transform.position.x - currentTargetPoit.position.x;

            // The 0.1 dead zone keeps the current facing near the target; dis 2 means the target
            // lies left and gives scale x 1, while dis -2 gives -1.
            if (dis > 0.1f)
            {
                body.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (dis < -0.1f)
            {
                body.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else
            {
                body.transform.localScale = new Vector3(body.transform.localScale.x, 1f, 1f);
            }

            Vector3 tem = new Vector3(currentTargetPoit.position.x, body.transform.position.y, body.transform.position.z);

          body.transform.position = Vector3.MoveTowards(body.transform.position, tem, Time.deltaTime * Speed);

            // Exact equality is reached because MoveTowards lands on the target once a step covers
            // the remaining distance.
            if (body.transform.position.x == currentTargetPoit.position.x)
            {
                StartPoint += 1;

                // With three points, index 2 advances to 3, which equals TotalPoint, so it wraps
                // to 0.
                if (StartPoint == TotalPoint)
                {
                    StartPoint = 0;
                }
                currentTargetPoit = TargetPoints[StartPoint];
            }

            tempPar = body.transform.position;

        }
    }
}
