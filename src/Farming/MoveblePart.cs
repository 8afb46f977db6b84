/*
 * Contract for a moving part: activate, deactivate or toggle its add-on, set a plant, reset a
 * named transform, compare two flag maps.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public interface MoveblePart
    {
        void AddonActivate();
        void AddonDeactivate();
        void SetPlant(Plant plant);
        void ResetMoving(string PartName, Transform part);
        bool SwitchAddonState();
        bool isAllKeysDifferent(Dictionary<string, bool> oldParts, Dictionary<string, bool> newParts);
    }
}
