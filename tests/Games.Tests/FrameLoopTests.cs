/*
 * Checks that DelayProcesser.DelayDo fires its action only after about one second of Engine frames
 * and then clears its processer; because Engine is static, test parallelization is turned off for
 * the whole assembly.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
    public class FrameLoopTests
    {
        [Fact]
        public void ProjectBehaviourStartsItsCoroutineAndEndsAfterTheDelay()
        {
            Engine.Reset();
            var done = false;
            var processer = DelayProcesser.DelayDo(() => done = true, 1f);
            for (var i = 0; i < 20; i++) Engine.Frame();
            Assert.False(done);
            for (var i = 0; i < 30 && !done; i++) Engine.Frame();
            Engine.Frame();
            Assert.True(done);
            Assert.True(processer == null);
        }
    }
}
