/*
 * A Screen subclass with no members; all of its behaviour comes from Screen.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScreenDialog : Screen
{
}
