/*
 * Schedules a delayed action for each inspector-configured entry as soon as the object wakes.
 * Activate, deactivate and reload each run in their own coroutine that waits the entry's delay,
 * while destroy hands the delay straight to Destroy. Every entry's timer starts together in Awake,
 * so delays are measured from that moment and not chained one after another.
 */
using UnityEngine;
using System.Collections;
using System;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public Entries entries = new Entries();


        void Awake()
        {
            // Each coroutine waits with WaitForSeconds, which follows scaled time, so a time scale
            // of zero holds the action back.
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;
                    case Action.Destroy:
                        // The delay goes directly to Destroy, so no coroutine is needed.
                        Destroy(entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }


        // activate the target object after the delay
        private IEnumerator Activate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        // deactivate the target object after the delay
        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }


        // reload the level from the first loaded scene
        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Index 0 is the first of the currently loaded scenes, and a single-mode load replaces
            // all of them with that one.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetSceneAt(0).name);
        }


        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            /// <summary>
            /// The switch in Awake has no case for Call, so such entries schedule nothing.
            /// </summary>
            Call,
        }

        /// <summary>
        /// The wrapper class lets the entry array be serialized and edited in the Inspector.
        /// </summary>
        [Serializable]
        public class Entries
        {
            public Entry[] entries;
        }

        [Serializable]
        public class Entry
        {
            public GameObject target; // the game object to target
            public Action action; // the action to take on the target
            public float delay; // the delay before invoking the action
        }
    }
}
