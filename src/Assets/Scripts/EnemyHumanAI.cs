/*
 * Drives an enemy through its Rigidbody2D and Animator in FixedUpdate. Each step, linecasts
 * refresh the ground, edge and wall flags. The enemy then chases the player reported by
 * EnemyTargetPlayer, walks between TargetPoints, or walks until an edge or wall and waits before
 * flipping. Facing is stored in localScale.x as 1 or -1, and it sets the walk and run direction.
 */
using UnityEngine;

public class EnemyHumanAI : MonoBehaviour {

	public static EnemyHumanAI instance;

	[SerializeField] bool endPointPatrol;

	[Header("Coman")]
	private Rigidbody2D enemyBody;
	private Animator enemyAnim; 
	public float walkSpeed; 
	public float runSpeed; 

	[Header("TargetPoint Setings")]
	public Transform[] TargetPoints; 
	public int startPointId; 
	private int totalNoOfEndPoints; 
	private int oldTargetLocationID; 

	[Header("Wait Time")]
	public float waitTime;

	[Header("Ground Settings")]
	public bool isGround;
	public LayerMask groundMask;
	public Transform groundChecker;

	[Header("AI Settings")]
	public Transform edgeDetecter;
	public Transform wallDetecter;
	public bool turnEnemyFromEdge; 
	public bool turnEnemyFromWall; 
	public LayerMask edgDetecterMask; 
	private int tempEndPoint; 
	private float tempTime; 
	private float tempWaitTime; 
	private bool setTime; 

	public float MinDist; 
	public bool DetectPlayer; 
	private GameObject playerObj;
	private bool Attacking;
	public float nextAttackTime; 
	private float tempAttack; 
	private float tempAttackWait; 

	public GameObject PlayerDamager;

	// Use this for initialization
	void Awake() { 
		// Only the first enemy to wake becomes the static instance; later ones leave it unchanged.
		if (instance == null) { 
			instance = this; 
		}
	}

	void Start () { 

		Initialization(); 

		enemyBody = transform.GetComponent<Rigidbody2D>();
		enemyAnim = transform.GetComponent<Animator>(); 
		setTime = false; 
		DetectPlayer = false; 
		Attacking = false; 
	}

	void Initialization() {
		
		enemyBody = transform.GetComponent<Rigidbody2D>();
		enemyAnim = transform.GetComponent<Animator>(); 

		// Any target point switches on waypoint patrol; an empty array leaves edge-and-wall
		// walking.
		if(TargetPoints.Length > 0) {
			
			endPointPatrol = true; 
			totalNoOfEndPoints = TargetPoints.Length; 
		}
		else { 
			endPointPatrol = false; 
		}
	}
	
	void FixedUpdate () 
	{		
		EnemyAllDetecterSetup();

		// The damage object is active only while animator layer 0 is in the Attack state.
		if(enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack")) { 
			PlayerDamager.SetActive(true); 
		}
		else { 
			PlayerDamager.SetActive(false);
		}

		if(DetectPlayer) { 

			if(PlayerController.instance != null) { 
				// Chasing goes on only while the edge ray hits ground ahead and the wall ray hits
				// nothing; otherwise the enemy stops and flips.
				if( !turnEnemyFromEdge || turnEnemyFromWall ) { 
					WaitForSecondForFlip(waitTime); 
				}
				else { 
					float dis = transform.position.x - playerObj.transform.position.x;

					// Example: with MinDist 1.5, enemy at x 4 and player at x 1 give dis 3, so it
					// runs along its current facing. At x 2, dis is 2, so it still runs. At x 3,
					// dis is 1, so it stops, faces left and sets state 3.
					if(Mathf.Abs(dis) > MinDist) {

						enemyBody.velocity = new Vector2(transform.localScale.x, 0f)  * runSpeed;
						enemyAnim.SetInteger("EnemyState", 2);
					}
					else if(Mathf.Abs(dis) <= MinDist) { 

						enemyAnim.SetInteger("EnemyState", 0);
						if(dis > 0) 
						{
							transform.localScale = new Vector3(-1, 1, 1);
						}
						else if(dis < 0) 
						{
							transform.localScale = new Vector3(1, 1, 1);
						}
						enemyBody.velocity = new Vector2(0, enemyBody.velocity.y); 
						enemyAnim.SetInteger("EnemyState", 3);
						
					} 
				}
			}
		}
		else { // not player detect
		
			if(!endPointPatrol) {
				
				if( !turnEnemyFromEdge && !turnEnemyFromEdge && !isGround) { 
					
					enemyBody.velocity = new Vector2(0, enemyBody.velocity.y);
					enemyAnim.SetInteger("EnemyState", 0);
				}
			
				else if(turnEnemyFromEdge && !turnEnemyFromWall) { 
					
					if(isGround) {
						enemyBody.velocity = new Vector2(transform.localScale.x, 0f) * walkSpeed;
						enemyAnim.SetInteger("EnemyState", 1);
					}
				}
				else if( !turnEnemyFromEdge || turnEnemyFromWall  ) { 
					WaitForSecondForFlip(waitTime); 
				}
			}
			else if(endPointPatrol) {
				
				if(isGround ) { 
					
					// A positive distance means the target is to the left, so the enemy faces -1;
					// within 0.1 either way it keeps its facing.
					float distance = enemyBody.transform.position.x - TargetPoints[startPointId].position.x;
					
					if(distance > .10f) 
					{
						transform.localScale = new Vector3(-1, 1, 1);
					}
					else if(distance < -.10f) 
					{
						transform.localScale = new Vector3(1, 1, 1);
					}
					else { 
						transform.localScale = new Vector3(transform.localScale.x, 1, 1);
					}
					
					// MoveTowards moves on all axes toward the point, and inside FixedUpdate
					// Time.deltaTime returns the fixed step.
					enemyBody.transform.position = Vector3.MoveTowards(enemyBody.transform.position, TargetPoints[startPointId].position, Time.deltaTime * walkSpeed);
					enemyAnim.SetInteger("EnemyState", 1);
					
					if(distance < .10f && distance > -.10f) {
						
						startPointId++;
						// Example: with 3 points, arriving at index 2 makes it 3, which wraps to
						// 0.
						if(startPointId == totalNoOfEndPoints) 
							startPointId = 0; 
					}
				}
			}
		} 
	}

	void EnemyAllDetecterSetup() { 
		
		// Each flag is true when the line from the body to that child transform crosses a collider
		// on the mask; edge and wall share one mask.
		isGround = Physics2D.Linecast (enemyBody.transform.position, groundChecker.position, groundMask);
		turnEnemyFromEdge = Physics2D.Linecast (enemyBody.transform.position, edgeDetecter.position, edgDetecterMask); 
		turnEnemyFromWall = Physics2D.Linecast (enemyBody.transform.position, wallDetecter.position, edgDetecterMask);
		Debug.DrawRay(transform.position, transform.localScale.x == 1.0f ? Vector3.right * MinDist : Vector3.left * MinDist);
	}

	void OnDrawGizmos() {
		
		// Runs in the editor too, so the drawn lines show the current flags.
		Initialization();
		
		EnemyAllDetecterSetup();
		
		Gizmos.color = turnEnemyFromEdge?  Color.green : Color.red;
		Gizmos.DrawLine (enemyBody.transform.position, edgeDetecter.position);

		Gizmos.color = turnEnemyFromWall ? Color.green: Color.red;
		Gizmos.DrawLine(enemyBody.transform.position, wallDetecter.position);

		Gizmos.color = isGround ? Color.green: Color.red; 
		Gizmos.DrawLine (enemyBody.transform.position, groundChecker.position ); 
	}

	void WaitForSecondForFlip(float wait)
	{ 
		// The first grounded call starts a wait of the given seconds and stops horizontal motion;
		// setTime keeps later calls from restarting it.
		if(isGround && !setTime) {
			tempTime = Time.time; 
			tempWaitTime = wait + tempTime; 
			setTime = true; 
			
			enemyBody.velocity = new Vector2(0, enemyBody.velocity.y);
			enemyAnim.SetInteger("EnemyState", 0);
		}
			
		// Each call compares the deadline with the time stored by the previous call. So with wait
		// 2 from t 10, giving a deadline of 12, the flip comes on the first call after one made at
		// 12 or later.
		if(tempWaitTime > tempTime && setTime) {
			tempTime = Time.time; 
		}
		else { 
			// Flips facing between 1 and -1 and clears setTime so the next call starts a new wait.
			transform.localScale = new Vector3( (transform.localScale.x == 1.0f ? -1 : 1), 1, 1);
			setTime = false; 
		}
	}

	public void EnemyTargetPlayer(bool see, GameObject player) {

		DetectPlayer = see; 
		playerObj = player; 
	}

	void AttackTimer(float wait) { 
		
		if( isGround && !Attacking ) { 

			tempAttack = Time.time; 
			tempAttackWait = wait + tempAttack; 
			Attacking = true; 
		}
		
		if(tempAttackWait > tempAttack && Attacking) { 
			
			tempAttack = Time.time; 
			enemyAnim.SetInteger("EnemyState", 0);
		}
		else { 
			
			enemyAnim.SetInteger("EnemyState", 3);
			Attacking = false; 
		}
	}
}
