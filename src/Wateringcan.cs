/*
 * Adds no members of its own and behaves as SimpleItemStorageWithFieldInteraction.
 */
using UnityEngine;

public class Wateringcan : SimpleItemStorageWithFieldInteraction {
}
