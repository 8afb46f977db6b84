/*
 * Loops coloredText's colour toward endColor forever in the chosen loop style, on unscaled time,
 * so it keeps running while Time.timeScale is zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ColorObject : MonoBehaviour
{
	[SerializeField] private float duration = 1;

	[SerializeField] private Text coloredText;
	[SerializeField] private Color endColor;

	[SerializeField] private LoopType loopType;

	private Tween tween;

	private void Start()
	{
		tween = coloredText.DOColor(endColor, duration).SetLoops(-1, loopType).SetUpdate(true);
	}
}
