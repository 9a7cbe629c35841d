using UnityEngine;
using System.Collections.Generic;

public enum DinosaurStates
{
    /// <summary>
    /// 走
    /// </summary>
    walk,

    /// <summary>
    /// 跑
    /// </summary>
    run,

    /// <summary>
    /// 攻击
    /// </summary>
    attack,

    /// <summary>
    /// 站立
    /// </summary>
    idle
}
/// <summary>
/// Base for creature behaviour. Subclasses implement animatorTest to turn a speed and a turn hint
/// into animation.
/// </summary>
public abstract class AiBase : MonoBehaviour
{

    /// <summary>
    /// 会在几个点停留
    /// </summary>
    public int thinkNum = 3;

    /// <summary>
    /// 开始状态
    /// </summary>
    public DinosaurStates startState = DinosaurStates.run;


    /// <summary>
    /// 动画
    /// </summary>
    public Animator animator;

    /// <summary>
    /// 动物的向前速度
    /// </summary>
    public float VerticalValue = 0.5f;

    /// <summary>
    /// 竖直方向值
    /// </summary>
    public float HorizontalValue;

    /// <summary>
    /// 速度
    /// </summary>
    public float speed = 0.5f;


    /// <summary>
    /// 加速速度
    /// </summary>
    public float speedScale = 1.5f;


    /// <summary>
    /// 角色控制器
    /// </summary>
    public CharacterController cc;

    /// <summary>
    /// 转向暗示
    /// </summary>
    public Vector3 direction;


    /// <summary>
    /// Assigning a list here shares that instance, so every creature given the same list sees
    /// changes made to it.
    /// </summary>
    public List<Transform> wantPositions = new List<Transform>();
    /// <summary>
    /// 最低有效距离
    /// </summary>
    public float  wantDistance = 0.5f;

    /// <summary>
    /// 走向目的地
    /// </summary>
    public Transform wantPositon;


    /// <summary>
    /// 单次走动次数
    /// </summary>
    public int num;

    /// <summary>
    /// 恐龙当前状态
    /// </summary>
    public DinosaurStates state;

    /// <summary>
    /// 此角色自身Y坐标（你知道做什么的，防止动物飘起来）
    /// </summary>
    public Vector3 positionY;

    /// <summary>
    /// 角度
    /// </summary>
    public float angle;

    /// <summary>
    /// 保存一开始的朝向
    /// </summary>
    public Quaternion oldRotation;


    public bool isStartAI;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each subclass decides how speed and direction map onto its animator.
    /// </summary>
    public abstract void animatorTest(float speed, Vector3 direction);

}
