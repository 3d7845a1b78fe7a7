// Stand-in for Unity's Android bridge: AndroidJavaClass / AndroidJavaObject and the raw AndroidJNI
// class. Java objects are the stand-ins in JavaSide.cs; a handle is an index into a table.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly object target;
        internal AndroidJavaObject(object target) { this.target = target; }
        public void Call(string methodName, params object[] args) { JavaSide.Call(target, methodName, args); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) : base(null) { this.className = className; }
        public T GetStatic<T>(string fieldName)
        {
            // Any T but AndroidJavaObject fails this cast, whereas Unity's GetStatic also reads
            // primitive and string fields.
            return (T)(object)new AndroidJavaObject(JavaSide.GetStatic(className.Replace('.', '/'), fieldName));
        }
    }

    public static class AndroidJNI
    {
        static readonly List<object> handles = new List<object> { null };
        static readonly List<string> ids = new List<string> { null };

        static IntPtr Handle(object o) { handles.Add(o); return new IntPtr(handles.Count - 1); }
        static object Of(IntPtr h) { return handles[h.ToInt32()]; }
        static int Id(string name) { ids.Add(name); return ids.Count - 1; }

        public static int AttachCurrentThread() { return 0; }
        public static IntPtr FindClass(string name) { return Handle(new JavaSide.Class(name)); }
        public static int GetStaticFieldID(IntPtr cls, string name, string sig) { return Id(name); }
        public static int GetMethodID(IntPtr cls, string name, string sig) { return Id(name); }
        public static IntPtr GetStaticObjectField(IntPtr cls, int fieldID)
        {
            return Handle(JavaSide.GetStatic(((JavaSide.Class)Of(cls)).name, ids[fieldID]));
        }
        public static void SetStaticBooleanField(IntPtr cls, int fieldID, int value)
        {
            JavaSide.SetStatic(((JavaSide.Class)Of(cls)).name, ids[fieldID], value != 0);
        }
        public static IntPtr NewObject(IntPtr cls, int methodID, params IntPtr[] args)
        {
            return Handle(JavaSide.New(((JavaSide.Class)Of(cls)).name, Array.ConvertAll(args, Of)));
        }
        /// <summary>
        /// Returns the same handle, so deleting the local reference clears this one too, unlike
        /// JNI, where a global reference outlives the local one.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr obj) { return obj; }
        public static IntPtr NewStringUTF(string s) { return Handle(s); }
        public static void CallVoidMethod(IntPtr obj, int methodID, params IntPtr[] args)
        {
            JavaSide.Call(Of(obj), ids[methodID], Array.ConvertAll(args, Of));
        }
        public static void DeleteLocalRef(IntPtr obj) { handles[obj.ToInt32()] = null; }
    }
}
