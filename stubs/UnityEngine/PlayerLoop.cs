// Stand-in for the Unity engine's frame loop, clock, coroutines and log. PlayerLoop is the
// stand-in's own: the host calls it to play frames, as the Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time => PlayerLoop.frameCount * deltaTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerLoop
    {
        internal static int frameCount;
        static readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

        // Drops every object and coroutine and sets the clock back, for a new scene.
        public static void Clear()
        {
            GameObject.all.Clear();
            routines.Clear();
            frameCount = 0;
        }

        public static void Run(float seconds)
        {
            for(int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
            {
                Frame();
            }
        }

        // One frame: Start once, then Update, on each enabled script of an active object, then the
        // coroutines whose wait is over.
        static void Frame()
        {
            frameCount++;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>(false).Where(b => b.enabled).ToArray();
            foreach(MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach(MonoBehaviour behaviour in behaviours)
            {
                behaviour.Call("Update");
            }
            foreach(var routine in routines.Where(r => r.Value <= Time.time + Time.deltaTime / 2).ToArray())
            {
                Resume(routine.Key);
            }
        }

        // Runs the routine to its next yield: WaitForSeconds waits that long, anything else a frame.
        internal static void Resume(IEnumerator routine)
        {
            if(routine.MoveNext())
            {
                routines[routine] = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
            }
            else
            {
                routines.Remove(routine);
            }
        }
    }
}
