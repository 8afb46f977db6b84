/*
 * Marks an object as carrying seed for the given plant; FieldRayCaster reads it when seeding.
 */
namespace Farming
{
    public class Seeds : UnityEngine.MonoBehaviour
    {
        public Plant plant;
    }
}
