// Stand-in for Unity's Assert (UnityEngine.Assertions): real checks that throw AssertionException when they fail.
namespace UnityEngine.Assertions
{
    public class AssertionException : System.Exception
    {
        public AssertionException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The checks always run in this stub, whereas Unity compiles these calls out of builds without
    /// UNITY_ASSERTIONS.
    /// </summary>
    public static class Assert
    {
        public static void IsTrue(bool condition)
        {
            IsTrue(condition, null);
        }

        public static void IsTrue(bool condition, string message)
        {
            if (!condition)
            {
                throw new AssertionException(message ?? "Value was False");
            }
        }

        public static void IsFalse(bool condition)
        {
            IsFalse(condition, null);
        }

        public static void IsFalse(bool condition, string message)
        {
            if (condition)
            {
                throw new AssertionException(message ?? "Value was True");
            }
        }

        public static void IsNull(Object value)
        {
            IsNull(value, null);
        }

        public static void IsNull(Object value, string message)
        {
            if (value != null)
            {
                throw new AssertionException(message ?? "Value was not Null");
            }
        }

        public static void IsNotNull(Object value)
        {
            IsNotNull(value, null);
        }

        public static void IsNotNull(Object value, string message)
        {
            if (value == null)
            {
                throw new AssertionException(message ?? "Value was Null");
            }
        }

        public static void AreEqual<T>(T expected, T actual)
        {
            AreEqual(expected, actual, null);
        }

        public static void AreEqual<T>(T expected, T actual, string message)
        {
            if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(expected, actual))
            {
                throw new AssertionException(message ?? "Values are not equal. Expected: " + expected + " Actual: " + actual);
            }
        }
    }
}
