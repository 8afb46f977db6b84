/*
 * Holds per-cargo data set in the inspector: the kind of cargo, a string key, and whether the
 * cargo can move.
 */
using UnityEngine;

public class CargoSettings : MonoBehaviour
{
    public CargoType cargoType;
    public string key;
    public bool canMove;
    public enum CargoType { Panel, Pile, Floor, PanelVertical, Tube, TubeSmall, Beam, Road, RoadPerpendicular, BeamPerpendicular }
}
