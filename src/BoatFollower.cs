/*
 * Makes an object trail a boat on the water plane. SetBoat snaps it to the boat's ground position
 * plus a (10, 0, 10) offset and starts following. Each physics step then eases it toward that
 * point.
 */
using UnityEngine;

public class BoatFollower : MonoBehaviour {
    Transform follow;

    Vector3 offset = new Vector3(10, 0, 10);

    void Start()
    {

    }

    void FixedUpdate()
    {
        if (follow != null)
        {
            // Speed is 0.55 times the gap, so a 20-unit gap moves 11 units per second and slows as
            // it closes.
            float speed = Vector3.Distance(transform.position, new Vector3(follow.position.x, 0, follow.position.z) + offset) *0.55f;
        
            transform.position =    Vector3.MoveTowards(transform.position,new Vector3(follow.position.x, 0, follow.position.z) + offset,speed*Time.fixedDeltaTime);
            transform.position += new Vector3(Mathf.Sin(Time.time*2)*1,0,0);
        }

    }

    public void SetBoat(Transform boat)
    {
        transform.position = new Vector3(boat.position.x, 0, boat.position.z) + offset;
        follow = boat;

    }

}
