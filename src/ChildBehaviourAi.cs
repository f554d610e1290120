/*
 * Runs one opponent's ring of toys. The ring spins every frame and its children are spread evenly
 * on a circle in the XZ plane. Picking up a loose Toy adds it to the ring and grows the radius.
 * Touching anything else sheds the newest toy. An empty ring touched by a bigger Player or Target
 * ring is eliminated, which updates the shared counters on the camera's Global component and may
 * end the round. The parent object must carry AiControl. Every child needs a RotateAroundParent
 * and a SpriteRenderer on its own first child.
 */
using UnityEngine;
using DG.Tweening;

public class ChildBehaviourAi : MonoBehaviour {

    int i;
    public GameObject Circle;
    /// <summary>
    /// Copied once from the parent's AiControl in Start. Changes made to AiControl after that are
    /// not picked up.
    /// </summary>
    private float rotationSpeed ;
    public GameObject UiKill;
    public GameObject PsKill;
    private int numberOfObjects = 10;
    public float radius = 4.0f;

    /// <summary>
    /// One sprite is chosen at random per ring. It is given to every toy already in the ring and to
    /// every toy picked up later, so all toys in a ring match.
    /// </summary>
    private Sprite MySp;

    void Start () 
    {
            MySp=Camera.main.GetComponent<Global>().OurCharacterSprites[Random.Range(0, Camera.main.GetComponent<Global>().OurCharacterSprites.Count)];
            // Each ring adds itself to the shared player count. Eliminations below subtract from
            // it, and the round is won when it reaches zero.
            Camera.main.GetComponent<Global>().NumberOfPlayers++;

            rotationSpeed=transform.parent.GetComponent<AiControl>().RotationSpeed;

             for(int i = 0; i <= transform.childCount-1; i++)
            {
                 // Slot i of n sits at angle 2πi/n. For example, 4 children at radius 4 land at
                 // (4,0,0), (0,0,4), (-4,0,0) and (0,0,-4).
                 float angle  = i *Mathf.PI * 2 / transform.childCount;

                 Vector3 pos  = new Vector3(Mathf.Cos(angle),0, Mathf.Sin(angle)) * radius;


                 // Any tween still running on the child is killed first, so the new 0.2 s move
                 // does not fight an earlier one.
                 transform.GetChild(i).transform.DOKill();
                 transform.GetChild(i).transform.DOLocalMove(pos, 0.2f, false);
                 transform.GetChild(i).GetComponent<RotateAroundParent>().look();
                 transform.GetChild(i).transform.LookAt(transform);

                 transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=MySp;

            }
            // The trigger radius follows the ring radius, so contacts are detected at the edge of
            // the ring.
            GetComponent<SphereCollider>().radius = radius;
    }


void OnTriggerStay(Collider Col)
    {
        // Toy contacts and all other contacts go down separate paths. A Toy that already has a
        // parent belongs to some ring and is ignored here.
        if(Col.gameObject.tag=="Toy")
        {
            

            // A Toy with no parent is loose. The ring grows by 0.05 per pickup, and the collider
            // and the AiControl grow with it.
            if(Col.gameObject.transform.parent==null)
            {
                radius = radius+0.05f;
                GetComponent<SphereCollider>().radius = radius;
                transform.parent.gameObject.GetComponent<AiControl>().Grow();

                // The toy's own collider is turned off and its Rigidbody made kinematic, so it
                // rides with the ring instead of being simulated.
                Col.gameObject.GetComponent<SphereCollider>().enabled=false;
                Col.gameObject.transform.parent = transform;
                Col.gameObject.GetComponent<Rigidbody>().isKinematic=true;
                Col.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=MySp;


                // Adding a child changes n, so every slot is recomputed and each toy tweens to its
                // new place.
                for(int i = 0; i <= transform.childCount-1; i++)
                {
                    float angle  = i *Mathf.PI * 2 / transform.childCount;
                    Vector3 pos  = new Vector3(Mathf.Cos(angle),0, Mathf.Sin(angle)) * radius;

                    transform.GetChild(i).transform.DOKill();
                    transform.GetChild(i).transform.DOLocalMove(pos, 0.2f, false);
                    transform.GetChild(i).GetComponent<RotateAroundParent>().look();
                    transform.GetChild(i).transform.LookAt(transform);
                }

            }


        }
        else
        {
            // OnTriggerStay fires on every physics step while the contact lasts, so a ring in
            // steady contact loses one toy per step until it is empty.
            if (transform.childCount != 0)
            {
                transform.parent.gameObject.GetComponent<AiControl>().Small();
                radius=radius-0.05f;
                GetComponent<SphereCollider>().radius = radius;

                 // The last child is released. It gets its physics back and
                 // RotateAroundParent.Force is called on it.
                 GameObject lastElement = transform.GetChild(transform.childCount-1).gameObject;
                 lastElement.transform.parent=null; 
                 lastElement.GetComponent<Rigidbody>().isKinematic=false;
                 lastElement.GetComponent<RotateAroundParent>().Force();

                for(int i = 0; i <= transform.childCount-1; i++)
                {
                    float angle  = i *Mathf.PI * 2 / transform.childCount;
                    Vector3 pos  = new Vector3(Mathf.Cos(angle),0, Mathf.Sin(angle)) * radius;

                    transform.GetChild(i).transform.DOKill();
                    // A zero duration puts the remaining toys in their new slots at once, without
                    // a visible tween.
                    transform.GetChild(i).transform.DOLocalMove(pos, 0.0f, false);
                    transform.GetChild(i).GetComponent<RotateAroundParent>().look();
                    transform.GetChild(i).transform.LookAt(transform);

                }
            }

            else
            {
                    // This branch is reached only when the ring is empty. Because its child count
                    // is 0, the checks below are true whenever the other ring holds at least one
                    // toy.
                    if(Col.gameObject.transform.parent!=null)
                    {
                        if(Col.gameObject.transform.parent.gameObject.tag=="Player")
                        {

                            // A Player-owned ring wins the contact. The name comes from the
                            // parent's second child, and the whole parent object is deactivated.
                            if(Col.gameObject.transform.childCount>transform.childCount)
                            {

                                UiKill.GetComponent<PlayerKilledMessage>().namekilled=transform.parent.transform.GetChild(1).GetComponent<NamePosition>().name;
                                UiKill.GetComponent<PlayerKilledMessage>().trig();
                                Instantiate(PsKill, transform.position, Quaternion.Euler(90, 0, 0));
                                gameObject.transform.parent.gameObject.SetActive(false);
                                Camera.main.GetComponent<Global>().NumberOfPlayers--;
                                // Only kills by the Player are added to the persistent MyKilled
                                // total. Global.RefreshLockState compares that total against the
                                // unlock thresholds.
                                Camera.main.GetComponent<Global>().NumberOfMykilled++;
                                PlayerPrefs.SetInt("MyKilled",PlayerPrefs.GetInt("MyKilled", 0)+1);
                                Camera.main.GetComponent<Global>().allKilled.text = "总击败数 : "+(9-Camera.main.GetComponent<Global>().NumberOfPlayers);
                                Camera.main.GetComponent<Global>().myKilled.text = "击败数 : "+Camera.main.GetComponent<Global>().NumberOfMykilled;

                                // Global.gameStart is checked so that no win is triggered after
                                // the round has already ended.
                                if (Camera.main.GetComponent<Global>().NumberOfPlayers==0 && Global.gameStart)
                                {
                                   
                                    Camera.main.GetComponent<Global>().GameWin();

                                }
                            }
                        }
                        // A Target-owned ring eliminates in the same way, but it does not add to
                        // the player's kill counters.
                        if(Col.gameObject.transform.parent.gameObject.tag=="Target")
                        {
                            if(Col.gameObject.transform.childCount>transform.childCount)
                            {
                                UiKill.GetComponent<PlayerKilledMessage>().namekilled=transform.parent.transform.GetChild(1).GetComponent<NamePosition>().name;
                                UiKill.GetComponent<PlayerKilledMessage>().trig();
                                Instantiate(PsKill, transform.position, Quaternion.Euler(90, 0, 0));
                                gameObject.transform.parent.gameObject.SetActive(false);
                                Camera.main.GetComponent<Global>().NumberOfPlayers--;
                                Camera.main.GetComponent<Global>().allKilled.text = "总击败数 : "+(9-Camera.main.GetComponent<Global>().NumberOfPlayers);
                                

                                if (Camera.main.GetComponent<Global>().NumberOfPlayers==0 && Global.gameStart)
                                {
                                    
                                    Camera.main.GetComponent<Global>().GameWin();

                                }
                            }

                        }
                    }

        }

    }
    }

/// <summary>
/// Once a contact ends, every child is snapped straight to its slot without tweening. Its sprite
/// child's rotation is reset, and it is turned to face the centre.
/// </summary>
void OnTriggerExit(Collider Col)
    {
         for(int i = 0; i <= transform.childCount-1; i++)
            {
                    float angle  = i *Mathf.PI * 2 / transform.childCount;

                     Vector3 pos  = new Vector3(Mathf.Cos(angle),0, Mathf.Sin(angle)) * radius;

                 transform.GetChild(i).transform.localPosition = pos;
                 transform.GetChild(i).transform.GetChild(0).transform.localRotation =Quaternion.Euler(90, -90, 0);
                 transform.GetChild(i).transform.LookAt(transform);

            }
    }



    void Update ()
    {

        // The rotation is per frame rather than scaled by deltaTime, so the spin speed depends on
        // the frame rate.
        transform.Rotate(new Vector3(0, rotationSpeed, 0));
    }
}
