/*
 * Holds a point's index, exposes its transform, and switches whether its CircleCollider2D is
 * enabled.
 */
using UnityEngine;

public class FirePoint : MonoBehaviour
{
	public int number;

	public int	Number { get { return number; } set { number = value; } }

	public void Collider(bool value)
	{
		this.GetComponent<CircleCollider2D>().enabled = value;
	}

	public Transform GetTransform { get { return this.gameObject.transform; } }
}
