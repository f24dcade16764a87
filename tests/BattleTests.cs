using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using LanneBex;
using Xunit;

namespace LanneBexFuze.Tests
{
    /// <summary>The battle service, matchmaking and friends, through the wrappers over the native
    /// stand-in, with callbacks received through RegisterCallback and UpdateReceiver as a game does.</summary>
    public class BattleTests : IDisposable
    {
        [DllImport("fuzeapi")]
        static extern void FuzeStandIn_SetUser(long id, string name, string avatar);

        [DllImport("fuzeapi")]
        static extern void FuzeStandIn_AddFriend(long id, string name, string avatar, int state);

        const long Ann = 1001, Bob = 2002, Cid = 3003;
        readonly List<object> received = new List<object>();

        public BattleTests()
        {
            FuzeStandIn_SetUser(Ann, "ann", "ann.png");
            FuzeStandIn_AddFriend(Bob, "bob", "bob.png", (int)State.STATE_ONLINE);
            FuzeStandIn_AddFriend(Cid, "cid", "cid.png", (int)State.STATE_OFFLINE);
            Assert.True(FuzeBattleSDK.Init(9));
        }

        public void Dispose() => FuzeBattleSDK.Shutdown();

        void Receive<T>() => FuzeBattleSDK.RegisterCallback<T>(each => received.Add(each));

        List<object> Deliver()
        {
            received.Clear();
            FuzeBattleSDK.UpdateReceiver();
            return received.ToList();
        }

        T Only<T>() => Assert.IsType<T>(Assert.Single(Deliver()));

        static long NewRoom()
        {
            Assert.Equal(0, FuzeMatchmaking.CreateRoom("arena", ERoomType.k_ERoomTypePublic, 4, true));
            return FuzeMatchmaking.GetCurrentRoomID();
        }

        /// <summary>A room of ann's that bob was invited into and joined.</summary>
        static long RoomWithBob()
        {
            long room = NewRoom();
            Assert.Equal(0, FuzeMatchmaking.InviteUserIntoRoom(room, Bob));
            Assert.Equal(0, FuzeMatchmaking.AcceptInvitation(room, Bob, true));
            return room;
        }

        [Fact]
        public void InitLogsInAndShutdownStops()
        {
            Receive<User_Login_t>();
            Assert.True(FuzeBattleSDK.IsRunning());
            Assert.Equal(Ann, Only<User_Login_t>().m_UserId);
            FuzeBattleSDK.Shutdown();
            Assert.False(FuzeBattleSDK.IsRunning());
        }

        [Fact]
        public void UpdateReceiverDeliversQueuedCallbacksInOrderOnce()
        {
            Receive<RoomCreated_t>();
            long first = NewRoom(), second = NewRoom();
            Assert.Equal(new[] { first, second }, Deliver().Cast<RoomCreated_t>().Select(each => each.m_RoomId));
            Assert.Empty(Deliver());
        }

        [Fact]
        public void RegisteringATypeAgainReplacesItsHandler()
        {
            List<string> got = new List<string>();
            FuzeBattleSDK.RegisterCallback<RoomCreated_t>(each => got.Add("old"));
            FuzeBattleSDK.RegisterCallback<RoomCreated_t>(each => got.Add("new"));
            NewRoom();
            FuzeBattleSDK.UpdateReceiver();
            Assert.Equal(new[] { "new" }, got);
        }

        [Fact]
        public void StructWithoutCallbackIdentityThrows()
        {
            Assert.Throws<Exception>(() => FuzeBattleSDK.RegisterCallback<RoomData>(each => { }));
        }

        [Fact]
        public void RoomListAppliesTheFilters()
        {
            Receive<RoomList_t>();
            long[] rooms = new long[3];
            for (int i = 0; i < 3; i++)
            {
                rooms[i] = NewRoom();
                FuzeMatchmaking.SetRoomDataByKey(rooms[i], "mode", i == 1 ? "team" : "ffa", DataType.DATA_TYPE_STRING);
                FuzeMatchmaking.SetRoomDataByKey(rooms[i], "level", (5 * (i + 1)).ToString(), DataType.DATA_TYPE_INT);
            }

            FuzeMatchmaking.AddRequestRoomListStringFilter("mode", "ffa", ERoomComparison.k_ERoomComparisonEqual);
            FuzeMatchmaking.AddRequestRoomListNumericalFilter("level", 5, ERoomComparison.k_ERoomComparisonGreaterThan);
            Assert.Equal(0, FuzeMatchmaking.RequestRoomList());
            Assert.Equal(1u, Deliver().OfType<RoomList_t>().Single().m_RoomsMatching);
            Assert.Equal(rooms[2], FuzeMatchmaking.GetRoomIdByIndex(0));
            Assert.Equal(0, FuzeMatchmaking.GetRoomIdByIndex(1));

            FuzeMatchmaking.AddRequestRoomListResultCountFilter(2);
            FuzeMatchmaking.RequestRoomList();
            Assert.Equal(2u, Deliver().OfType<RoomList_t>().Single().m_RoomsMatching);

            FuzeMatchmaking.AddRequestRoomListResultPageFilter(1, 2);
            FuzeMatchmaking.RequestRoomList();
            Assert.Equal(1u, Deliver().OfType<RoomList_t>().Single().m_RoomsMatching);
            Assert.Equal(rooms[2], FuzeMatchmaking.GetRoomIdByIndex(0));
        }

        [Fact]
        public void CreateJoinAndLeaveRooms()
        {
            Receive<RoomCreated_t>();
            Receive<RoomEnter_t>();
            long room = RoomWithBob();
            RoomCreated_t created = Assert.IsType<RoomCreated_t>(Deliver().Single());
            Assert.Equal((0, room, ERoomType.k_ERoomTypePublic), (created.rpyCode, created.m_RoomId, created.roomType));

            Assert.Equal(0, FuzeMatchmaking.LeaveRoom(room));
            Assert.Equal(0, FuzeMatchmaking.GetCurrentRoomID());
            Assert.Equal(0, FuzeMatchmaking.JoinRoom(room));
            RoomEnter_t entered = Only<RoomEnter_t>();
            Assert.Equal((room, "arena", 4, 2, Bob, true), (entered.m_RoomId, entered.roomName, entered.maxMembers, entered.curMembers, entered.ownerID, entered.bJoinable));
            Assert.Equal(room, FuzeMatchmaking.GetCurrentRoomID());
        }

        [Fact]
        public void JoiningAnUnknownRoomFails()
        {
            Receive<RoomEnter_t>();
            Assert.NotEqual(0, FuzeMatchmaking.JoinRoom(424242));
            Assert.Empty(Deliver());
            Assert.Equal(0, FuzeMatchmaking.GetCurrentRoomID());
        }

        [Fact]
        public void InviteAcceptAndKick()
        {
            Receive<RoomInvite_t>();
            Receive<RoomBeInvitedReply_t>();
            Receive<RoomKick_t>();
            long room = NewRoom();
            Assert.Equal(0, FuzeMatchmaking.InviteUserIntoRoom(room, Bob));
            Assert.Equal(0, FuzeMatchmaking.AcceptInvitation(room, Bob, true));
            List<object> got = Deliver();
            Assert.Equal(0, Assert.IsType<RoomInvite_t>(got[0]).rpyCode);
            RoomBeInvitedReply_t reply = Assert.IsType<RoomBeInvitedReply_t>(got[1]);
            Assert.Equal((room, Bob, true), (reply.m_RoomId, reply.m_UserId, reply.accept));
            Assert.Equal(2, FuzeMatchmaking.GetRoomCurrentMember(room));

            Assert.Equal(0, FuzeMatchmaking.KickoutUser(Bob, room));
            Assert.Equal(0, Only<RoomKick_t>().rpyCode);
            Assert.Equal(1, FuzeMatchmaking.GetRoomCurrentMember(room));
        }

        [Fact]
        public void OnlyTheOwnerKicks()
        {
            long room = RoomWithBob();
            Assert.True(FuzeMatchmaking.SetRoomOwner(room, Bob));
            Assert.NotEqual(0, FuzeMatchmaking.KickoutUser(Bob, room));
            Assert.Equal(2, FuzeMatchmaking.GetRoomCurrentMember(room));
        }

        [Fact]
        public void RoomMembersAreListed()
        {
            Receive<RoomMemberUpdate_t>();
            long room = RoomWithBob();
            Assert.Equal(0, FuzeMatchmaking.RequestRoomMembers(room));
            Assert.Equal(2, Only<RoomMemberUpdate_t>().m_MemberCount);

            RoomMemberInfo member = new RoomMemberInfo();
            Assert.True(FuzeMatchmaking.GetRoomMemberByIndex(room, 1, ref member));
            Assert.Equal((room, Bob, "bob", "bob.png"), (member.roomId, member.userId, member.userName, member.userAvatar));

            RoomMemberInfo untouched = new RoomMemberInfo { userName = "kept" };
            Assert.False(FuzeMatchmaking.GetRoomMemberByIndex(room, 2, ref untouched));
            Assert.Equal("kept", untouched.userName);
        }

        [Fact]
        public void RoomDataIsKeptByKeyAndIndex()
        {
            Receive<RoomDataUpdate_t>();
            long room = NewRoom();
            Assert.Equal(0, FuzeMatchmaking.SetRoomDataByKey(room, "map", "dust", DataType.DATA_TYPE_STRING));
            Assert.Equal(0, FuzeMatchmaking.SetRoomDataByKey(room, "rounds", "3", DataType.DATA_TYPE_INT));
            Assert.Equal("dust", FuzeMatchmaking.GetRoomDataByKey(room, "map"));
            Assert.Equal(2, FuzeMatchmaking.GetRoomDataCount(room));
            RoomData data = new RoomData();
            Assert.True(FuzeMatchmaking.GetRoomDataByIndex(room, 1, ref data));
            Assert.Equal(((int)DataType.DATA_TYPE_INT, "rounds", "3"), (data.type, data.key, data.value));

            Assert.Equal(0, FuzeMatchmaking.DeleteRoomDataByKey(room, "map"));
            Assert.Equal("", FuzeMatchmaking.GetRoomDataByKey(room, "map"));
            Assert.Equal(0, FuzeMatchmaking.RequestRoomData(room));
            Assert.Equal(4, Deliver().Cast<RoomDataUpdate_t>().Count(each => each.m_RoomId == room));
        }

        [Fact]
        public void RoomPropertiesAreSetAndReported()
        {
            Receive<RoomPropertiesUpdate_t>();
            Receive<RoomProperties_t>();
            long room = RoomWithBob();
            Assert.True(FuzeMatchmaking.SetRoomName(room, "den"));
            Assert.True(FuzeMatchmaking.SetRoomMemberLimit(room, 8));
            Assert.True(FuzeMatchmaking.SetRoomType(room, ERoomType.k_ERoomTypePrivate));
            Assert.True(FuzeMatchmaking.SetRoomJoinable(room, false));
            Assert.True(FuzeMatchmaking.SetRoomOwner(room, Bob));
            Assert.Equal(("den", 8, ERoomType.k_ERoomTypePrivate, Bob), (FuzeMatchmaking.GetRoomName(room), FuzeMatchmaking.GetRoomMemberLimit(room),
                FuzeMatchmaking.GetRoomType(room), FuzeMatchmaking.GetRoomOwner(room)));
            Assert.Equal(100, FuzeMatchmaking.GetRoomStatus(room));

            Assert.Equal(0, FuzeMatchmaking.UpdateRoomProperties(room));
            Assert.Equal(0, FuzeMatchmaking.RequestRoomProperties(room));
            List<object> got = Deliver();
            RoomPropertiesUpdate_t update = Assert.IsType<RoomPropertiesUpdate_t>(got[0]);
            Assert.Equal((room, "den", 1, 8, Bob, false), (update.roomId, update.roomName, update.roomType, update.maxMembers, update.ownerID, update.bJoinable));
            RoomProperties_t properties = Assert.IsType<RoomProperties_t>(got[1]);
            Assert.Equal((room, "den", 2, Bob, false), (properties.roomID, properties.roomName, properties.curMembers, properties.ownerID, properties.bJoinable));
        }

        [Fact]
        public void BattleSignalsChangeTheRoomStatus()
        {
            Receive<RoomSignal_t>();
            long room = NewRoom();
            Assert.Equal(0, FuzeMatchmaking.Ready(room));
            Assert.Equal(0, FuzeMatchmaking.ReadyCancel(room));
            Assert.Equal(0, FuzeMatchmaking.Start(room));
            Assert.Equal(1, FuzeMatchmaking.GetRoomStatus(room));
            Assert.Equal(0, FuzeMatchmaking.GameEnd(room));
            Assert.Equal(0, FuzeMatchmaking.GetRoomStatus(room));
            List<RoomSignal_t> signals = Deliver().Cast<RoomSignal_t>().ToList();
            Assert.Equal(new uint[] { (uint)RoomSignal.SIGNAL_READY, (uint)RoomSignal.SIGNAL_CANCEL_READY, (uint)RoomSignal.SIGNAL_START, (uint)RoomSignal.SIGNAL_END },
                signals.Select(each => each.m_signal));
            Assert.All(signals, each => Assert.Equal((Ann, room), (each.m_UserId, each.m_RoomId)));
        }

        [Fact]
        public void ChatMessageReachesTheRoom()
        {
            Receive<RoomChatMsg_t>();
            long room = NewRoom();
            Assert.Equal(0, FuzeMatchmaking.SendRoomChatMsg(room, "gg, 你好"));
            RoomChatMsg_t message = Only<RoomChatMsg_t>();
            Assert.Equal((room, Ann, "ann", "gg, 你好"), (message.m_RoomId, message.m_UserId, message.m_UserName, message.m_Text));
        }

        [Fact]
        public void GroupsAreCreatedListedAndJoinARoom()
        {
            Receive<RoomCreated_t>();
            Receive<RoomList_t>();
            long room = RoomWithBob();
            Deliver();
            Assert.Equal(0, FuzeMatchmaking.CreateGroup("squad", 4, true));
            long group = FuzeMatchmaking.GetCurrentGroupID();
            Assert.Equal(group, Only<RoomCreated_t>().m_RoomId);
            Assert.Equal(0, FuzeMatchmaking.RequestGroupList());
            Assert.Equal(1u, Only<RoomList_t>().m_RoomsMatching);
            Assert.Equal(group, FuzeMatchmaking.GetGroupIDByIndex(0));

            Assert.Equal(0, FuzeMatchmaking.GroupJoinRoom(group, room));
            Assert.Equal((group, "squad"), (FuzeFriends.GetPlayerGroupID(Bob), FuzeFriends.GetPlayerGroupname(Bob)));
        }

        [Fact]
        public void FriendListIsAllOrOnlineOnly()
        {
            Assert.Equal(2u, FuzeFriends.RequestFriendList(false));
            Assert.Equal(Cid, FuzeFriends.GetFriendByIndex(1));
            Assert.Equal(1u, FuzeFriends.RequestFriendList(true));
            Assert.Equal(Bob, FuzeFriends.GetFriendByIndex(0));
            Assert.Equal(0, FuzeFriends.GetFriendByIndex(1));
        }

        [Fact]
        public void FriendDetailsAndGamePlaying()
        {
            Assert.Equal(((int)State.STATE_ONLINE, "bob", "bob.png"), (FuzeFriends.GetFriendPersonaState(Bob), FuzeFriends.GetPlayerNickname(Bob), FuzeFriends.GetFriendAvatar(Bob)));
            FriendGameInfo_t info = new FriendGameInfo_t { m_roomID = -5 };
            Assert.False(FuzeFriends.GetFriendGamePlaying(Bob, ref info));
            Assert.Equal(-5, info.m_roomID);

            long room = RoomWithBob();
            Assert.True(FuzeFriends.GetFriendGamePlaying(Bob, ref info));
            Assert.Equal((9L, room), (info.m_gameID, info.m_roomID));
            Assert.Equal((int)State.STATE_INROOM, FuzeFriends.GetFriendPersonaState(Ann));
            Assert.Equal(0, FuzeFriends.GetPlayerGroupID(Bob));
        }

        [Fact]
        public void UserInformationArrivesAsACallback()
        {
            Receive<UserStateChange_t>();
            FuzeFriends.RequestUserInformation(Bob);
            UserStateChange_t change = Only<UserStateChange_t>();
            Assert.Equal((Bob, (short)(PersonChange.CHANGE_NICKNAME | PersonChange.CHANGE_AVATAR)), (change.m_UserId, change.m_Flag));
        }
    }
}
