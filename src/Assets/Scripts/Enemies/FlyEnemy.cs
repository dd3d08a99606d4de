/*
 * Moves a separate body object along a looping list of waypoints and flips it to face the next
 * one. Once that body is destroyed, it spawns a blood effect where the body last was and removes
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyEnemy : MonoBehaviour
{
    public Transform[] TargetPoints;
    private Transform currentTargetPoit;
    public int StartPoint;
    private int TotalPoint;
    public float Speed;
    /// <summary>
    /// This is the body's last position, saved on each step so the blood effect appears where the
    /// body was.
    /// </summary>
    private Vector3 tempPar;
    public GameObject BloodParticle;
    public GameObject flyBody;

    void Start()
    {
        TotalPoint = TargetPoints.Length;
        currentTargetPoit = TargetPoints[StartPoint];
    }

    private void FixedUpdate()
    {
        // A destroyed body compares equal to null in Unity.
        if (flyBody == null)
        {
            Instantiate(BloodParticle, tempPar, Quaternion.identity);
            Destroy(gameObject);
        }
        if(flyBody!=null)
        {
            // Determine which direction to face
            float direction = this.flyBody.transform.position.x - currentTargetPoit.position.x;

            // The 0.1 dead zone keeps the current facing when the target is almost directly above
            // or below, which stops flicker.
            if (direction > 0.1f)
            {
                this.flyBody.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (direction < -0.1f)
            {
                this.flyBody.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else
            {
                this.flyBody.transform.localScale = new Vector3(this.flyBody.transform.localScale.x, 1f, 1f);
            }
            this.flyBody.transform.position = Vector3.MoveTowards(this.flyBody.transform.position, currentTargetPoit.position, Time.deltaTime * Speed);
            if (this.flyBody.transform.position == currentTargetPoit.position)
            {
                StartPoint++;
                // Wraps the index, so with 3 points it goes 0, 1, 2, 0.
                if (StartPoint == TotalPoint)
                {
                    StartPoint = 0;
                }
                currentTargetPoit = TargetPoints[StartPoint];
            }
            tempPar = this.flyBody.transform.position;
        }
    }
}
