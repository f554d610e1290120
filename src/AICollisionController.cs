/*
 * Drives one AI-controlled player. Each frame it uses the child count to decide whether the player
 * holds the ball, sets the running animation, and points the AIController at either the ball or
 * its team's end zone. Trigger contacts pick up a loose ball, score a touchdown in the matching
 * end zone, or resolve a tackle against a BlueOpponent. A tackle makes the player's Rigidbody
 * non-kinematic and turns off its AIController and SphereCollider so impulses can push it, and a
 * coroutine or Update's four-second timer turns them back on. Ref, called from Start, must run
 * before Update and the trigger handler use its cached components.
 */
using System;
using System.Collections;
using UnityEngine;

public class AICollisionController : MonoBehaviour
{
    private Data thisData;          //Data类(角色自身数据)

    /// <summary>
    /// Local offset where a picked-up ball is parked under this player. Ref sets it to (0, 1.2,
    /// 0.9): 1.2 up and 0.9 along local forward.
    /// </summary>
    private Vector3 ballPos;        //三维向量(球的位置)
    
    private Rigidbody thisRB;       //刚体组件
    
    private SphereCollider thisSC;  //球体组件
    
    private CapsuleCollider thisCC; //胶囊组件

    private AIController aiController; //Ai自动控制组件

    private ParticleSystem dustWhileRunning;    //粒子系统(跑步时扬尘)
    
    public CharacterAnimations characterAnimScript; //角色动画脚本

    private GameManager gmScript;       //游戏控制脚本
    
    private PlayerMovement playerMovScript;     //角色运动脚本
    
    private PlayerController playerContScript;  //角色控制脚本

    public Transform ballTrns;                                      //足球transform组件
    public Transform endPointTrns;                                  //终点transform组件
    /// <summary>
    /// Reassigned every Update to endPointTrns or ballTrns, then copied into aiController.Target.
    /// </summary>
    public Transform destination;                                   //目的地transform组件

    private GameManager gamemanager;                                //游戏控制器
    /// <summary>
    /// Seconds counted only while this Rigidbody is non-kinematic. Update clears it whenever the
    /// body is kinematic.
    /// </summary>
    private float numTime;                                          //计数时间

    void Start()
    {
        // Finds the manager by object name. Ref separately finds gmScript by type, and TouchDown
        // looks the manager up by type on every access.
        gamemanager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Ref();
    }

    /// <summary>
    /// 组件函数
    /// </summary>
    void Ref(){

        thisData = GetComponent<Data>();                                      //Data类(角色自身数据)
        thisRB = GetComponent<Rigidbody>();                                   //刚体组件
    
        thisSC = GetComponent<SphereCollider>();                              //球体组件
    
        thisCC = GetComponent<CapsuleCollider>();                             //胶囊组件

        aiController = GetComponent<AIController>();                        //Ai自动控制组件

        dustWhileRunning = GetComponentInChildren<ParticleSystem>();        //粒子系统(跑步时扬尘)
    
        characterAnimScript = GetComponentInChildren<CharacterAnimations>();//角色动画脚本
        // Idle1 lasts only until the first Update, which sets one of the two running states every
        // frame.
        characterAnimScript.currentState = CharacterAnimations.AnimationState.Idle1;
        
        ballPos = new Vector3(0, 1.2f, 0.9f);   //三维向量(球的位置)

        gmScript = FindObjectOfType(typeof(GameManager)) as GameManager;    //游戏控制脚本
        playerMovScript = FindObjectOfType(typeof(PlayerMovement)) as PlayerMovement;   //角色运动脚本
        playerContScript = FindObjectOfType(typeof(PlayerController)) as PlayerController;  //角色控制脚本

        ballTrns = GameObject.FindGameObjectWithTag("Ball").transform;      //足球transform组件
        // Team A heads for BlueEnd and the other team for RedEnd. OnTriggerEnter uses the same
        // pairing to decide touchdowns.
        if (thisData.isTeamA) {
            endPointTrns = GameObject.FindGameObjectWithTag("BlueEnd").transform;   //蓝色终点transform组件   
        }
        else {
            endPointTrns = GameObject.FindGameObjectWithTag("RedEnd").transform;    //红色终点transform组件
        }
        // Starting target only. Update replaces it each frame with destination.
        aiController.Target = ballTrns;     //目的地为足球
    }

    /// <summary>
    /// 帧更新函数
    /// </summary>
    void Update()
    {
        //如果拥有足球
        if (transform.childCount > 2)
        {
            // Possession comes from the hierarchy. A child beyond the second is taken as the ball,
            // since CollidingTheBall parents the ball here. The flag is rewritten every frame, so
            // a value set elsewhere holds only until the next Update.
            thisData.isCarringBall = true;  //拥有足球为true
            characterAnimScript.currentState = CharacterAnimations.AnimationState.WithBallRunning;  //角色动画为WithBallRunning
        }

          else {
            thisData.isCarringBall = false;    //拥有足球为false
            characterAnimScript.currentState = CharacterAnimations.AnimationState.WithoutBallRunning;    //角色动画为WithoutBallRunning
          }

            //刚体决定的
             if (thisRB.isKinematic == false) {
                 // The timer runs while physics controls the body, as after a tackle. At 60 fps it
                 // passes 4 on about frame 241. The body then becomes kinematic again, so the else
                 // branch zeroes the timer on the next frame.
                 numTime +=Time.deltaTime;
                 if (numTime > 4) {
                     aiController.enabled = true;
                     GetComponent<SphereCollider>().enabled = true;    //球体组件
                     GetComponent<Rigidbody>().isKinematic = true;        //刚体组件
                     GetComponent<AIController>().enabled = true;      //Ai自动控制组件
                 }
             }
             else {
                 numTime = 0;   //站立时计数时间归零
             }

            //如果拥有足球，那么目的地是终点          
            if (thisData.isCarringBall) {
                // A carrier runs for its end zone. Every other player chases ballTrns, which
                // follows the ball even while another player carries it.
                destination = endPointTrns;
            }
            //否则，目的地是足球
            else {
                destination = ballTrns;
            }
        aiController.Target = destination;       //AIController_目的地
    }   
    
     /// <summary>
     /// 当碰撞进入时，会进行判断和分类讨论
     /// </summary>
    void OnTriggerEnter (Collider col)
    {
        //如果碰撞的标签是足球，且球员不持球
        if (col.tag.Contains("Ball") && !thisData.isCarringBall)
        {
            // The guard stops a carrier from grabbing again. CollidingTheBall sets isCarringBall
            // at once, so the later checks in this same call see the player as carrying.
            CollidingTheBall(col);
        }

        //如果是A队
        if (thisData.isTeamA)
        {
            //如果碰撞的标签是蓝色终点，且自己持球
            if (col.tag.Contains("BlueEnd") && thisData.isCarringBall)
            {
                //触底得分
                TouchDown(col);
            }
        }
        else
        {
            //如果碰撞的标签是红色终点，且自己持球
            if (col.tag.Contains("RedEnd") && thisData.isCarringBall)
            {
                //触底得分
                TouchDown(col);
            }
        }

        //如果碰撞的标签是对方人，并且自己持球，且不是A队
        if (col.tag.Contains("BlueOpponent") && thisData.isCarringBall && !thisData.isTeamA)
        {
            // Both opponent branches require !isTeamA, so only the other team reacts to
            // BlueOpponent contacts. A carrier is knocked back and drops the ball, while a
            // non-carrier tackles the opponent.
            StartCoroutine(CollidingToOpponentWithBall(col));
        }
        //如果碰撞的标签是对方人，并且自己不持球，且不是A队
        else if (col.tag.Contains("BlueOpponent") && !thisData.isCarringBall && !thisData.isTeamA)
        {
            StartCoroutine(CollidingToOpponentWithOutBall(col));
        }
    }

    /// <summary>
    /// 碰足球的操作函数
    /// </summary>
    void CollidingTheBall(Collider col){
        // A disabled CapsuleCollider and a kinematic body stop the ball from colliding or falling
        // while it is parented. Both tackle coroutines undo this when the ball is dropped.
        col.GetComponent<CapsuleCollider>().enabled = false;    //胶囊组件
        col.GetComponent<Rigidbody>().isKinematic = true;       //刚体组件
        thisData.isCarringBall = true;                          //球员持球
        // Parenting adds the child that Update's childCount test reads as possession.
        // localPosition then snaps the ball to ballPos in this player's space.
        col.transform.parent = transform;  //球员是球的父代
        col.transform.localPosition = ballPos;  //球的位置
    }

    /// <summary>
    /// 碰触底点得分函数
    /// </summary>
    void TouchDown(Collider col)
    {
        //如果A队且未加分
        if (thisData.isTeamA && !FindObjectOfType<GameManager>().AddScore)
        {
            // While GameManager.AddScore is true, no further point is added, so repeated end-zone
            // triggers from one play score once.
            FindObjectOfType<GameManager>().teamAScore++; //A队分数+1
            FindObjectOfType<GameManager>().AddScore = true;    //已加分
        }
        //如果B队且未加分
        else if (!thisData.isTeamA && !FindObjectOfType<GameManager>().AddScore)
        {
            FindObjectOfType<GameManager>().teamBScore++; //B队分数+1
            FindObjectOfType<GameManager>().AddScore = true;    //已加分
        }
        
        //胜局摄像组件位置
        WinCamera.instance.transform.position = transform.position + WinCamera.instance.winoffset;
        // The win camera is moved to this player's position plus winoffset, aimed at the player,
        // and given depth 2 so it draws over cameras of lower depth.
        WinCamera.instance.transform.LookAt(transform.position);
        WinCamera.instance.GetComponent<Camera>().depth = 2;
        
        //速度变慢
        Time.timeScale = 0.5f;

        //重置
        StartCoroutine(gmScript.Reset());        
    }

    /// <summary>
    /// 与对方碰撞且自己持球
    /// </summary>
    IEnumerator CollidingToOpponentWithBall(Collider col)
    {
        //放开球
        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        // The ball is found by tag, not through this player's children. It is then unparented and
        // given back physics and its collider so anyone can pick it up.
        ball.transform.parent = null;    //没有父代
        ball.GetComponent<Rigidbody>().isKinematic = false; //刚体
        ball.GetComponent<CapsuleCollider>().enabled = true;    //胶囊组件

        // Until the wait ends this player is a plain physics body with no trigger sphere.
        // AIController steers only kinematic bodies, so it cannot steer either.
        GetComponent<SphereCollider>().enabled = false;    //球体组件
        GetComponent<Rigidbody>().isKinematic = false;        //刚体组件
        aiController.enabled = false;      //Ai自动控制组件

        // A backward impulse of 20 changes velocity by 20 divided by mass, for example 20 units
        // per second for mass 1.
        GetComponent<Rigidbody>().AddForce(-transform.forward * 20, ForceMode.Impulse);

        //等待
        yield return new WaitForSeconds(0.3f);

        // Control comes back after 0.3 s, long before Update's four-second timer would restore it.
        GetComponent<SphereCollider>().enabled = true;    //球体组件
        GetComponent<Rigidbody>().isKinematic = true;        //刚体组件
        aiController.enabled = true;      //Ai自动控制组件
    }

    /// <summary>
    /// 与对方碰撞且自己不持球
    /// </summary>
    IEnumerator CollidingToOpponentWithOutBall(Collider col)
    {
        //如果对方持球
        if (col.transform.childCount > 2)
        {
            //放开球
            GameObject ball = GameObject.FindGameObjectWithTag("Ball");
            // The same more-than-two-children test as Update, applied to the opponent. The ball,
            // found by tag, is released.
            ball.transform.parent = null; //没有父代
            ball.GetComponent<Rigidbody>().isKinematic = false; //刚体
            ball.GetComponent<CapsuleCollider>().enabled = true; //胶囊组件

            // Here the opponent, not this player, turns non-kinematic. It is pushed with strength
            // 15 along this player's backward direction.
            col.GetComponent<SphereCollider>().enabled = false; //球体组件
            col.GetComponent<Rigidbody>().isKinematic = false; //刚体组件
            col.GetComponent<AIController>().enabled = false; //Ai自动控制组件

            col.GetComponent<Rigidbody>().AddForce(-transform.forward * 15, ForceMode.Impulse);

            //等待
            yield return new WaitForSeconds(1);

            // The opponent may be destroyed during the one-second wait, so it is checked before
            // its AI, trigger sphere and kinematic mode are restored.
            if (col != null) {
                col.GetComponent<AIController>().enabled = true; //Ai自动控制组件
                col.GetComponent<SphereCollider>().enabled = true; //球体组件
                col.GetComponent<Rigidbody>().isKinematic = true; //刚体组件
            }
            
        }
        //如果对方不持球
        else
        {
            // The impulse is (-forward.x, 1, 0) times 8, using the opponent's forward. A forward
            // of (1,0,0) gives (-8, 8, 0), and (0,0,1) gives (0, 8, 0). The opponent is hidden two
            // seconds later.
            col.GetComponent<Rigidbody>().isKinematic = false;   //刚体组件
            col.GetComponent<Rigidbody>().AddForce(new Vector3(-col.transform.forward.x, 1, 0) * 8, ForceMode.Impulse);
            StartCoroutine(HideGameObject(col.gameObject));
        }

        // Reached after the wait in the carrier branch, or at once in the other branch. The
        // opponent must carry an AICollisionController.
        col.GetComponent<AICollisionController>().characterAnimScript.currentState = CharacterAnimations.AnimationState.Idle1;
    }

    /// <summary>
    /// 隐藏源物体
    /// </summary>
    IEnumerator HideGameObject(GameObject go)
    {
        yield return new WaitForSeconds(2);
        
        // Transform.Find looks for a direct child named Ball(Clone), so a ball still attached is
        // detached before its holder is deactivated.
        Transform balltwo = go.transform.Find("Ball(Clone)");
        if (balltwo != null)
        {
            // The ball's collider stays off across SetActive(false) and comes back on afterwards.
            // The ball ends up unparented, non-kinematic and collidable.
            balltwo.transform.parent = null;
            balltwo.GetComponent<Rigidbody>().isKinematic = false;
            balltwo.GetComponent<CapsuleCollider>().enabled = false;
        }
        go.SetActive(false);
        
        if (balltwo != null) balltwo.GetComponent<CapsuleCollider>().enabled = true;
    }

}
