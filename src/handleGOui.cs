/*
 * Each frame, reads the screen size to get a width-to-height ratio, then sets the object's world x
 * from it, leaving y and z unchanged.
 */
using UnityEngine;

public class handleGOui : MonoBehaviour
{
    public float x;
    public float y;
    public float theRatio;
    public float offset;
    public float marginFactor;
    
    public void Update()
    {
        FindingRatio();
        Reposition();
    }
    
    public void FindingRatio()
    {
        x = Screen.width;
        y = Screen.height;
        theRatio = x / y;
    }
    
    public void Reposition()
    {
        Vector3 tempPos = gameObject.transform.position;
        // A wider screen moves x lower: for example, 1920x1080 gives a ratio of about 1.78, so
        // offset 2 and marginFactor 3 give x of about 0.67.
        tempPos.x = (offset - theRatio) * marginFactor;
        gameObject.transform.position = tempPos;
    }
}
