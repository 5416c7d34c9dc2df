using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene afresh; the engine stand-in is one shared world.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        QuestLogSystem.Instance.Entries.Clear();
    }
}
