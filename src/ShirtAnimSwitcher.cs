/*
 * Keeps a Person's appearance in step with ShirtToggle: true calls SetHomeCOlors with the stored
 * island, false calls SpawnFromBoat. SetIsland applies this at once, and FixedUpdate reapplies it
 * only when the toggle differs from its last seen value.
 */
using UnityEngine;

public class ShirtAnimSwitcher : MonoBehaviour
{
    Island island;
    Person p;
    public bool ShirtToggle;
    bool m_previouState;

    void Awake()
    {
        p = GetComponent<Person>();
    }

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (ShirtToggle != m_previouState)
        {
            m_previouState = ShirtToggle;
            if (ShirtToggle)
            {
                p.SetHomeCOlors(island);
            }
            else
            {
                p.SpawnFromBoat();
            }
          
        }
    }

    public void SetIsland(Island i)
    {
        // Fetches the Person here if Awake has not cached it yet.
        if (p == null)
        {
            p = GetComponent<Person>();
        }
        island = i;
        if (ShirtToggle)
        {
            p.SetHomeCOlors(i);
        }
        else
        {
            p.SpawnFromBoat();
        } 
    }

}
