using UnityEngine;

[System.Serializable]
public partial class handleGOui : MonoBehaviour
{
    public float x;
    public float y;
    public float theRatio;
    public float offset;
    public float marginFactor;
    
    public void Update()
    {
        // Ratio is computed first so this frame's placement uses the current screen size.
        FindingRatio();
        Reposition();
    }
    
    public void FindingRatio()
    {
        x = ( Screen.width + 0 );
        y = ( Screen.height + 0 );
        theRatio = x / y;
    }
    
    public void Reposition()
    {
        // E.g. offset 2, ratio 1.5, marginFactor 3 gives x = 1.5.
        float theNewX = (offset - theRatio) * marginFactor;
        Vector3 tempPos = gameObject.transform.position;;
        tempPos.x = theNewX;
        gameObject.transform.position = tempPos;
    }
}
