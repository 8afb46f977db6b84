using UnityEngine;

public enum ScrollType {
	/// <summary>
	/// Горизональный
	/// </summary>
	Horizontal,
	/// <summary>
	/// Вертикальный
	/// </summary>
	Vertical
}
