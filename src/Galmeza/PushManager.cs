/*
 * Connects the app to the Growthbeat and GrowthPush push services. On singleton wake it
 * initializes the client with decrypted IDs, requests a device token and starts the client. On
 * Start it clears the badge, tracks a Launch event and sets device tags, and on disable it stops
 * the client. Static helpers send named events and string tags at any time through the GrowthPush
 * instance.
 */
using UnityEngine;
using System;

namespace Galmeza
{
class PushManager : SingletonMonoBehaviour<PushManager>
{
    static string APPLICATION_ID ()
    {
        // 暗号化済みのアプリケーションID（要設定）
        byte[] applicationIdBytes = { 0x00, 0x00, 0x00, 0x00, };
        // The bytes are decrypted on every call, and the result is not cached.
        return aa.Decrypt.DecryptLiteral(applicationIdBytes, false);
    }

    static string CREDENTIAL_ID ()
    {
        // 暗号化済みのクレデンシャルID（要設定）
        byte[] credentialIdBytes = { 0x00, 0x00, 0x00, 0x00, };
        return aa.Decrypt.DecryptLiteral(credentialIdBytes, false);
    }

    static string SENDER_ID ()
    {
        // 暗号化済みの送信者ID（要設定）
        byte[] senderIdBytes = { 0x00, 0x00, 0x00, 0x00, };
        return aa.Decrypt.DecryptLiteral(senderIdBytes, false);
    }

    void AwakeSingleton ()
    {
        Debug.Log ("Push Notification init");
        // Initialize receives both IDs before the token request and Start below run, in that
        // order.
        Growthbeat.GetInstance ().Initialize (APPLICATION_ID (), CREDENTIAL_ID ());
        // Debug builds register against the development environment; all other builds register
        // against production.
        GrowthPush.GetInstance ().RequestDeviceToken (SENDER_ID (), Debug.isDebugBuild ? GrowthPush.Environment.DEVELOPMENT : GrowthPush.Environment.PRODUCTION);
        Growthbeat.GetInstance ().Start ();
    }

    void Start ()
    {
        Debug.Log ("Push Notification start");
        //アイコンバーの数字を０にリセット
        GrowthPush.GetInstance ().ClearBadge ();
        //Launchイベントを発火
        GrowthPush.GetInstance ().TrackEvent ("Launch");
        GrowthPush.GetInstance ().SetDeviceTags ();
    }

    void Update ()
    {
    }

    void OnDisable ()
    {
        Debug.Log ("Push Notification stop");
        Growthbeat.GetInstance ().Stop ();
    }

    //Launchイベント送信
    public static void SendLaunchEvent ()
    {
        Debug.Log ("Launch");
        GrowthPush.GetInstance ().TrackEvent ("Launch");
    }

    //Loginイベント送信
    public static void SendLoginEvent ()
    {
        Debug.Log ("Login");
        GrowthPush.GetInstance ().TrackEvent ("Login");
    }

    //アカウント作成イベントの送信
    public static void SendCreateAccountEvent ()
    {
        Debug.Log ("CreateAccount");
        GrowthPush.GetInstance ().TrackEvent ("CreateAccount");
    }

    //HeroPowerの送信
    public static void SendHeroPowerTag (int heroPower)
    {
        Debug.Log ("HeroPower" + heroPower);
        // Tag values are strings, so the number is sent in its ToString form, for example "1200".
        GrowthPush.GetInstance ().SetTag ("HeroPower", heroPower.ToString ());
    }

    //UIDの送信
    public static void SendUidTag (int uid)
    {
        Debug.Log ("UID" + uid);
        GrowthPush.GetInstance ().SetTag ("UID", uid.ToString ());
    }

    //通知を許可しているかの情報をタグに送る
    public static void SendNotificationTag (bool on)
    {
        Debug.Log ("Notification" + on);
        // The flag becomes the tag value "ON" or "OFF".
        if (on) {
            GrowthPush.GetInstance ().SetTag ("PushNotification", "ON");
        } else {
            GrowthPush.GetInstance ().SetTag ("PushNotification", "OFF");
        }
    }
}
}
