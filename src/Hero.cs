/*
 * Drives the player character. Each frame Update reads the virtual stick and the A and B buttons,
 * turns the axes into a HeroDirector and acts on it through Move, Sit, Climb, Shuriken and Knife.
 * Those methods set the Rigidbody2D velocity and ask HeroTop and HeroBottom for matching
 * animations. The stage field is the shared state machine: collision and trigger callbacks fill
 * listGround and listTree, and use those counts to switch stage between Ground, Jump and Climb and
 * to restore gravity. FixedUpdate picks the fall animations and swaps HeroCheck's hit boxes by
 * stage, and HeroCheck's enemy list feeds the knife. Hit spends power levels first, then HeroInfo
 * health; in the NextLevel game stage input is ignored and the hero walks left until a new scene
 * loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Hero : MonoBehaviour {
    #region class define
    /// <summary>
    /// Movement state. While it is Jump, Move and Sit return at once, so stick input cannot change
    /// the hero's velocity in the air.
    /// </summary>
    public enum HeroStage
    {
        Ground = 0,
        Jump = 1,
        Climb = 2,
        Sit = 3
    }
    /// <summary>
    /// Climb stands for any upward input while a tree overlaps and the hero is not jumping; it
    /// takes the place of Up, UpLeft and UpRight.
    /// </summary>
    public enum HeroDirector
    {
        None = 0,
        Left = 1,
        Right = 2,
        Up = 3,
        Down = 4,
        UpLeft = 5,
        UpRight = 6,
        DownLeft = 7,
        DownRight = 8,
        Climb = 9
    }
    /// <summary>
    /// Power level. Its number plus one names the animation folder (Red uses Hero_1). Anything
    /// above Red throws larger shurikens of power 2, and each damaging hit takes away one level
    /// before health is touched.
    /// </summary>
    public enum HeroType
    {
        Red = 0,
        Green = 1,
        Yellow = 2
    }
    #endregion

    /// <summary>
    /// Set to the most recently started Hero in Start; Instance returns null until then.
    /// </summary>
    private static Hero _shareHeroScript = null;

    #region define object
    public HeroTop topBody;
    public HeroBottom bottomBody;

    /// <summary>
    /// Supplies the enemies currently inside the hero's hit box for the knife; FixedUpdate enables
    /// its normal or sitting box to match the stage.
    /// </summary>
    public HeroCheck heroCheckSC;

    /// <summary>
    /// Enabled by Hit when a hit costs health; it deactivates itself once its timer runs out.
    /// </summary>
    public GameObject hitAnimation;

    public AudioSource auKnife;
    public AudioSource auHit;
    public AudioSource auJump;
    #endregion

    private Rigidbody2D rigid2D;
    
    /// <summary>
    /// Ground and GroundDown objects touched while not rising. A non-empty list means the hero is
    /// standing, and the collision callbacks read its count to switch between Ground and Jump.
    /// </summary>
    private List<GameObject> listGround;
    /// <summary>
    /// Tree triggers currently overlapped. A non-empty list lets upward input climb and lets a fall
    /// catch onto the tree.
    /// </summary>
    private List<GameObject> listTree;
    /// <summary>
    /// Shurikens thrown by the hero that still exist. Shuriken refuses to throw while two are in
    /// the list, and destroyed ones drop out in FixedUpdate.
    /// </summary>
    private List<GameObject> listShuriken;
    /// <summary>
    /// Object of the latest collision, cleared on any collision exit; Down input uses it to drop
    /// through a GroundDown platform.
    /// </summary>
    private GameObject lastConect;
    /// <summary>
    /// Set while a jump windup waits, so a held up-stick starts only one Jump coroutine.
    /// </summary>
    private bool isWindup;
    
    public GameObject shurikenPos;
    /// <summary>
    /// Local spawn offsets for the throw point: index 0 for standing or jumping, 1 for sitting, 2
    /// for climbing, so at least three entries are needed.
    /// </summary>
    public Vector2[] listShurikenPos;

    //judgement variable
    public HeroStage stage = HeroStage.Jump;
    /// <summary>
    /// Written only through the Type property, which clamps the value and reloads the body
    /// animators.
    /// </summary>
    private HeroType type = HeroType.Red;

    //value variable
    private float speedX = 4 ;

    #region property & inital
    public static Hero Instance
    {
        get
        {
            return _shareHeroScript;
        }
    }

    void Start()
    {
        _shareHeroScript = this;
        
        //inital
        rigid2D = GetComponent<Rigidbody2D>();
        
        listGround = new List<GameObject>();
        listTree = new List<GameObject>();
        listShuriken = new List<GameObject>();
        // Goes through the Type setter so that UpdateType loads the Red animator controllers for
        // both body halves at start-up.
        Type = HeroType.Red;
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        // Level exit. Only while standing does the hero run left, at 2 units per second, toward a
        // point ScreenSize.x plus 2 units left of the camera's x; for example, camera x 10 and
        // ScreenSize.x 5 give a target x of 3. Returning here blocks all other input.
        if (GameStage.Type == GameStageType.NextLevel)
        {
            if (listGround.Count > 0)
            {
                Vector3 newVec = transform.position;
                newVec.x = Camera.main.transform.position.x - Common.ScreenSize.x - 2f;
                transform.position = Vector3.MoveTowards(transform.position, newVec, 2f * Time.deltaTime);

                // A scale x of 1 faces left, matching the sign rule in Move.
                transform.localScale = new Vector3(1f, 1f, 1f);
                topBody.Run();
                bottomBody.Run();

                // MoveTowards lands exactly on the target once it is within reach, so this exact
                // comparison does become true and the next scene loads.
                if (transform.position.x == newVec.x)
                {
                    SceneManager.LoadScene("GamePlay_2");
                }
            }
            return;
        }

        float x = CFInput.GetAxis("Horizontal");
        float y = CFInput.GetAxis("Vertical");

        //判斷方向鍵上下左右都是鬆開的狀態
        if (Mathf.Abs(x) < 0.1f) x = 0;
        if (Mathf.Abs(y) < 0.1f) y = 0;

        // Downward input outranks every other direction, and tree contact turns upward input into
        // Climb; see DirectionWithAxis.
        HeroDirector direction = DirectionWithAxis(x, y);

        //角色從任何狀態馬上站起來
        if (y >= 0 && this.stage == HeroStage.Sit)
        {
            // ForceIde keeps the top body from returning to the sit pose when an attack animation
            // ends.
            stage = HeroStage.Ground;
            topBody.ForceIde();
        }
        //角色停下來
        if (direction == HeroDirector.None)
        {
            Move(new Vector2(0, 0));
        }
        //角色往左
        if (direction == HeroDirector.Left)
        {
            Move(new Vector2(-speedX, 0));
        }
        //角色往右
        if (direction == HeroDirector.Right)
        {
            Move(new Vector2(speedX, 0));
        }
        //角色往上蹲
        if (direction == HeroDirector.Up)
        {
            // Straight jump. Sit zeroes the velocity and starts the 0.2 s windup, which launches
            // at 5.5 upward, or 7.7 if up is still held.
            Sit(true, new Vector2(0, 5.5f));
        }
        //角色往下蹲
        if (direction == HeroDirector.Down)
        {
            // Down has three meanings: descend a tree while climbing, drop through a GroundDown
            // platform while standing on one, or otherwise crouch.
            if (this.stage == HeroStage.Climb) {                
                Move(new Vector2(0, -speedX));
            }else if (stage != HeroStage.Jump && lastConect != null && lastConect.tag == "GroundDown"){
                // Moving the platform's collider 100 units down takes it out from under the hero
                // for 0.2 s; after that, ResetBox restores the saved offset.
                BoxCollider2D box2D = lastConect.GetComponent<BoxCollider2D>();
                Vector2 offset = box2D.offset;
                box2D.offset = new Vector2(0, -100);
                
                // Move must run before stage becomes Jump, because Move ignores calls in the Jump
                // stage. Passing false skips the run animation, since the jump pose follows.
                Move(new Vector2(0, -speedX), false);                
                StartCoroutine(ResetBox(0.2f, box2D, offset));
                stage = HeroStage.Jump;
                topBody.ForceIde();
                AnimationJump1();
            }else{
                Sit(false, new Vector2(0, 0));
            }
        }
        //角色往右上蹲
        if (direction == HeroDirector.UpRight)
        {
            // Diagonal jump: the same windup as a straight jump, with 2.5 of sideways speed.
            Sit(true, new Vector2(2.5f, 5.5f));
        }
        //角色往左上蹲
        if (direction == HeroDirector.UpLeft)
        {
            Sit(true, new Vector2(-2.5f, 5.5f));
        }
        //角色往右下蹲
        if (direction == HeroDirector.DownRight)
        {
        }
        //角色往左下蹲
        if (direction == HeroDirector.DownLeft)
        {
        }
        //角色往爬
        if (direction == HeroDirector.Climb)
        {
            // Climbs up at speedX; Climb also turns gravity off so this speed holds.
            Climb(new Vector2(0, speedX));
        }

        // Move already turns the hero while it moves. This turns a hero whose horizontal velocity
        // is zero, such as one crouching, hanging on a tree or falling straight down; x > 0 gives
        // scale -1, which faces right.
        if (this.rigid2D.velocity.x == 0)
        {
            if (x > 0)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else if (x < 0)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }

        // A throws a shuriken aimed by the current axes; B swings the knife.
        if (CFInput.GetButtonDown("A"))
        {
            this.Shuriken(x, y);
        }
        if (CFInput.GetButtonDown("B"))
        {
            this.Knife();
        }
    }

    void FixedUpdate()
    {
        // Drops one destroyed shuriken per call. With at most two in flight, one physics step per
        // destroyed shuriken clears the list.
        listShuriken.Remove(listShuriken.Find(go => go == null));
        //判斷角色速度，決定下墜動畫
        if (stage == HeroStage.Jump)
        {
            // Only a fall picks these animations: a straight drop shows Down1 with the Jump1 top,
            // and a sideways fall shows Down2.
            if (rigid2D.velocity.y < 0)
            {
                if(rigid2D.velocity.x == 0)
                {
                    this.bottomBody.Down1();
                    this.topBody.Jump1();
                }
                else
                {
                    this.bottomBody.Down2();
                }

                // Falling faster than 2 units per second while overlapping a tree grabs the tree
                // and stops the fall.
                if (rigid2D.velocity.y < -2 && listTree.Count > 0) 
                {
                    Climb(new Vector2(0, 0));
                }
            }
        }
        //依照身體動作，決定檢測框
        if (stage == HeroStage.Sit)
        {
            // Exactly one of HeroCheck's boxes is enabled, chosen by stage, so the knife's reach
            // follows the pose.
            heroCheckSC.normalBox.enabled = false;
            heroCheckSC.sitBox.enabled = true;
        }
        else
        {
            heroCheckSC.normalBox.enabled = true;
            heroCheckSC.sitBox.enabled = false;
        }
    }

    /// <summary>
    /// Ignored in the air. Otherwise it stops the hero and holds the sit pose. With jump set it
    /// also starts the Jump coroutine; Update calls this every frame while up is held, and isWindup
    /// blocks repeat starts until launch.
    /// </summary>
    private void Sit(bool jump, Vector2 speed)
    {
        if (stage == HeroStage.Jump)
            return;
        this.stage = HeroStage.Sit;
        this.topBody.Sit();
        this.bottomBody.Sit();
        this.rigid2D.velocity = new Vector2(0, 0);
        if (jump && !isWindup)
        {
            isWindup = true;
            StartCoroutine(Jump(speed));
        }
    }

    /// <summary>
    /// Enters the tree state with gravity off, so the given velocity is kept. Gravity returns to 1
    /// on landing or on leaving the last tree, and a zero speed makes the hero hang in place.
    /// </summary>
    private void Climb(Vector2 speed)
    {
        stage = HeroStage.Climb;
        rigid2D.gravityScale = 0f;
        rigid2D.velocity = speed;
        this.topBody.Climb();
        this.bottomBody.Climb();
    }

    /// <summary>
    /// Sets the velocity for ground and tree movement and picks idle or moving animations for the
    /// current stage; calls during a jump are ignored. On a tree the sideways part is cut to three
    /// quarters, so 4 becomes 3. Facing follows the sign of speed.x: 4 gives scale -1 and -4 gives
    /// scale 1.
    /// </summary>
    private void Move(Vector2 speed, bool animation = true)
    {
        if (this.stage == HeroStage.Jump)
            return;
        if (this.stage == HeroStage.Climb)
        {
            speed.x *= 0.75f;
        }
        if (animation)
        {
            if (this.stage == HeroStage.Climb)
            {
                if (speed == Vector2.zero)
                {
                    this.topBody.ClimbIde();
                    this.bottomBody.ClimbIde();
                }
                else
                {
                    this.topBody.Climb();
                    this.bottomBody.Climb();
                }
            }
            else
            {
                if (speed == Vector2.zero)
                {
                    this.topBody.Ide();
                    this.bottomBody.Ide();
                }
                else
                {
                    this.topBody.Run();
                    this.bottomBody.Run();
                }
            }
        }
        this.rigid2D.velocity = speed;
        if (speed.x != 0)
        {
            this.transform.localScale = new Vector3(-speed.x / Mathf.Abs(speed.x), 1, 1);
        }
    }

    /// <summary>
    /// Launches after a 0.2 s crouch. The stage becomes Jump even if the hero has left the crouch
    /// in the meantime. If up is still held at launch, the vertical speed is multiplied by 1.4, so
    /// 5.5 becomes 7.7. A zero sideways speed picks the Jump1 animations; any other picks Jump2.
    /// </summary>
    private IEnumerator Jump(Vector2 speed)
    {
        yield return new WaitForSeconds(0.2f);
        isWindup = false;
        auJump.Play();
        stage = HeroStage.Jump;
        this.topBody.ForceIde();
        if(speed.x == 0f)
        {
            AnimationJump1();
        }
        else
        {
            AnimationJump2();
        }
        float y = CFInput.GetAxis("Vertical");
        if (Mathf.Abs(y) < 0.1f) y = 0;
        if (y > 0f) speed.y *= 1.4f;
        rigid2D.velocity = speed;
    }

    /// <summary>
    /// Puts the platform collider back at its saved offset once the drop-through delay has passed.
    /// </summary>
    private IEnumerator ResetBox(float delay,BoxCollider2D box2D,Vector2 offset)
    {
        yield return new WaitForSeconds(delay);
        box2D.offset = offset;
    }

    private void AnimationJump1()
    {
        topBody.Jump1();
        bottomBody.Jump1();
    }

    private void AnimationJump2()
    {
        topBody.Jump2();
        bottomBody.Jump2();
    }

    /// <summary>
    /// Skipped while an attack animation still plays. Otherwise it picks the climbing, sitting or
    /// standing swing and then, after a very short wait, deals 3 damage to every enemy in
    /// HeroCheck's list.
    /// </summary>
    private void Knife()
    {
        if (topBody.IsAttack) return;
        auKnife.Play();
        if (stage == HeroStage.Climb)
        {
            topBody.ClimbKnife();
        }else if (stage == HeroStage.Sit)
        {
            topBody.SitKnife();
        }
        else
        {
            topBody.Knife();            
        }
        StartCoroutine(CheckKnifeEnemy(0.0001f));
    }

    /// <summary>
    /// Reads HeroCheck's list after the wait. Destroyed entries compare equal to null and are
    /// skipped, and objects without an Enemy component are passed over.
    /// </summary>
    private IEnumerator CheckKnifeEnemy(float delay)
    {
        yield return new WaitForSeconds(delay);
        List<GameObject> listEnemy = heroCheckSC.listEnemyConnect;
        foreach(GameObject go in listEnemy)
        {
            if (go == null) continue;
            Enemy enemy = go.GetComponent<Enemy>();
            if (enemy)
            {
                enemy.Hit(3, Vector2.zero, false);
            }
        }
    }

    /// <summary>
    /// At most two shurikens fly at once. The spawn point moves to the offset for the current
    /// stage, and its world position, pulled to z -2, places the new shuriken. A base velocity of
    /// 5.5 to the left is rotated by ShurikenAngle. Red throws a shuriken of scale 0.6 and power 1;
    /// Green and Yellow throw a full-size one of power 2.
    /// </summary>
    private void Shuriken(float x, float y)
    {
        if (listShuriken.Count >= 2) return;
        Vector2 pos = this.listShurikenPos[0];
        float angle = ShurikenAngle(x, y);
        Vector2 speed = new Vector2(-5.5f, 0);

        if (stage == HeroStage.Climb)
        {
            pos = this.listShurikenPos[2];
            topBody.ClimbShuriken();                
        }
        else if (stage == HeroStage.Sit)
        {
            pos = this.listShurikenPos[1];
            topBody.SitShuriken();                
        }
        else
        {
            pos = this.listShurikenPos[0];
            topBody.Shuriken();                
        }
        shurikenPos.transform.localPosition = pos;
        GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/Shuriken"));
        Vector3 newVec = shurikenPos.transform.position;
        newVec.z = -2;
        go.transform.position = newVec;
        Shuriken shuriken = go.GetComponent<Shuriken>();
        int power = 1;
        float scale = 0.6f;
        if(type != HeroType.Red)
        {
            power = 2;
            scale = 1f;
        }
        go.transform.localScale = new Vector3(scale, scale, scale);
        shuriken.StartFly(Common.RotateDegrees(speed, angle));
        shuriken.IsEnemy = false;
        shuriken.Power = power;
        shuriken.PlaySound();
        listShuriken.Add(go);
    }

    #region function
    /// <summary>
    /// Order matters. Any downward input returns Down before anything else; next, upward input
    /// becomes Climb when a tree overlaps and the hero is not jumping. Update has already zeroed
    /// axes below 0.1, so exact comparisons with 0 work.
    /// </summary>
    private HeroDirector DirectionWithAxis(float x, float y)
    {
        if (y < 0f)
        {
            return HeroDirector.Down;
        }
        if (stage != HeroStage.Jump && listTree.Count > 0 && y > 0f)
        {
            return HeroDirector.Climb;
        }
        if (x == 0f && y == 0f) return HeroDirector.None;
        if (x > 0f && y == 0f) return HeroDirector.Right;
        if (x < 0f && y == 0f) return HeroDirector.Left;
        if (x == 0f && y > 0f) return HeroDirector.Up;
        if (x > 0f && y > 0f) return HeroDirector.UpRight;
        if (x > 0f && y < 0f) return HeroDirector.DownRight;
        if (x < 0f && y > 0f) return HeroDirector.UpLeft;
        if (x < 0f && y < 0f) return HeroDirector.DownLeft;
        return HeroDirector.None;
    }

    /// <summary>
    /// Angle in degrees applied to a base vector pointing left. A scale x above 0 faces left, so 0
    /// keeps the throw to the left and 180 turns it right. Sitting, or having no vertical input,
    /// throws along the facing; otherwise only the stick decides, so up with right gives -135 and
    /// up alone gives -90.
    /// </summary>
    private float ShurikenAngle(float x, float y)
    {
        float direction = this.transform.localScale.x;
        if (this.stage == HeroStage.Sit)
        {
            return direction > 0 ? 0 : 180;
        }
        if(y == 0f)
        {
            return direction > 0 ? 0 : 180;
        }
        if (x == 0f)
        {
            return y > 0 ? -90 : 90;
        }
        if (x > 0f)
        {
            return y > 0 ? -135 : 135;
        }
        return y > 0 ? -45 : 45;
    }
    #endregion

    #region type change
    /// <summary>
    /// Loads the controllers for the current level from Resources: Yellow, with value 2, gives
    /// Animation/Hero_3/Top and Animation/Hero_3/Bottom.
    /// </summary>
    private void UpdateType()
    {
        string path = "Animation/Hero_";
        path += (int)type + 1;
        this.topBody.UpdateAnimation(path + "/Top");
        this.bottomBody.UpdateAnimation(path + "/Bottom");
    }
    /// <summary>
    /// Ignored during invulnerability after losing health. Being mid-attack absorbs one point and
    /// spawns a star at the hit point just in front of the hero, so a power 1 hit during a swing
    /// does nothing more. Any remaining damage first lowers the level. At Red it costs one health,
    /// which ends the game at 0 or else starts 2 s of invulnerability with the hit overlay.
    /// </summary>
    public void Hit(int power, Vector3 position)
    {
        if (HeroInfo.IsReborn) return;

        if (topBody.IsAttack)
        {
            power--;
            GameObject go = Instantiate(Resources.Load<GameObject>("Prefab/Star"));
            position.z = transform.position.z - 0.1f;
            go.transform.position = position;
        }

        if (power > 0)
        {
            auHit.Play();
            if(Type > HeroType.Red)
            {
               Type -= 1;
            }
            else
            {
                HeroInfo.Heath--;
                if(HeroInfo.Heath == 0)
                {
                    GamePlayControl.Instance.ShowGameOver();
                }else
                {
                    HeroInfo.IsReborn = true;
                    StartCoroutine(Reborn(2f));
                    hitAnimation.SetActive(true);
                    hitAnimation.GetComponent<HitAnimation>().Show();
                }
            }
        }
    }

    /// <summary>
    /// Ends the invulnerability window after the delay.
    /// </summary>
    private IEnumerator Reborn(float delay)
    {
        yield return new WaitForSeconds(delay);
        HeroInfo.IsReborn = false;
    }

    public HeroType Type
    {
        get
        {
            return this.type;
        }
        set
        {
            // Clamped to the range Red to Yellow, so PowerUp at Yellow keeps Yellow. UpdateType
            // runs on every set, even when the value does not change.
            type = (HeroType)Mathf.Min(Mathf.Max((int)value, (int)HeroType.Red), (int)HeroType.Yellow);
            UpdateType();
        }
    }
    public void PowerUp()
    {
        Type += 1;
    }
    #endregion

    #region collision
    /// <summary>
    /// Ground contacts count only when the hero is not rising (vertical speed below 0.1), so
    /// touching a platform on the way up does not land the hero.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            if (this.rigid2D.velocity.y < 0.1f)
            {
                listGround.Add(coll.gameObject);
            }
        }

        if (coll.gameObject.tag == "GroundDown")
        {
            if (this.rigid2D.velocity.y < 0.1f)
            {
                listGround.Add(coll.gameObject);
            }
        }

        if (coll.gameObject.tag == "ObsHero")
        {
            // Blocking obstacles cancel sideways speed but keep vertical speed.
            rigid2D.velocity = new Vector2(0, rigid2D.velocity.y);
        }

        lastConect = coll.gameObject;

        // Any contact while grounded resets stage and gravity. The first landing in Start starts
        // the game.
        if (listGround.Count > 0)
        {
            if(GameStage.Type == GameStageType.Start)
            {
                //start game
                GameStage.Type = GameStageType.Play;
                Camera.main.GetComponent<MainCamera>().ChangeSound();
                GamePlayControl.Instance.StartGame();
            }
            stage = HeroStage.Ground;
            rigid2D.gravityScale = 1f;
        }
    }

    /// <summary>
    /// Any exit clears lastConect, even the exit of a different object. Losing the last ground
    /// while standing either grabs an overlapping tree or starts a fall at 2 units per second
    /// downward with the Jump1 pose.
    /// </summary>
    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            listGround.Remove(coll.gameObject);
        }

        if (coll.gameObject.tag == "GroundDown")
        {
            listGround.Remove(coll.gameObject);
        }
        lastConect = null;
        if (listGround.Count == 0 && stage == HeroStage.Ground)
        {
            if (listTree.Count > 0)
            {
                Climb(new Vector2(0, 0));
            }
            else
            {
                stage = HeroStage.Jump;
                rigid2D.gravityScale = 1f;
                rigid2D.velocity = new Vector2(0, -speedX / 2);
                AnimationJump1();
            }
        }
    }

    /// <summary>
    /// Trees are triggers, so they are tracked here rather than through the collision callbacks.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Tree")
        {
            listTree.Add(coll.gameObject);
        }
    }

    /// <summary>
    /// Leaving the last tree while climbing lets go with gravity back on. Holding up gives a hop at
    /// 4 units per second upward; otherwise the hero falls at 2 downward.
    /// </summary>
    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Tree")
        {
            listTree.Remove(coll.gameObject);
            if (listTree.Count == 0 && stage == HeroStage.Climb)
            {
                stage = HeroStage.Jump;
                rigid2D.gravityScale = 1f;
                float y = CFInput.GetAxis("Vertical");
                if (Mathf.Abs(y) < 0.1f) y = 0;
                if(y > 0)
                {
                    rigid2D.velocity = new Vector2(0, 4f);
                }
                else
                {                    
                    rigid2D.velocity = new Vector2(0, -speedX / 2);
                }
                AnimationJump1();
            }
        }
    }
    #endregion
}
