/*
 * Declares the constants, enums and sequential-layout structs whose bytes cross a native boundary
 * for login, presence, rooms, room chat and peer-to-peer sessions. Every struct marked with
 * CallbackIdentity passes its own k_iCallback constant to that attribute, which ties the record to
 * a numeric identifier. The fixed-size ANSI string fields take their sizes from GloblaConstants,
 * so changing a constant or reordering fields changes the marshaled layout. The types hold only
 * data and no methods, so there is no required call order.
 */
using System.Runtime.InteropServices;
using System;

namespace LanneBex
{
    public static class GloblaConstants
    {
        /// <summary>
        /// ByValTStr sizes count the terminating null, so a 32-character buffer holds at most 31
        /// visible ANSI characters and longer strings are truncated when marshaled.
        /// </summary>
        public const int MAX_USERNAME_LENGTH = 32;
        /// <summary>
        /// 256 + 64 gives a 320-character avatar buffer, the largest string field here after the
        /// chat and candidate buffers.
        /// </summary>
        public const int MAX_AVATAR_LENGTH = 256 + 64;
        public const int MAX_ROOMNAME_LENGTH = 32;
        public const int MAX_ROOMDATA_KEY_LENGTH = 32;
        public const int MAX_ROOMDATA_VALUE_LENGTH = 64;
        /// <summary>
        /// 0x800 is 2048 characters, which makes RoomChatMsg_t by far the largest record in this
        /// file.
        /// </summary>
        public const int MAX_ROOMCHAT_MSG_LENGTH = 0x800;        
    }	

	/// <summary>
	/// Values run contiguously from 0 to 6, so code that stores one in an int or compares ranges
	/// depends on this numbering.
	/// </summary>
	public enum State
	{
		STATE_OFFLINE = 0,		// offline
		STATE_ONLINE = 1,		// online
		STATE_INROOM = 2,		// in room
		STATE_PLAYING = 3,		// playing a game
        STATE_ROOM_READY = 4,	// room ready
        STATE_INGROUP = 5,      // in group
        STATE_GROUP_READY = 6   // group ready
	};

	/* Multi-purpase user states. Represented as a bitmask
	 */
	public enum PersonChange
	{
		/// <summary>
		/// Each value is a distinct power of two, so changes combine with bitwise OR; status plus
		/// avatar gives 1 | 8 = 9.
		/// </summary>
		CHANGE_STATUS = 1,
		CHANGE_GAME_PLAYING = 2,
		CHANGE_NICKNAME = 4,
		CHANGE_AVATAR = 8
	};

	/// <summary>
	/// The numbering does not follow the order of use: SIGNAL_CANCEL_READY is 3 and sits between
	/// START and END.
	/// </summary>
	public enum RoomSignal 
	{
		SIGNAL_BEGIN = 0,
		SIGNAL_READY = 1,
		SIGNAL_START = 2,
        SIGNAL_CANCEL_READY = 3,
		SIGNAL_END = 4,
	};

	public enum RoomStatus
	{
		/// <summary>
		/// The free and playing statuses use 0 and 1, while the two unable-to-join statuses are set
		/// apart at 100 and 101.
		/// </summary>
		k_ERoomStatusFree = 0,			// room is free
		k_ERoomStatusPlaying = 1,		// a game is started, room(battle) is locked
        k_ERoomStatusFree_Unablejoin = 100,	// room is free and unable to join
        unable_join_battle = 101,       // battle is playing, and unable to join
	};

    public enum ERoomType
    {
        k_ERoomTypePublic = 0,
        k_ERoomTypePrivate = 1
    };

    /// <summary>
    /// How a room list filter compares the room's value under the key with the filter's value.
    /// </summary>
    public enum ERoomComparison
    {
        /// <summary>
        /// The sign of each value gives the direction: negative values are less-than tests,
        /// positive values are greater-than tests, 0 is equality, and NotEqual takes 3 outside that
        /// pattern.
        /// </summary>
        k_ERoomComparisonEqualToOrLessThan = -2,
        k_ERoomComparisonLessThan = -1,
        k_ERoomComparisonEqual = 0,
        k_ERoomComparisonGreaterThan = 1,
        k_ERoomComparisonEqualToOrGreaterThan = 2,
        k_ERoomComparisonNotEqual = 3
    };

    /// <summary>
    /// The type a room data value is kept under.
    /// </summary>
    public enum DataType
    {
        DATA_TYPE_STRING = 0,
        DATA_TYPE_INT = 1
    };

    /// <summary>
    /// The game and room a friend plays in: 8 + 8 = 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FriendGameInfo_t
    {
        public long m_gameID;
        public long m_roomID;
    };

    /// <summary>
    /// Numbering starts at 1, so a zeroed value matches no named member state.
    /// </summary>
    public enum MemberState
    {
        MEMBER_ENTERED = 1,
        MEMBER_LEFT = 2
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct RoomData
    {
        /// <summary>
        /// Marshaled layout is a 4-byte int followed by 32 and 64 one-byte ANSI characters, 100
        /// bytes in all.
        /// </summary>
        public int type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_ROOMDATA_KEY_LENGTH)]
        public string key;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_ROOMDATA_VALUE_LENGTH)]
        public string value;
    };

    /// <summary>
    /// Layout is two longs (16), the 32-character name and the 320-character avatar up to offset
    /// 368, groupID at 368, then the group name, giving 408 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct RoomMemberInfo
    {
        public long roomId;
        public long userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_USERNAME_LENGTH)]
        public string userName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_AVATAR_LENGTH)]
        public string userAvatar;
        public long groupID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_USERNAME_LENGTH)]
        public string groupName;
    };

	/// <summary>
	/// CallbackIdentity takes the record's k_iCallback, and each identifier must be unique across
	/// these records. The long is aligned to offset 8, which leaves 4 padding bytes after rpyCode,
	/// so the record is 16 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)] 
	[CallbackIdentity(User_Login_t.k_iCallback)]
	public struct User_Login_t
	{
		public const int k_iCallback = 1;
		public int rpyCode;
		public long m_UserId;
	};

	/// <summary>
	/// Same fields and 16-byte layout as User_Login_t; only the callback identifier differs.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)] 
	[CallbackIdentity(User_Logout_t.k_iCallback)]
	public struct User_Logout_t
	{
		public const int k_iCallback = 2;
		public int rpyCode;
		public long m_UserId;
	};

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(UserStateChange_t.k_iCallback)]
	public struct UserStateChange_t
	{
		/// <summary>
		/// The long takes 8 bytes and the short 2, and the struct is padded to 16 so its size stays
		/// a multiple of the long's alignment.
		/// </summary>
		public const int k_iCallback = 3;
		public long m_UserId;
		public short m_Flag;
	};

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    [CallbackIdentity(RoomList_t.k_iCallback)]
    public struct RoomList_t
    {
        public const int k_iCallback = 5;
        /// <summary>
        /// Two 4-byte fields with no padding, 8 bytes in all.
        /// </summary>
        public int rpyCode;
        public uint m_RoomsMatching;
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    [CallbackIdentity(RoomCreated_t.k_iCallback)]
    public struct RoomCreated_t
    {
        /// <summary>
        /// rpyCode is followed by 4 padding bytes before the long at offset 8, and the enum
        /// marshals as a 4-byte int at 16, so the record takes 24 bytes after tail padding.
        /// </summary>
        public const int k_iCallback = 6;
        public int rpyCode;
        public long m_RoomId;
        public ERoomType roomType;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomEnter_t.k_iCallback)]
	public struct RoomEnter_t
	{
		/// <summary>
		/// A bool field marshals by default as a 4-byte BOOL, not one byte, which matters when
		/// counting offsets after ownerID.
		/// </summary>
		public const int k_iCallback = 7;
		public int rpyCode;
		public long m_RoomId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_ROOMNAME_LENGTH)]
        public string roomName;
        public int roomType;
        public int maxMembers;
        public int curMembers;
        public long ownerID;
        public bool bJoinable;
	};

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomInvite_t.k_iCallback)]
	public struct RoomInvite_t
	{
		/// <summary>
		/// Identifiers are not positional: this record takes 9 while the next one takes 8, and only
		/// their uniqueness matters.
		/// </summary>
		public const int k_iCallback = 9;
		public int rpyCode;
	};

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomUserStatusUpdate_t.k_iCallback)]
	public struct RoomUserStatusUpdate_t
	{
		/// <summary>
		/// m_State is a plain int; the layout runs rpyCode, padding, two longs from offset 8, the
		/// 32-character name from 24, and m_State at 56, giving 64 bytes.
		/// </summary>
		public const int k_iCallback = 8;
		public int rpyCode;
		public long m_RoomId;
		public long m_UserId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_USERNAME_LENGTH)]
        public string userName;
		public int m_State;
	};

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomBeInvited_t.k_iCallback)]
	public struct RoomBeInvited_t
	{
		/// <summary>
		/// Two longs, then 32 and 320 characters up to offset 368, then the int, padded to 376
		/// bytes.
		/// </summary>
		public const int k_iCallback = 10;
		public long m_UserId;
		public long m_RoomId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_USERNAME_LENGTH)]
        public string fromUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_AVATAR_LENGTH)]
		public string fromUserAvatar;
		public int maxNumber;
	};

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomBeInvitedReply_t.k_iCallback)]
	public struct RoomBeInvitedReply_t
	{
		/// <summary>
		/// Two longs followed by a 4-byte BOOL, padded to 24 bytes.
		/// </summary>
		public const int k_iCallback = 11;
		public long m_RoomId;
		public long m_UserId;
		public bool accept;
	};

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomDataUpdate_t.k_iCallback)]
	public struct RoomDataUpdate_t
	{
		public const int k_iCallback = 12;
		public int rpyCode;
		public long m_RoomId;
	};

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomMemberUpdate_t.k_iCallback)]
	public struct RoomMemberUpdate_t
	{
		/// <summary>
		/// rpyCode, 4 bytes of padding, the long at 8 and the count at 16, 24 bytes after padding.
		/// </summary>
		public const int k_iCallback = 13;
		public int rpyCode;
		public long m_RoomId;
		public int m_MemberCount;
	};

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    [CallbackIdentity(RoomPropertiesUpdate_t.k_iCallback)]
    public struct RoomPropertiesUpdate_t
    {
        /// <summary>
        /// Same fields as RoomEnter_t except that curMembers is absent, so offsets after maxMembers
        /// differ between the two records.
        /// </summary>
        public const int k_iCallback = 14;
        public int rpyCode;
        public long roomId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_ROOMNAME_LENGTH)]
        public string roomName;
        public int roomType;
        public int maxMembers;
        public long ownerID;
        public bool bJoinable;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    [CallbackIdentity(RoomProperties_t.k_iCallback)]
    public struct RoomProperties_t
    {
        /// <summary>
        /// Carries the same fields as RoomEnter_t in the same order, but the leading result is
        /// named error_code instead of rpyCode.
        /// </summary>
        public const int k_iCallback = 25;
        public int error_code;
        public long roomID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_ROOMNAME_LENGTH)]
        public string roomName;
        public int roomType;
        public int maxMembers;
        public int curMembers;
        public long ownerID;
        public bool bJoinable;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomChatMsg_t.k_iCallback)]
	public struct RoomChatMsg_t
	{
		/// <summary>
		/// Two longs, a 32-character name and a 2048-character text buffer make this record 2096
		/// bytes.
		/// </summary>
		public const int k_iCallback = 15;
		public long m_RoomId;
		public long m_UserId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_USERNAME_LENGTH)]
        public string m_UserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GloblaConstants.MAX_ROOMCHAT_MSG_LENGTH)]
        public string m_Text;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomKick_t.k_iCallback)]
	public struct RoomKick_t
	{
		public const int k_iCallback = 16;
		public int rpyCode;
	};

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomBeKicked_t.k_iCallback)]
	public struct RoomBeKicked_t
	{
		/// <summary>
		/// Two longs only, 16 bytes, with no result code, unlike RoomKick_t.
		/// </summary>
		public const int k_iCallback = 17;
		public long roomID;
		public long userID;
	};

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	[CallbackIdentity(RoomSignal_t.k_iCallback)]
	public struct RoomSignal_t
	{
		/// <summary>
		/// rpyCode, padding, two longs from offset 8 and a uint at 24, padded to 32 bytes.
		/// </summary>
		public const int k_iCallback = 18;
		public int rpyCode;
		public long m_UserId;
		public long m_RoomId;
		public uint m_signal;
	};

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    [CallbackIdentity(Network_Connected_t.k_iCallback)]
    public struct Network_Connected_t
    {
        public const int k_iCallback = 21;
        /// <summary>
        /// Declared without an access modifier, so the field is private; its 4 bytes are still
        /// marshaled.
        /// </summary>
        int errCode;
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    [CallbackIdentity(Network_Disconnected_t.k_iCallback)]
    public struct Network_Disconnected_t
    {
        public const int k_iCallback = 22;
        int errCode;
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    [CallbackIdentity(P2PSessionRequest_t.k_iCallback)]
    public struct P2PSessionRequest_t
    {
	    /// <summary>
	    /// The candidate buffer size is the literal 1024 rather than a GloblaConstants entry, so
	    /// the limit is 1023 visible characters.
	    /// </summary>
	    public const int k_iCallback = 19;
        public Int64 m_Remote;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string m_RemoteCandidates;
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    [CallbackIdentity(P2PSessionConnectStatus_t.k_iCallback)]
    public struct P2PSessionConnectStatus_t
    {
	    public const int k_iCallback = 20;
        public Int64 m_Remote;		    // Name of the remote user
        /// <summary>
        /// A single byte after the 8-byte long, so the record is padded to 16 bytes.
        /// </summary>
        public byte m_eP2PSessionError;		// an ESteamNetworkingP2PSessionError
    };

    /// <summary>
    /// Has no CallbackIdentity, so it is not tied to a callback identifier; C# structs default to
    /// sequential layout, giving two 4-byte ints.
    /// </summary>
    public struct P2PSessionState_t
    {
	    public int m_bUnreliableStatus;    // Are we trying? Is there something wrong?
	    public int m_bReliableStatus;	    // Are we trying? Is there something wrong?
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    [CallbackIdentity(P2PTestNotify_t.k_iCallback)]
    public struct P2PTestNotify_t
    {
	    /// <summary>
	    /// The three bytes sit at offsets 8 to 10, the ushort aligns to 12, and the three ints
	    /// follow at 16, 20 and 24, for 32 bytes after padding.
	    /// </summary>
	    public const int k_iCallback = 23;
        public Int64 m_Remote;		    // Name of the remote user
        public byte bConneted;          // peer connect status
        public byte bTestTimes;         // data send times
        public byte bTimeoutTimes;      // data timeout times
        public ushort wTestPackLength;  // package length
        public int dwMaxTimeout;        // max timeout
        public int dwMinTimeout;        // min timeout
        public int dwAvgTimeout;        // average timeout
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    [CallbackIdentity(Msg_Request_timeout_t.k_iCallback)]
    public struct Msg_Request_timeout_t
    {
	    /// <summary>
	    /// The ushort at offset 0 is followed by 2 padding bytes so the uint aligns to 4, giving an
	    /// 8-byte record.
	    /// </summary>
	    public const int k_iCallback = 24;
        public UInt16 msgType;
        public UInt32 dwTimeout;
    };
}
