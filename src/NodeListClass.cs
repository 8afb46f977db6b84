/*
 * Serializable pair of a node GameObject and its speed value.
 */
using UnityEngine;


[System.Serializable]
public struct NodeListClass
{
    public GameObject Node;
    public float Speed;
}
