/*
 * Base for test-only components; Init is a virtual hook that does nothing here.
 */
using UnityEngine;
using Farming;

public class ForTestOnly : MonoBehaviour
{
    public virtual void Init()
    {

    }
}
