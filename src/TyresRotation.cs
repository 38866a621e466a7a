/*
 * Spins all four tyres 10 degrees about their local x axis each frame, so spin speed follows frame
 * rate, not car speed.
 */
using UnityEngine;

public class TyresRotation : MonoBehaviour {
    public GameObject rightRearTyre;
    public GameObject leftRearTyre;
    
    
    public GameObject rightFrontTyre;
    public GameObject leftFrontTyre;
    

    void Start () {
        
    }

    void Update () {
        rightRearTyre.transform.Rotate( 10,0,0);
        rightFrontTyre.transform.Rotate( 10,0,0);
        
        leftRearTyre.transform.Rotate( 10,0,0);
        leftFrontTyre.transform.Rotate( 10,0,0);
    }
}
