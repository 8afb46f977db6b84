/*
 * Click handler that reloads the Farm scene through LoadController.
 */
using UnityEngine;

public class Restart : MonoBehaviour
{
    public void Click()
    {
        LoadController.LoadScene("Farm");
    }
}
