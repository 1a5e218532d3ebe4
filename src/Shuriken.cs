/*
 * A projectile given a fixed velocity by StartFly, destroyed when it leaves the camera's visible
 * area or touches Ground. IsEnemy decides whom it hurts: hero shots damage enemies that are not
 * dead, and enemy shots damage the hero unless HeroInfo.IsReborn. Power is passed as damage and
 * also picks behavior: power 1 hero shots vanish on their first hit while others pass on, and
 * power 2 enemy shots spawn an explosion on the player.
 */
using UnityEngine;

public class Shuriken : MonoBehaviour
{
    bool isEnemy;

    int power;
	// Use this for initialization
	void Start ()
    {
	
	}

    void Update()
    {
        var pos = (Vector2)transform.position;
        var camPos = (Vector2)Camera.main.transform.position;
        // The bounds lie one half-width and half-height from the camera centre, which is exactly
        // the visible orthographic area.
        if (pos.x < camPos.x - Common.ScreenSize.x)
        {
            GameObject.Destroy(gameObject);
            return;
        }
        if (pos.x > camPos.x + Common.ScreenSize.x)
        {
            GameObject.Destroy(gameObject);
            return;
        }
        if (pos.y < camPos.y - Common.ScreenSize.y)
        {
            GameObject.Destroy(gameObject);
            return;
        }
        if (pos.y > camPos.y + Common.ScreenSize.y)
        {
            GameObject.Destroy(gameObject);
            return;
        }
    }

    public void StartFly(Vector2 speed)
    {
        var rigid = GetComponent<Rigidbody2D>();
        rigid.velocity = speed;

        var anim = GetComponent<Animator>();
        if (anim != null)
        {
            // An x of zero counts as right.
            if(speed.x < 0)
            {
                anim.SetTrigger("left");
            }else
            {
                anim.SetTrigger("right");
            }
        }
        
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            GameObject.Destroy(gameObject);
            return;
        }

        if(!isEnemy && coll.gameObject.tag == "Enemy")
        {
            var enemy = coll.GetComponent<Enemy>();
            if (!enemy.IsDie)
            {
                enemy.Hit(power, gameObject.transform.position, true);

                if (power == 1)
                {
                    GameObject.Destroy(gameObject);
                }
            }
            
        }

        if(isEnemy && coll.gameObject.tag == "Player")
        {
            if(power == 2)
            {
                var obj = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefab/Explosive"));
                obj.transform.position = transform.position;
            }
            // While the hero is reborn the shot passes through, though a power 2 explosion has
            // already been spawned above.
            if (!HeroInfo.IsReborn)
            {
                Hero.Instance.Hit(power, transform.position);
                GameObject.Destroy(gameObject);
            }
        }
    }

    public bool IsEnemy
    {
        get
        {
            return isEnemy;
        }
        set
        {
            isEnemy = value;
        }
    }

    public int Power
    {
        get
        {
            return power;
        }
        set
        {
            power = value;
        }
    }

    public void BossShuriken()
    {
        var anim = GetComponent<Animator>();
        if (anim != null)
        {
            GameObject.Destroy(anim);
        }
        var sprite = GetComponent<SpriteRenderer>();
        transform.rotation = Quaternion.Euler(0, 0, 0);
        sprite.sprite = Resources.Load<Sprite>("Image/Bullet/fire");
        var velocity = GetComponent<Rigidbody2D>().velocity.x;

        // Swaps the animation for a fixed sprite and flips it through x scale to face its travel
        // direction. Call it after StartFly, since it reads the current velocity.
        transform.localScale = new Vector3(velocity > 0 ? 1 : -1, 1, 1);
    }

    public void PlaySound()
    {
        GetComponent<AudioSource>().Play();
    }
}
