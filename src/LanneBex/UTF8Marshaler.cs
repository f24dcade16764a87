using System;
using System.Runtime.InteropServices;

namespace LanneBex
{
    /// <summary>
    /// Takes strings to native UTF-8 and back. With the cookie "DoNotFree" the native buffer of a
    /// returned string belongs to the native side and is left unfreed.
    /// </summary>
    public class UTF8Marshaler : ICustomMarshaler
    {
        private readonly bool freeNative;

        private UTF8Marshaler(bool freeNative)
        {
            this.freeNative = freeNative;
        }

        public static ICustomMarshaler GetInstance(string cookie)
        {
            return new UTF8Marshaler(cookie != "DoNotFree");
        }

        public IntPtr MarshalManagedToNative(object managedObj)
        {
            return Marshal.StringToCoTaskMemUTF8((string)managedObj);
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            return Marshal.PtrToStringUTF8(pNativeData);
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            if (freeNative)
            {
                Marshal.FreeCoTaskMem(pNativeData);
            }
        }

        public void CleanUpManagedData(object managedObj)
        {
        }

        public int GetNativeDataSize()
        {
            return -1;
        }
    }
}
