/*
 * Gives a vehicle a reference to its input controller, with no behaviour of its own.
 */
using UnityEngine;

namespace Farming
{
    public class VehicleControl : MonoBehaviour
    {
        public InputController control;
    }
}
