// Replacement for the grid-game template the game builds on: a player that moves cell by cell and
// blocks that stop it.
using UnityEngine;

namespace RoadCrossing_Custom
{
	public class RCGPlayer : MonoBehaviour
	{
		public Transform thisTransform;
		public Vector3 targetPosition;
		public Vector3 previousPosition;
		public float moveDelay;
		public bool isMoving;
		public float speed = 10f;
		public Transform moveLimits;
		public AnimationClip animationMove;
		public GameObject gameController;

		/// <summary>One cell in the direction named.</summary>
		public virtual void Move( string moveDirection )
		{
			if( isMoving || moveDelay > 0 ) return;
			Vector3 step = moveDirection == "backward" ? Vector3.back : moveDirection == "right" ? Vector3.right :
				moveDirection == "left" ? Vector3.left : Vector3.forward;
			previousPosition = thisTransform.position;
			targetPosition = previousPosition + step;
			isMoving = true;
		}

		public virtual void Die( int deathType ) { isMoving = false; }

		/// <summary>Back to where the move began, unable to move for a while.</summary>
		public virtual void CancelMove( float moveDelayTime )
		{
			targetPosition = previousPosition;
			moveDelay = moveDelayTime;
		}
	}

	public class RCGBlock : MonoBehaviour
	{
		private const float STOP_TIME = 0.1f;

		public int removeAfterTouches;
		public bool isRemovable;
		private int touches;

		void OnTriggerEnter( Collider other )
		{
			if( other.tag != "Player" ) return;
			RCGPlayer player = other.GetComponent<RCGPlayer>();
			if( player != null ) player.CancelMove( STOP_TIME );
			if( isRemovable && ++touches >= removeAfterTouches ) Destroy( gameObject );
		}
	}
}
