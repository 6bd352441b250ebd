/*
 * Tags a road object with its kind, which Finding returns as an int for RoadLocation's switch, and
 * sets its sprite order unless it is marked horizontal.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
	public enum roadFacilities
	{
		barriers,
		hole,
		pitpuddle,
		bucket,
		accelerator,		
	}

	public roadFacilities type;

	public bool horisontal;

	public SpriteRenderer componentSR;

	public int numSort { set { if (!horisontal) { componentSR.sortingOrder  = value; } } }

	public int Finding()
	{
		return (int)type;
	}
}
