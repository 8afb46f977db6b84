/*
 * Gives a Rigidbody-backed character simple movement, jumping and animation control. Move starts a
 * coroutine that shifts the transform in local space and switches the walk animation on. Jump is
 * gated by a ground raycast and by a cooldown that two coroutines share: one pushes the body
 * upward while the cooldown is still above half, and the other counts the cooldown down to zero.
 * The animation helpers keep at most one of the attack, walk and eat flags set at a time.
 */
using UnityEngine;
using System.Collections;

namespace Farming
{
    [RequireComponent(typeof(Rigidbody))]
    public class Entity : MonoBehaviour
    {
        // Animator for entity
		public Animator animator;
		
		[Header("Movement")]
        
        /// <summary>
        /// Entity rotation speed
        /// </summary>
        public float rotationSpeed;

        /// <summary>
        /// Speed with which the entity moves forward
        /// </summary>
        public float movementForce;

        /// <summary>
        /// What force is applied to the character when jumping
        /// </summary>
        public float jumpSpeed;

        /// <summary>
        /// What layer is the ground
        /// </summary>
        public LayerMask groundLayer;
						    
		/// <summary>
        /// Raycast length when checking is ground under object
        /// </summary>		
        public float raycastLength;
						
		/// <summary>
		/// Filled from the same GameObject in Awake, so an Inspector value is replaced at startup.
		/// </summary>
		public Rigidbody rb;
		
		private Vector3 rotation;
		private Vector3 xRotation;
		private bool isJumping;
		private bool canMove;
		private Vector3 lastDirection;
		private RaycastHit hit;
	

        /// <summary>
        /// Jump cooldown duration
        /// </summary>
        public float jumpCD;

        /// <summary>
        /// Current jump cooldown
        /// </summary>
        public float currentJumpCD;

        // Use this for initialization
        void Awake()
        {
            // RequireComponent on the class ensures there is a Rigidbody to find here.
            rb = GetComponent<Rigidbody>();
            canMove = true;

        }

     
		#region Character Movement
		// Character rotation along a transform
		public void RotateToTarget(Transform target)
        {
            // Setting y to zero limits the turn to yaw, so a target above or below does not tilt
            // the entity.
            Vector3 posRelative = target.position - transform.position;
            posRelative.y = 0;
            Quaternion rotation = Quaternion.LookRotation(posRelative);

            // Slerp covers the fraction deltaTime * rotationSpeed of the remaining angle each
            // call, so the turn eases in and slows as it nears the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
        }


		#region Player
		// Character movement

        public void Move(Vector3 dir)
        {		
			if (canMove) 
				StartCoroutine(cr_move(dir));
			lastDirection = dir;
        }

        IEnumerator cr_move(Vector3 dir)
        {		
			if (rb != null) {
				// Translate works in local space by default, so dir is relative to the entity's
				// facing. The step is dir * fixedDeltaTime * movementForce.
				transform.Translate (dir * Time.fixedDeltaTime * movementForce);
			
				if (animator != null) {
					animator.SetFloat ("speed", movementForce);
					// SetAnimation first clears every animation flag and the speed float, then
					// sets isWalking alone.
					SetAnimation ("isWalking");
				}
				
				xRotation = transform.localEulerAngles;
				transform.localEulerAngles = xRotation;
				yield return 0;
				canMove = true;
			}
        }
		
		
		// Character rotation
    
	
        public void Rotate(float speed)
        {		
			rotation = gameObject.transform.eulerAngles;
			rotation.y += speed;
			gameObject.transform.eulerAngles = rotation;	
        }

        IEnumerator cr_rotate(float speed)
        {	 
			if (rb != null) {
				Vector3 eulerAngleVelocity = transform.eulerAngles;
				Quaternion deltaRotation = Quaternion.Euler (eulerAngleVelocity.x, eulerAngleVelocity.y + (speed * Time.deltaTime), eulerAngleVelocity.z);
				rb.MoveRotation (rb.rotation * deltaRotation);

				yield return 0;
				canMove = true;
			}
			
        }


        public void Stop()	
        {		
			// Stop acts only while grounded, so calling it in mid-air leaves the animation and
			// lastDirection as they are.
			if (isGround ()) 
			{
				if (rb != null) {		
					rb.isKinematic = true;
					rb.isKinematic = false;				
				}		
				ResetAnimation ();
				var p = GetComponent<Player> ();
				if (p) 
				{
					Debug.Log ("Stop sound player");	
				}
				lastDirection = Vector3.zero;
			}
		}
#endregion
				
        /// <summary>
        /// Apply jump force and reset jump cooldown 
        /// </summary>
		public bool Jump(Vector3 dir)
		{
			// The exact comparison with zero works because cr_Jump_CD always writes 0 when it
			// finishes.
			if (currentJumpCD == 0 && isGround()){
				isJumping = true;
				currentJumpCD = jumpCD;
				StartCoroutine(cr_Jump_Force(dir));
				StartCoroutine(cr_Jump_CD());
				return true;
			}
			return false;
		}
		#endregion
		
		public bool isGround()
		{
			// Every call also clears isJumping, including the ground check inside Jump itself.
			isJumping = false;
			// The ray starts at the pivot and only hits colliders on groundLayer within
			// raycastLength. OnDrawGizmos draws the same segment in the editor.
			return Physics.Raycast (transform.position, Vector3.down, raycastLength, groundLayer); 
		}
		
        /// <summary>
        /// Apply jump force
        /// </summary>
        IEnumerator cr_Jump_Force(Vector3 dir)
        {		
				// Pushes stop once cr_Jump_CD has counted below half the cooldown. With jumpCD 1,
				// the count falls to 0.5 after 0.5 s, which allows about ten pushes at 0.05 s
				// apart.
				while (currentJumpCD > jumpCD / 2)
				{
					if (rb != null) {
						// VelocityChange ignores mass, so each push adds jumpSpeed to the upward
						// velocity. The dir force uses the default Force mode.
						rb.AddForce (Vector3.up * jumpSpeed, ForceMode.VelocityChange);
						rb.AddForce (dir);
					}
						
					ResetAnimation ();
							yield return new WaitForSeconds(0.05f);	
				}				
        }

        /// <summary>
        /// Jump cooldown
        /// </summary>
        IEnumerator cr_Jump_CD()
        {
            while (currentJumpCD > 0f)
            {
                yield return new WaitForSeconds(0.25f);
                // Ticks in 0.25 steps. With jumpCD 0.6 the values are 0.35, 0.1 and then -0.15,
                // which ends the loop.
                currentJumpCD -= 0.25f;
            }
            // Resetting to exactly 0 clears the negative overshoot and any float drift, so the
            // equality test in Jump can pass again.
            currentJumpCD = 0f;
        }		
	
	    private void OnDrawGizmos()
        {
			Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position, transform.position + Vector3.down * raycastLength);
		}

		#region Animation controls

		public void SetAnimation(string animationName)
		{
			// Clearing first ensures the named flag is the only one left set.
			ResetAnimation();
			if (animator != null) {
				animator.SetBool (animationName, true);	
			}	
		}
		
		public void ResetAnimation()
		{
			if (animator != null) {
				animator.SetBool ("isAttack", false);
				animator.SetBool ("isWalking", false);
				animator.SetBool ("isEat", false);
				animator.SetFloat ("speed", 0);
			}
		}
		#endregion
		#region Attack
		public void Attack(){
			SetAnimation("isAttack");
			StartCoroutine(cr_ResetAttack());
		}
		
		IEnumerator cr_ResetAttack(){
			// After one second every flag is cleared, including any animation set meanwhile.
			yield return new WaitForSeconds(1);
			ResetAnimation();
		}
        #endregion
    }
}
