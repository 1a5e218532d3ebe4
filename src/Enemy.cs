/*
 * Runs one spawned enemy or boss. Start reads the type set beforehand and uses it to pick
 * animations, a spawn point and a launch velocity. FixedUpdate handles the ground walk, timed
 * jumps, timed shuriken throws and off-screen culling, and the collision callbacks move the enemy
 * between the Jump and Ground stages. Touching the player can start a knife attack; its coroutines
 * damage the hero and then repeat or end the swing. The isAttack, isShuriken and isDie flags keep
 * a knife swing and a throw from starting over each other and stop all action after death, when
 * score and kill counts are updated before the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
	public enum EnemyType
	{
		Blue,
		Red,
		Black,
		Boss1,
		Boss2
	}

	public enum ItemReward
	{
		None,
		PowerUp,
		While,
		Red1
	}

	public enum EnemyStage
	{
		Ground,
		Jump
	}

	private float speedX = 3.0f;
	/// <summary>
	/// Hit points. The Type setter raises this to 2 for Boss1 and 4 for Boss2, and each Hit call
	/// removes one.
	/// </summary>
	private int heath = 1;

	private Transform heroTransform;
	public EnemyTop topBody;
	public EnemyBottom bottomBody;

	public GameObject shurikenPos;

	public BoxCollider2D boxCollect2D;

	private ItemReward itemReward;
	private EnemyType type;

	private EnemyStage stage;

	private Rigidbody2D rigid2D;
	private bool isAttack;
	private bool isShuriken;
	private bool isConnectHero;
	private bool isBig;

	private bool isDie;
	private float timeCountJump = 0.0f;
	private float timeNextJump = 0.0f;

	private float timeCountShuriken = 0.0f;
	private float timeNextShuriken = 0.0f;

	void Start()
	{
		// This must be set before RandomPosition runs, because RandomPosition reads the hero's
		// height.
		heroTransform = Hero.Instance.transform;
		topBody.UpdateAnimation (PathEnemy () + "/Top");
		bottomBody.UpdateAnimation (PathEnemy () + "/Bottom");
		RandomPosition ();
		rigid2D = GetComponent<Rigidbody2D> ();

		// RandomPosition gives scale 1 to an enemy spawned right of the camera, so its x velocity
		// is negative: a non-boss there moves left at 2 to 3 units per second.
		if (!IsBoss)
			rigid2D.velocity = new Vector2 (-transform.localScale.x * Random.Range (2.0f, 3.0f), -3.0f);
		else
			rigid2D.velocity = new Vector2 (-transform.localScale.x * Random.Range (4.0f, 6.0f), -3.0f);
		if (type != EnemyType.Blue) {
			rigid2D.gravityScale = 1.5f;
			speedX = 4.0f;
		}

		stage = EnemyStage.Jump;
		timeNextJump = Random.Range (1.0f, 5.0f);
		timeNextShuriken = Random.Range (1.0f, 3.0f);

		// Only Red and Black can be big, at even odds. Big enemies throw the larger shuriken with
		// power 2.
		if (type == EnemyType.Red || type == EnemyType.Black)
			isBig = Random.Range (0, 2) == 0;
		else
			isBig = false;

		// A big non-boss has a 10 percent chance to carry a PowerUp, which the IsDie setter
		// spawns.
		if (!IsBoss && isBig) {
			itemReward = ItemReward.None;
			if (Random.Range (0.0f, 100.0f) < 10) {
				itemReward = ItemReward.PowerUp;
			}
		}
	}

	void FixedUpdate()
	{
		if (isDie)
			return;
		// Moving to the next level kills every living enemy through the IsDie setter.
		if(GameStage.Type == GameStageType.NextLevel){
			IsDie = true;
		}
		// Jump
		if (stage == EnemyStage.Ground) {
			if (!IsBoss) {
				Move (new Vector2 (-transform.localScale.x * speedX, -1.0f), true);
				timeCountJump += Time.deltaTime;
				if (timeCountJump > timeNextJump) {
					timeCountJump = 0.0f;
					timeNextJump = Random.Range (1.0f, 5.0f);
					// Blue jumps 4 or 5.5 high and other types 5 or 6.5, at even odds. The x speed
					// of 2 is in the walking direction.
					float jumpY = (type == EnemyType.Blue) ? 4.0f : 5.0f;
					Jump (new Vector2 (transform.localScale.x * -2.0f,
                        jumpY + Random.Range (0, 2) * 1.5f)
					);
				}
			}
		}

		// A boss that has lost its sideways speed while falling plays its Down1 leg animation.
		if (IsBoss && stage == EnemyStage.Jump) {
			if (rigid2D.velocity.x == 0.0f) {
				if (rigid2D.velocity.y < 0.0f) {
					bottomBody.Down1 ();
				}
			}
		}

		// Shuriken
		timeCountShuriken += Time.deltaTime;
		// The first throw comes 1 to 3 s after spawn and later ones every 2 to 5 s. The timer
		// resets even when Shuriken skips the throw because the enemy is busy.
		if (timeCountShuriken > timeNextShuriken) {
			timeCountShuriken = 0.0f;
			timeNextShuriken = Random.Range (2.0f, 5.0f);
			Shuriken ();
		}

		// Outside the screen
		Vector2 position = transform.position;
		Vector2 posCamera = Camera.main.transform.position;
		// Culling allows one unit of margin past the screen size and has no upper bound, so
		// enemies spawned above the view can fall in.
		if (position.x < posCamera.x - (Common.ScreenSize.x + 1.0f)) {
			OutScreen ();
		}
		if (position.x > posCamera.x + (Common.ScreenSize.x + 1.0f)) {
			OutScreen ();
		}
		if (position.y < posCamera.y - (Common.ScreenSize.y + 1.0f)) {
			OutScreen ();
		}
    }

    private void OutScreen(){
		// A living boss is moved back into view instead of being destroyed.
		if (IsBoss && !IsDie)
			RandomPosition ();
		else
			Destroy (gameObject);
	}

	private void Move(Vector2 speed, bool animation = true)
	{
		// Walking is ignored while knifing or airborne; only a landing in OnCollisionEnter2D
		// returns the enemy to Ground.
		if (isAttack || stage == EnemyStage.Jump)
			return;
		if (animation) {
			topBody.Run ();
			bottomBody.Run ();
		}
        rigid2D.velocity = speed;
		// Facing takes the opposite sign of the horizontal speed: a speed.x of -3 gives scale x 1.
		if (speed.x != 0)
            transform.localScale = new Vector3 (-speed.x / Mathf.Abs (speed.x), 1, 1);
	}

	private void Jump(Vector2 speed)
	{
        stage = EnemyStage.Jump;
		// Non-bosses always jump with nonzero x, so Jump2 plays only for a boss jumping straight
		// up.
		if (speed.x != 0)
			AnimationJump1 ();
		else
			AnimationJump2 ();
		rigid2D.velocity = speed;
	}

	private void AnimationJump1()
	{
        topBody.Jump1 ();
		bottomBody.Jump1 ();
	}

	private void AnimationJump2()
	{
        topBody.Jump2 ();
		bottomBody.Jump2 ();
	}

	private void Knife()
	{
		if (isDie)
			return;
		if (isShuriken)
			return;

		// isAttack blocks Move and Shuriken until ResetKnife clears it.
		isAttack = true;
		topBody.Knife ();
		bottomBody.Knife ();
		// Damage lands 0.4 s into the swing, and the swing ends or repeats at 0.8 s. Each step
		// checks contact with the hero at that moment.
		StartCoroutine (CheckKnife (0.4f));
		StartCoroutine (ResetKnife (0.8f));
	}

	private IEnumerator CheckKnife(float delay)
	{
		yield return new WaitForSeconds (delay);
        if (isConnectHero && !isDie)
        {
			Hero.Instance.Hit (1, (transform.position + heroTransform.position) / 2.0f);
		}
	}

	private IEnumerator ResetKnife(float delay)
	{
		yield return new WaitForSeconds (delay);
        if(!isDie){
            // While the enemy still touches the hero, there is a 60 percent chance to chain
            // another swing, and isAttack stays set.
            if (isConnectHero && RandomKnife())
            {
				Knife ();
			} else {
				isAttack = false;
				topBody.Unfire ();
				bottomBody.Unfire ();
			}
		}
	}

	private void Shuriken()
	{
        if (isDie || isShuriken || isAttack)
			return;

		isShuriken = true;
		topBody.Shuriken ();
		bottomBody.Shuriken ();
		// This keeps run and jump triggers on the top half from cutting off the throw until
		// ResetShuriken clears it.
		topBody.IsAttack = true;

		// Rotate
		Vector2 arrow = new Vector2 (5.0f, 0);
		Vector3 sub = heroTransform.position - shurikenPos.transform.position;
		float degree = Mathf.Atan2 (sub.y, sub.x) * Mathf.Rad2Deg;
		// The int cast truncates toward zero, so 80 degrees becomes 45 and -100 becomes -90.
		degree = (int)(degree / 45) * 45; // round 45 degree
		if (IsBoss) {
			// A boss throws flat at 6 units in the direction it faces; scale x below zero means it
			// moves right, so the speed is +6.
			arrow = new Vector2(transform.localScale.x < 0 ? 6.0f : -6.0f, 0);
			degree = 0;
		}
		else if (heroTransform.position.x < shurikenPos.transform.position.x) {
			arrow = new Vector2 (-5.0f, 0);
			sub = shurikenPos.transform.position - heroTransform.position;
			degree = Mathf.Atan2 (sub.y, sub.x) * Mathf.Rad2Deg;
			degree = (int)(degree / 45) * 45; // round 45 degree
		}

		string prefabPath = "Shuriken";
		if (isBig)
			prefabPath = "EShurikenBig";

		GameObject gShuriken = Instantiate (Resources.Load<GameObject> ("Prefab/" + prefabPath));
		Vector3 position = shurikenPos.transform.position;
		position.z = -2;
		gShuriken.transform.position = position;
		gShuriken.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		Shuriken script = gShuriken.GetComponent<Shuriken> ();

		script.StartFly (Common.RotateDegrees(arrow, degree));
		script.IsEnemy = true;
		if (IsBoss) {
			script.Power = 3;
			script.BossShuriken ();
		} else {
			script.Power = isBig ? 2 : 1;
		}
        StartCoroutine (ResetShuriken (0.3f));
	}

	private IEnumerator ResetShuriken(float delay){
		yield return new WaitForSeconds (delay);
		isShuriken = false;
		topBody.IsAttack = false;
	}

	private void RandomPosition()
	{
		Vector3 posCamera = Camera.main.transform.position;
		Vector3 position = transform.position;
		Vector3 posHero = heroTransform.position;

		// When the hero is above 1.5, enemies spawn from half a screen above the camera upward;
		// otherwise from half a screen below.
		if (posHero.y > 1.5f) {
			position.y = Random.Range (posCamera.y + 0.5f * Common.ScreenSize.y, posCamera.y + 2.0f * Common.ScreenSize.y);
		} else {
			position.y = Random.Range (posCamera.y - 0.5f * Common.ScreenSize.y, posCamera.y + 2.0f * Common.ScreenSize.y);
		}
		// A spawn above the top edge may drop in anywhere across the view; a lower one enters from
		// 0.2 beyond the left or right edge.
		if (position.y > posCamera.y + Common.ScreenSize.y) {
			position.x = Random.Range (posCamera.x - Common.ScreenSize.x, posCamera.x + Common.ScreenSize.x);
		} else {
			int side = Random.Range(0, 2);
			if(side == 0){
				position.x = posCamera.x + (Common.ScreenSize.x + 0.2f);
			}
			else{
				position.x = posCamera.x - (Common.ScreenSize.x + 0.2f);
			}
		}
		transform.position = position;
		// Facing is set toward the camera centre so that Start's velocity carries the enemy
		// inward.
		transform.localScale = new Vector3 (position.x > posCamera.x ? 1 : -1, 1, 1);
		Vector3 pos = transform.localPosition;
		pos.z = 0;
		transform.localPosition = pos;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
        if (coll.gameObject.tag == "Ground" || coll.gameObject.tag == "GroundDown") {
			// Only a landing or near-still contact counts; touching ground while rising fast is
			// ignored.
			if (rigid2D.velocity.y < 0.1f) {
				if (IsBoss) {
					// This local speedX hides the field. Of six outcomes, one jumps left at 4, one
					// jumps right at 4, and four jump straight up facing the hero. A boss never
					// enters the Ground stage, so it bounces on every landing.
					int i = Random.Range(0, 6);
					float speedX = (i == 0) ? -4 : (i == 1) ? 4 : 0;
					if (speedX != 0)
						transform.localScale = new Vector3 (-speedX / Mathf.Abs (speedX), 1, 1);
					else
						transform.localScale = new Vector3 ((heroTransform.position.x > transform.position.x) ? -1 : 1, 1, 1);
					Jump (new Vector2 (speedX, 6.0f));
				} else {
					stage = EnemyStage.Ground;
					float dt = heroTransform.position.x - transform.position.x;
					// The product is positive when the enemy walks away from the hero (scale 1
					// walks left); in that case it turns around one time in five.
					if (dt * transform.localScale.x > 0) {
						if (Random.Range (0, 5) < 1)
							transform.localScale = new Vector3 (-transform.localScale.x, 1, 1);
					}
				}
			}
		}
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        // Walking off a GroundDown platform puts a non-boss back into the Jump stage with a
        // downward push, so Move stops steering it until it lands.
        if (coll.gameObject.tag == "GroundDown" && !IsBoss)
        {
            stage = EnemyStage.Jump;
            rigid2D.velocity = new Vector2(rigid2D.velocity.x, -2.0f);
        }
    }

	void OnTriggerEnter2D(Collider2D coll)
	{
		// Bosses never use the knife.
		if (!IsBoss && coll.gameObject.tag == "Player") {
			isConnectHero = true;
			if (!isAttack && RandomKnife ()) {
				if (stage == EnemyStage.Ground)
					rigid2D.velocity = new Vector2 (0.0f, rigid2D.velocity.y);
				Knife ();
			}
		}
		// After death the collider is a trigger, so the body falls through the ground, and scoring
		// happens when it touches ground.
		if (coll.gameObject.tag == "Ground" && isDie) {
			BeforeDie ();
		}
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Player") {
			isConnectHero = false;
		}
	}

	/// <summary>
	/// Range(0, 5) yields 0 to 4, so this returns true 3 times in 5.
	/// </summary>
	private bool RandomKnife()
	{
		return Random.Range (0, 5) > 1;
	}

	public EnemyType Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
			// Type must be set before any hit; other types keep 1 hit point.
			if (type == EnemyType.Boss1)
				heath = 2;
			if (type == EnemyType.Boss2)
				heath = 4;

		}
	}

	private string PathEnemy(){
		string Path = "Animation/Enemy_";
		// Types Blue to Boss2 map to suffixes 1 to 5, so Red's top half loads
		// Animation/Enemy_2/Top.
		switch (Type) {
			case EnemyType.Blue:
				Path += "1";
				break;
            case EnemyType.Red:
                Path += "2";
				break;
            case EnemyType.Black:
                Path += "3";
				break;
            case EnemyType.Boss1:
                Path += "4";
				break;
            case EnemyType.Boss2:
                Path += "5";
				break;
		}
		return Path;
	}

	public bool IsDie {
		get {
			return isDie;
		}
		set {
			isDie = value;
			if (isDie) {
				GetComponent<AudioSource> ().Play ();
				boxCollect2D.isTrigger = true;
				if (itemReward != ItemReward.None)
					AddPowerUp ();

				// Vertical speed is forced downward, so an enemy killed mid-jump falls at the
				// speed it was rising.
				float dieSpeedY = rigid2D.velocity.y;
				if (dieSpeedY > 0)
					dieSpeedY = -dieSpeedY;
                rigid2D.velocity = new Vector2 (0.0f, dieSpeedY);
				// A grounded enemy is scored at once; an airborne one flips upside down and is
				// scored when it lands.
				if (stage == EnemyStage.Ground) {
					BeforeDie ();
				} else {
					transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 180));	//Rotate
					topBody.Die ();
					bottomBody.Die ();
				}
			}
		}
	}
	private void BeforeDie()
	{
		if (type == EnemyType.Boss2) {
			HeroInfo.Score += 1000;
			if (HeroInfo.Level == 1)
				GameStage.Type = GameStageType.NextLevel;
		}
		if (type == EnemyType.Boss1) {
			HeroInfo.Score += 500;
		}
		if (type == EnemyType.Black) {
			HeroInfo.Score += 200;
		}
		if (type == EnemyType.Red) {
			HeroInfo.Score += 100;
		}
		if (type == EnemyType.Blue) {
			HeroInfo.Score += 50;
		}

		transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		rigid2D.velocity = new Vector2 (0.0f, 0.0f);
		// A kinematic body stays still for the 2 s before Remove destroys the object.
		rigid2D.isKinematic = true;
		topBody.Remove ();
		bottomBody.gameObject.SetActive (false);

		// Kills are counted only while no boss is active. A boss is queued when the counter
		// reaches 50 or any multiple of 16; from Init's value of 1, that is after 15 counted
		// kills.
		if (!EnemyInfo.IsBoss) {
			EnemyInfo.KillNumber ++;

			if (EnemyInfo.KillNumber == 50 || EnemyInfo.KillNumber % 16 == 0) {
				EnemyInfo.AddBoss = true;
			}
		}

		// Clearing this lets EnemyGroup resume spawning.
		if (IsBoss) {
			EnemyInfo.IsBoss = false;
		}
		StartCoroutine (Remove (2.0f));
	}

	private void AddPowerUp(){
		// A static flag allows only one PowerUp on screen. It appears at a random point in the
		// middle and upper part of the view, not where the enemy died.
		if(!PowerUp.isShowPowerUp){
			GameObject go = Instantiate (Resources.Load<GameObject> ("Prefab/PowerUp"));
			Vector3 pos = transform.position;
			Vector2 posCamera = Camera.main.transform.position;
			pos.x = Random.Range (posCamera.x - 0.7f * Common.ScreenSize.x, posCamera.x + 0.7f * Common.ScreenSize.x);
			pos.y = Random.Range (posCamera.y - 0.2f * Common.ScreenSize.y, posCamera.y + 0.7f * Common.ScreenSize.y);
			go.transform.position = pos;
			PowerUp.isShowPowerUp = true;
		}
	}

	private IEnumerator Remove(float delay) {
		yield return new WaitForSeconds (delay);
		Destroy(gameObject);
	}

	public void Hit(int power, Vector3 position, bool showStar = false) {
		if (isDie)
			return;
        // Each call removes one point, whatever power is passed.
        heath -- ;

        if (heath <= 0)
		{
			IsDie = true;
		}
	}

	private bool IsBoss {
		get {
			return type == EnemyType.Boss1 || type == EnemyType.Boss2;
		}
	}
}
