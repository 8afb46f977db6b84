/*
 * Selects a gizmo shape: Sphere at zero or Cube at one.
 */
using UnityEngine;

public enum GizmoType {Sphere, Cube}
