// Stand-in for Unity's bridge to Android: Intent constants, the current activity, and calls recorded
// on the object they are made on; startActivity prints the intent it is handed.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        string className;
        List<string> calls = new();

        public AndroidJavaObject(string className) => this.className = className;

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
            if (methodName == "startActivity")
                Console.WriteLine("startActivity " + args[0]);
        }

        public override string ToString() => className + " " + string.Join(" ", calls);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        // Intent's ACTION_SEND is android.intent.action.SEND, EXTRA_TEXT android.intent.extra.TEXT.
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            var parts = fieldName.Split('_', 2);
            return (T)(object)("android.intent." + parts[0].ToLower() + "." + parts[1]);
        }
    }
}
