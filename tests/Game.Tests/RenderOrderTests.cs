/*
 * Checks that four shader-control components each set their object's material render queue to a
 * distinct value from 3001 to 3004, and only once a frame has run rather than when the object is
 * created. Both tests build objects through the shared static GameHost, so the assembly turns off
 * parallel test runs.
 */
using System;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    public class RenderOrderTests
    {
        private static readonly Type[] ShaderControls =
        {
            typeof(ShaderControl3001), typeof(ShaderControl3002), typeof(ShaderControl3003), typeof(ShaderControl3004)
        };

        private static GameObject[] MakeParts()
        {
            GameHost.Start();
            var parts = new GameObject[ShaderControls.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                // Index i pairs with ShaderControls[i], so parts[i] is expected to end at queue
                // 3001 + i. Each object also gets a MeshRenderer, which GetComponent<Renderer>
                // later finds.
                parts[i] = GameHost.CreateObject(ShaderControls[i].Name, typeof(MeshRenderer), ShaderControls[i]);
            }
            return parts;
        }

        [Fact]
        public void EachPartDrawsInItsOwnQueueOnceTheSceneStarts()
        {
            GameObject[] parts = MakeParts();

            GameHost.RunFrames(1);

            for (int i = 0; i < parts.Length; i++)
            {
                Assert.Equal(3001 + i, parts[i].GetComponent<Renderer>().material.renderQueue);
            }
        }

        [Fact]
        public void QueuesAreSetInStartNotWhenThePartIsMade()
        {
            GameObject[] parts = MakeParts();

            foreach (GameObject part in parts)
            {
                // No frame has run yet, so none of the four queues may be set.
                Assert.NotInRange(part.GetComponent<Renderer>().material.renderQueue, 3001, 3004);
            }
        }
    }
}
