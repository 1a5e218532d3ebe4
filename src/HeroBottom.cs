/*
 * Plays the hero's lower-body animations through Unity Animator triggers. Each public state method
 * names an AnimatorType. PlayAnimation looks up that type's state name and trigger parameter and
 * fires the trigger unless layer 0 is already in that state. UpdateAnimation swaps the whole
 * controller when Hero changes power level.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroBottom : MonoBehaviour {
    /// <summary>
    /// Cached in Start. The state methods use it, so they must not be called before Start runs.
    /// </summary>
    private Animator _animator;

    private enum AnimatorType
    {
        Ide,
        Run,
        Sit,
        Jump1,
        Jump2,
        Down1,
        Down2,
        Climb,
        ClimbIde,
        Ninja,
        Die
    }
    #region inital
    // Use this for initialization
    void Start () {
        _animator = GetComponent<Animator>();        		
        
    }
    #endregion

    // Update is called once per frame
    void Update () {
        
    }
    #region state
    public void Ide()
    {
        PlayAnimation(AnimatorType.Ide);
    }
    public void Run()
    {
        PlayAnimation(AnimatorType.Run);
    }
    public void Sit()
    {
        PlayAnimation(AnimatorType.Sit);
    }
    public void Jump1()
    {
        PlayAnimation(AnimatorType.Jump1);
    }
    public void Jump2()
    {
        PlayAnimation(AnimatorType.Jump2);
    }
    public void Down1()
    {
        PlayAnimation(AnimatorType.Down1);
    }
    public void Down2()
    {
        PlayAnimation(AnimatorType.Down2);
    }
    public void Ninja()
    {
        PlayAnimation(AnimatorType.Ninja);
    }
    public void Climb()
    {
        PlayAnimation(AnimatorType.Climb);
    }
    public void ClimbIde()
    {
        PlayAnimation(AnimatorType.ClimbIde);
    }
    #endregion

    #region animator method
    /// <summary>
    /// The repeat check keeps a state that is already playing from being triggered again, for
    /// example Run, which Hero.Move requests every frame.
    /// </summary>
    private void PlayAnimation(AnimatorType animation, bool setLast = true)
    {
        //check same animation.
        if (IsAnimatorStage(animation))
        {
            return;
        }

        AnimatorDefine define = AnimatorDefineWithType(animation);
        _animator.SetTrigger(define.parameter);
    }
    /// <summary>
    /// Each entry pairs the Animator state name checked by IsAnimatorStage with the trigger
    /// parameter fired by PlayAnimation; Run, for example, maps to state BottomRun and trigger run.
    /// </summary>
    private static AnimatorDefine AnimatorDefineWithType(AnimatorType type)
    {
        switch (type)
        {
            case AnimatorType.Ide:
                return new AnimatorDefine("BottomIde", "ide");
            case AnimatorType.Run:
                return new AnimatorDefine("BottomRun", "run");                
            case AnimatorType.Sit:
                return new AnimatorDefine("BottomSit", "sit");
            case AnimatorType.Climb:
                return new AnimatorDefine("BottomClimb", "climb");
            case AnimatorType.ClimbIde:
                return new AnimatorDefine("BottomClimbIde", "climbide");
            case AnimatorType.Jump1:
                return new AnimatorDefine("BottomJump1", "jump1");
            case AnimatorType.Jump2:
                return new AnimatorDefine("BottomJump2", "jump2");
            case AnimatorType.Down1:
                return new AnimatorDefine("BottomDown1", "down1");
            case AnimatorType.Down2:
                return new AnimatorDefine("BottomDown2", "down2");
            case AnimatorType.Ninja:
                return new AnimatorDefine("BottomNinja", "ninja");
            case AnimatorType.Die:
                return new AnimatorDefine("TopIde", "ide");
            default:
                return new AnimatorDefine(string.Empty, string.Empty);                
        }
    }
    private bool IsAnimatorStage(string name)
    {
        return _animator.GetCurrentAnimatorStateInfo(0).IsName(name);
    }
    /// <summary>
    /// True when the current state of layer 0 has the mapped name.
    /// </summary>
    private bool IsAnimatorStage(AnimatorType type)
    {
        AnimatorDefine define = AnimatorDefineWithType(type);
        if (IsAnimatorStage(define.name))
            return true;
        return false;
    }
    #endregion

    #region level change
    /// <summary>
    /// Fetches the Animator directly instead of using the cached field, so it works even if Hero's
    /// Start calls it before this component's Start.
    /// </summary>
    public void UpdateAnimation(string path)
    {
        Animator ani = this.GetComponent<Animator>();
        ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(path);
    }
    #endregion
}
