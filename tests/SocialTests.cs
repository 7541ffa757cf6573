/*
 * Runs the social login flow end to end, each test in its own temporary data folder. A test writes
 * a fake account JSON, starts the main scene online and runs frames until loading ends. It then
 * checks the login states, the local save and the files under the folder's "firebase" subfolder,
 * which the tests read as server records and the analytics log. Player, Game and the controllers
 * are shared statics, so every scenario starts through Begin, which resets the player first.
 * NewFolder must run before Account, because Account writes into the current persistent data path.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
    /// <summary>Starts the game online in <paramref name="data"/>; a new save there says the player logged in to Facebook before.</summary>
    static void Begin(string data, string account, bool loggedInBefore = true)
    {
        // Reset runs before the settings below so they apply to the fresh player state and nothing
        // carries over from an earlier test.
        Player.Reset();
        Player.PersistentDataPath = data;
        Player.InternetReachable = true;
        FB.AccountFile = account;
        // A save is seeded only when none exists, so a second Begin on the same folder keeps the
        // save the first run wrote.
        if (!File.Exists(Game.SavePath))
            File.WriteAllText(Game.SavePath, new JObject { ["_isLoginFB"] = loggedInBefore }.ToString());
        MainScene.Load();
    }

    static void Finish() => Game.WaitForLoad(1200);

    /// <summary>
    /// Writes "account-&lt;id&gt;.json" into the current persistent data path and returns its path
    /// for FB.AccountFile. Friend "1002" becomes {id:"1002", name:"N1002", picture:"p1002"}.
    /// </summary>
    static string Account(string id, string name, params string[] friends)
    {
        JObject account = new JObject { ["id"] = id, ["name"] = name, ["picture"] = "p" + id };
        account["friends"] = new JArray(friends.Select(f => new JObject { ["id"] = f, ["name"] = "N" + f, ["picture"] = "p" + f }));
        string file = Path.Combine(Player.PersistentDataPath, "account-" + id + ".json");
        File.WriteAllText(file, account.ToString());
        return file;
    }

    /// <summary>
    /// For example, "db/users/X.json" maps to &lt;data&gt;/firebase/db/users/X.json.
    /// </summary>
    static string Server(string path)
    {
        return Path.Combine(Player.PersistentDataPath, "firebase", path);
    }

    /// <summary>Logs in once, then makes the cloud copy of the save newer (ActionPlay 5) with <paramref name="values"/>.</summary>
    static void NewerCloudSave(string data, string account, JObject values)
    {
        Begin(data, account);
        Finish();
        // The user id is read only after Finish, once the first login has uploaded the cloud save
        // under it.
        string cloudFile = Server("storage/saves/" + Firebase_Auth.Instance._userId + ".json");
        JObject cloud = JObject.Parse(File.ReadAllText(cloudFile));
        cloud["ActionPlay"] = 5;
        // Merge overwrites the keys given in values, so {currentCoin:777} replaces the uploaded
        // coin count.
        cloud.Merge(values);
        File.WriteAllText(cloudFile, cloud.ToString());
    }

    /// <summary>A new data folder, made the persistent data path.</summary>
    static string NewFolder()
    {
        // The "N" format gives 32 hex digits with no hyphens, so each call gets a folder that no
        // other test shares.
        string data = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        // Setting the path here lets Account write its file into the folder before Begin runs.
        Player.PersistentDataPath = data;
        return data;
    }

    [Fact]
    public void OnlineStartLogsInAndKeepsTheRecordAndTheSaveOnTheServer()
    {
        string data = NewFolder();
        Begin(data, Account("1001", "Ada"));
        Finish();

        // A full online start leaves Facebook login complete. The save's auth id matches the
        // Firebase user, the server user record holds the account name, and the cloud save holds
        // the login flag.
        Assert.Equal(SocialController.StateLogin.COMPLETE, FBController.Instance._stateLogin);
        string user = Firebase_Auth.Instance._userId;
        Assert.Equal(user, SaveGame._this.dataSaveDetail._Auth_ID);
        Assert.Equal("Ada", (string)JObject.Parse(File.ReadAllText(Server("db/users/" + user + ".json")))["_Name"]);
        Assert.True((bool)JObject.Parse(File.ReadAllText(Server("storage/saves/" + user + ".json")))["_isLoginFB"]);
        // One sign-in request while its answer is awaited.
        Assert.Single(File.ReadAllLines(Server("analytics.log")), line => line == "init_game_state state=3");
    }

    [Fact]
    public void AFailedFriendRequestEndsTheFriendLoadWithNoSuccess()
    {
        string data = NewFolder();
        string account = Account("1001", "Ada", "1002");
        Begin(data, account);
        // The loop stops as soon as Facebook reports a login. Deleting the account file then makes
        // the later friend request fail, while friend loading must still end as complete with no
        // friends.
        while (!FB.IsLoggedIn)
            Player.Frame();
        File.Delete(account);
        Finish();

        Assert.True(FBController.Instance.IsCompleteLoadFriend());
        Assert.Empty(FBController.Instance.FriendInfo());
        Assert.DoesNotContain("GetFriend_Success", File.ReadAllText(Server("analytics.log")));
    }

    [Fact]
    public void TheLoginDialogLogsInDuringTheGame()
    {
        string data = NewFolder();
        // With the login flag false, the game starts without logging in, so the state stays NONE
        // until the dialog below is used.
        Begin(data, Account("1001", "Ada"), false);
        Finish();
        Assert.Equal(SocialController.StateLogin.NONE, FBController.Instance._stateLogin);

        // One Run(1) lets the Login_FB dialog open before its link button is pressed, and another
        // lets the login finish.
        HudController.Instance.InitDialog(Dialog.TypeDialog.Login_FB, "Join your Friends!", string.Empty, null, null, false, false, string.Empty, string.Empty);
        Player.Run(1);
        HudController.Instance._dialog.OnButtonLinkFB();
        Player.Run(1);

        Assert.Equal(2, SocialController.Instance.stateLogin);
        // After the dialog login, the local save holds the flag and a server user record exists.
        Assert.True((bool)JObject.Parse(File.ReadAllText(Game.SavePath))["_isLoginFB"]);
        Assert.True(File.Exists(Server("db/users/" + Firebase_Auth.Instance._userId + ".json")));
    }

    [Fact]
    public void ACancelledLoginAndAFirebaseTimeOutBothGoOnToTheEnd()
    {
        // A null account file gives a cancelled Facebook login, and Firebase is never started.
        Begin(NewFolder(), null);
        Finish();
        Assert.Equal(SocialController.StateLogin.CANCEL, FBController.Instance._stateLogin);
        Assert.Equal(SocialController.StateLogin.NONE, Firebase_Auth.Instance._stateLogin);

        string data = NewFolder();
        Begin(data, Account("1001", "Ada"));
        // The loop waits for Facebook to complete and only then cuts the internet, so Firebase
        // alone must give up. At least 10 seconds of real time pass, it stays in LOGIN, writes no
        // db folder and logs a time-out.
        while (FBController.Instance._stateLogin != SocialController.StateLogin.COMPLETE)
            Player.Frame();
        Player.InternetReachable = false;
        float cut = Time.realtimeSinceStartup;
        Finish();

        Assert.True(Time.realtimeSinceStartup - cut >= 10f);
        Assert.Equal(SocialController.StateLogin.LOGIN, Firebase_Auth.Instance._stateLogin);
        Assert.False(Directory.Exists(Server("db")));
        Assert.Contains("Firebase_TimeOut", File.ReadAllText(Server("analytics.log")));
    }

    [Fact]
    public void ANewerCloudSaveWinsAndTheHudReloads()
    {
        string data = NewFolder();
        string account = Account("1001", "Ada");
        // The cloud copy is made newer, and the second Begin on the same folder keeps the local
        // save. The cloud values still win: coins, HUD texts, music mute from isMusicOn false, and
        // the rewritten local save.
        NewerCloudSave(data, account, new JObject { ["currentCoin"] = 777, ["_highScore"] = 555, ["isMusicOn"] = false });

        Begin(data, account);
        Finish();

        Assert.Equal(777, SaveGame._this.dataSaveDetail.currentCoin);
        Assert.Equal("777", MainTopHud.Instance._strCoin.text);
        Assert.Equal("555", MainTopHud.Instance._strHighScore.text);
        Assert.True(SoundBackGroundManager._this._musicMainMenu.mute);
        Assert.Equal(777, (int)JObject.Parse(File.ReadAllText(Game.SavePath))["currentCoin"]);
    }

    [Fact]
    public void TheInGameLoginShowsANewerCloudSaveHoweverItsDialogCloses()
    {
        string data = NewFolder();
        string account = Account("1001", "Ada");
        NewerCloudSave(data, account, new JObject { ["_highScore"] = 555, ["isMusicOn"] = false });
        // Deleting the local save makes Begin seed a fresh one without the login flag. The later
        // in-game login then finds the newer cloud save and shows Cloud_New_Data.
        File.Delete(Game.SavePath);
        Begin(data, account, false);
        Finish();

        HudController.Instance.InitDialog(Dialog.TypeDialog.Login_FB, "Join your Friends!", string.Empty, null, null, false, false, string.Empty, string.Empty);
        Player.Run(1);
        HudController.Instance._dialog.OnButtonLinkFB();
        Player.Run(1);
        Assert.Equal(Dialog.TypeDialog.Cloud_New_Data, HudController.Instance._dialog._type);
        Assert.True(HudController.Instance._dialog.gameObject.activeSelf);

        // Escape closes the dialog, and the cloud's high score and music setting are applied
        // anyway.
        Player.PressKey(KeyCode.Escape);
        Player.Run(1);
        Assert.False(HudController.Instance._dialog.gameObject.activeSelf);
        Assert.Equal("555", MainTopHud.Instance._strHighScore.text);
        Assert.True(SoundBackGroundManager._this._musicMainMenu.mute);
    }

    [Fact]
    public void FriendsWithARecordAreMergedWithoutDuplicates()
    {
        string data = NewFolder();
        string ada = Account("1001", "Ada", "1002", "1003", "1004");
        // Friends 1002 and 1003 log in first in the same folder so they have server records, while
        // 1004 never does.
        foreach (string friend in new[] { Account("1002", "N1002"), Account("1003", "N1003") })
        {
            Begin(data, friend);
            Finish();
        }
        // Seeds the local friend list with a stale entry for 1002 named "Old".
        File.WriteAllText(Path.Combine(data, LocalFriendList.FILE_NAME), "[{\"_Name\":\"Old\",\"_FB_ID\":\"1002\"}]");

        // Two starts check that the merge is stable. The stale name is replaced by the record
        // name, 1004 is left out, and the saved list holds exactly 2 entries each time.
        for (int start = 0; start < 2; start++)
        {
            Begin(data, ada);
            Finish();
            Player.Frame(5);
            Assert.Equal(new[] { "1002:N1002", "1003:N1003" }, LocalFriendList.Instance._listFriend.Select(f => f._FB_ID + ":" + f._Name));
            Assert.Equal(2, JArray.Parse(File.ReadAllText(Path.Combine(data, LocalFriendList.FILE_NAME))).Count);
        }
    }
}
