/*
 * When scaling starts: AtStart at zero or OnEnable at one.
 */
using UnityEngine;

public enum ScaleObjectStartType {AtStart, OnEnable}
