using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Frames
{
    /// <summary>Steps the engine for the given seconds in frames of the given length.</summary>
    public static void Run(float seconds, float frame = 0.1f)
    {
        for (int i = 0; i < System.Math.Round(seconds / frame); i++) Engine.Step(frame);
    }
}
