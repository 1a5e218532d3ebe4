/*
 * Sets up hero and enemy info for this scene's level, then moves the camera after Hero.Instance
 * while the game is playing, and between levels.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    Transform heroTransform;

    public Vector2 minPosition;
    public Vector2 maxPosition;
    public int level;
    float deltaX = 1f;

    // Use this for initialization
    void Start()
    {
        HeroInfo.Level = level;
        HeroInfo.Init();
        EnemyInfo.Init();

    }

    // Update is called once per frame
    void Update()
    {
        if(GameStage.Type == GameStageType.NextLevel)
        {
            heroTransform = Hero.Instance.transform;
            var pos = transform.position;
            // Between levels only y follows the hero, clamped to the bounds, and only on levels up
            // to 1 and level 4.
            if(level <= 1 || level == 4)
            {
                pos.y = Mathf.Min(maxPosition.y, Mathf.Max(minPosition.y, heroTransform.position.y));
            }
            
            transform.position = pos;
            return;
        }

        if (!GameStage.IsPlaying())
            return;
        heroTransform = Hero.Instance.transform;
        var storePos = transform.position;
        var nextPos = storePos;

        // Dead zone: the camera moves only when the hero is more than deltaX away, stopping at
        // that distance. For example, camera at 5 and hero at 7 gives 6.
        if (storePos.x > heroTransform.position.x + deltaX)
        {
            nextPos.x = heroTransform.position.x + deltaX;
        }
        if (storePos.x < heroTransform.position.x - deltaX)
        {
            nextPos.x = heroTransform.position.x - deltaX;
        }
        if (level <= 1 || level == 4)
        {
			
            // These levels clamp x to the bounds and track the hero's y within them; other levels
            // keep y.
            nextPos.x = Mathf.Min(maxPosition.x, Mathf.Max(minPosition.x, nextPos.x));
        
            nextPos.y = Mathf.Min(maxPosition.y, Mathf.Max(minPosition.y, heroTransform.position.y));
        }
        transform.position = nextPos;
    }

    public void ChangeSound()
    {
		
    }
}
