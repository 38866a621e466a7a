/*
 * Forwards EasyButton presses of "FireButton" to the Fire component on the "Pivot" object, which
 * is looked up 0.1 seconds after start.
 */
using UnityEngine;
using System.Collections;

public class Shoot : MonoBehaviour {

    private Fire fire;

    void OnEnable()
    {
        EasyButton.On_ButtonDown += On_ButtonDown;
    }

    void OnDisable()
    {
        EasyButton.On_ButtonDown -= On_ButtonDown;
    }

    void OnDestroy()
    {
        EasyButton.On_ButtonDown -= On_ButtonDown;
    }

    void Start() {
        StartCoroutine(wait());
    }

    void Update() {
    
    }


    void On_ButtonDown(string buttonName)
    {
        // Until wait() has assigned fire, it stays null, so any presses in the first 0.1 seconds
        // are ignored.
        if (buttonName == "FireButton" && fire != null)
        {
            fire.Firing();
        }
    }

    IEnumerator wait() {
        yield return new WaitForSeconds(0.1f);
        fire = GameObject.Find("Pivot").GetComponent<Fire>();
    }
}
