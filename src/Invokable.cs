/*
 * Delegate type for any method taking no arguments and returning nothing.
 */
using UnityEngine;

public delegate void Invokable();
