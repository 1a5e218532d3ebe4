/*
 * Opens the store rating page when the button passes true, then destroys this panel either way.
 */
using UnityEngine;

public class RatePannelScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}

    public void ButtonClicked(bool openRate)
    {
        if(openRate)
        {
            OpenRate();
        }
        Destroy(gameObject);
    }

    static void OpenRate()
    {
        Common.OpenRate();
    }
}
