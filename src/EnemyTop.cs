/*
 * Turns Enemy's movement, attack and death calls into Animator triggers for the upper body.
 * Movement calls are remembered in lastAnimation so Unfire can return to them after a knife swing.
 * They are dropped after Die and while IsAttack is set, which Enemy does for 0.3 s per shuriken
 * throw. A trigger is skipped when layer 0 is already in the matching state.
 */
using UnityEngine;

public class EnemyTop : MonoBehaviour
{
	private enum AnimatorType {
		Run,
		Jump1,
		Jump2,
		Knife,
		Shuriken,
		die
	}

	/// <summary>
	/// This blocks only PlayAnimation; Knife, Shuriken and Die still fire while it is set.
	/// </summary>
	private bool isAttack;

	private AnimatorType lastAnimation;

	private Animator _animator;
	// Use this for initialization
	void Start()
	{
		_animator = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Run()
	{
		PlayAnimation (AnimatorType.Run);
	}


	public void Jump1()
	{
		PlayAnimation (AnimatorType.Jump1);
    }

	public void Jump2()
	{
		PlayAnimation (AnimatorType.Jump2);
	}

	public void Knife()
	{
		// Attack triggers leave lastAnimation unchanged, so Unfire returns to the earlier movement
		// animation.
		if (lastAnimation == AnimatorType.die)
			return;
		_animator.SetTrigger (AnimatorDefineWithType (AnimatorType.Knife).parameter);
	}

	public void Shuriken(){
		if (lastAnimation == AnimatorType.die)
			return;
		_animator.SetTrigger (AnimatorDefineWithType (AnimatorType.Shuriken).parameter);
	}
		
	public void Die()
	{
		_animator.SetTrigger (AnimatorDefineWithType (AnimatorType.die).parameter);
		lastAnimation = AnimatorType.die;
	}

	public void Remove()
	{
		// This call has no die guard because Enemy sends it after death, when it scores the enemy.
		_animator.SetTrigger ("remove");
	}

	private void PlayAnimation(AnimatorType animation, bool setLast = true)
	{
		if (lastAnimation == AnimatorType.die)
			return;
		if (isAttack)
			return;
		if (setLast)
			lastAnimation = animation;
		// The state check stops Run, which is called on every walking physics step, from
		// restarting the run clip.
		if (IsAnimatorStage (animation))
			return;
		_animator.SetTrigger (AnimatorDefineWithType (animation).parameter);
	}

	private static AnimatorDefine AnimatorDefineWithType(AnimatorType type)
	{
		switch (type) {
			case AnimatorType.Run:
				return new AnimatorDefine ("TopRun", "run");
			case AnimatorType.Jump1:
				return new AnimatorDefine ("TopJump1", "jump1");
			case AnimatorType.Jump2:
				return new AnimatorDefine ("TopJump2", "jump2");
			case AnimatorType.Knife:
				return new AnimatorDefine ("TopKnife", "knife");
			case AnimatorType.Shuriken:
				return new AnimatorDefine ("TopShuriken", "shuriken");
			case AnimatorType.die:
				return new AnimatorDefine ("TopDie", "die");
			default:
				return new AnimatorDefine (string.Empty, string.Empty);
		}
	}

	private bool IsAnimatorStage(string name)
	{
		return _animator.GetCurrentAnimatorStateInfo (0).IsName (name);
	}

	private bool IsAnimatorStage(AnimatorType type)
	{
		AnimatorDefine define = AnimatorDefineWithType (type);
		if (IsAnimatorStage (define.name))
			return true;
		return false;
	}

	public void Unfire(){
		// ResetKnife calls this when a swing ends, to replay the stored movement animation.
		PlayAnimation (lastAnimation);
	}

	public void UpdateAnimation(string path)
	{
		Animator animator = GetComponent<Animator> ();
		animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController> (path);
	}

	public bool IsAttack
	{
		get {
			return isAttack;
		}
		set {
			isAttack = value;
		}
	}
}
