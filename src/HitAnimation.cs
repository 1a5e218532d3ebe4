/*
 * Overlay shown after the hero loses health. Each physics step it pins the four edge pieces 0.23
 * units inside the Common.ScreenSize extents. Once more than 2 seconds have passed since Show, it
 * deactivates its GameObject.
 */
using UnityEngine;

public class HitAnimation : MonoBehaviour {
    public Transform topTF;
    public Transform downTF;
    public Transform leftTF;
    public Transform rightTF;

    private float timeShow = 2f;
    private float timeCount = 0f;

    #region inital
    // Use this for initialization
    void Start () {
    }
    #endregion

    void FixedUpdate () {
        this.UpdatePosition();
        timeCount += Time.deltaTime;
        if(timeCount > timeShow)
        {
            Hide();
        }
    }

    /// <summary>
    /// For example, ScreenSize.y 5 puts the top piece at local y 4.77 and the bottom piece at
    /// -4.77.
    /// </summary>
    private void UpdatePosition()
    {
        Vector3 vec = topTF.localPosition;
        vec.y = Common.ScreenSize.y - 0.23f;
        topTF.localPosition = vec;

        vec = downTF.localPosition;
        vec.y = -Common.ScreenSize.y + 0.23f;
        downTF.localPosition = vec;

        vec = rightTF.localPosition;
        vec.x = Common.ScreenSize.x - 0.23f;
        rightTF.localPosition = vec;

        vec = leftTF.localPosition;
        vec.x = -Common.ScreenSize.x + 0.23f;
        leftTF.localPosition = vec;
    }

    public void Show()
    {
        timeCount = 0f;
    }

    private void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
