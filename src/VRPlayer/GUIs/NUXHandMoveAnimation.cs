/*
 * Moves its object at a steady speed along X or Y and deactivates it once the duration has passed.
 * Start fixes the distance, and Update spreads that distance evenly over the duration.
 */
using UnityEngine;

namespace VRPlayer.GUIs
{
	public class NUXHandMoveAnimation : MonoBehaviour
	{		
		public NUXHandMoveDirection m_Direction;

		private float m_Elapsed = 0f;
		private float m_Distance;
		
		//hands move animation duration.
		public float m_Duration = 2.0f;

		private void Start()
		{
			if (m_Direction == NUXHandMoveDirection.Y)
			{
				// This is twice the distance from zero on that axis, so y = -1.5 gives 3.
				m_Distance = 2f * Mathf.Abs (transform.position.y);
			}
			else if (m_Direction == NUXHandMoveDirection.X)
			{
				m_Distance = 2f * Mathf.Abs (transform.position.x);
			}
		}
        
		private void Update()
		{
			if (m_Direction == NUXHandMoveDirection.Y)
			{
				transform.Translate (Vector3.up * Time.deltaTime / m_Duration * m_Distance);
			}
			else if (m_Direction == NUXHandMoveDirection.X)
			{
				transform.Translate (Vector3.right * Time.deltaTime / m_Duration * m_Distance);
			}

			m_Elapsed = m_Elapsed + Time.deltaTime;
			if (m_Elapsed > m_Duration)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
