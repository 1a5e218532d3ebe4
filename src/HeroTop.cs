/*
 * Plays the hero's upper-body animations. Besides the poses shared with HeroBottom, it has knife
 * and shuriken attacks for standing, sitting and climbing. An attack sets isAttack, which makes
 * PlayAnimation ignore every request until Unfire clears it, after 0.1 s for shurikens or 0.2 s
 * for knives, and replays the last non-attack pose. Hero reads IsAttack to block new knife swings
 * and to soften hits, and calls ForceIde when the hero leaves the crouch.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeroTop : MonoBehaviour {
    /// <summary>
    /// True for the lock time of an attack animation.
    /// </summary>
    private bool isAttack;
    private Animator _animator;

    private enum AnimatorType
    {
        Ide,
        Run,
        Sit,
        Jump1,
        Jump2,
        Knife,
        SitKnife,
        ClimbKnife,
        Shuriken,
        SitShuriken,
        ClimbShuriken,
        Climb,
        ClimbIde,
        Ninja,
        Die
    }

    /// <summary>
    /// Last non-attack pose accepted by PlayAnimation. Requests made during an attack are dropped,
    /// so Unfire returns to the pose from before the attack.
    /// </summary>
    private AnimatorType lastAnimation;
    #region inital
    // Use this for initialization
    void Start () {
        _animator = GetComponent<Animator>();

    }
    #endregion

    void FixedUpdate () {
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
    public void Climb()
    {
        PlayAnimation(AnimatorType.Climb);
    }
    public void ClimbIde()
    {
        PlayAnimation(AnimatorType.ClimbIde);
    }
    public void Ninja()
    {
        PlayAnimation(AnimatorType.Ninja);
    }
    /// <summary>
    /// PlayAnimation runs before isAttack is set, because its own lock check would otherwise drop
    /// the attack animation. Every attack method follows the same pattern.
    /// </summary>
    public void Shuriken()
    {
        if (isAttack)
            return;
        PlayAnimation(AnimatorType.Shuriken, false);
        isAttack = true;
        StartCoroutine(Unfire(0.1f));
    }
    public void Knife()
    {
        if(isAttack)
            return;
        PlayAnimation(AnimatorType.Knife, false);
        isAttack = true;
        StartCoroutine(Unfire(0.2f));
    }
    public void SitShuriken()
    {
        if (isAttack)
            return;
        PlayAnimation(AnimatorType.SitShuriken, false);
        isAttack = true;
        StartCoroutine(Unfire(0.1f));
    }
    public void SitKnife()
    {
        if (isAttack)
            return;
        PlayAnimation(AnimatorType.SitKnife, false);
        isAttack = true;
        StartCoroutine(Unfire(0.2f));
    }
    public void ClimbShuriken()
    {
        if (isAttack)
            return;
        PlayAnimation(AnimatorType.ClimbShuriken, false);
        isAttack = true;
        StartCoroutine(Unfire(0.1f));
    }
    public void ClimbKnife()
    {
        if (isAttack)
            return;
        PlayAnimation(AnimatorType.ClimbKnife, false);
        isAttack = true;
        StartCoroutine(Unfire(0.2f));
    }


    #endregion

    /// <summary>
    /// Clears the lock first, because PlayAnimation returns at once while isAttack is set.
    /// </summary>
    private IEnumerator Unfire(float delay)
    {
        yield return new WaitForSeconds(delay);
        isAttack = false;
        PlayAnimation(lastAnimation);
    }

    #region animator method
    /// <summary>
    /// Returns early while attacking. If the requested state is already current, nothing fires and
    /// lastAnimation is left unchanged.
    /// </summary>
    private void PlayAnimation(AnimatorType animation, bool setLast = true)
    {
        if (isAttack)
            return;

        //check same animation.
        if (IsAnimatorStage(animation))
        {
            return;
        }

        if (setLast)
        {
            lastAnimation = animation;
        }

        AnimatorDefine define = AnimatorDefineWithType(animation);
        _animator.SetTrigger(define.parameter);
    }
    /// <summary>
    /// Same mapping scheme as HeroBottom, with Top state names plus one entry per attack; SitKnife,
    /// for example, maps to state TopSitKnife and trigger sitknife.
    /// </summary>
    private static AnimatorDefine AnimatorDefineWithType(AnimatorType type)
    {
        switch (type)
        {
            case AnimatorType.Ide:
                return new AnimatorDefine("TopIde", "ide");
            case AnimatorType.Run:
                return new AnimatorDefine("TopRun", "run");                
            case AnimatorType.Sit:
                return new AnimatorDefine("TopSit", "sit");
            case AnimatorType.Climb:
                return new AnimatorDefine("TopClimb", "climb");
            case AnimatorType.ClimbIde:
                return new AnimatorDefine("TopClimbIde", "climbide");
            case AnimatorType.Jump1:
                return new AnimatorDefine("TopJump1", "jump1");
            case AnimatorType.Jump2:
                return new AnimatorDefine("TopJump2", "jump2");
            case AnimatorType.Knife:
                return new AnimatorDefine("TopKnife", "knife");
            case AnimatorType.Shuriken:
                return new AnimatorDefine("TopShuriken", "shuriken");
            case AnimatorType.SitKnife:
                return new AnimatorDefine("TopSitKnife", "sitknife");
            case AnimatorType.SitShuriken:
                return new AnimatorDefine("TopSitShuriken", "sitshuriken");
            case AnimatorType.ClimbKnife:
                return new AnimatorDefine("TopClimbKnife", "climbknife");
            case AnimatorType.ClimbShuriken:
                return new AnimatorDefine("TopClimbShuriken", "climbshuriken");
            case AnimatorType.Ninja:
                return new AnimatorDefine("TopNinja", "ninja");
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
    private bool IsAnimatorStage(AnimatorType type)
    {
        AnimatorDefine define = AnimatorDefineWithType(type);
        if (IsAnimatorStage(define.name))
            return true;
        return false;
    }

    /// <summary>
    /// Replaces only a remembered Sit, so an attack that ends after the hero stands up returns to
    /// idle rather than to the crouch; other remembered poses are kept.
    /// </summary>
    public void ForceIde()
    {
        if (lastAnimation == AnimatorType.Sit)
            lastAnimation = AnimatorType.Ide;
    }
    #endregion

    #region level change
    /// <summary>
    /// Uses GetComponent rather than the cached field, so it works when Hero's Start calls it
    /// before this component's Start.
    /// </summary>
    public void UpdateAnimation(string path)
    {
        Animator ani = this.GetComponent<Animator>();
        ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(path);
    }
    #endregion

    /// <summary>
    /// Read by Hero to skip new knife swings and to take one point off incoming hits.
    /// </summary>
    public bool IsAttack
    {
        get
        {
            return isAttack;
        }
    }
}
