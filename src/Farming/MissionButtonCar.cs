/*
 * A mission button that adds an Image reference for a car picture.
 */
using UnityEngine.UI;

namespace Farming
{
    public class MissionButtonCar : MissionButton
    {
        public Image carImage;
    }
}
