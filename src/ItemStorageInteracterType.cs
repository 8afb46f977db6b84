/*
 * Two interacter kinds: Item at zero and Vehicle at one.
 */
using UnityEngine;

public enum ItemStorageInteracterType { Item, Vehicle }
