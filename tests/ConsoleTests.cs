/*
 * Checks the console-to-game direction: each test hands LanneBexObject a message through
 * GameObject.SendMessage, the way the engine would, and records what reaches the FuzeSDK
 * listeners. Pending registers a Reply under a request hash in one of FuzeSDK's static listener
 * dictionaries. Respond then builds the response text for that hash, and the assertions read what
 * the Reply recorded. The listener dictionaries and lists, the console writers and the current
 * culture are process-wide, so parallel test runs are turned off and each test uses its own hash
 * or clears what it added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ConsoleStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanneBexFuze.Tests
{
    /// <summary>Records each reply a pending request gets.</summary>
    class Reply<T> : FuzeSDK.IFuzeListener<T>
    {
        /// <summary>
        /// Every outcome goes into one list, so a single assertion checks both which callback ran
        /// and how often: a success adds the result, a failure a (code, message) tuple, a cancel
        /// the string "cancel".
        /// </summary>
        public readonly List<object> Got = new List<object>();
        public void onSuccess(T result) => Got.Add(result);
        public void onFailure(int code, string message) => Got.Add((code, message));
        public void onCancel() => Got.Add("cancel");
    }

    /// <summary>
    /// One object implements all five listener interfaces so it can be put in each list. Only the
    /// lifecycle events carry Name, which makes the order across two listeners visible in the
    /// shared list.
    /// </summary>
    class Events : FuzeSDK.IMenuAppearingListener, FuzeSDK.IPauseListener, FuzeSDK.IResumeListener, FuzeSDK.IJoypadListener, FuzeSDK.IRecordListener
    {
        public readonly List<string> Got;
        public readonly string Name;
        public Events(string name, List<string> got) { Name = name; Got = got; }
        public void FuzeMenuAppearing() => Got.Add(Name + " menu");
        public void FuzeOnPause() => Got.Add(Name + " pause");
        public void FuzeOnResume() => Got.Add(Name + " resume");
        public void onJoypadConnect() => Got.Add("connect");
        public void onJoypadDisconnect() => Got.Add("disconnect");
        public void onJoypadClose() => Got.Add("close");
        public void onJoypadAllDisconnect() => Got.Add("all");
        public void onRecordFinish(string path, bool success) => Got.Add(path + " " + success);
    }

    /// <summary>The console's messages, delivered to the scene object as the engine does.</summary>
    public class ConsoleMessageTests
    {
        /// <summary>
        /// One receiver for the whole class, made when the class is first used. It stays in the
        /// scene for later tests, and the static constructor adds the component so its Awake runs
        /// once for this object.
        /// </summary>
        static readonly GameObject receiver = new GameObject("LanneBexObject");

        static ConsoleMessageTests()
        {
            receiver.AddComponent<LanneBexObject>();
        }

        /// <summary>
        /// For type Purchase, hash 7, result success and param flow-99 this sends
        /// response{type:Purchase,hash:7,result:success,param{flow-99}} to the method
        /// OnMessageResponed, spelled exactly as the receiver has it.
        /// </summary>
        static void Respond(string type, int hash, string result, string param) =>
            receiver.SendMessage("OnMessageResponed", "response{type:" + type + ",hash:" + hash + ",result:" + result + ",param{" + param + "}}");

        /// <summary>
        /// Indexer assignment, so a hash left over from another test is overwritten instead of
        /// throwing; the caller keeps the returned Reply to read what arrived.
        /// </summary>
        internal static Reply<T> Pending<T>(Dictionary<int, FuzeSDK.IFuzeListener<T>> pending, int hash)
        {
            Reply<T> reply = new Reply<T>();
            pending[hash] = reply;
            return reply;
        }

        [Fact]
        public void StartUpMakesTheSingletonAndTellsTheConsole()
        {
            // Cleared so that Assert.Single below sees only what this component's Awake sent.
            FuzeUnityPluginJava.Calls.Clear();
            GameObject scene = new GameObject("LanneBexObject");
            LanneBexObject receiverObject = scene.AddComponent<LanneBexObject>();

            Assert.Same(receiverObject, LanneBexObject.Singleton);
            // The engine's default is -1, so 60 shows that Awake set it.
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal("unityInitialized", Assert.Single(FuzeUnityPluginJava.Calls).Method);
        }

        [Fact]
        public void LifecycleEventsReachEveryListenerInOrder()
        {
            List<string> got = new List<string>();
            // Both listeners write into one list, so the asserted sequence proves the order across
            // listeners as well as the order of events.
            Events first = new Events("1", got), second = new Events("2", got);
            FuzeSDK.getMenuAppearingListeners().AddRange(new[] { first, second });
            FuzeSDK.getPauseListeners().AddRange(new[] { first, second });
            FuzeSDK.getResumeListeners().AddRange(new[] { first, second });
            // The listener lists are static; the finally clears them even when an assertion fails,
            // so later tests don't see these listeners.
            try
            {
                receiver.SendMessage("onMenuAppearing", "");
                receiver.SendMessage("onPause", "");
                receiver.SendMessage("onResume", "");
                Assert.Equal(new[] { "1 menu", "2 menu", "1 pause", "2 pause", "1 resume", "2 resume" }, got);
            }
            finally
            {
                FuzeSDK.getMenuAppearingListeners().Clear();
                FuzeSDK.getPauseListeners().Clear();
                FuzeSDK.getResumeListeners().Clear();
            }
        }

        [Fact]
        public void JoypadEventsReachTheListener()
        {
            List<string> got = new List<string>();
            FuzeSDK.getJoypadListeners().Add(new Events("pad", got));
            try
            {
                foreach (string message in new[] { "onJoypadConnect", "onJoypadDisconnect", "onJoypadClose", "onJoypadAllDisconnect" })
                {
                    receiver.SendMessage(message, "");
                }
                Assert.Equal(new[] { "connect", "disconnect", "close", "all" }, got);
            }
            finally
            {
                FuzeSDK.getJoypadListeners().Clear();
            }
        }

        [Fact]
        public void PurchaseAndAuthenticationRepliesReachTheirListenerOnce()
        {
            // Hash 7 is answered twice. The single recorded flow-99 means the first response
            // consumes the pending entry and the second finds nothing.
            Reply<FuzeSDK.PurchaseResult> purchase = Pending(FuzeSDK.getPurchaseListener(), 7);
            Respond("Purchase", 7, "success", "flow-99");
            Respond("Purchase", 7, "success", "flow-100");
            Assert.Equal("flow-99", ((FuzeSDK.PurchaseResult)Assert.Single(purchase.Got)).getFlowNo());

            Reply<string> failed = Pending(FuzeSDK.getAuthenticationListener(), 8);
            // The failure param splits at the first comma only: 3 becomes the code and "no
            // licence,retry" the whole message.
            Respond("Authentication", 8, "failure", "3,no licence,retry");
            Assert.Equal((3, "no licence,retry"), Assert.Single(failed.Got));

            Reply<string> cancelled = Pending(FuzeSDK.getAuthenticationListener(), 9);
            // A cancel needs no param; the empty braces keep the response well formed.
            Respond("Authentication", 9, "cancel", "");
            Assert.Equal("cancel", Assert.Single(cancelled.Got));
        }

        [Fact]
        public void FailureWithoutCommaGivesMinusOneAndEmptyMessage()
        {
            Reply<string> reply = Pending(FuzeSDK.getGetTokenListener(), 10);
            // A failure param with no comma is expected to give code -1 and an empty message, so
            // the text timeout is dropped.
            Respond("GetToken", 10, "failure", "timeout");
            Assert.Equal((-1, ""), Assert.Single(reply.Got));
        }

        [Fact]
        public void GameStatRepliesAreParsed()
        {
            // A device whose language writes a decimal comma still reads the console's decimal points.
            CultureInfo device = CultureInfo.CurrentCulture;
            // In de-DE the comma is the decimal separator, so a parse that follows the current
            // culture would not yield 1.5; the test expects the same values as under any culture.
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                Reply<string> sync = Pending(FuzeSDK.getSyncGameStatListener(), 11);
                Respond("SyncGameStat", 11, "success", "ok");
                Assert.Equal("ok", Assert.Single(sync.Got));

                Reply<FuzeSDK.GetStatDataItem> one = Pending(FuzeSDK.getGetGameStatListener(), 12);
                // Four fields, in order: value 1.5, create time 1700, stat id lvl and app id 9, as
                // the tuple below checks.
                Respond("GetGameStat", 12, "success", "1.5,1700,lvl,9");
                FuzeSDK.GetStatDataItem item = (FuzeSDK.GetStatDataItem)Assert.Single(one.Got);
                Assert.Equal((1.5f, 1700L, "lvl", 9L), (item.getValue(), item.getCreateTime(), item.getAppStatId(), item.getAppId()));

                Reply<List<FuzeSDK.GetStatDataItem>> list = Pending(FuzeSDK.getGetGameStatListListener(), 13);
                // A list is made of brace-wrapped groups separated by commas; the integer 2 in the
                // second group must still parse as the float 2.
                Respond("GetGameStatList", 13, "success", "{1.5,1700,lvl,9},{2,1701,xp,9}");
                List<FuzeSDK.GetStatDataItem> items = (List<FuzeSDK.GetStatDataItem>)Assert.Single(list.Got);
                Assert.Equal(new[] { "lvl", "xp" }, items.Select(each => each.getAppStatId()));
                Assert.Equal(new[] { 1.5f, 2f }, items.Select(each => each.getValue()));
            }
            finally
            {
                // Restored in the finally so that later tests run under the machine's own culture.
                CultureInfo.CurrentCulture = device;
            }
        }

        [Fact]
        public void GameStatWithFewerThanFourFieldsDropsTheListenerUncalled()
        {
            Reply<FuzeSDK.GetStatDataItem> reply = Pending(FuzeSDK.getGetGameStatListener(), 14);
            // Only three of the four fields are sent. The test expects no callback at all, not
            // even a failure, and the entry removed anyway so the hash cannot fire later.
            Respond("GetGameStat", 14, "success", "1.5,1700,lvl");
            Assert.Empty(reply.Got);
            Assert.False(FuzeSDK.getGetGameStatListener().ContainsKey(14));
        }

        [Fact]
        public void LeaderboardRepliesAreParsed()
        {
            Reply<List<FuzeSDK.AppStatResult>> apps = Pending(FuzeSDK.getGetAppStatListener(), 15);
            // One group gives leaderboard id 5, stat id lvl, name Levels and total rows 20.
            Respond("GetAppStat", 15, "success", "{5,lvl,Levels,20}");
            FuzeSDK.AppStatResult app = Assert.Single((List<FuzeSDK.AppStatResult>)Assert.Single(apps.Got));
            Assert.Equal((5L, "lvl", "Levels", 20), (app.getLbId(), app.getStatId(), app.getLbName(), app.getTotalRow()));

            Reply<List<FuzeSDK.StatDataResult>> rows = Pending(FuzeSDK.getGetStatDataListener(), 16);
            // Six fields per row: user id, name, head picture, rank, data name and value. The
            // value stays the text "20" rather than a number.
            Respond("GetStatData", 16, "success", "{1,ann,a.png,1,lvl,30},{2,bob,b.png,2,lvl,20}");
            List<FuzeSDK.StatDataResult> got = (List<FuzeSDK.StatDataResult>)Assert.Single(rows.Got);
            Assert.Equal(new[] { "ann", "bob" }, got.Select(each => each.getFuserName()));
            Assert.Equal((2L, "b.png", 2L, "lvl", "20"), (got[1].getFuserId(), got[1].getFheadPic(), got[1].getRank(), got[1].getDataName(), got[1].getVal()));

            Reply<List<FuzeSDK.UserFrdAppRankItem>> friends = Pending(FuzeSDK.getGetUserFriendAppRankListener(), 17);
            // The friend-rank row has the same six fields plus a seventh, the sum rank 4.
            Respond("GetUserFrdAppRankItem", 17, "success", "{1,ann,a.png,1,lvl,30,4}");
            FuzeSDK.UserFrdAppRankItem rank = Assert.Single((List<FuzeSDK.UserFrdAppRankItem>)Assert.Single(friends.Got));
            Assert.Equal(("ann", 4L), (rank.getFuserName(), rank.getSumRank()));
        }

        [Fact]
        public void TokenReplyReachesTheListener()
        {
            Reply<string> reply = Pending(FuzeSDK.getGetTokenListener(), 18);
            Respond("GetToken", 18, "success", "tok-1");
            Assert.Equal("tok-1", Assert.Single(reply.Got));
        }

        [Fact]
        public void ChatRepliesAreParsed()
        {
            Reply<FuzeSDK.CreateRoomResult> created = Pending(FuzeSDK.getCreateChatRoomListener(), 19);
            Respond("createChatRoom", 19, "success", "42,lobby");
            FuzeSDK.CreateRoomResult room = (FuzeSDK.CreateRoomResult)Assert.Single(created.Got);
            Assert.Equal((42L, "lobby"), (room.getUserId(), room.getRoomName()));

            Reply<FuzeSDK.CreateRoomResult> joined = Pending(FuzeSDK.getJoinChatRoomListener(), 20);
            Respond("joinChatRoom", 20, "success", "43,lobby");
            Assert.Equal(43L, ((FuzeSDK.CreateRoomResult)Assert.Single(joined.Got)).getUserId());

            Reply<long> mic = Pending(FuzeSDK.getGrabMicListener(), 21);
            // 12345678901 is above int.MaxValue (2147483647), so the result must be parsed as a
            // long.
            Respond("grabMic", 21, "success", "12345678901");
            Assert.Equal(12345678901L, Assert.Single(mic.Got));

            Reply<int> mode = Pending(FuzeSDK.getSetChatModeListener(), 22);
            Respond("setChatMode", 22, "success", "2");
            Assert.Equal(2, Assert.Single(mode.Got));
        }

        [Fact]
        public void RecordingRepliesReachTheRecordListener()
        {
            List<string> got = new List<string>();
            // Recording replies go to record listeners stored by hash, not to a Reply. The path
            // comes from the param, and success or failure becomes the bool after it.
            FuzeSDK.getRecordListeners()[23] = new Events("rec", got);
            FuzeSDK.getRecordListeners()[24] = new Events("rec", got);
            Respond("startVideoRecord", 23, "success", "/v/clip.mp4");
            Respond("captureScreen", 24, "failure", "/v/shot.png");
            Assert.Equal(new[] { "/v/clip.mp4 True", "/v/shot.png False" }, got);
        }

        [Fact]
        public void UserStatusReplyIsParsed()
        {
            Reply<List<FuzeSDK.UserStatusItem>> reply = Pending(FuzeSDK.getUsersStatusListener(), 25);
            Respond("getUsersStatus", 25, "success", "{1,ann,a.png,1},{2,bob,b.png,0}");
            List<FuzeSDK.UserStatusItem> users = (List<FuzeSDK.UserStatusItem>)Assert.Single(reply.Got);
            Assert.Equal(new[] { (1L, "ann", "a.png", 1), (2L, "bob", "b.png", 0) },
                users.Select(each => (each.getUserId(), each.getUserName(), each.getUserAvatar(), each.getIsOnline())));
        }

        [Fact]
        public void OnlyTrueCompletesIapInit()
        {
            // Only the exact lowercase text true completes init: a later True sets it back to
            // false, as the second assertion expects.
            receiver.SendMessage("SendIAPInitComplete", "true");
            Assert.True(FuzeSDK.isIAPInitComplete());
            receiver.SendMessage("SendIAPInitComplete", "True");
            Assert.False(FuzeSDK.isIAPInitComplete());
        }

        [Fact]
        public void DebugLinesAreRelayedAndUnmatchedMessagesDropped()
        {
            // Debug writes to whatever Console.Out and Console.Error are at call time, so swapping
            // both captures the log. They are restored in the finally before the assertions, so a
            // failing test doesn't leave the writers swapped.
            TextWriter outBefore = Console.Out, errorBefore = Console.Error;
            StringWriter output = new StringWriter(), error = new StringWriter();
            Console.SetOut(output);
            Console.SetError(error);
            Reply<FuzeSDK.PurchaseResult> reply = Pending(FuzeSDK.getPurchaseListener(), 26);
            try
            {
                receiver.SendMessage("DebugLog", "console says hi");
                receiver.SendMessage("DebugLogError", "console says no");
                // A response with no param part: the test expects it to be logged but not
                // delivered, leaving hash 26 pending.
                receiver.SendMessage("OnMessageResponed", "response{type:Purchase,hash:26,result:success}");
            }
            finally
            {
                Console.SetOut(outBefore);
                Console.SetError(errorBefore);
            }
            Assert.Contains("console says hi", output.ToString());
            // The receiver is expected to log each incoming response with the method name in
            // front.
            Assert.Contains("OnMessageResponed response{type:Purchase,hash:26", output.ToString());
            Assert.Equal("console says no", error.ToString().Trim());
            Assert.Empty(reply.Got);
            // Remove returns true only if hash 26 was still pending, and it also clears the entry
            // for later tests.
            Assert.True(FuzeSDK.getPurchaseListener().Remove(26));
        }
    }
}
