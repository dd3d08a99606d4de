/*
 * Moves an enemy transform directly each frame instead of through physics. When HitReturn on the
 * HumanEnemy is true, it only sets state 4. Otherwise, while playerFind detects something, the
 * enemy runs along x toward the Player until AttackToPlayer detects; with no detection it walks
 * between wayPoints in a loop.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {

	public GameObject enemyBody; 
	private Animator enemyAnim; 
	public Transform[] wayPoints; 
	public int startPoint; 
	private int totalWayPoints; 
	private int tempTarget; 
	private Transform currentTarget; 
	public float walkSpeed; 
	public float runSpeed; 
	private float dis; 
	public ColliderDetecter playerFind; 
	public ColliderDetecter AttackToPlayer; 
	public HumanEnemy me; 
	public bool isGround;
	public bool isWall;
	public Transform groundChecker;
	public Transform wallChecker; 
	public LayerMask groundMask;

	// Use this for initialization
	void Start () 
	{
		enemyAnim = enemyBody.GetComponent<Animator>(); 
		totalWayPoints = wayPoints.Length; 
		// wayPoints must not be empty, and startPoint must be a valid index.
		currentTarget = wayPoints[startPoint]; 
	}
	
	// Update is called once per frame
	void Update () 
	{
		EnemyAllDetecterSetup();
		if(me.HitReturn()) { 
			enemyAnim.SetInteger("EnemyState", 4);
		}
		else {
			bool playerDetected = playerFind.DetectCollider(); 
			if(playerDetected) { 
				if(GameObject.FindGameObjectWithTag("Player")) 
				{ 
					Transform playerLocation = GameObject.FindGameObjectWithTag("Player").transform; 

					// A positive dis means the target lies to the left, which the facing step
					// below uses.
					dis = enemyBody.transform.position.x - playerLocation.position.x;
					
					if( !AttackToPlayer.DetectCollider() ) {
						// The run happens only with ground under the checker and no wall ahead,
						// and it keeps y and z so the enemy moves at its own height.
						if(isGround && !isWall) {
							Vector3 tempvic = new Vector3(playerLocation.position.x, enemyBody.transform.position.y, enemyBody.transform.position.z); 
							enemyBody.transform.position = Vector3.MoveTowards(enemyBody.transform.position, tempvic, Time.deltaTime * runSpeed); 
							enemyAnim.SetInteger("EnemyState", 2);
						}
					}
					else { 
						enemyAnim.SetInteger("EnemyState", 0);
					}
				}
			}
			else { 
				dis = enemyBody.transform.position.x - currentTarget.position.x;
			}
			// If a player is detected but no Player-tagged object exists, dis keeps its value from
			// an earlier frame.
			if(dis > 0.1f) 
			{
				enemyBody.transform.localScale = new Vector3(-1, 1, 1);
			}
			else if(dis < -0.1f) 
			{
				enemyBody.transform.localScale = new Vector3(1, 1, 1);
			}
			else 
			{
				enemyBody.transform.localScale = new Vector3(enemyBody.transform.localScale.x, 1, 1);
			} 
			
			if(!playerDetected) {  
				enemyAnim.SetInteger("EnemyState", 1);
				Vector3 tempvector = new Vector3(currentTarget.position.x, enemyBody.transform.position.y, enemyBody.transform.position.z); 
				enemyBody.transform.position = Vector3.MoveTowards(enemyBody.transform.position, tempvector, Time.deltaTime * walkSpeed); 
				// MoveTowards returns the target exactly once it is within one step, so the exact
				// x comparison is reached.
				if(enemyBody.transform.position.x == currentTarget.position.x) {
					startPoint++; 
					// Example: with 4 waypoints, index 3 becomes 4 and wraps to 0.
					if(startPoint >= totalWayPoints) { 
						startPoint = 0; 
					}
					currentTarget = wayPoints[startPoint]; 
				}
			}
		}
	}

	void EnemyAllDetecterSetup() 
	{
		// Both checks use groundMask.
		isGround = Physics2D.Linecast (enemyBody.transform.position, groundChecker.position, groundMask); 
		isWall = Physics2D.Linecast (enemyBody.transform.position, wallChecker.position, groundMask);
	}
	void OnDrawGizmos() {

		EnemyAllDetecterSetup(); 
		
		Gizmos.color = isGround ? Color.green: Color.red; 
		Gizmos.DrawLine (enemyBody.transform.position, groundChecker.position ); 

		Gizmos.color = isWall ? Color.green: Color.red; 
		Gizmos.DrawLine (enemyBody.transform.position, wallChecker.position); 
	}
}
