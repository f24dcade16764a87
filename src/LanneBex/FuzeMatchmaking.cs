using System;
using UnityEngine;
using System.Runtime.InteropServices;

namespace LanneBex
{

    /// <summary>
    /// This is a thin static wrapper, and each public method forwards to one native entry point.
    /// Integer results are returned unchanged, so callers interpret the status codes themselves.
    /// </summary>
    public static class FuzeMatchmaking
    {
        /// <summary>
        /// Every import below binds to this single native library name. Unity resolves it to the
        /// platform's library file, for example a .dll, .so or .dylib.
        /// </summary>
        internal const string NativeLibraryName = "fuzeapi";

        #region RoomList API

        /// <summary>
        /// All entry points are declared Cdecl, so the caller cleans the stack. The calling
        /// convention must match the native exports, or the stack is corrupted after each call.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_RequestRoomList")]
        static extern int IFuzeMatchmaking_RequestRoomList();

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_AddRequestRoomListStringFilter")]
        static extern void IFuzeMatchmaking_AddRequestRoomListStringFilter([MarshalAs(UnmanagedType.CustomMarshaler,
            MarshalType = "LanneBex.UTF8Marshaler")] string pchKeyToMatch,[MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string pchValueToMatch, int eComparisonType);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_AddRequestRoomListNumericalFilter")]
        static extern void IFuzeMatchmaking_AddRequestRoomListNumericalFilter([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string pchKeyToMatch, int nValueToMatch, int eComparisonType);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_AddRequestRoomListResultCountFilter")]
        static extern void IFuzeMatchmaking_AddRequestRoomListResultCountFilter(int cMaxResults);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_AddRequestRoomListResultPageFilter")]
        static extern void IFuzeMatchmaking_AddRequestRoomListResultPageFilter(int pageIndex, int pageSize);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomIdByIndex")]
        static extern long IFuzeMatchmaking_GetRoomIdByIndex(int iRoom);

        #endregion

        #region Room Members

        /// <summary>
        /// bEnableJoin has no MarshalAs attribute, so it is marshaled with the default four-byte
        /// bool representation.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_CreateRoom")]
        static extern int IFuzeMatchmaking_CreateRoom([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string roomName, int eRoomType, int cMaxMembers, bool bEnableJoin);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_JoinRoom")]
        static extern int IFuzeMatchmaking_JoinRoom(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_LeaveRoom")]
        static extern int IFuzeMatchmaking_LeaveRoom(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_InviteUserIntoRoom")]
        static extern int IFuzeMatchmaking_InviteUserIntoRoom(long roomId, long userInvitee);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_RequestRoomMembers")]
        static extern int IFuzeMatchmaking_RequestRoomMembers(long roomId);

        /// <summary>
        /// The I1 return attribute reads the native result as a one-byte bool. Without it, the
        /// default marshaling would read a four-byte value.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomMemberByIndex")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool IFuzeMatchmaking_GetRoomMemberByIndex(long roomId, int iMember, IntPtr rd);

        /// <summary>
        /// The returned text is converted to a managed string by the UTF8 marshaler. The
        /// "DoNotFree" cookie tells that marshaler how to treat the native buffer, so it must stay
        /// consistent with who owns that memory on the native side.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomDataByKey")]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler", MarshalCookie = "DoNotFree")]
        static extern string IFuzeMatchmaking_GetRoomDataByKey(long roomId, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string pchKey);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_SetRoomDataByKey")]
        static extern int IFuzeMatchmaking_SetRoomDataByKey(long roomId, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string pchKey, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string pchValue, int type);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomDataCount")]
        static extern int IFuzeMatchmaking_GetRoomDataCount(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomDataByIndex")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool IFuzeMatchmaking_GetRoomDataByIndex(long roomId, int iRoomData, IntPtr rd);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_DeleteRoomDataByKey")]
        static extern int IFuzeMatchmaking_DeleteRoomDataByKey(long roomId, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string pchKey);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_SetRoomMemberData")]
        static extern void IFuzeMatchmaking_SetRoomMemberData(long roomId, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string pchKey, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string pchValue);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_SendRoomChatMsg")]
        static extern int IFuzeMatchmaking_SendRoomChatMsg(long roomId, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string pvMsgBody);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_RequestRoomData")]
        static extern int IFuzeMatchmaking_RequestRoomData(long roomId);

        /// <summary>
        /// accept also uses the default four-byte bool marshaling, unlike the I1 parameters further
        /// down.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_AcceptInvitation")]
        static extern int IFuzeMatchmaking_AcceptInvitation(long roomId, long userId, bool accept);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_UpdateRoomProperties")]
        static extern int IFuzeMatchmaking_UpdateRoomProperties(long roomId);

        #endregion

        #region Room Functions
        /// <summary>
        /// This native setter returns a one-byte bool, so the I1 return attribute is required here.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_SetRoomMemberLimit")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool IFuzeMatchmaking_SetRoomMemberLimit(long roomId, int cMaxMembers);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomMemberLimit")]
        static extern int IFuzeMatchmaking_GetRoomMemberLimit(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_SetRoomType")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool IFuzeMatchmaking_SetRoomType(long roomId, int eRoomType);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomType")]
        static extern int IFuzeMatchmaking_GetRoomType(long roomId);

        /// <summary>
        /// Both the return value and the joinable flag cross the boundary as one-byte bools,
        /// because of the two I1 attributes.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_SetRoomJoinable")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool IFuzeMatchmaking_SetRoomJoinable(long roomId, [MarshalAs(UnmanagedType.I1)] bool bRoomJoinable);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomOwner")]
        static extern long IFuzeMatchmaking_GetRoomOwner(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_SetRoomOwner")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool IFuzeMatchmaking_SetRoomOwner(long roomId, long userId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomCurrentMember")]
        static extern int IFuzeMatchmaking_GetRoomCurrentMember(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_SetRoomName")]
        static extern bool IFuzeMatchmaking_SetRoomName(long roomId, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string roomName);

        /// <summary>
        /// This uses the same "DoNotFree" return handling as GetRoomDataByKey. Change both together
        /// if the ownership of native strings changes.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomName")]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler", MarshalCookie = "DoNotFree")]
        static extern string IFuzeMatchmaking_GetRoomName(long roomId);
        #endregion

        #region Room APIs For Ingame Battle

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_Start")]
        static extern int IFuzeMatchmaking_Start(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_Ready")]
        static extern int IFuzeMatchmaking_Ready(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_ReadyCancel")]
        static extern int IFuzeMatchmaking_ReadyCancel(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GameEnd")]
        static extern int IFuzeMatchmaking_GameEnd(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetRoomStatus")]
        static extern int IFuzeMatchmaking_GetRoomStatus(long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_KickoutUser")]
        static extern int IFuzeMatchmaking_KickoutUser(long userId, long roomId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetCurrentRoomID")]
        static extern long IFuzeMatchmaking_GetCurrentRoomID();

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetCurrentGroupID")]
        static extern long IFuzeMatchmaking_GetCurrentGroupID();

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_RequestRoomProperties")]
        static extern int IFuzeMatchmaking_RequestRoomProperties(long roomId);

        #endregion

        #region Group APIs

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_RequestGroupList")]
        static extern int IFuzeMatchmaking_RequestGroupList();

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GetGroupIDByIndex")]
        static extern long IFuzeMatchmaking_GetGroupIDByIndex(int iGroup);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_CreateGroup")]
        static extern int IFuzeMatchmaking_CreateGroup([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler")] string groupName, int cMaxMembers, bool bEnableJoin);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IFuzeMatchmaking_GroupJoinRoom")]
        static extern int IFuzeMatchmaking_GroupJoinRoom(long groupId, long roomId);

        #endregion

        #region "RoomList APIs"

        /// <summary>
        /// request room list from server. Room lists are not fetched automatically.An application should call RequestRoomList if it needs it.RoomList_t results.
        /// </summary>
        /// <returns>Returning 0 mean OK, No other means error.</returns>
        public static int RequestRoomList()
        {
            // This only starts the request. Any filters added through the methods below are part
            // of the native call sequence, not state held in this class.
            return IFuzeMatchmaking_RequestRoomList();
        }

        /// <summary>
        /// Filters the room list to only include rooms with specific metadata.
        /// </summary>
        /// <param name="pchKeyToMatch">key to be matched</param>
        /// <param name="pchValueToMatch">value to be matched</param>
        /// <param name="eComparisonType">requirement of comparison</param>
        public static void AddRequestRoomListStringFilter(string pchKeyToMatch, string pchValueToMatch, ERoomComparison eComparisonType)
        {
            // The comparison enum is passed as its underlying int. ERoomComparison's numeric
            // values must therefore match the native library's constants.
            IFuzeMatchmaking_AddRequestRoomListStringFilter(pchKeyToMatch, pchValueToMatch, (int)eComparisonType);
        }

        /// <summary>
        /// Filters the room list to only include rooms with a numerical filter on a specific key. This will compare the supplied value to the value set on the room.
        /// </summary>
        /// <param name="pchKeyToMatch">key to be matched</param>
        /// <param name="nValueToMatch">value to be matched</param>
        /// <param name="eComparisonType">requirement of comparison</param>
        public static void AddRequestRoomListNumericalFilter(string pchKeyToMatch, int nValueToMatch, ERoomComparison eComparisonType)
        {
            // The key is sent as UTF-8 and the value as a plain int. The comparison goes through
            // the same int cast as the string filter.
            IFuzeMatchmaking_AddRequestRoomListNumericalFilter(pchKeyToMatch, nValueToMatch, (int)eComparisonType);
        }

        /// <summary>
        /// Filters the room list to only include rooms which have at most the specified number of results.
        /// </summary>
        /// <param name="cMaxResults">number of results</param>
        public static void AddRequestRoomListResultCountFilter(int cMaxResults)
        {
            // cMaxResults is forwarded as is, with no clamping in this layer.
            IFuzeMatchmaking_AddRequestRoomListResultCountFilter(cMaxResults);
        }

        /// <summary>
        /// Filters the room list to a single page of results.
        /// </summary>
        /// <param name="pageIndex">page index</param>
        /// <param name="pageSize">page size</param>
        public static void AddRequestRoomListResultPageFilter(int pageIndex,int pageSize)
        {
            // Both page values go to native code as given. No check is made here for negative or
            // zero sizes.
            IFuzeMatchmaking_AddRequestRoomListResultPageFilter(pageIndex,pageSize);
        }

        /// <summary>
        /// Get room id by index
        /// </summary>
        /// <param name="index">Index of the room.</param>
        /// <returns>room id</returns>
        public static long GetRoomIdByIndex(int index)
        {
            // The index is forwarded unchecked, so range handling is left entirely to the native
            // side.
            return IFuzeMatchmaking_GetRoomIdByIndex(index);
        }

        #endregion

        #region "Room Member APIs"

        /// <summary>
        ///create new room. You will receive a RoomCreated_t callback when this operation is completed
        /// </summary>
        /// <param name="roomName">Default roomName is userName</param>
        /// <param name="eRoomType">Default eRoomType = k_ERoomTypePublic</param>
        /// <param name="cMaxMembers">Default cMaxMembers = 4, NOT bigger then MaxNum(32)</param>
        /// <param name="bEnableJoin">Default bEnableJoin = true</param>
        /// <returns></returns>
        public static int CreateRoom(string roomName, ERoomType eRoomType, int cMaxMembers, bool bEnableJoin)
        {
            // ERoomType is sent as its numeric value. Reordering or renumbering the enum changes
            // which room type the native side creates.
            return IFuzeMatchmaking_CreateRoom(roomName, (int)eRoomType, cMaxMembers, bEnableJoin);
        }

        /// <summary>
        /// join the given room
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <returns>Returning 0 mean OK, No other means error.</returns>
        public static int JoinRoom(long roomId)
        {
            return IFuzeMatchmaking_JoinRoom(roomId);
        }

        /// <summary>
        /// Leave a room, force user leave the given room
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <returns>Returning 0 mean OK, No other means error.</returns>
        public static int LeaveRoom(long roomId)
        {
            return IFuzeMatchmaking_LeaveRoom(roomId);
        }

        /// <summary>
        /// invite someone into room
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="userInvitee">user id of invitee</param>
        /// <returns>Returning 0 mean OK, No other means error.</returns>
        public static int InviteUserIntoRoom(long roomId, long userInvitee)
        {
            // The room id comes first, then the invitee id. Both are 64-bit ids passed as long.
            return IFuzeMatchmaking_InviteUserIntoRoom(roomId, userInvitee);
        }

        /// <summary>
        /// accept or refuse invitation, invitation comes from RoomBeInvited_t
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="userId">user id of invitee</param>
        /// <param name="accept">true if accept invitation</param>
        /// <returns>Returning 0 mean OK, No other means error.</returns>
        public static int AcceptInvitation(long roomId, long userId, bool accept)
        {
            return IFuzeMatchmaking_AcceptInvitation(roomId, userId, accept);
        }

        /// <summary>
        /// request room member from server. Call RoomMemberUpdate_t if success.
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <returns></returns>
        public static int RequestRoomMembers(long roomId)
        {
            return IFuzeMatchmaking_RequestRoomMembers(roomId);
        }

        /// <summary>
        /// get the given room member data object by index. RoomMemberInfo. Call after receiving callback from RoomMemberUpdate_t
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="iMember">member index (from 0)</param>
        /// <param name="roomMemberInfo">room member object info</param>
        /// <returns>true if success,false if fail</returns>
        public static bool GetRoomMemberByIndex(long roomId,int iMember,ref RoomMemberInfo roomMemberInfo)
        {
            // The buffer is sized from the managed RoomMemberInfo layout and the native side
            // writes into it, so that struct's field order, types and packing must match the
            // native record exactly. A mismatch corrupts the copy or overruns the buffer.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(RoomMemberInfo)));
            bool result = false;

            try
            {
                // The native side fills ptr and returns whether the index was valid for this room.
                result = IFuzeMatchmaking_GetRoomMemberByIndex(roomId, iMember, ptr);
                if(result)
                {
                    // roomMemberInfo is assigned only when the native call reports success. On
                    // false, the caller's value is left exactly as it was passed in, so callers
                    // must check the return value rather than the struct.
                    roomMemberInfo = (RoomMemberInfo)Marshal.PtrToStructure(ptr, typeof(RoomMemberInfo));
                }
            }
            finally
            {
                // Freeing in finally releases the unmanaged buffer even when the native call or
                // PtrToStructure throws. The copy into roomMemberInfo is complete before this
                // runs, so nothing reads the freed memory.
                Marshal.FreeHGlobal(ptr);
            }

            return result;
        }

        /// <summary>
        /// request room data from server. Call RoomDataUpdate_t if success.
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <returns></returns>
        public static int RequestRoomData(long roomId)
        {
            return IFuzeMatchmaking_RequestRoomData(roomId);
        }

        /// <summary>
        /// get the room data object count by room id
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <returns>room data object count</returns>
        public static int GetRoomDataCount(long roomId)
        {
            return IFuzeMatchmaking_GetRoomDataCount(roomId);
        }

        /// <summary>
        /// get the given room data object by index. RoomData. Call after receiving callback from RoomDataUpdate_t
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="index">room data index (from 0)</param>
        /// <param name="rd">room data object info</param>
        /// <returns>true if success, false if fail</returns>
        public static bool GetRoomDataByIndex(long roomId, int index, ref RoomData rd)
        {
            // The same rules apply as for member lookup. RoomData's managed layout must match what
            // the native side writes into this buffer of Marshal.SizeOf(RoomData) bytes.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(RoomData)));
            bool result = false;

            try
            {
                // The native call fills ptr only when the index refers to existing room data.
                result = IFuzeMatchmaking_GetRoomDataByIndex(roomId, index, ptr);
                if (result)
                {
                    // rd is overwritten only on success. A false result leaves the caller's struct
                    // untouched.
                    rd = (RoomData)Marshal.PtrToStructure(ptr, typeof(RoomData));
                }
            }
            finally
            {
                // The buffer is released on every path, including exceptions. The struct has
                // already been copied out by this point.
                Marshal.FreeHGlobal(ptr);
            }

            return result;
        }

        /// <summary>
        /// Get the given room data by the key
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="key">room data key</param>
        /// <returns>Returns the specified data related to the room. On an error, returns empty string</returns>
        public static string GetRoomDataByKey(long roomId,string key)
        {
            // Whatever the native side returns is handed straight to the caller. No empty-string
            // substitution happens in this wrapper.
            return IFuzeMatchmaking_GetRoomDataByKey(roomId, key);
        }

        /// <summary>
        /// Set new room data to server by key
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="pchKey">room data key name</param>
        /// <param name="pchValue">room data key value</param>
        /// <param name="type">data type</param>
        /// <returns></returns>
        public static int SetRoomDataByKey(long roomId,string pchKey,string pchValue,DataType type)
        {
            // DataType is cast to int, so its numbering must stay in step with the native type
            // codes.
            return IFuzeMatchmaking_SetRoomDataByKey(roomId, pchKey, pchValue, (int)type);
        }

        /// <summary>
        /// Delete room data from server by key
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="pchKey">room data key name to be deleted</param>
        /// <returns></returns>
        public static int DeleteRoomDataByKey(long roomId, string pchKey)
        {
            return IFuzeMatchmaking_DeleteRoomDataByKey(roomId, pchKey);
        }

        /// <summary>
        /// Send a chat message to the specified room
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="pvMsgBody">message to sent</param>
        public static int SendRoomChatMsg(long roomId, string pvMsgBody)
        {
            return IFuzeMatchmaking_SendRoomChatMsg(roomId, pvMsgBody);
        }

        /// <summary>
        /// Update room properties to server. Return 0 if success, others if fail.
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <returns></returns>
        public static int UpdateRoomProperties(long roomId)
        {
            return IFuzeMatchmaking_UpdateRoomProperties(roomId);
        }

        #endregion

        #region "APIs For Ingame Battle"

        /// <summary>
        /// Start game as a host. The members in this room will be informed that the game is starting immediately.  RoomSignal_t will be sent to both clients.
        /// </summary>
        /// <param name="roomId">room id to start game</param>
        public static int Start(long roomId)
        {
            // The status code is returned raw, and callers must compare it against 0 themselves.
            return IFuzeMatchmaking_Start(roomId);
        }


        /// <summary>
        /// Ready cancel as client. The host will be informed that the user is no longer ready to start. RoomSignal_t will be sent to both clients.
        /// </summary>
        /// <param name="roomId">room id of cancel ready</param>
        public static int ReadyCancel(long roomId)
        {
            return IFuzeMatchmaking_ReadyCancel(roomId);
        }

        /// <summary>
        /// Ready to start as a client. The host will be informed that the user is ready to start. RoomSignal_t will be sent to both clients.
        /// </summary>
        /// <param name="roomId">room id of client to be ready</param>
        public static int Ready(long roomId)
        {
            return IFuzeMatchmaking_Ready(roomId);
        }

        /// <summary>
        /// Notify the matchmaking subsystem that the In battle game session has ended.
        /// </summary>
        /// <param name="roomId">room id to game end</param>
        public static int GameEnd(long roomId)
        {
            // GameEnd forwards the room id and returns the native status code unchanged.
            return IFuzeMatchmaking_GameEnd(roomId);
        }

        /// <summary>
        /// Get Room state.
        /// </summary>
        /// <param name="roomId">room id to get state for</param>
        public static int GetRoomStatus(long roomId)
        {
            // The status is a plain int. There is no enum mapping in this layer.
            return IFuzeMatchmaking_GetRoomStatus(roomId);
        }

        /// <summary>
        /// kick user out from room. Only the host can kickout user.
        /// </summary>
        /// <param name="userId">user id of kickout user</param>
        /// <param name="roomId">room id of kickout room</param>
        /// <returns>Return 0 if success, others if fail</returns>
        public static int KickoutUser(long userId,long roomId)
        {
            // Argument order here is user first, then room. This is the reverse of
            // InviteUserIntoRoom and AcceptInvitation, so take care when swapping calls.
            return IFuzeMatchmaking_KickoutUser(userId, roomId);
        }

        /// <summary>
        /// Get the number of players currently in match
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <returns></returns>
        public static int GetRoomCurrentMember(long roomId)
        {
            return IFuzeMatchmaking_GetRoomCurrentMember(roomId);
        }

        /// <summary>
        /// Set the name of room
        /// </summary>
        /// <param name="roomId">room id to set name</param>
        /// <param name="roomName">room name to be set</param>
        public static bool SetRoomName(long roomId, string roomName)
        {
            // The bool result reports whether the native setter accepted the name.
            return IFuzeMatchmaking_SetRoomName(roomId, roomName);
        }

        /// <summary>
        /// Get the name of room
        /// </summary>
        /// <param name="roomId">room id to get name</param>
        public static string GetRoomName(long roomId)
        {
            // The name is returned exactly as the marshaler produced it.
            return IFuzeMatchmaking_GetRoomName(roomId);
        }

        /// <summary>
        /// Get the current room id. Since the current design of the app is for the user to stay in one room at a time, 
        /// the function return the current room ID
        /// </summary>
        public static long GetCurrentRoomID()
        {
            // The native side tracks the current room. This wrapper keeps no state of its own.
            return IFuzeMatchmaking_GetCurrentRoomID();
        }

        /// <summary>
        /// Get the current group id
        /// </summary>
        public static long GetCurrentGroupID()
        {
            // Like the room id, the current group id is read from native state on every call.
            return IFuzeMatchmaking_GetCurrentGroupID();
        }

        /// <summary>
        /// Get owner user id of room 
        /// </summary>
        /// <param name="roomId">room id</param>
        public static long GetRoomOwner(long roomId)
        {
            return IFuzeMatchmaking_GetRoomOwner(roomId);
        }

        /// <summary>
        /// Set owner user id of room 
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="owner">user id of new owner</param>
        public static bool SetRoomOwner(long roomId, long owner)
        {
            // The result reports only whether the native call succeeded. This layer does not check
            // or require that the caller is the owner.
            return IFuzeMatchmaking_SetRoomOwner(roomId, owner);
        }

        /// <summary>
        /// Get number of members for this room
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <returns>1 to 32, 0 if failed</returns>
        public static int GetRoomMemberLimit(long roomId)
        {
            // The result is passed through unchanged. Per the summary, 0 signals failure, so it
            // cannot be mistaken for a valid limit.
            return IFuzeMatchmaking_GetRoomMemberLimit(roomId);
        }

        /// <summary>
        /// Set the room max members count. Max member can not bigger than default MaxNumOfMembers(32)
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="cMaxMembers">count of members to be limited to</param>
        /// <returns>return true if success</returns>
        public static bool SetRoomMemberLimit(long roomId,int cMaxMembers)
        {
            // The value is not checked against the documented limit here. Any rejection comes only
            // through the false result.
            return IFuzeMatchmaking_SetRoomMemberLimit(roomId, cMaxMembers);
        }

        /// <summary>
        /// Room type
        /// </summary>
        /// <param name="roomId">room id</param>
        public static ERoomType GetRoomType(long roomId)
        {
            // The native int is cast straight back to ERoomType. A value with no matching member
            // still converts without error and simply yields an unnamed enum value.
            return (ERoomType)IFuzeMatchmaking_GetRoomType(roomId);
        }

        /// <summary>
        /// Set whether or not room is public
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="eRoomType">Defines how the room can be joined</param>
        /// <returns>Return true if success, false if fail</returns>
        public static bool SetRoomType(long roomId, ERoomType eRoomType)
        {
            // This is the same numeric mapping as CreateRoom. The result only reports whether the
            // native setter accepted the new type.
            return IFuzeMatchmaking_SetRoomType(roomId, (int)eRoomType);
        }

        /// <summary>
        /// Set if room can be joined 
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <param name="joinable">true is allow to join</param>
        public static bool SetRoomJoinable(long roomId, bool joinable)
        {
            // This forwards the joinable flag and returns the native success flag.
            return IFuzeMatchmaking_SetRoomJoinable(roomId, joinable);
        }

        /// <summary>
        /// Request give room's metadata.RoomProperties_t if successful
        /// </summary>
        /// <param name="roomId">room id</param>
        /// <returns>returning 0 if success,others if fail</returns>
        public static int RequestRoomProperties(long roomId)
        {
            // This is an asynchronous request, and the data arrives later through the native
            // callback path.
            return IFuzeMatchmaking_RequestRoomProperties(roomId);
        }

        /// <summary>
        /// Request group list from server. Iterate the results using GetGroupIDByIndex.RoomList_t
        /// </summary>
        /// <returns></returns>
        public static int RequestGroupList()
        {
            return IFuzeMatchmaking_RequestGroupList();
        }
        
        /// <summary>
        /// Get group id from index. Iterate results after calling RequestGroupList.
        /// </summary>
        /// <param name="iGroup">group index from 0</param>
        /// <returns></returns>
        public static long GetGroupIDByIndex(int iGroup)
        {
            // iGroup is passed through without bounds checking, the same as GetRoomIdByIndex.
            return IFuzeMatchmaking_GetGroupIDByIndex(iGroup);
        }

        /// <summary>
        /// create new group. You will receive a RoomCreated_t callback when the operation is completed
        /// </summary>
        /// <param name="groupName">group's name</param>
        /// <param name="cMaxMembers">group's max members count allowed</param>
        /// <param name="bEnableJoin">true if group allow to be joined</param>
        /// <returns></returns>
        public static int CreateGroup(string groupName, int cMaxMembers, bool bEnableJoin)
        {
            // The group is created without a room type, unlike CreateRoom. The bool is marshaled
            // with the default four-byte form.
            return IFuzeMatchmaking_CreateGroup(groupName, cMaxMembers, bEnableJoin);
        }

        /// <summary>
        /// a room host join a group. As a group host, you can request friends with 1) same group; 2) same game with own; 3) stranger to join...
        /// </summary>
        /// <param name="groupId">group id to join</param>
        /// <param name="roomId">room id of joining group</param>
        /// <returns>Return 0 if success, others if fail</returns>
        public static int GroupJoinRoom(long groupId, long roomId)
        {
            // The group id comes first, then the room id.
            return IFuzeMatchmaking_GroupJoinRoom(groupId, roomId);
        }

        #endregion
    }
}
