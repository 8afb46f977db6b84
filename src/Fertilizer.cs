/*
 * Adds no behaviour of its own to the storage-with-field-interaction base.
 */
using Farming;
using UnityEngine;

public class Fertilizer : SimpleItemStorageWithFieldInteraction
{
}
