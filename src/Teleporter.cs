/*
 * Moves objects that enter this trigger to SpawnPos's height while keeping their x. With
 * teleporGround set, it handles Ground-layer tiles: it queues them and moves them in the next
 * FixedUpdate, marking each GroundTile as teleported. Otherwise it moves Spawner-layer objects at
 * once and resets their RelativeMovement offset and child Spawner, so no rows are spawned for the
 * jump.
 */
using System.Collections.Generic;
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public int columnSpace;
    public bool teleporGround;
    public GameObject SpawnPos;
    private List<GameObject> objectsToTeleport = new List<GameObject>();
    void Start()
    {

    }

    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        if(objectsToTeleport.Count > 0)
        {
            foreach (GameObject obj in objectsToTeleport)
            {
                Teleport(obj, SpawnPos.transform.position);
                obj.GetComponent<GroundTile>().teleported = true;
            }
            objectsToTeleport.Clear();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Ground") && teleporGround)
        {
            //makeSureTeletransported
            if (!collision.gameObject.GetComponent<GroundTile>().teleported)
            {
                objectsToTeleport.Add(collision.gameObject);
            }
            else
            {
                print("missing at destructor");
            }

        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Spawner") && !teleporGround)
        {
            Teleport(collision.gameObject, SpawnPos.transform.position);
            collision.GetComponent<RelativeMovement>().OffsetPosition = 0;
            collision.GetComponentInChildren<Spawner>().RestartPosition();
        }
    }

    private void Teleport(GameObject obj, Vector2 position)
    {
        // Assigning a Vector2 to the position sets z to 0.
        obj.transform.position = new Vector2(obj.transform.position.x, position.y);
    }
}
