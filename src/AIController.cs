/*
 * Steers a player only while its Rigidbody is kinematic. Each frame it pins the height to 1.55 and
 * moves forward at speed units per second. When Target is more than 2 units away, it slerps the
 * rotation toward Target at 30 times the frame time. A non-kinematic body is left entirely to
 * physics.
 */
using UnityEngine;

public class AIController : MonoBehaviour
{
    public static AIController instance;                        //静态AIController实例

    public float speed;                                         //速度    

    public Transform Target;                                    //目标

    private Rigidbody rb;                                        //刚体组件
    
    void Awake()
    {
        // Every player with this component overwrites instance, so it holds whichever one ran
        // Awake last.
        instance = this;                                        //静态AIController实例赋值 = this
        rb = GetComponent<Rigidbody>();                         //刚体组件
    }

    // Update is called once per frame
    void Update()
    {
        //如果是刚体逻辑
        if (rb.isKinematic)
        {
            //规范球员的位置
            transform.position = new Vector3(transform.position.x, 1.55f, transform.position.z);
            //向前移动，速度为speed
            transform.Translate(transform.forward * Time.deltaTime * speed, Space.World);

            //如果目标和球员的距离大于2米
            if ((Target.position - transform.position).magnitude > 2)
            {
                //让球员朝向目标
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Target.position - transform.position),
                    Time.deltaTime *30);
            }
        }
    }
}
