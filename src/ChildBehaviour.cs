using UnityEngine;
using DG.Tweening;

/// <summary>
/// The player's ring, ChildBehaviourAi's twin on the Player's child 0: it keeps the player's toys
/// on a circle of `radius`, picks up loose toys and drops one on any other contact, and grows or
/// shrinks the player through PlayerControl. It is no opponent and knocks nobody out.
/// </summary>
public class ChildBehaviour : MonoBehaviour {

    private float rotationSpeed;
    public float radius = 4.0f;

    private Sprite MySp;

    void Start ()
    {
        // The toys wear the character chosen in the menu, as the menu's models do.
        MySp=Camera.main.GetComponent<Global>().OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar",1)-1];
        rotationSpeed=transform.parent.GetComponent<PlayerControl>().RotationSpeed;
        Lay(0.2f);
        GetComponent<SphereCollider>().radius = radius;
    }

    /// <summary>
    /// Moves every toy to its slot on the circle over `duration` (0 snaps), facing the ring.
    /// </summary>
    void Lay(float duration)
    {
        for(int i = 0; i <= transform.childCount-1; i++)
        {
            transform.GetChild(i).transform.DOKill();
            transform.GetChild(i).transform.DOLocalMove(Slot(i), duration, false);
            transform.GetChild(i).GetComponent<RotateAroundParent>().look();
            transform.GetChild(i).transform.LookAt(transform);
            transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=MySp;
        }
    }

    /// <summary>
    /// Toy i's slot: the circle of `radius` shared out evenly among the toys.
    /// </summary>
    Vector3 Slot(int i)
    {
        float angle  = i *Mathf.PI * 2 / transform.childCount;
        return new Vector3(Mathf.Cos(angle),0, Mathf.Sin(angle)) * radius;
    }

    void OnTriggerStay(Collider Col)
    {
        if(Col.gameObject.tag=="Toy")
        {
            // Only loose toys with no parent can be picked up.
            if(Col.gameObject.transform.parent==null)
            {
                radius = radius+0.05f;
                GetComponent<SphereCollider>().radius = radius;
                transform.parent.gameObject.GetComponent<PlayerControl>().Grow();

                Col.gameObject.GetComponent<SphereCollider>().enabled=false;
                Col.gameObject.transform.parent = transform;
                Col.gameObject.GetComponent<Rigidbody>().isKinematic=true;
                Lay(0.2f);
            }
        }
        else if (transform.childCount != 0)
        {
            // Any other contact drops the last toy, one per physics step while it lasts.
            transform.parent.gameObject.GetComponent<PlayerControl>().Small();
            radius=radius-0.05f;
            GetComponent<SphereCollider>().radius = radius;

            GameObject lastElement = transform.GetChild(transform.childCount-1).gameObject;
            lastElement.transform.parent=null;
            lastElement.GetComponent<Rigidbody>().isKinematic=false;
            lastElement.GetComponent<RotateAroundParent>().Force();
            Lay(0.0f);
        }
    }

    /// <summary>
    /// On leaving contact, every toy is placed straight into its slot.
    /// </summary>
    void OnTriggerExit(Collider Col)
    {
        for(int i = 0; i <= transform.childCount-1; i++)
        {
            transform.GetChild(i).transform.localPosition = Slot(i);
            transform.GetChild(i).transform.GetChild(0).transform.localRotation =Quaternion.Euler(90, -90, 0);
            transform.GetChild(i).transform.LookAt(transform);
        }
    }

    void Update ()
    {
        transform.Rotate(new Vector3(0, rotationSpeed, 0));
    }
}
