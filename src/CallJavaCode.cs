/*
 * Creates a Java authentication object at Start and, when the on-screen button is pressed, sets
 * the Java debug flag and starts authentication, showing the latest callback text in a text field.
 * initAuth stores the global reference and method ID that StartAuth depends on, so StartAuth runs
 * only once isInitAuth is true. OnAuthResult and OnError overwrite strResult, which OnGUI draws
 * every frame.
 */
using UnityEngine;

/// <summary>
/// Bridge to a Java sign-in manager, reached through AndroidJNI. The result comes back as a message to
/// this object.
/// </summary>
public class CallJavaCode : MonoBehaviour
{
    nint m_AuthManager;
    int m_nStartAuth, m_nSetDebugMode;
    bool isInitAuth = false;
    string strResult = "Authentication Result";
    void Start()
    {
        Debug.Log("***** Authentication start *****");
        // 생성자 사용하기
        isInitAuth = initAuth();
    }


    void Update()
    {
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(20, 40, 400, 100), "show Authentication"))
        {
            if (isInitAuth)
            {
                SetDebugMode(true);
                // The first argument names the scene object the reply is sent to, so this
                // component has to sit on that object for OnAuthResult and OnError here to run.
                int result = StartAuth("Main Camera", "29", "YOUR_SERVICE_CODE", "YOUR_SECRET_KEY");
                Debug.Log("return value is = " + result);
            }
        }

        GUI.TextField(new Rect(20, 200, 400, 100), strResult);
    }

    bool initAuth()
    {
        // Each JNI entry point attaches the calling thread first so it has a JNI environment
        // before FindClass and the calls that follow.
        AndroidJNI.AttachCurrentThread();
        nint cls_Player = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        int fid_activity = AndroidJNI.GetStaticFieldID(cls_Player, "currentActivity", "Landroid/app/Activity;");
        nint activity = AndroidJNI.GetStaticObjectField(cls_Player, fid_activity);

        nint cls_auth = AndroidJNI.FindClass("kr/co/zendevia/sdk/auth/platforms/unity/AuthManager");
        int m_init_auth = AndroidJNI.GetMethodID(cls_auth, "<init>", "(Landroid/app/Activity;)V");

        nint authObject = AndroidJNI.NewObject(cls_auth, m_init_auth, activity);
        // NewGlobalRef keeps the Java object usable after this method returns, when the local
        // reference from NewObject no longer is; StartAuth calls through it later.
        m_AuthManager = AndroidJNI.NewGlobalRef(authObject);
        m_nStartAuth = AndroidJNI.GetMethodID(cls_auth, "startAuth", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");

        return true;
    }

    int StartAuth(string unityObject, string serviceKind, string serviceCode, string secretKey)
    {
        int ret = -1;
        AndroidJNI.AttachCurrentThread();
        // Each Java string made here is a local reference.
        nint unityObj = AndroidJNI.NewStringUTF(unityObject);
        nint srvKind = AndroidJNI.NewStringUTF(serviceKind);
        nint srvCode = AndroidJNI.NewStringUTF(serviceCode);
        nint srvKey = AndroidJNI.NewStringUTF(secretKey);

        AndroidJNI.CallVoidMethod(m_AuthManager, m_nStartAuth, unityObj, srvKind, srvCode, srvKey);
        // The string references are deleted right after the call, so repeated button presses do
        // not pile up local references.
        AndroidJNI.DeleteLocalRef(unityObj);
        AndroidJNI.DeleteLocalRef(srvKind);
        AndroidJNI.DeleteLocalRef(srvCode);
        AndroidJNI.DeleteLocalRef(srvKey);
        Debug.Log("startAuth result = " + ret);

        return ret;
    }

    void SetDebugMode(bool isDebugMode)
    {
        AndroidJNI.AttachCurrentThread();
        nint cls = AndroidJNI.FindClass("kr/co/zendevia/sdk/common/ZendeviaSdkConstants");
        int fid_debug = AndroidJNI.GetStaticFieldID(cls, "DEBUG", "Z");

        // JNI takes booleans as 0 or 1, so the bool is mapped by hand.
        AndroidJNI.SetStaticBooleanField(cls, fid_debug, isDebugMode == false ? 0 : 1);
    }

    void OnAuthResult(string message)
    {
        Debug.Log("OnAuthResult = " + message);
        // OnGUI shows this text until a later result or error replaces it.
        strResult = message;
    }
    void OnError(string code)
    {
        Debug.Log("OnError = " + code);
        strResult = code;
    }
}
