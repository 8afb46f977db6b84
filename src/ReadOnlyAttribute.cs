using UnityEngine;
/// <summary>
/// The ReadOnlyAttribute.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
}
