/*
 * Holds a money amount behind a static instance; the last object to run Awake becomes instance.
 */
using UnityEngine;

public class TempMoneySystem : MonoBehaviour
{

    public static TempMoneySystem instance;

    public int money = 1000000;

    void Awake()
    {
        instance = this;
    }
}
