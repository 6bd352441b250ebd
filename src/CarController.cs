/*
 * Each frame, casts a short line from the car's target point and reports each newly hit obstacle
 * once to RoadLocation. It also keeps the car's sprites drawn in step with the lane it occupies.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    public SpriteRenderer[] componentSR;
    public Transform target;

    public int idObstacles;

    public void Line(int value)
    {        
        for (int a = 0; a < componentSR.Length; a++)
        {
            // Lane 0 gives order 3 and lane 3 gives order 6, the same line + 3 ordering that
            // RoadSegment gives obstacles on that lane.
            componentSR[a].sortingOrder = value + 3;
        }        
    }

    public void Process()
    {        
        RaycastHit2D hit = Physics2D.Linecast    (target.position, new Vector2(0.2f, target.position.y));
        if (hit && hit.distance < 1.8f)
        {
            // The stored instance ID keeps one obstacle from being reported on every frame it
            // stays under the line, and hits on layer 8 are skipped.
            if (hit.collider.gameObject.layer != 8 && hit.collider.gameObject.GetInstanceID() != idObstacles)
            {
                idObstacles = hit.collider.gameObject.GetInstanceID();
                RoadLocation.Instance.ReactionToObstacles(hit.collider.GetComponent<Obstacle>().Finding(), hit.collider.gameObject);
            }
        }
    }
}
