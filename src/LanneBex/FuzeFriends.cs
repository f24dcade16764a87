/*
 * Exposes native friend and player queries as static methods. Most of them pass their arguments to
 * the native call and return its result unchanged. Strings are converted by
 * LanneBex.UTF8Marshaler, and GetFriendGamePlaying copies a native-filled structure out of a
 * temporary unmanaged buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace LanneBex
{
    public static class FuzeFriends
    {
        /// <summary>
        /// The same library name as in FuzeBattleSDK, so both classes bind to one native module.
        /// </summary>
        internal const string NativeLibraryName = "fuzeapi";

        /// <summary>
        /// Without a MarshalAs attribute, the bool argument is marshaled as a four-byte Win32 BOOL.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 IFuzeFriends_RequestFriendList(bool online);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        static extern long IFuzeFriends_GetFriendByIndex(int index);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        static extern int IFuzeFriends_GetFriendPersonaState(long friendId);

        /// <summary>
        /// I1 makes the runtime read a one-byte native bool; without it the return would be read as
        /// a four-byte BOOL.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        static extern bool IFuzeFriends_GetFriendGamePlaying(long friendId, IntPtr pInfoPtr);

        /// <summary>
        /// The marshaler is found by its type name at call time, so renaming LanneBex.UTF8Marshaler
        /// breaks all three string imports; each of them passes the same cookie.
        /// </summary>
        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler", MarshalCookie = "DoNotFree")]
        static extern string IFuzeFriends_GetPlayerNickname(long userId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler", MarshalCookie = "DoNotFree")]
        static extern string IFuzeFriends_GetFriendAvatar(long userId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        static extern void IFuzeFriends_RequestUserInformation(long userid);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        static extern long IFuzeFriends_GetPlayerGroupID(long fuzeIDFriend);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "LanneBex.UTF8Marshaler", MarshalCookie = "DoNotFree")]
        static extern string IFuzeFriends_GetPlayerGroupname(long fuzeIDFriend);

        public static uint RequestFriendList(bool online)
        {
            return IFuzeFriends_RequestFriendList(online);
        }

        public static long GetFriendByIndex(int index)
        {
            return IFuzeFriends_GetFriendByIndex(index);
        }

        public static int GetFriendPersonaState(long friendId)
        {
            return IFuzeFriends_GetFriendPersonaState(friendId);
        }

        /// <summary>
        /// The native call writes into a buffer sized to FriendGameInfo_t. infoRef is overwritten
        /// only when it returns true, so on false the caller's value is left unchanged. The finally
        /// block frees the buffer even if the native call or the copy throws.
        /// </summary>
        public static bool GetFriendGamePlaying(long friendId, ref FriendGameInfo_t infoRef)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FriendGameInfo_t)));
            bool ret = false;
            try
            {
                ret = IFuzeFriends_GetFriendGamePlaying(friendId, ptr);
                if (ret)
                {
                    infoRef = (FriendGameInfo_t)Marshal.PtrToStructure(ptr, typeof(FriendGameInfo_t));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return ret;
        }

        public static string GetPlayerNickname(long friendId)
        {
            return IFuzeFriends_GetPlayerNickname(friendId);
        }

        public static string GetFriendAvatar(long friendId)
        {
            return IFuzeFriends_GetFriendAvatar(friendId);
        }

        public static void RequestUserInformation(long friendId)
        {
             IFuzeFriends_RequestUserInformation(friendId);
        }

        public static long GetPlayerGroupID(long friendId)
        {
            return IFuzeFriends_GetPlayerGroupID(friendId);
        }

        public static string GetPlayerGroupname(long friendId)
        {
            return IFuzeFriends_GetPlayerGroupname(friendId);
        }

    }

}
