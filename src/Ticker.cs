/*
 * Raises OnTick about once a second from a coroutine on the Ticker singleton and counts those
 * ticks. Begin starts it, and Stop ends it with an option to reset the count.
 */
using System;
using System.Collections;

using UnityEngine;

public class Ticker : MonoSingleton<Ticker> {

    /// <summary>
    /// Wait before the first tick; it is waited again on each restart.
    /// </summary>
    private static float _delay = 0;

    public static int TickCount { get { return Instance._tickCount; } }
    public static bool IsTicking { get { return Instance._isTicking; } }

    private int _tickCount = 0;
    private bool _isTicking = false;

    public static event Action OnTick;

    public static void Begin() {
        Instance.StartTicker();
    }

    public static void Stop(bool resetTicks) {
        Instance.StopTicker(resetTicks);
    }

    public static void Stop() {
        Stop(false);
    }

    private void StartTicker() {
        if (_isTicking) {
            return;
        }
        _isTicking = true;
        // Started by name so that StopCoroutine("DoTick") can stop it.
        StartCoroutine("DoTick", _delay);
    }

    private void StopTicker(bool resetTicks) {
        _isTicking = false;
        ResetTicks(resetTicks);
        StopCoroutine("DoTick");
    }

    private void ResetTicks(bool reset) {
        if (reset) {
            _tickCount = 0;
        }
    }

    IEnumerator DoTick(float delay) {
        yield return new WaitForSeconds(delay);

        while (true) {
            // Ticks with no subscribers are not counted.
            if (OnTick != null) {
                _tickCount++;
                OnTick();
            }
            // WaitForSeconds runs on scaled game time, so the tick rate follows Time.timeScale.
            yield return new WaitForSeconds(1f);
        }
    }
}
