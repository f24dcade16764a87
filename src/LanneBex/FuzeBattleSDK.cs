/*
 * Wraps a native battle-session library and routes its typed events to managed delegates. Init,
 * IsRunning and Shutdown forward to native functions, and UpdateReceiver forwards to the native
 * callback pump. RegisterCallback creates one Receiver per payload type T, which builds a pinned
 * object laid out as a vtable pointer plus an integer id, whose single vtable slot points at
 * OnReceived, and hands its address to native code. The id comes from the
 * CallbackIdentityAttribute on T. The static map holds at most one receiver per type, and Shutdown
 * disposes all of them before the native shutdown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LanneBex
{
	public class FuzeBattleSDK
	{
	#region Native imports
		private const string NativeLibraryName = "fuzeapi";

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "FuzeAPI_BattleInit")]
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        static extern bool FuzeAPI_BattleInit(long gameId);

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        static extern void FuzeAPI_BattleShutdown();

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        static extern bool FuzeAPI_BattleIsRunning();

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl)]
        static extern void FuzeAPI_RunCallbacks();

        [DllImport(NativeLibraryName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "FuzeAPI_RegisterCallback")]
        static extern void FuzeAPI_RegisterCallback(IntPtr pCallback);
		#endregion

        #region FuzeAPI
        
        /// <summary>
        /// Holding each Receiver here keeps it, and through its VTable field the delegate,
        /// referenced for as long as it stays registered.
        /// </summary>
        private static Dictionary<Type, IDisposable> mReceivers = new Dictionary<Type, IDisposable>();

        public delegate void DispatchDelegate<T>(T param);
        /// <summary>
        /// The new receiver is built, registered and stored before the old one for the same T is
        /// disposed, so the map never points at a freed receiver.
        /// </summary>
        public static void RegisterCallback<T>(DispatchDelegate<T> callback)
        {
            Type type = typeof(T);

            IDisposable oldReceiver = null;
            if (mReceivers.ContainsKey(type))
            {
                oldReceiver = mReceivers[type];
            }
            
            IDisposable receiver = new Receiver<T>(callback);
            mReceivers[type] = receiver;

            if (oldReceiver != null)
            {
                oldReceiver.Dispose();
            }
        }

        public static bool Init(long gameId)
        {
            return FuzeAPI_BattleInit(gameId);
        }

        /// <summary>
        /// Receivers are disposed and the map emptied before native shutdown, so a later
        /// RegisterCallback starts from an empty map.
        /// </summary>
        public static void Shutdown()
        {
            foreach (IDisposable receiver in mReceivers.Values)
            {
                receiver.Dispose();
            }
            mReceivers.Clear();

            FuzeAPI_BattleShutdown();
        }

        public static bool IsRunning()
        {
            return FuzeAPI_BattleIsRunning();
        }

        public static void UpdateReceiver()
        {
            FuzeAPI_RunCallbacks();
        }

        /// <summary>
        /// One instance per registered payload type; its pinned CCallbackBase is what native code
        /// gets a pointer to.
        /// </summary>
        class Receiver<T> : IDisposable
        {
            /// <summary>
            /// Keeping the vtable as a field keeps the delegate behind the native function pointer
            /// referenced while this object lives.
            /// </summary>
            CCallbackBaseVTable VTable;
            CCallbackBase m_CCallbackBase;
            GCHandle m_pCCallbackBase;
            IntPtr m_pVTable = IntPtr.Zero;

            public Receiver(DispatchDelegate<T> func)
            {
                handler += func;

                BuildCCallbackBase();

                // The address stays valid only while the handle is allocated; Dispose frees it.
                IntPtr ptr = m_pCCallbackBase.AddrOfPinnedObject();
                FuzeAPI_RegisterCallback(ptr);
            }

            ~Receiver()
            {
                if (m_pVTable != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(m_pVTable);
                    m_pVTable = IntPtr.Zero;
                }
                if (m_pCCallbackBase.IsAllocated)
                {
                    m_pCCallbackBase.Free();
                }
            }

            /// <summary>
            /// Zeroing m_pVTable and checking IsAllocated make a second call skip both frees.
            /// </summary>
            public void Dispose()
            {
                if (m_pVTable != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(m_pVTable);
                    m_pVTable = IntPtr.Zero;
                }
                if (m_pCCallbackBase.IsAllocated)
                {
                    m_pCCallbackBase.Free();
                }
            }

            private event DispatchDelegate<T> handler;

            /// <summary>
            /// The payload is copied out of param into a new T. Exceptions are logged rather than
            /// thrown, so none propagate back into the native caller.
            /// </summary>
            public void OnReceived(IntPtr thisptr, IntPtr param)
            {
                try
                {
                    UnityEngine.Debug.Log("OnReceived..... handler  " + handler);
                    if (handler != null)
                    {
                        handler((T)Marshal.PtrToStructure(param, typeof(T)));
                    }
                }
                catch (System.Exception ex)
                {
                    UnityEngine.Debug.LogError(ex.Message);
                }
            }

            /// <summary>
            /// If T lacks CallbackIdentityAttribute, GetCallbackIdentity throws before the object
            /// is pinned. For a struct marked CallbackIdentity(5), m_iCallback becomes 5.
            /// </summary>
            private void BuildCCallbackBase()
            {
                VTable = new CCallbackBaseVTable()
                {
                    m_RunCallback = this.OnReceived
                };

                // StructureToPtr turns the delegate field into an unmanaged function pointer in
                // the fresh buffer; false is passed because the buffer holds no old structure to
                // release.
                m_pVTable = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CCallbackBaseVTable)));
                Marshal.StructureToPtr(VTable, m_pVTable, false);

                this.m_CCallbackBase = new CCallbackBase()
                {
                    m_vfptr = m_pVTable,
                    m_iCallback = CallbackIdentities.GetCallbackIdentity(typeof(T))
                };

                // Pinning stops the GC from moving the object, so the address given to native code
                // stays fixed.
                m_pCCallbackBase = GCHandle.Alloc(m_CCallbackBase, GCHandleType.Pinned);
            }

        }

        /// <summary>
        /// Field order is the native layout: the vtable pointer first, then the callback id.
        /// </summary>
        [StructLayout( LayoutKind.Sequential )]
        class CCallbackBase
        {
            public IntPtr m_vfptr;
            public int m_iCallback;
        }



        [StructLayout(LayoutKind.Sequential)]
        class CCallbackBaseVTable
        {

            [NonSerialized]
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public RunCBDel m_RunCallback;

            /// <summary>
            /// With ThisCall, thisptr receives the CCallbackBase address the entry was reached
            /// through.
            /// </summary>
            [UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.ThisCall)]
            public delegate void RunCBDel(IntPtr thisptr, IntPtr pvParam);
        }
        #endregion
    }

    #region CallbackIdentities
    class CallbackIdentities
    {
        /// <summary>
        /// The loop returns on its first pass, so it yields the first attribute's Identity;
        /// AllowMultiple = false limits a struct to one such attribute. It throws when there is
        /// none.
        /// </summary>
        public static Int32 GetCallbackIdentity( System.Type callbackStruct )
        {
            object[] attrs = callbackStruct.GetCustomAttributes( typeof( CallbackIdentityAttribute ), false );
            for ( int i = 0; i < attrs.Length; i++ )
            {
                CallbackIdentityAttribute att = (CallbackIdentityAttribute)attrs[i];
                return att.Identity;
            }
            throw new System.Exception( "Callback number not found for struct " + callbackStruct );
        }

    }

    /// <summary>
    /// Every payload type passed to RegisterCallback must be a struct carrying this attribute, or
    /// Receiver construction throws.
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct, AllowMultiple = false)]
    class CallbackIdentityAttribute : Attribute
    {
        public CallbackIdentityAttribute( Int32 callbackNum )
        {
            this.Identity = callbackNum;
        }

        public int Identity { get; set; }
    }
    #endregion

}
