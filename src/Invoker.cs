/*
 * Runs an action after a delay measured in real time, so a zero timeScale does not hold it back.
 * The coroutine runs on a hidden runner object made on first use and kept across scene loads.
 */
using System;
using System.Collections;
using UnityEngine;

public static class Invoker
{
    private static InvokerRunner runner;

    public static void InvokeDelayed(Action action, float seconds)
    {
        // Unity's null check is also true once the runner has been destroyed, in which case a new
        // one is made.
        if (runner == null)
        {
            GameObject runnerObject = new GameObject("Invoker");
            UnityEngine.Object.DontDestroyOnLoad(runnerObject);
            runner = runnerObject.AddComponent<InvokerRunner>();
        }

        runner.StartCoroutine(InvokeAfter(action, seconds));
    }

    private static IEnumerator InvokeAfter(Action action, float seconds)
    {
        yield return new WaitForSecondsRealtime(seconds);
        action();
    }

    private class InvokerRunner : MonoBehaviour
    {
    }
}
