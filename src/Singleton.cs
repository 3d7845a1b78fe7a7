/*
 * One shared instance per T, created at type initialization and returned by GetInstance.
 */
using UnityEngine;

public class Singleton<T> where T : class, new()
{
    protected static T _singleton = new T();

    public static T GetInstance()
    {
        return _singleton;
    }
}
