// Stand-in for Unity's MonoBehaviour: the base of the scripts; Invoke by name, coroutines and print.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            InvokeRunner.Add(this, methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            InvokeRunner.Add(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            InvokeRunner.CancelAll(this);
        }

        public void CancelInvoke(string methodName)
        {
            InvokeRunner.Cancel(this, methodName);
        }

        public bool IsInvoking()
        {
            return InvokeRunner.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return InvokeRunner.IsInvoking(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return CoroutineRunner.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = LifeCycle.FindMethod(GetType(), methodName, 1);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object routine = LifeCycle.Invoke(this, method, method.GetParameters().Length == 0 ? null : new object[] { value });
            return CoroutineRunner.Start(this, routine as IEnumerator, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            CoroutineRunner.Stop(this, routine, null, null);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            CoroutineRunner.Stop(this, null, routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            CoroutineRunner.Stop(this, null, null, methodName);
        }

        public void StopAllCoroutines()
        {
            CoroutineRunner.StopAll(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
