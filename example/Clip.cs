// The host's stand-in for the engine's animation clips (no animation system): sends a clip's events
// to the scripts of its object at the clip's times. A clip with a trigger plays each time its object's
// Animator gets that trigger; one without plays once when the scene starts.
using System.Collections;
using UnityEngine;

public class Clip : MonoBehaviour
{
    public string trigger;
    public (float time, string method)[] events;

    public static void Add(GameObject go, string trigger, params (float, string)[] events)
    {
        var clip = go.AddComponent<Clip>();
        clip.trigger = trigger;
        clip.events = events;
    }

    void Start()
    {
        if (trigger == null) StartCoroutine(Play());
    }

    void Update()
    {
        var animator = GetComponent<Animator>();
        if (trigger != null && animator.trigger == trigger)
        {
            animator.trigger = null;
            StartCoroutine(Play());
        }
    }

    IEnumerator Play()
    {
        float at = 0;
        foreach (var e in events)
        {
            yield return new WaitForSeconds(e.time - at);
            at = e.time;
            SendMessage(e.method);
        }
    }
}
