/*
 * Drives a frame-by-frame sampling run of the breakdown generator and logs how often each
 * breakdown type comes out. Setting RunningTest while idle starts a run. Each following Update
 * draws one breakdown from BreakdownGenerator.GetRandomBreakdown and tallies its runtime type in
 * _stats. Once BreakdownsToGenerate is reached or RunningTest is cleared, the tallies are printed
 * and the component returns to idle.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using DalneRia.Core;

public class BreakdownGeneratorTester : MonoBehaviour
{
    private enum TestState
    {
        Idle,
        Running,
        Finished
    }

    public bool RunningTest = false;
    public int BreakdownsToGenerate = 100;

    private int _breakdownsGenerated = 0;
    private bool _coroutineRunning = false;
    private bool _coroutineFinished = false;
    private TestState _state;

    private Dictionary<Type, int> _stats = new Dictionary<Type, int>();

    /// <summary>
    /// With BreakdownsToGenerate at 100, a run takes the starting frame, 100 generating frames, and
    /// one more frame that ends it.
    /// </summary>
    protected void Update()
    {
        switch (_state) {
            case TestState.Running:
                if (RunningTest && _breakdownsGenerated < BreakdownsToGenerate) {
                    GenerateBreakdown();
                } else {
                    EndTest();
                }
                break;
            case TestState.Finished:
                EndTest();
                break;
            case TestState.Idle:
            default:
                if (RunningTest) {
                    StartTest();
                }
                break;
        }
    }

    private void GenerateBreakdown()
    {
        var breakdown = BreakdownGenerator.GetRandomBreakdown();
        AddToStats(breakdown.GetType());
        _breakdownsGenerated++;
    }

    private void StartTest()
    {
        Debug.Log("Generating breakdowns...");
        RunningTest = true;
        _state = TestState.Running;
        // Clearing here keeps each run's counts apart from those of earlier runs.
        _stats.Clear();
        _breakdownsGenerated = 0;
    }

    private void EndTest()
    {
        // Clearing the flag stops the Idle branch from starting a new run on the next frame.
        RunningTest = false;
        _state = TestState.Idle;
        PrintStats();
    }

    private void AddToStats(Type createdType)
    {
        if (!_stats.ContainsKey(createdType)) {
            _stats.Add(createdType, 0);
        }

        _stats[createdType]++;
    }

    private void PrintStats()
    {
        var strBuilder = new StringBuilder();

        strBuilder.AppendLine("Total breakdowns generated: " + _breakdownsGenerated);
        foreach (var stat in _stats) {
            var amount = (float) stat.Value;
            strBuilder.Append(stat.Key.Name + ": " + amount);
            // Each share is the type's count over the total, so 25 of 100 is shown as 25 percent
            // by the "P" format.
            strBuilder.AppendLine(" (" + (amount / _breakdownsGenerated).ToString("P") + ")");
        }

        Debug.Log(strBuilder);
    }
}
