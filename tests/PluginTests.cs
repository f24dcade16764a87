/*
 * Checks the game-to-console direction. Each FuzeUnityPlugin call should reach
 * FuzeUnityPluginJava, which records the method name and arguments in Calls, and return values
 * come from that class's state. xUnit builds a new PluginTests for every test, so the constructor
 * resets the recorded calls and the user list before each one. AssertCalled looks only at the last
 * recorded call, so each check must follow the call it is about. Some tests use the
 * ConsoleMessageTests helpers to see replies come back, and one removes the Java class to exercise
 * the failure paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ConsoleStandIn;
using tv.lannebex.sdk;
using UnityEngine;
using Xunit;

namespace LanneBexFuze.Tests
{
    /// <summary>A game's calls reach the console's Java plugin, and its answers come back.</summary>
    public class PluginTests
    {
        /// <summary>
        /// The first number of each user is the key that getUserName, getUserId and getUserAvatarId
        /// take. Ann has id 1001, play number 1, is primary and has avatar 3; bob has 1002, 2, is
        /// not primary and has avatar 4. Later assertions read these exact values.
        /// </summary>
        public PluginTests()
        {
            FuzeUnityPluginJava.Calls.Clear();
            FuzeUnityPluginJava.Users.Clear();
            FuzeUnityPluginJava.Users.Add(new JavaFuzeUser(1, 1001, "ann", 1, true, 3));
            FuzeUnityPluginJava.Users.Add(new JavaFuzeUser(2, 1002, "bob", 2, false, 4));
        }

        /// <summary>
        /// Arguments are compared as an object array, so the expected values are written with the
        /// Java parameter types, for example 1001L for a long, and in the same order.
        /// </summary>
        static void AssertCalled(string method, params object[] args)
        {
            JavaCall call = FuzeUnityPluginJava.Calls.Last();
            Assert.Equal(method, call.Method);
            Assert.Equal(args, call.Args);
        }

        [Fact]
        public void ConstructorBuildsThePluginForTheActivity()
        {
            // GetRawObject turns the wrapped Java object into an AndroidJNI handle, the form the
            // plugin constructor takes.
            IntPtr activity = new AndroidJavaObject("android.app.Activity").GetRawObject();
            new FuzeUnityPlugin(activity);
            // The recorded constructor got exactly one argument, the activity object behind that
            // handle.
            Assert.IsType<JavaActivity>(Assert.Single(FuzeUnityPluginJava.Calls.Last().Args));
            Assert.Equal("<init>", FuzeUnityPluginJava.Calls.Last().Method);
        }

        [Fact]
        public void IdentityComesFromTheConsole()
        {
            FuzeUnityPluginJava.GameId = 77;
            // setDeveloperId returns what the console gives back, which here is the same id.
            Assert.Equal("dev-1", FuzeUnityPlugin.setDeveloperId("dev-1"));
            AssertCalled("setDeveloperId", "dev-1");
            Assert.Equal("bob", FuzeUnityPlugin.getUserName(2));
            // There is no user with key 3, so the name comes back null rather than as an error.
            Assert.Null(FuzeUnityPlugin.getUserName(3));
            Assert.Equal(1001, FuzeUnityPlugin.getUserId(1));
            // Each call looks the class up again and keeps one reference to it, not one more a call.
            int classReferences = AndroidJNI.ReferencesTo(typeof(FuzeUnityPluginJava));
            Assert.Equal(1002, FuzeUnityPlugin.getUserId(2));
            Assert.Equal(classReferences, AndroidJNI.ReferencesTo(typeof(FuzeUnityPluginJava)));
            Assert.Equal("4", FuzeUnityPlugin.getUserAvatarId(2));
            Assert.Equal(77, FuzeUnityPlugin.getGameId());

            // The default avatar comes back as a non-zero object handle.
            Assert.NotEqual(IntPtr.Zero, FuzeUnityPlugin.getUserDefaultAvatar(3).Instance);
            AssertCalled("getUserDefaultAvatar", 3);

            // getFuzeContext converts every Java user into a FuzeSDK.FuzeUser, keeping the
            // console's order.
            List<FuzeSDK.FuzeUser> users = FuzeUnityPlugin.getFuzeContext().getFuzeUsers();
            Assert.Equal(new[] { (1, 1001L, "ann", 1, true), (2, 1002L, "bob", 2, false) },
                users.Select(each => (each.getUserType(), each.getUserId(), each.getUserName(), each.getPlayNum(), each.isPrimary())));
        }

        [Fact]
        public void DeviceCallsReachTheConsole()
        {
            FuzeUnityPlugin.unityInitialized();
            AssertCalled("unityInitialized");
            // Set before asking, because the answer is read from this field.
            FuzeUnityPluginJava.SupportedHardware = true;
            Assert.True(FuzeUnityPlugin.isRunningOnFUZESupportedHardware());
            FuzeUnityPlugin.setSafeArea(0.05f);
            AssertCalled("setSafeArea", 0.05f);
            FuzeUnityPlugin.clearFocus();
            AssertCalled("clearFocus");

            // The root for a user is expected to sit directly inside the save-data directory and
            // to exist on disk after the call.
            string root = FuzeUnityPlugin.getUserRootDirStr(1001);
            Assert.Equal(FuzeUnityPlugin.getSaveDataDirStr(), Path.GetDirectoryName(root));
            Assert.True(Directory.Exists(root));
        }

        [Fact]
        public void AchievementIsCheckedFromWhatWasPut()
        {
            FuzeUnityPlugin.putGameAchievement(1001, "first-win", FuzeSDK.AchieveStatus.InProgress, 1);
            // InProgress goes across as the int 0, and both the user id and the amount as longs.
            AssertCalled("putGameAchievement", 1001L, "first-win", 0, 1L);
            Assert.False(FuzeUnityPlugin.checkGameAchievement(1001, "first-win"));
            FuzeUnityPlugin.putGameAchievement(1001, "first-win", FuzeSDK.AchieveStatus.Finished, 5);
            Assert.True(FuzeUnityPlugin.checkGameAchievement(1001, "first-win"));
            // Achievements are kept per user, and user 1002 never put this one.
            Assert.False(FuzeUnityPlugin.checkGameAchievement(1002, "first-win"));
        }

        [Fact]
        public void PurchaseAndLicenceRequestsReachTheConsole()
        {
            // GameObject.Find returns null until some object with this name exists. This makes
            // sure the receiver is there whichever test class ran first, since the replies checked
            // below come back as messages.
            if (GameObject.Find("LanneBexObject") == null)
            {
                new GameObject("LanneBexObject").AddComponent<LanneBexObject>();
            }
            // Hashes 5, 6 and 7 match the last argument of the three requests below.
            Reply<string> licence = ConsoleMessageTests.Pending(FuzeSDK.getAuthenticationListener(), 5);
            Reply<FuzeSDK.PurchaseResult> purchase = ConsoleMessageTests.Pending(FuzeSDK.getPurchaseListener(), 6);
            Reply<FuzeSDK.PurchaseResult> purchaseEx = ConsoleMessageTests.Pending(FuzeSDK.getPurchaseListener(), 7);

            FuzeUnityPlugin.requestAuthentication("full-game", 1001, 5);
            AssertCalled("requestAuthentication", "full-game", 1001L, 5);
            FuzeUnityPlugin.requestPurchase(1001, "gem", 2, "order-1", 9, "extra", 6);
            AssertCalled("requestPurchase", 1001L, "gem", 2, "order-1", 9L, "extra", 6);
            FuzeUnityPlugin.requestPurchaseEx(1001, true, "gem", 3, "order-2", 9, "extra", 7);
            AssertCalled("requestPurchaseEx", 1001L, true, "gem", 3, "order-2", 9L, "extra", 7);

            // The console refuses both kinds of request here. The test expects each refusal as a
            // failure reply with the console's code and text on its pending listener.
            Assert.Equal((FuzeUnityPluginJava.RefusedCode, FuzeUnityPluginJava.LicenceRefusedText), Assert.Single(licence.Got));
            Assert.Equal((FuzeUnityPluginJava.RefusedCode, FuzeUnityPluginJava.UnpaidText), Assert.Single(purchase.Got));
            Assert.Equal((FuzeUnityPluginJava.RefusedCode, FuzeUnityPluginJava.UnpaidText), Assert.Single(purchaseEx.Got));
            // Each pending entry must be gone once its reply has arrived.
            Assert.False(FuzeSDK.getAuthenticationListener().ContainsKey(5) || FuzeSDK.getPurchaseListener().ContainsKey(6) || FuzeSDK.getPurchaseListener().ContainsKey(7));
            FuzeUnityPlugin.backSendStatus(1001, "flow-1", true);
            AssertCalled("backSendStatus", 1001L, "flow-1", true);
        }

        [Fact]
        public void GameStatRequestsCarryJavaObjects()
        {
            // The C# item must arrive on the Java side as a Java item with the same stat id and
            // value.
            FuzeUnityPlugin.syncUserGameStatData(1001, new FuzeSDK.SynStatDataItem("lvl", 2.5f), 8);
            JavaSynStatDataItem item = (JavaSynStatDataItem)FuzeUnityPluginJava.Calls.Last().Args[1];
            Assert.Equal(("lvl", 2.5f), (item.StatId, item.Value));

            // A list argument switches the call to the Java method syncUserGameStatDataList. The
            // items arrive as a Java ArrayList, in order.
            FuzeUnityPlugin.syncUserGameStatData(1001, new List<FuzeSDK.SynStatDataItem> { new FuzeSDK.SynStatDataItem("xp", 1), new FuzeSDK.SynStatDataItem("hp", 2) }, 9);
            JavaCall list = FuzeUnityPluginJava.Calls.Last();
            Assert.Equal("syncUserGameStatDataList", list.Method);
            Assert.Equal(new[] { "xp", "hp" }, ((JavaArrayList)list.Args[1]).Cast<JavaSynStatDataItem>().Select(each => each.StatId));

            FuzeUnityPlugin.getUserGameStatData(1001, "lvl", 10);
            AssertCalled("getUserGameStatData", 1001L, "lvl", 10);
            FuzeUnityPlugin.getUserGameStatDataList(1001, new List<string> { "lvl", "xp" }, 11);
            // A list of stat ids arrives as a Java ArrayList of plain strings.
            Assert.Equal(new object[] { "lvl", "xp" }, (JavaArrayList)FuzeUnityPluginJava.Calls.Last().Args[1]);
        }

        [Fact]
        public void LeaderboardRequestsReachTheConsole()
        {
            FuzeUnityPlugin.getAppStat(12);
            AssertCalled("getAppStat", 12);
            // With four arguments this reaches the Java getStatData. With one more int argument,
            // as below, it reaches getStatDataEx. getUserFriendAppRank splits the same way.
            FuzeUnityPlugin.getStatData(1001, 5, 15, 13);
            AssertCalled("getStatData", 1001L, 5L, 15, 13);
            FuzeUnityPlugin.getStatData(1001, 5, 1, 10, 14);
            AssertCalled("getStatDataEx", 1001L, 5L, 1, 10, 14);
            FuzeUnityPlugin.getUserFriendAppRank(1001, 15, 15);
            AssertCalled("getUserFriendAppRank", 1001L, 15, 15);
            FuzeUnityPlugin.getUserFriendAppRank(1001, 1, 10, 16);
            AssertCalled("getUserFriendAppRankEx", 1001L, 1, 10, 16);
        }

        [Fact]
        public void TokenAndUserStatusRequestsReachTheConsole()
        {
            FuzeUnityPlugin.getToken(1001, 1, 17);
            AssertCalled("getToken", 1001L, 1, 17);
            FuzeUnityPlugin.getUsersStatus(1001, new long[] { 1002, 1003 }, 18);
            // The long array is passed through as an array and compared element by element.
            AssertCalled("getUsersStatus", 1001L, new long[] { 1002, 1003 }, 18);
        }

        [Fact]
        public void ChatRequestsReachTheConsole()
        {
            FuzeUnityPlugin.createChatRoom("lobby", 1, 19);
            AssertCalled("createChatRoom", "lobby", 1, 19);
            FuzeUnityPlugin.joinChatRoom("lobby", 20);
            AssertCalled("joinChatRoom", "lobby", 20);
            FuzeUnityPlugin.grabMic("grab", 21);
            AssertCalled("grabMic", "grab", 21);
            FuzeUnityPlugin.setChatMode(2, 22);
            AssertCalled("setChatMode", 2, 22);
            FuzeUnityPlugin.exitChatRoom();
            AssertCalled("exitChatRoom");
        }

        [Fact]
        public void RecordingRequestsReachTheConsole()
        {
            FuzeUnityPlugin.startVideoRecord("clip.mp4", 30000, 23);
            AssertCalled("startVideoRecord", "clip.mp4", 30000L, 23);
            FuzeUnityPlugin.captureScreen("shot.png", 24);
            AssertCalled("captureScreen", "shot.png", 24);
        }

        [Fact]
        public void MissingJavaClassOrMethodIsLoggedAndGivesNothing()
        {
            TextWriter errorBefore = Console.Error;
            StringWriter error = new StringWriter();
            Console.SetError(error);
            // Kept so that the finally can put the class back, because later tests depend on it.
            Type plugin = JavaClasses.ByName["tv.lannebex.sdk.FuzeUnityPlugin"];
            try
            {
                // The console has getUserRootDirStr(long) only, not the (JJI) form this looks up.
                FuzeUnityPlugin.JniFound_GetUserRootDirStr();
                Assert.Contains("Failed to find getUserRootDirStr method", error.ToString());

                // With the name gone, FindClass returns a zero handle. Each call is then expected
                // to log that and return its empty value: null, -1 or false.
                JavaClasses.ByName.Remove("tv.lannebex.sdk.FuzeUnityPlugin");
                Assert.Null(FuzeUnityPlugin.setDeveloperId("dev-1"));
                Assert.Equal(-1, FuzeUnityPlugin.getUserId(1));
                Assert.False(FuzeUnityPlugin.checkGameAchievement(1001, "first-win"));
                Assert.Contains("Failed to find tv/lannebex/sdk/FuzeUnityPlugin class", error.ToString());
                // Nothing reached the console; Calls was cleared in the constructor, so any call
                // made here would show.
                Assert.Empty(FuzeUnityPluginJava.Calls);
            }
            finally
            {
                // Restored even if an assertion failed, so later tests can still find the plugin
                // class.
                JavaClasses.ByName["tv.lannebex.sdk.FuzeUnityPlugin"] = plugin;
                Console.SetError(errorBefore);
            }
        }
    }
}
