/*
 * Overwrites one local coordinate of a part with a configured value.
 */
using UnityEngine;

public class SetPartStartPos : MonoBehaviour {

    public Transform part;
    public Vector3 pos;
    public bool needChange;
    public enum Axies
    {
        xAxies,yAxies,zAxies
    }
    public Axies axiesToChange;

    /// <summary>
    /// The chosen axis comes from pos and the other two from the part's current local position. For
    /// example, a part at (1,2,3) with pos (5,0,0) and xAxies gives pos (5,2,3). pos is rewritten
    /// even when needChange is false.
    /// </summary>
    public void Init()
    {
        switch(axiesToChange)
        {
            case Axies.xAxies:
                pos = new Vector3(pos.x, part.transform.localPosition.y, part.transform.localPosition.z);
                break;
            case Axies.yAxies:
                pos = new Vector3(part.transform.localPosition.x, pos.y, part.transform.localPosition.z);
                break;
            case Axies.zAxies:
                pos = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y, pos.z);
                break;
        }

        if (needChange)
        {
            part.transform.localPosition = pos;
            Debug.Log("SET NEW POSITION!!!");
        }
    }
}
