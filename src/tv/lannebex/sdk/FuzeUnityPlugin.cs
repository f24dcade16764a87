using System;
using System.Collections.Generic;
using UnityEngine;
using static FuzeSDK;

namespace tv.lannebex.sdk
{
    /// <summary>
    /// This class allows to access to the FuzeUnityPlugin functionality.
    /// </summary>
    public class FuzeUnityPlugin
    {
        // Namespace-class name
        private const string LOG_TAG = "FuzeUnityPlugin";

        /// <summary>
        /// Static variables for class / methods
        /// </summary>
        private static IntPtr _jcFuzeUnityPlugin = IntPtr.Zero;
        private static IntPtr _jmConstructor = IntPtr.Zero;
        private static IntPtr _jmSetDeveloperId = IntPtr.Zero;
        private static IntPtr _jmUnityInitialized = IntPtr.Zero;
        private static IntPtr _jmGetUserName = IntPtr.Zero;
        private static IntPtr _jmGetUserId = IntPtr.Zero;
        private static IntPtr _jmPutGameCupNumber = IntPtr.Zero;
        private static IntPtr _jmGetGameCupNumber = IntPtr.Zero;
        private static IntPtr _jmPutGameAchievement = IntPtr.Zero;
        private static IntPtr _jmCheckGameAchievement = IntPtr.Zero;
        private static IntPtr _jmRequestAuthentication = IntPtr.Zero;
        private static IntPtr _jmRequestPurchase = IntPtr.Zero;
        private static IntPtr _jmRequestPurchaseEx = IntPtr.Zero;
        private static IntPtr _jmBackSendStatus = IntPtr.Zero;
        private static IntPtr _jmSyncUserGameStatData = IntPtr.Zero;
        private static IntPtr _jmGetUserGameStatData = IntPtr.Zero;
        private static IntPtr _jmGetUserFriendAppRank = IntPtr.Zero;
        private static IntPtr _jmGetUserRootDirStr = IntPtr.Zero;
        private static IntPtr _jmIsRunningOnFUZESupportedHardware = IntPtr.Zero;
        private static IntPtr _jmSetSafeArea = IntPtr.Zero;
        private static IntPtr _jmClearFocus = IntPtr.Zero;
        /// <summary>
        /// The these variables are assigned in the constructor FuzeUnityPlugin(currentActivity).
        /// </summary>
        private IntPtr _instance = IntPtr.Zero;

        /// <summary>
        /// Initializes a new instance of the <see cref="tv.lannebex.sdk.FuzeUnityPlugin"/> class.
        /// </summary>
        public FuzeUnityPlugin(IntPtr currentActivity)
        {
            // Finds all the JNI methods and properties.
            JniFound_FuzeUnityPlugin_Constructor( );
		
            // The class lookup only logs its failures and never throws, so the zero checks here
            // are the only signal that the Java side could not be reached.
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.Log("_jcFuzeUnityPlugin is not initialized");
                return;
            }
            if (_jmConstructor == IntPtr.Zero)
            {
                Debug.LogError("_jmConstructor is not initialized");
                return;
            }

            // Gets the JNI pointer to the Java object by calling the constructor.
            _instance = AndroidJNI.NewObject( _jcFuzeUnityPlugin, _jmConstructor, new[]{new jvalue{l = currentActivity}});
        }

        /// <summary>
        /// Finds the jc fuze unity plugin class.
        /// </summary>
        public static void JniFound_ClassFuzeUnityPlugin()
        {
            try
            {
                string className 		= "tv/lannebex/sdk/FuzeUnityPlugin";
                // This runs on every lookup, so each wrapper call finds the class again; the global
                // reference of the lookup before is released first, so only one is kept.
                AndroidJNI.DeleteGlobalRef(_jcFuzeUnityPlugin);
                _jcFuzeUnityPlugin 	    = AndroidJNI.FindClass( className );
                if (_jcFuzeUnityPlugin != IntPtr.Zero)
                {
                    // FindClass returns a local reference that dies when the current native frame
                    // returns; promoting it to a global reference lets the cached class pointer
                    // stay valid across later calls. The local reference is then deleted.
                    IntPtr localClass = _jcFuzeUnityPlugin;
                    _jcFuzeUnityPlugin = AndroidJNI.NewGlobalRef(localClass);
                    AndroidJNI.DeleteLocalRef(localClass);
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} class", className) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni fuze unity plugin constructor.
        /// </summary>
        public static void JniFound_FuzeUnityPlugin_Constructor()
        {
            try
            {
                //1. Find the outer class
                JniFound_ClassFuzeUnityPlugin();

                //2. Find the method
                string methodName = "<init>";
                // "<init>" is the JNI name for a constructor, and the signature says it takes an
                // android.app.Activity and returns void. The instance built with it must be passed
                // an Activity.
                _jmConstructor = AndroidJNI.GetMethodID( _jcFuzeUnityPlugin, methodName, "(Landroid/app/Activity;)V");
                if (_jmConstructor != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }
        /// <summary>
        /// Finds the jni set developer identifier.
        /// </summary>
        public static void JniFound_setDeveloperId()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "setDeveloperId";
                // The JNI signature must match the Java declaration exactly: one String argument
                // and a String return. Any mismatch makes GetStaticMethodID return zero, and the
                // wrapper then logs the failure and returns null.
                _jmSetDeveloperId = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(Ljava/lang/String;)Ljava/lang/String;");
                if (_jmSetDeveloperId != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni unity initialized.
        /// </summary>
        public static void JniFound_unityInitialized()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "unityInitialized";
                _jmUnityInitialized = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "()V");
                if (_jmUnityInitialized != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni get user name.
        /// </summary>
        public static void JniFound_getUserName()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "getUserName";
                // "(I)Ljava/lang/String;" means an int player number goes in and a String comes
                // out. The caller must pass the int in the jvalue field i.
                _jmGetUserName = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(I)Ljava/lang/String;");
                if (_jmGetUserName != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }
        /// <summary>
        /// Get user avatar id by using AndroidJava ways instead.
        /// </summary>
        /// <returns>The user avatar id.</returns>
        /// <param name="playerNum">Player number. 1 -> first user, 2 -> second, etc</param>
        public static string getUserAvatarId(int playerNum)
        {
            // This uses AndroidJavaClass instead of the cached JNI IDs. Unity resolves the method
            // from the argument and return types on each call.
            AndroidJavaClass clazz = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            return clazz.CallStatic<string>("getUserAvatarId", playerNum);
            }

        /// <summary>
        /// Finds the jni get user identifier.
        /// </summary>
        public static void JniFound_getUserId()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "getUserId";
                // "(I)J" means the Java method returns a long, so it must be called with
                // CallStaticLongMethod and not the Int variant.
                _jmGetUserId = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(I)J");
                if (_jmGetUserId != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni put game achievement.
        /// </summary>
        public static void JniFound_putGameAchievement()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "putGameAchievement";
                // The argument order is long userId, String achievement id, int status, long
                // current value. The jvalue array in putGameAchievement must use the same order
                // and the same fields (j, l, i, j).
                _jmPutGameAchievement = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(JLjava/lang/String;IJ)V");
                if (_jmPutGameAchievement != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni check game achievement.
        /// </summary>
        public static void JniFound_checkGameAchievement()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "checkGameAchievement";
                // The trailing Z is a boolean return, so this must be called with
                // CallStaticBooleanMethod.
                _jmCheckGameAchievement = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(JLjava/lang/String;)Z");
                if (_jmCheckGameAchievement != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni is running on fuze supported hardware.
        /// </summary>
        public static void JniFound_isRunningOnFuzeSupportedHardware()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "isRunningOnFuzeSupportedHardware";
                _jmIsRunningOnFUZESupportedHardware = AndroidJNI.GetStaticMethodID(_jcFuzeUnityPlugin, methodName, "()Z");
                if (_jmIsRunningOnFUZESupportedHardware != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni set safe area.
        /// </summary>
        public static void JniFound_setSafeArea()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "setSafeArea";
                _jmSetSafeArea = AndroidJNI.GetStaticMethodID(_jcFuzeUnityPlugin, methodName, "(F)V");
                if (_jmSetSafeArea != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni clear focus.
        /// </summary>
        public static void JniFound_clearFocus()
        {
            try
            {
                //1. Find the outer class
                JniFound_ClassFuzeUnityPlugin();

                //2. Find the method
                string methodName = "clearFocus";
                _jmClearFocus = AndroidJNI.GetStaticMethodID(_jcFuzeUnityPlugin, methodName, "()V");
                if (_jmClearFocus != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError(string.Format("Failed to find {0} method", methodName));
                    return;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("Exception loading JNI - {0}", ex));
                return;
            }
        }

        /// <summary>
        /// Finds the jni request authentication.
        /// </summary>
        public static void JniFound_requestAuthentication()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "requestAuthentication";
                // The argument order is String, long, int. requestAuthentication passes its
                // jvalues in this same order.
                _jmRequestAuthentication = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(Ljava/lang/String;JI)V");
                if (_jmRequestAuthentication != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni request purchase.
        /// </summary>
        public static void JniFound_requestPurchase()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "requestPurchase";
                // There are seven parameters here; the three String slots get local references
                // that the caller builds and then deletes once the call returns.
                _jmRequestPurchase = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(JLjava/lang/String;ILjava/lang/String;JLjava/lang/String;I)V");
                if (_jmRequestPurchase != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni request purchase ex.
        /// </summary>
        public static void JniFound_requestPurchaseEx()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "requestPurchaseEx";
                // This is the same as requestPurchase except for an extra boolean (Z) as the
                // second argument, which is filled from jvalue.z.
                _jmRequestPurchaseEx = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(JZLjava/lang/String;ILjava/lang/String;JLjava/lang/String;I)V");
                if (_jmRequestPurchaseEx != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni back send status.
        /// </summary>
        public static void JniFound_backSendStatus()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "backSendStatus";
                _jmBackSendStatus = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(JLjava/lang/String;Z)V");
                if (_jmBackSendStatus != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni get user game stat data.
        /// </summary>
        public static void JniFound_getUserGameStatData()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "getUserGameStatData";
                // getUserGameStatData below makes its call through AndroidJavaClass, so this
                // cached ID is not used by that wrapper.
                _jmGetUserGameStatData = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(JLjava/lang/String;I)V");
                if (_jmGetUserGameStatData != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        /// <summary>
        /// Finds the jni get user root dir string.
        /// </summary>
        public static void JniFound_GetUserRootDirStr()
        {
            try
            {
                //1. Find the outer class
				JniFound_ClassFuzeUnityPlugin();
		
                //2. Find the method
                string methodName = "getUserRootDirStr";
                // This method ID is cached but never used below, because getUserRootDirStr goes
                // through AndroidJavaClass with a single long argument instead.
                _jmGetUserRootDirStr = AndroidJNI.GetStaticMethodID( _jcFuzeUnityPlugin, methodName, "(JJI)Ljava/lang/String;");
                if (_jmGetUserRootDirStr != IntPtr.Zero)
                {
                }
                else
                {
                    Debug.LogError( string.Format("Failed to find {0} method", methodName) );
                    return;
                }
            }
            catch( Exception ex )
            {
                Debug.LogError( string.Format("Exception loading JNI - {0}", ex) );
                return;
            }
        }

        //////////////////////////////////////////////////////////////////////////////////

        // Technically static methods do not need an object / instance reference.
        /// <summary>
        /// Sets the developer identifier.
        /// </summary>
        /// <returns>The developer identifier.</returns>
        /// <param name="developerId">Developer identifier.</param>
        public static String setDeveloperId(String developerId)
        {
            // The class and method are looked up again on every call. It costs a JNI lookup each
            // time, but it means no separate initialisation step is needed before calling this.
            JniFound_setDeveloperId();
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return null;
            }
            if (_jmSetDeveloperId == IntPtr.Zero)
            {
                Debug.LogError("_jmSetDeveloperId is not initialized");
                return null;
            }
            // NewStringUTF creates a local reference. It is released right after the call so
            // repeated calls do not fill the JNI local reference table.
            IntPtr jniDeveloperId = AndroidJNI.NewStringUTF(developerId);
            IntPtr resultPtr = AndroidJNI.CallStaticObjectMethod(_jcFuzeUnityPlugin, _jmSetDeveloperId, new[]{new jvalue{l = jniDeveloperId}});
            AndroidJNI.DeleteLocalRef(jniDeveloperId);
            // If the Java method returns null, resultPtr is zero; what GetStringUTFChars then
            // returns is decided by Unity. The local reference to the result is deleted once read.
            String result = AndroidJNI.GetStringUTFChars(resultPtr);
            AndroidJNI.DeleteLocalRef(resultPtr);
            return result;
        }
        /// <summary>
        /// Unitys the initialized.
        /// </summary>
        public static void unityInitialized()
        {
            JniFound_unityInitialized();
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return;
            }
            if (_jmUnityInitialized == IntPtr.Zero)
            {
                Debug.LogError("_jmUnityInitialized is not initialized");
                return;
            }
            AndroidJNI.CallStaticVoidMethod(_jcFuzeUnityPlugin, _jmUnityInitialized, new jvalue[]{});
        }
        /// <summary>
        /// Gets the name of the user.
        /// </summary>
        /// <returns>The user name.</returns>
        /// <param name="playerNum">Player number. 1 -> first user, 2 -> second, etc</param>
        public static String getUserName(int playerNum)
        {
            JniFound_getUserName();
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return null;
            }
            if (_jmGetUserName == IntPtr.Zero)
            {
                Debug.LogError("_jmGetUserName is not initialized");
                return null;
            }
            // playerNum is 1-based according to the parameter doc (1 is the first user). The
            // returned local String reference is converted to a managed string, then deleted.
            IntPtr resultPtr = AndroidJNI.CallStaticObjectMethod(_jcFuzeUnityPlugin, _jmGetUserName, new[]{new jvalue{i = playerNum}});
            String result = AndroidJNI.GetStringUTFChars(resultPtr);
            AndroidJNI.DeleteLocalRef(resultPtr);
            return result;
        }

        /// <summary>
        /// Gets the user identifier.
        /// </summary>
        /// <returns>The user identifier.</returns>
        /// <param name="playerNum">Player number. 1 -> first user, 2 -> second, etc</param>
        public static long getUserId(int playerNum)
        {
            JniFound_getUserId();
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return -1;
            }
            if (_jmGetUserId == IntPtr.Zero)
            {
                Debug.LogError("_jmGetUserId is not initialized");
                return -1;
            }
            // This returns -1 when the JNI lookup fails, so callers cannot tell that case apart
            // from a real id of -1.
            return AndroidJNI.CallStaticLongMethod(_jcFuzeUnityPlugin, _jmGetUserId, new[]{new jvalue{i = playerNum}});
        }
        /// <summary>
        /// Puts the game achievement.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="achieveId">Achieve identifier.</param>
        /// <param name="status">Status.</param>
        /// <param name="curVal">Current val.</param>
        public static void putGameAchievement(long userId,String achieveId,AchieveStatus status,long curVal)
        {
            JniFound_putGameAchievement();
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return;
            }
            if (_jmPutGameAchievement == IntPtr.Zero)
            {
                Debug.LogError("_jmPutGameAchievement is not initialized");
                return;
            }
            IntPtr jniAchieveId = AndroidJNI.NewStringUTF(achieveId);
            AndroidJNI.CallStaticVoidMethod(_jcFuzeUnityPlugin, _jmPutGameAchievement, new[]{
                                                                                     new jvalue{j = userId},
                                                                                     new jvalue{l = jniAchieveId},
                                                                                     new jvalue{i = (int)status},
                                                                                     new jvalue{j = curVal}});
            AndroidJNI.DeleteLocalRef(jniAchieveId);
        }
        /// <summary>
        /// Checks the game achievement.
        /// </summary>
        /// <returns><c>true</c>, if game achievement was checked, <c>false</c> otherwise.</returns>
        /// <param name="userId">User identifier.</param>
        /// <param name="achieveId">Achieve identifier.</param>
        public static Boolean checkGameAchievement(long userId,String achieveId)
        {
            JniFound_checkGameAchievement();

            // Any lookup failure gives false, which reads the same as an achievement that has not
            // been reached.
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return false;
            }
            if (_jmCheckGameAchievement == IntPtr.Zero)
            {
                Debug.LogError("_jmCheckGameAchievement is not initialized");
                return false;
            }
            IntPtr jniAchieveId = AndroidJNI.NewStringUTF(achieveId);
            Boolean result = AndroidJNI.CallStaticBooleanMethod(_jcFuzeUnityPlugin, _jmCheckGameAchievement, new[]{
                                                                                                     new jvalue{j = userId},
                                                                                                     new jvalue{l = jniAchieveId}});
            AndroidJNI.DeleteLocalRef(jniAchieveId);
            return result;
        }
        /// <summary>
        /// Requests the authentication.
        /// </summary>
        /// <param name="productCode">Product code.</param>
        /// <param name="userId">User identifier.</param>
        /// <param name="hashCode">Hash code.</param>
        public static void requestAuthentication(String productCode,long userId,int hashCode)
        {
            JniFound_requestAuthentication();
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return;
            }
            if (_jmRequestAuthentication == IntPtr.Zero)
            {
                Debug.LogError("_jmRequestAuthentication is not initialized");
                return;
            }
            IntPtr jniProductCode = AndroidJNI.NewStringUTF(productCode);
            AndroidJNI.CallStaticVoidMethod(_jcFuzeUnityPlugin, _jmRequestAuthentication, new[]{
				new jvalue{l = jniProductCode},
				new jvalue{j = userId}, 
				new jvalue{i = hashCode}});
            // This is deleted after the call and never before it, because the Java method receives
            // the reference while it runs.
            AndroidJNI.DeleteLocalRef(jniProductCode);
        }

        /// <summary>
        /// Requests the purchase.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="productCode">Product code.</param>
        /// <param name="number">Number.</param>
        /// <param name="orderNo">Order no.</param>
        /// <param name="gameServerId">Game server identifier.</param>
        /// <param name="extendInfo">Extend info.</param>
        /// <param name="hashCode">Hash code.</param>
        public static void requestPurchase(long userId, String productCode,int number,String orderNo,long gameServerId,String extendInfo,int hashCode)
        {
            JniFound_requestPurchase();
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return;
            }
            if (_jmRequestPurchase == IntPtr.Zero)
            {
                Debug.LogError("_jmRequestPurchase is not initialized");
                return;
            }
            IntPtr jniProductCode = AndroidJNI.NewStringUTF(productCode);
            IntPtr jniOrderNo = AndroidJNI.NewStringUTF(orderNo);
            IntPtr jniExtendInfo = AndroidJNI.NewStringUTF(extendInfo);
            AndroidJNI.CallStaticVoidMethod(_jcFuzeUnityPlugin, _jmRequestPurchase, new[]{
                                                                                     new jvalue{j = userId},
                                                                                     new jvalue{l = jniProductCode},
                                                                                     new jvalue{i = number},
                                                                                     new jvalue{l = jniOrderNo},
                                                                                     new jvalue{j = gameServerId},
                                                                                     new jvalue{l = jniExtendInfo},
                                                                                     new jvalue{i = hashCode}});
            // There is one DeleteLocalRef for each NewStringUTF above; adding a String argument
            // means adding a matching delete here.
            AndroidJNI.DeleteLocalRef(jniProductCode);
            AndroidJNI.DeleteLocalRef(jniOrderNo);
            AndroidJNI.DeleteLocalRef(jniExtendInfo);
        }
        /// <summary>
        /// Requests the purchase ex.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="needTips">If set to <c>true</c> need tips.</param>
        /// <param name="productCode">Product code.</param>
        /// <param name="number">Number.</param>
        /// <param name="orderNo">Order no.</param>
        /// <param name="gameServerId">Game server identifier.</param>
        /// <param name="extendInfo">Extend info.</param>
        /// <param name="hashCode">Hash code.</param>
        public static void requestPurchaseEx(long userId, bool needTips, String productCode,int number,String orderNo,long gameServerId,String extendInfo,int hashCode)
        {
            JniFound_requestPurchaseEx();
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return;
            }
            if (_jmRequestPurchaseEx == IntPtr.Zero)
            {
                Debug.LogError("_jmRequestPurchaseEx is not initialized");
                return;
            }
            IntPtr jniProductCode = AndroidJNI.NewStringUTF(productCode);
            IntPtr jniOrderNo = AndroidJNI.NewStringUTF(orderNo);
            IntPtr jniExtendInfo = AndroidJNI.NewStringUTF(extendInfo);
            AndroidJNI.CallStaticVoidMethod(_jcFuzeUnityPlugin, _jmRequestPurchaseEx, new[]{
											new jvalue{j = userId},
											new jvalue{z = needTips},
				new jvalue{l = jniProductCode},
				new jvalue{i = number},
				new jvalue{l = jniOrderNo},
				new jvalue{j = gameServerId},
				new jvalue{l = jniExtendInfo},
				new jvalue{i = hashCode}});
            AndroidJNI.DeleteLocalRef(jniProductCode);
            AndroidJNI.DeleteLocalRef(jniOrderNo);
            AndroidJNI.DeleteLocalRef(jniExtendInfo);
        }
        /// <summary>
        /// Backs the send status.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="flowNo">Flow no.</param>
        /// <param name="gameProps">If set to <c>true</c> game properties.</param>
        public static void backSendStatus(long userId, String flowNo, bool gameProps)
        {
            JniFound_backSendStatus();
            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return;
            }
            if (_jmBackSendStatus == IntPtr.Zero)
            {
                Debug.LogError("_jmBackSendStatus is not initialized");
                return;
            }
            IntPtr jniFlowNo = AndroidJNI.NewStringUTF(flowNo);
            AndroidJNI.CallStaticVoidMethod(_jcFuzeUnityPlugin, _jmBackSendStatus, new[]{
				new jvalue{j = userId}, 
				new jvalue{l = jniFlowNo},
				new jvalue{z = gameProps}});
            AndroidJNI.DeleteLocalRef(jniFlowNo);
        }
		
        /// <summary>
        /// Syncs the user game stat data.
        /// </summary>
        public static void syncUserGameStatData(long userId, SynStatDataItem item, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            // This builds a Java SynStatDataItem from the stat id and value. Unity picks the Java
            // constructor overload from the runtime types of those two arguments.
            AndroidJavaObject jitem = new AndroidJavaObject("tv.lannebex.console.api.pojo.SynStatDataItem", item.getStatId(), item.getValue());
            jsdk.CallStatic("syncUserGameStatData", userId, jitem, hashCode);
        }

        /// <summary>
        /// Syncs the user game stat data.
        /// </summary>
        public static void syncUserGameStatData(long userId, List<SynStatDataItem> items, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            // The Java side gets a java.util.ArrayList and not a managed list, because
            // AndroidJavaClass cannot marshal List<T>. If items is empty, an empty list is sent.
            AndroidJavaObject jlist = new AndroidJavaObject("java.util.ArrayList");

            foreach (SynStatDataItem each in items)
            {
                AndroidJavaObject jitem = new AndroidJavaObject("tv.lannebex.console.api.pojo.SynStatDataItem", each.getStatId(), each.getValue());
                // ArrayList.add returns a boolean, so it is called with Call<bool>, and the result
                // is ignored.
                jlist.Call<bool>("add", jitem);
            }
            // The list goes to a separately named Java method, "syncUserGameStatDataList", and not
            // to an overload of "syncUserGameStatData".
            jsdk.CallStatic("syncUserGameStatDataList", userId, jlist, hashCode);
        }

        /// <summary>
        /// Gets the user game stat data.
        /// </summary>
        public static void getUserGameStatData(long userId, String statId, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            // The stat id is wrapped explicitly as a java.lang.String object before it is passed.
            AndroidJavaObject jstr = new AndroidJavaObject("java.lang.String", statId);
            jsdk.CallStatic("getUserGameStatData", userId, jstr, hashCode);
        }

        /// <summary>
        /// Gets the user game stat data.
        /// </summary>
        public static void getUserGameStatDataList(long userId, List<String> statIds, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            AndroidJavaObject jlist = new AndroidJavaObject("java.util.ArrayList");

            foreach (String each in statIds)
            {
                AndroidJavaObject jstr = new AndroidJavaObject("java.lang.String", each);
                // Each id becomes its own java.lang.String before it is added, so the Java list
                // holds String elements.
                jlist.Call<bool>("add", jstr);
            }
            jsdk.CallStatic("getUserGameStatDataList", userId, jlist, hashCode);
        }


        /// <summary>
        /// Gets the application stat.
        /// </summary>
        public static void getAppStat(int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("getAppStat", hashCode);
        }

        /// <summary>
        /// Gets the rank data.
        /// </summary>
        public static void getStatData(long userId, long lbId, int rowNum, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("getStatData", userId, lbId, rowNum, hashCode);
        }

        /// <summary>
        /// Gets the rank data.
        /// </summary>
        public static void getStatData(long userId, long lbId, int beginRow, int endRow, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            // The begin/end form calls the Java method "getStatDataEx"; the Java names differ even
            // though the C# overloads share one name.
            jsdk.CallStatic("getStatDataEx", userId, lbId, beginRow, endRow, hashCode);
        }

        /// <summary>
        /// Gets the user friend app rank.
        /// </summary>
        /// <param name="userId">User id.</param>
        /// <param name="rowNum">Max number of data one time.(15)</param>
        /// <param name="hashCode">Hash code to callback.</param>
        public static void getUserFriendAppRank(long userId, int rowNum, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("getUserFriendAppRank", userId, rowNum, hashCode);
        }

        /// <summary>
        /// Gets the user friend app rank.
        /// </summary>
        /// <param name="userId">User id.</param>
        /// <param name="beginRow">Start from.</param>
        /// <param name="endRow">End point.</param>
        /// <param name="hashCode">Hash code to callback.</param>
        public static void getUserFriendAppRank(long userId, int beginRow, int endRow, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            // As with getStatData, the range overload maps to a Java method with the "Ex" suffix.
            jsdk.CallStatic("getUserFriendAppRankEx", userId, beginRow, endRow, hashCode);
        }

        /// <summary>
        /// Gets the token.
        /// </summary>
        public static void getToken(long userId, int type, int hashCode)
        {
            Debug.Log( "called FuzeUnityPlugin.cs getToken()" );
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("getToken", userId, type, hashCode);
        }

        /// <summary>
        /// This calls the Java method with a single long argument directly, without the cached
        /// _jmGetUserRootDirStr ID.
        /// </summary>
        public static string getUserRootDirStr(long userId)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            return jsdk.CallStatic<string>("getUserRootDirStr", userId);
        }

        public static string getSaveDataDirStr()
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            return jsdk.CallStatic<string>("getSaveDataDirStr");
        }

        /// <summary>
        /// Gets the users status.
        /// </summary>
        public static void getUsersStatus(long userId, long[] users, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            // The long[] is marshalled by AndroidJavaClass as a Java long array.
            jsdk.CallStatic("getUsersStatus", userId, users, hashCode);
        }

        /// <summary>
        /// Gets the user default avatar.
        /// </summary>
        /// <returns>The user default avatar.</returns>
        /// <param name="avatarId">Avatar identifier.</param>
        public static Bitmap getUserDefaultAvatar(int avatarId)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            AndroidJavaObject jBitmap = jsdk.CallStatic<AndroidJavaObject>("getUserDefaultAvatar", avatarId);
            // A null Java return gives a zero pointer, which the check below logs.
            IntPtr ptr = jBitmap == null ? IntPtr.Zero : jBitmap.GetRawObject();
            if (ptr == IntPtr.Zero)
            {
                Debug.LogError("getUserDefaultAvatar Failed to get bitmap");
                return null;
            }
            Bitmap bitmap = new Bitmap();
            // jBitmap's raw pointer dies with jBitmap, so the bitmap keeps a global reference of
            // its own.
            bitmap.Instance = AndroidJNI.NewGlobalRef(ptr);
            return bitmap;
        }

        /// <summary>
        /// Gets the fuze context.
        /// </summary>
        public static FuzeContext getFuzeContext()
        {
            FuzeContext context = new FuzeContext();
            List<FuzeUser> users = new List<FuzeUser>();

            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            AndroidJavaObject jcontext = jsdk.CallStatic<AndroidJavaObject>("getFuzeContext");
            AndroidJavaObject jusers = jcontext.Call<AndroidJavaObject>("getFuzeUsers");
            // The number of users is read once, and items are fetched by index with List.get(int),
            // so this depends on the Java collection supporting both calls.
            int size = jusers.Call<int>("size");
            for (int i = 0; i < size; i++)
            {
                AndroidJavaObject jfuzeUser = jusers.Call<AndroidJavaObject>("get", i);
                FuzeUser user = new FuzeUser();
                // Each field is copied through its Java getter; the getter names and return types
                // must match the Java FuzeUser class exactly, or the call fails at runtime.
                user.setUserType(jfuzeUser.Call<int>("getUserType"));
                user.setUserId(jfuzeUser.Call<long>("getUserId"));
                user.setUserName(jfuzeUser.Call<String>("getUserName"));
                user.setPlayNum(jfuzeUser.Call<int>("getPlayNum"));
                user.setPrimary(jfuzeUser.Call<bool>("isPrimary"));

                users.Add(user);
            }
            // If the Java list is empty, the context gets an empty list and not null.
            context.setFuzeUsers(users);
            return context;
        }

        /// <summary>
        /// Creates the chat room.
        /// </summary>
        /// <param name="roomName">Room name.</param>
        /// <param name="mode">Mode.</param>
        /// <param name="hashCode">Hash code.</param>
        public static void createChatRoom(String roomName, int mode, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("createChatRoom", roomName, mode, hashCode);
        }

        /// <summary>
        /// Joins the chat room.
        /// </summary>
        /// <param name="roomName">Room name.</param>
        /// <param name="hashCode">Hash code.</param>
        public static void joinChatRoom(String roomName, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("joinChatRoom", roomName, hashCode);
        }

        /// <summary>
        /// Grabs the mic.
        /// </summary>
        /// <param name="actionType">Action type.</param>
        /// <param name="hashCode">Hash code.</param>
        public static void grabMic(String actionType, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("grabMic", actionType, hashCode);
        }

        /// <summary>
        /// Sets the chat mode.
        /// </summary>
        /// <param name="mode">Mode.</param>
        /// <param name="hashCode">Hash code.</param>
        public static void setChatMode(int mode, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("setChatMode", mode, hashCode);
        }
        /// <summary>
        /// Exits the chat room.
        /// </summary>
        public static void exitChatRoom()
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("exitChatRoom");
        }

        /// <summary>
        /// Starts the video record.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="time">Time.</param>
        /// <param name="hashCode">Hash code.</param>
        public static void startVideoRecord(String fileName, long time, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("startVideoRecord", fileName, time, hashCode);
        }

        /// <summary>
        /// Captures the screen.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="hashCode">Hash code.</param>
        public static void captureScreen(String fileName, int hashCode)
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            jsdk.CallStatic("captureScreen", fileName, hashCode);
        }

        /// <summary>
        /// Gets the game identifier.
        /// </summary>
        public static long getGameId()
        {
            AndroidJavaClass jsdk = new AndroidJavaClass("tv/lannebex/sdk/FuzeUnityPlugin");
            return jsdk.CallStatic<long>("getGameId");
        }

        /// <summary>
        /// Determines if is running on fuze supported hardware.
        /// </summary>
        /// <returns><c>true</c> if is running on fuze supported hardware; otherwise, <c>false</c>.</returns>
        public static bool isRunningOnFUZESupportedHardware()
        {
            JniFound_isRunningOnFuzeSupportedHardware();

            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return false;
            }
            if (_jmIsRunningOnFUZESupportedHardware == IntPtr.Zero)
            {
                Debug.LogError("_jmIsRunningOnFUZESupportedHardware is not initialized");
                return false;
            }
            // An empty argument array matches the "()Z" signature, which takes no parameters.
            return AndroidJNI.CallStaticBooleanMethod(_jcFuzeUnityPlugin, _jmIsRunningOnFUZESupportedHardware, new jvalue[]{});

        }


        /// <summary>
        /// set the device TV safe area
        /// Different TV have different safe area percentage, user need
        /// calculate it after running on hareware. refer TV SDK main page
        /// default value is 10%, if do not call this method
        /// </summary>
        /// <param name="percentage"></param>
        public static void setSafeArea(float percentage)
        {
            JniFound_setSafeArea();
            if ( _jcFuzeUnityPlugin == IntPtr.Zero )
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return;
            }
            if ( _jmSetSafeArea == IntPtr.Zero )
            {
                Debug.LogError("_jmSetSafeArea is not initialized");
                return;
            }
            // The percentage is sent as a Java float (F). According to the summary above, the Java
            // side uses 10% when this is never called.
            AndroidJNI.CallStaticVoidMethod(_jcFuzeUnityPlugin, _jmSetSafeArea, new[] {new jvalue {f = percentage}});
        }

        /// <summary>
        /// When have controller connected to device, the Android virtual mouse will okay to receive the transform.
        /// Before press any key on game pad, mouse will be keep focusing. This cause unity UI has focus state when
        /// run the app on device. This method will forbiddle the Android virtual mouse and remove UI focus state.
        /// </summary>
        public static void clearFocus()
        {
            JniFound_clearFocus();

            if (_jcFuzeUnityPlugin == IntPtr.Zero)
            {
                Debug.LogError("_jcFuzeUnityPlugin is not initialized");
                return;
            }
            if (_jmClearFocus == IntPtr.Zero)
            {
                Debug.LogError("_jmClearFocus is not initialized");
                return;
            }
            // This is a static call with no arguments, matching "()V". It does not need the
            // instance created by the constructor.
            AndroidJNI.CallStaticVoidMethod(_jcFuzeUnityPlugin, _jmClearFocus, new jvalue[] { });
        }
    }
}
