// Stand-in for the MonsterLove StateMachine library's StateBehaviour, written from the game's calls:
// Initialize<T>() takes an enum of states; ChangeState runs the old state's Name_Exit and the new one's
// Name_Enter, found by name on the behaviour.
using System;
using System.Reflection;
using UnityEngine;

namespace MonsterLove.StateMachine
{
    public class StateBehaviour : MonoBehaviour
    {
        private Type statesType;
        private Enum current;

        protected void Initialize<T>() where T : struct, IConvertible
        {
            statesType = typeof(T);
            current = null;
        }

        public Enum GetState() { return current; }

        public Enum GetStateByName(string name)
        {
            return (Enum)Enum.Parse(statesType, name);
        }

        public void ChangeState(Enum newState)
        {
            if (current != null) Run(current + "_Exit");
            current = newState;
            Run(newState + "_Enter");
        }

        private void Run(string method)
        {
            for (Type t = GetType(); t != null && t != typeof(StateBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(this, null); return; }
            }
        }
    }
}
