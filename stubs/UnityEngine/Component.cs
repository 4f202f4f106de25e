// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal int bornFrame;
        internal bool awoken, started, onEnabled;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (value) Engine.Wake(this);
                else Engine.Sleep(this, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly int bornFrame = Engine.frame;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> wait;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        // Runs until the next yield that has to wait; false once finished. Yields: null and WWW (a frame; a WWW
        // is done once made), WaitForSeconds, Coroutine, nested IEnumerator.
        internal bool Advance()
        {
            while (true)
            {
                if (wait != null)
                {
                    if (!wait()) return true;
                    wait = null;
                }
                IEnumerator top = stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        if (stack.Count == 0) return false;
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    return false;
                }
                object y = top.Current;
                if (y is IEnumerator inner) { stack.Push(inner); continue; }
                // Time here counts in frames of 1/30 s, so WaitForSeconds(0.5f) resumes on the
                // 15th Step after the yield.
                if (y is WaitForSeconds w) { double until = Engine.Now + w.seconds - 1e-6; wait = () => Engine.Now >= until; }
                else if (y is Coroutine c) wait = () => c.done;
                // Any other yielded object, such as WaitForEndOfFrame or an AsyncOperation, waits
                // just one frame here, whereas Unity holds the coroutine until that instruction is
                // done.
                return true;
            }
        }
    }
}
