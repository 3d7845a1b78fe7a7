// Stand-in for the Mobage SDK (global namespace, as the scripts use it). Sign-in answers as a
// stand-in user kept with the phone's PlayerPrefs; the portal and documents open and close;
// a bank debit never completes as paid: its dialog answers "cancelled", unless a test's own call
// (MarkNextDebitPaid) says the user paid. Answers come on the next frame, as the SDK's do.
using System.Collections.Generic;
using UnityEngine;

namespace Com.Mobage.Unity { internal static class Namespace { } }
namespace Mobage.Common.Dialog { public enum DocumentType { HELP = 2 } }
namespace Mobage.KR.Platform { internal static class Namespace { } }

public class MobageError { public string description = ""; public int code; }
public class MobageUser { public string displayName = ""; }
public class MobageTransaction { public string id = ""; }
public class MobageItemData { public string id, name, description; public int price; }
public class MobageBillingItem { public MobageItemData item; public int quantity; }

/// The SDK's balance-button script on "MobageCallback".
public class BalanceButton : MonoBehaviour { }

public class AuthCallBackLib { public delegate void OnSuccess(string token); public delegate void OnError(MobageError error); }
public class AppdataGetEntriesCallBackLib { public delegate void OnSuccess(Dictionary<string, string> entries); public delegate void OnError(MobageError error); }
public class AppdataUpdateEntriesCallBackLib { public delegate void OnSuccess(List<string> keys); public delegate void OnError(MobageError error); }
public class AppdataDelEntriesCallBackLib { public delegate void OnSuccess(List<string> keys); public delegate void OnError(MobageError error); }
public class ProfanityCallBackLib { public delegate void OnSuccess(bool valid); public delegate void OnError(MobageError error); }
public class PeopleUserCallBackLib { public delegate void OnSuccess(MobageUser user); public delegate void OnError(MobageError error); }
public class LogoutCallBackLib { public delegate void OnSuccess(); public delegate void OnCancel(); }
public class BankTranDlgCmpCallBackLib
{
    public delegate void OnSuccess(MobageTransaction transaction);
    public delegate void OnError(MobageError error);
    public delegate void OnCancel();
}
public class BankTranCmpCallBackLib { public delegate void OnSuccess(MobageTransaction transaction); public delegate void OnError(MobageError error); }
public class AddLoginCallBackLib
{
    public delegate void onLoginComplete(string userID);
    public delegate void onLoginRequired();
    public delegate void onCancel();
    public delegate void onError(MobageError error);
}
public class DialogCompleteCallBackLib
{
    public delegate void onDismiss();
    public enum Type { USER_AGREEMENT = 1 }
}

public static class MobagePlatform
{
    /// The phone's Mobage user: made on the first sign-in and kept, as the SDK keeps it.
    public static string UserID
    {
        get
        {
            if (!PlayerPrefs.HasKey("(mobage user)")) PlayerPrefs.SetString("(mobage user)", "mbg" + SystemInfo.deviceUniqueIdentifier.Substring(0, 8));
            return PlayerPrefs.GetString("(mobage user)");
        }
    }

    public static void addLoginListener(AddLoginCallBackLib.onLoginComplete complete, AddLoginCallBackLib.onLoginRequired required,
        AddLoginCallBackLib.onCancel cancel, AddLoginCallBackLib.onError error)
    {
        Engine.Print("Mobage: signed in as " + UserID);
        Engine.Post(() => complete(UserID));
    }
}

public static class MobagePeople
{
    public static void getCurrentUser(List<string> fields, PeopleUserCallBackLib.OnSuccess onSuccess, PeopleUserCallBackLib.OnError onError)
    {
        Engine.Post(() => onSuccess(new MobageUser { displayName = MobagePlatform.UserID }));
    }
}

public static class MobageService
{
    public static void launchPortalApp(DialogCompleteCallBackLib.onDismiss onDismiss)
    {
        Engine.Print("Mobage: portal opened");
        Engine.Post(() => { Engine.Print("Mobage: portal closed"); onDismiss(); });
    }
}

public static class MobageKRService
{
    public static void openDocument(int documentType, DialogCompleteCallBackLib.onDismiss onDismiss)
    {
        Engine.Print("Mobage: document " + documentType + " opened");
        Engine.Post(() => { Engine.Print("Mobage: document closed"); onDismiss(); });
    }
}

public static class MobageManager
{
    public static void authorizeToken(string token, AuthCallBackLib.OnSuccess onSuccess, AuthCallBackLib.OnError onError)
    {
        // Every token is accepted and handed straight back, and onError is never called, where the
        // SDK can report a failed authorization through it.
        Engine.Post(() => onSuccess(token));
    }
    public static void getEntries(List<string> keys, AppdataGetEntriesCallBackLib.OnSuccess onSuccess, AppdataGetEntriesCallBackLib.OnError onError)
    {
        Dictionary<string, string> found = new Dictionary<string, string>();
        // App data is kept in the phone's PlayerPrefs under a prefixed key, so it stays on this
        // device, where the SDK keeps it with Mobage's service. Keys never stored are left out of
        // the answer, and onError is never called.
        foreach (string k in keys) if (PlayerPrefs.HasKey("(mobage appdata) " + k)) found[k] = PlayerPrefs.GetString("(mobage appdata) " + k);
        Engine.Post(() => onSuccess(found));
    }
    public static void updateEntries(Dictionary<string, string> entries, AppdataUpdateEntriesCallBackLib.OnSuccess onSuccess, AppdataUpdateEntriesCallBackLib.OnError onError)
    {
        foreach (KeyValuePair<string, string> kv in entries) PlayerPrefs.SetString("(mobage appdata) " + kv.Key, kv.Value);
        Engine.Post(() => onSuccess(new List<string>(entries.Keys)));
    }
    public static void deleteEntries(List<string> keys, AppdataDelEntriesCallBackLib.OnSuccess onSuccess, AppdataDelEntriesCallBackLib.OnError onError)
    {
        foreach (string k in keys) PlayerPrefs.DeleteKey("(mobage appdata) " + k);
        Engine.Post(() => onSuccess(keys));
    }
    public static void checkProfanity(string text, ProfanityCallBackLib.OnSuccess onSuccess, ProfanityCallBackLib.OnError onError)
    {
        // Every text passes as valid here, where the SDK's check answers false for profane text.
        Engine.Post(() => onSuccess(true));
    }
    public static void openDocument(string documentType, DialogCompleteCallBackLib.onDismiss onDismiss)
    {
        MobageKRService.openDocument(int.Parse(documentType), onDismiss);
    }
    public static void Logout(LogoutCallBackLib.OnSuccess onSuccess, LogoutCallBackLib.OnCancel onCancel)
    {
        Engine.Post(() => onSuccess());
    }
}

public static class MobageBankDebit
{
    static int next;
    static bool nextPaid;

    /// For a test only: the next debit dialog answers as if the user paid.
    public static void MarkNextDebitPaid() { nextPaid = true; }

    public static void createTransaction(List<MobageBillingItem> items, string comment, BankTranDlgCmpCallBackLib.OnSuccess onSuccess,
        BankTranDlgCmpCallBackLib.OnError onError, BankTranDlgCmpCallBackLib.OnCancel onCancel)
    {
        bool paid = nextPaid;
        nextPaid = false;
        MobageTransaction t = new MobageTransaction { id = "mbgtx" + (++next) + "_" + MobagePlatform.UserID };
        Engine.Print("Mobage: debit dialog for " + items[0].item.id + (paid ? ": paid" : ": cancelled, not paid"));
        if (paid) Engine.Post(() => onSuccess(t));
        else Engine.Post(() => onCancel());
    }
    public static void openTransaction(string transId, BankTranCmpCallBackLib.OnSuccess onSuccess, BankTranCmpCallBackLib.OnError onError)
    {
        Engine.Post(() => onSuccess(new MobageTransaction { id = transId }));
    }
    public static void closeTransaction(string transId, BankTranCmpCallBackLib.OnSuccess onSuccess, BankTranCmpCallBackLib.OnError onError)
    {
        Engine.Post(() => onSuccess(new MobageTransaction { id = transId }));
    }
}

public static class MobageBalanceButton
{
    public static bool BalanceButtonStatus;
    /// <summary>
    /// Only the status flag changes and nothing is drawn, where the SDK shows its balance button in
    /// that frame.
    /// </summary>
    public static void initWithFrame(Rect frame) { BalanceButtonStatus = true; }
    public static void DismissWithFrame() { BalanceButtonStatus = false; }
    public static void update() { }
}
