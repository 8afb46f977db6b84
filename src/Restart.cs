using UnityEngine;
using Scene;

public class Restart : MonoBehaviour
{
    public void Click()
    {
        LoadController.LoadScene("Farm");
    }
}
