// Stand-in for Unity's Animator: holds the parameters set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Any name is taken and kept without a controller, each type apart; Unity warns on a parameter
    /// its controller lacks.
    /// </summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools;
        private Dictionary<string, int> integers;
        private Dictionary<string, float> floats;

        // Id of the animator the parameters belong to; a copy made by Instantiate starts with none, as in Unity.
        private int ownerId;

        private void Own()
        {
            if (ownerId != GetInstanceID())
            {
                bools = new Dictionary<string, bool>();
                integers = new Dictionary<string, int>();
                floats = new Dictionary<string, float>();
                ownerId = GetInstanceID();
            }
        }

        public void SetBool(string name, bool value)
        {
            Own();
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            Own();
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        public void SetInteger(string name, int value)
        {
            Own();
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            Own();
            int value;
            return integers.TryGetValue(name, out value) ? value : 0;
        }

        public void SetFloat(string name, float value)
        {
            Own();
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            Own();
            float value;
            return floats.TryGetValue(name, out value) ? value : 0f;
        }
    }
}
