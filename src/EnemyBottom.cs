/*
 * Turns Enemy's movement, attack and death calls into Animator triggers for the lower body.
 * Movement calls are remembered in lastAnimation so that Unfire can return to them after a knife
 * swing. A trigger is skipped when layer 0 is already in the matching state. Once Die runs,
 * lastAnimation stays die and every later call except Die itself is ignored.
 */
using UnityEngine;

public class EnemyBottom : MonoBehaviour
{
	private enum AnimatorType
	{
		Run,
		Jump1,
		Jump2,
		Down1,
		Knife,
		Shuriken,
		die
	}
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

	public void Down1()
	{
		PlayAnimation (AnimatorType.Down1);
	}

	public void Knife()
	{
		// Knife leaves lastAnimation unchanged, so Unfire replays the movement animation from
		// before the swing.
		if (lastAnimation == AnimatorType.die)
			return;
		_animator.SetTrigger (AnimatorDefineWithType (AnimatorType.Knife).parameter);
	}

	public void Shuriken(){
	}

	public void Die()
	{
		_animator.SetTrigger (AnimatorDefineWithType (AnimatorType.die).parameter);
		lastAnimation = AnimatorType.die;
	}

	private void PlayAnimation(AnimatorType animation, bool setLast = true)
	{
		if (lastAnimation == AnimatorType.die)
			return;
		if (setLast)
			lastAnimation = animation;
		// Without this check, Run, which Move calls on every physics step while walking, would
		// retrigger the run clip again and again.
		if (IsAnimatorStage (animation))
			return;
		_animator.SetTrigger (AnimatorDefineWithType (animation).parameter);
	}

	/// <summary>
	/// The first value is the Animator state name read by IsAnimatorStage; the second is the
	/// trigger parameter to set.
	/// </summary>
	private static AnimatorDefine AnimatorDefineWithType(AnimatorType type)
	{
		switch (type) {
			case AnimatorType.Run:
				return new AnimatorDefine ("BottomRun", "run");
			case AnimatorType.Jump1:
				return new AnimatorDefine ("BottomJump1", "jump1");
			case AnimatorType.Jump2:
				return new AnimatorDefine ("BottomJump2", "jump2");
			case AnimatorType.Down1:
				return new AnimatorDefine ("BottomDown1", "down1");
			case AnimatorType.Knife:
				return new AnimatorDefine ("BottomKnife", "knife");
			case AnimatorType.Shuriken:
				return new AnimatorDefine ("BottomShuriken", "shuriken");
			case AnimatorType.die:
				return new AnimatorDefine ("BottomDie", "die");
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
		PlayAnimation (lastAnimation);
	}

	public void UpdateAnimation(string path)
	{
		Animator animator = GetComponent<Animator> ();
		// Enemy.Start chooses the path from the enemy type.
		animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController> (path);
	}
}
