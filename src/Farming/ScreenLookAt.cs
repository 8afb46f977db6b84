/*
 * A Screen subclass with no members of its own; all of its behaviour is inherited.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Farming
{
    public class ScreenLookAt : Screen
    {
        
    }
}
