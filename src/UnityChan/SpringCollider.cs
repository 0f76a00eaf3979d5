using UnityEngine;


namespace UnityChan
{
	// SpringManager will use these colliders to prevent bone go through.
	public class SpringCollider : MonoBehaviour
	{
		/// <summary>
		/// Drawn as a yellow wire sphere around the position when selected.
		/// </summary>
		public float radius = 0.5f;		// Should not be changed During play.
	
		void	OnDrawGizmosSelected ()
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireSphere (transform.position, radius);
		}
	}
}
