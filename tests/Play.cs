// Plays a scene through the example's builders and commands and keeps what the run printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Play
    {
        public readonly List<string> Lines = new List<string>();

        public Play(string scene, bool hard = false, int width = 1920, int height = 1080)
        {
            Host.Output = line => Lines.Add(line);
            Host.ThrowExceptions = true;
            Example.Game.Start(scene, hard, width, height);
        }

        public Play Do(params string[] commands)
        {
            foreach (string c in commands) Example.Game.Command(c);
            return this;
        }

        /// <summary>The index of the first printed line that ends with the text, after the given index; -1 if none.</summary>
        public int Index(string text, int after = -1) => Lines.FindIndex(after + 1, l => l.EndsWith("] " + text) || l.Contains("] " + text + " "));

        public void Saw(params string[] inOrder)
        {
            int at = -1;
            foreach (string text in inOrder)
            {
                int next = Index(text, at);
                Assert.True(next >= 0, "expected '" + text + "' after line " + at + " in:\n" + string.Join("\n", Lines));
                at = next;
            }
        }
    }
}
