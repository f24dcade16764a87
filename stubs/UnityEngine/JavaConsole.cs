// Stand-in for the console's Java plugin (tv/lannebex/sdk/FuzeUnityPlugin) and the Java objects it
// takes and hands out, reached through the Android bridge stand-in. It answers the synchronous calls
// from its state, which a test sets, and records every call in Calls. It answers purchases unpaid and
// refuses licences, by a message to the scene object LanneBexObject as the console does; nothing makes
// it answer success. It sends no other replies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ConsoleStandIn
{
	/// <summary>The Java class path: each Java class name and the C# class that stands for it.</summary>
	public static class JavaClasses
	{
		public static readonly Dictionary<string, Type> ByName = new Dictionary<string, Type>
		{
			{ "java.lang.String", typeof(string) },
			{ "java.util.ArrayList", typeof(JavaArrayList) },
			{ "android.app.Activity", typeof(JavaActivity) },
			{ "android.graphics.Bitmap", typeof(JavaBitmap) },
			{ "tv.lannebex.sdk.FuzeUnityPlugin", typeof(FuzeUnityPluginJava) },
			{ "tv.lannebex.console.api.pojo.SynStatDataItem", typeof(JavaSynStatDataItem) },
			{ "tv.lannebex.console.api.pojo.FuzeContext", typeof(JavaFuzeContext) },
			{ "tv.lannebex.console.api.pojo.FuzeUser", typeof(JavaFuzeUser) },
		};
	}

	public class JavaActivity
	{
	}

	public class JavaArrayList : List<object>
	{
		public bool add(object element)
		{
			Add(element);
			return true;
		}

		public int size() => Count;

		public object get(int index) => this[index];
	}

	public class JavaBitmap
	{
		public readonly int AvatarId;

		public JavaBitmap(int avatarId)
		{
			AvatarId = avatarId;
		}
	}

	public class JavaSynStatDataItem
	{
		public readonly string StatId;
		public readonly float Value;

		public JavaSynStatDataItem(string statId, float value)
		{
			StatId = statId;
			Value = value;
		}
	}

	public class JavaFuzeUser
	{
		private readonly int userType;
		private readonly long userId;
		private readonly string userName;
		private readonly int playNum;
		private readonly bool primary;
		public readonly int AvatarId;

		public JavaFuzeUser(int userType, long userId, string userName, int playNum, bool primary, int avatarId)
		{
			this.userType = userType;
			this.userId = userId;
			this.userName = userName;
			this.playNum = playNum;
			this.primary = primary;
			AvatarId = avatarId;
		}

		public int getUserType() => userType;
		public long getUserId() => userId;
		public string getUserName() => userName;
		public int getPlayNum() => playNum;
		public bool isPrimary() => primary;
	}

	public class JavaFuzeContext
	{
		private readonly JavaArrayList users;

		public JavaFuzeContext(JavaArrayList users)
		{
			this.users = users;
		}

		public JavaArrayList getFuzeUsers() => users;
	}

	public record JavaCall(string Method, object[] Args);

	/// <summary>tv/lannebex/sdk/FuzeUnityPlugin, with the Java method names and types.</summary>
	public class FuzeUnityPluginJava
	{
		public static readonly List<JavaFuzeUser> Users = new List<JavaFuzeUser>();
		public static long GameId;
		public static bool SupportedHardware;
		public static readonly List<JavaCall> Calls = new List<JavaCall>();

		private static readonly string saveDataDir = Path.Combine(Path.GetTempPath(), "fuze-console", "savedata");
		private static readonly Dictionary<(long, string), int> achievements = new Dictionary<(long, string), int>();
		private static string developerId;

		private static void Record(string method, params object[] args) => Calls.Add(new JavaCall(method, args));

		private static JavaFuzeUser User(int playNum) => Users.FirstOrDefault(each => each.getPlayNum() == playNum);

		public FuzeUnityPluginJava(JavaActivity activity)
		{
			Record("<init>", (object)activity);
		}

		public static string setDeveloperId(string id)
		{
			Record(nameof(setDeveloperId), id);
			developerId = id;
			return developerId;
		}

		public static void unityInitialized() => Record(nameof(unityInitialized));

		public static string getUserName(int playNum)
		{
			Record(nameof(getUserName), playNum);
			return User(playNum)?.getUserName();
		}

		public static long getUserId(int playNum)
		{
			Record(nameof(getUserId), playNum);
			return User(playNum)?.getUserId() ?? 0;
		}

		public static string getUserAvatarId(int playNum)
		{
			Record(nameof(getUserAvatarId), playNum);
			return User(playNum)?.AvatarId.ToString();
		}

		public static JavaBitmap getUserDefaultAvatar(int avatarId)
		{
			Record(nameof(getUserDefaultAvatar), avatarId);
			return new JavaBitmap(avatarId);
		}

		public static JavaFuzeContext getFuzeContext()
		{
			Record(nameof(getFuzeContext));
			JavaArrayList users = new JavaArrayList();
			users.AddRange(Users);
			return new JavaFuzeContext(users);
		}

		public static long getGameId()
		{
			Record(nameof(getGameId));
			return GameId;
		}

		public static bool isRunningOnFuzeSupportedHardware()
		{
			Record(nameof(isRunningOnFuzeSupportedHardware));
			return SupportedHardware;
		}

		public static void setSafeArea(float percentage) => Record(nameof(setSafeArea), percentage);

		public static void clearFocus() => Record(nameof(clearFocus));

		public static string getSaveDataDirStr()
		{
			Record(nameof(getSaveDataDirStr));
			return Directory.CreateDirectory(saveDataDir).FullName;
		}

		public static string getUserRootDirStr(long userId)
		{
			Record(nameof(getUserRootDirStr), userId);
			return Directory.CreateDirectory(Path.Combine(saveDataDir, userId.ToString())).FullName;
		}

		public static void putGameAchievement(long userId, string achieveId, int status, long curVal)
		{
			Record(nameof(putGameAchievement), userId, achieveId, status, curVal);
			achievements[(userId, achieveId)] = status;
		}

		/// <summary>True once the achievement was put with status 1, finished.</summary>
		public static bool checkGameAchievement(long userId, string achieveId)
		{
			Record(nameof(checkGameAchievement), userId, achieveId);
			return achievements.TryGetValue((userId, achieveId), out int status) && status == 1;
		}

		public const int RefusedCode = 1;
		public const string UnpaidText = "console stand-in: nothing was paid";
		public const string LicenceRefusedText = "console stand-in: the licence is refused";

		/// <summary>Sends a failure reply to the scene object LanneBexObject, if there is one.</summary>
		private static void Refuse(string type, int hashCode, string text) =>
			UnityEngine.GameObject.Find("LanneBexObject")?.SendMessage("OnMessageResponed",
				"response{type:" + type + ",hash:" + hashCode + ",result:failure,param{" + RefusedCode + "," + text + "}}");

		public static void requestAuthentication(string productCode, long userId, int hashCode)
		{
			Record(nameof(requestAuthentication), productCode, userId, hashCode);
			Refuse("Authentication", hashCode, LicenceRefusedText);
		}

		public static void requestPurchase(long userId, string productCode, int number, string orderNo, long gameServerId, string extendInfo, int hashCode)
		{
			Record(nameof(requestPurchase), userId, productCode, number, orderNo, gameServerId, extendInfo, hashCode);
			Refuse("Purchase", hashCode, UnpaidText);
		}

		public static void requestPurchaseEx(long userId, bool needTips, string productCode, int number, string orderNo, long gameServerId, string extendInfo, int hashCode)
		{
			Record(nameof(requestPurchaseEx), userId, needTips, productCode, number, orderNo, gameServerId, extendInfo, hashCode);
			Refuse("Purchase", hashCode, UnpaidText);
		}

		public static void backSendStatus(long userId, string flowNo, bool gameProps) => Record(nameof(backSendStatus), userId, flowNo, gameProps);

		public static void syncUserGameStatData(long userId, JavaSynStatDataItem item, int hashCode) =>
			Record(nameof(syncUserGameStatData), userId, item, hashCode);

		public static void syncUserGameStatDataList(long userId, JavaArrayList items, int hashCode) =>
			Record(nameof(syncUserGameStatDataList), userId, items, hashCode);

		public static void getUserGameStatData(long userId, string statId, int hashCode) => Record(nameof(getUserGameStatData), userId, statId, hashCode);

		public static void getUserGameStatDataList(long userId, JavaArrayList statIds, int hashCode) =>
			Record(nameof(getUserGameStatDataList), userId, statIds, hashCode);

		public static void getAppStat(int hashCode) => Record(nameof(getAppStat), hashCode);

		public static void getStatData(long userId, long lbId, int rowNum, int hashCode) => Record(nameof(getStatData), userId, lbId, rowNum, hashCode);

		public static void getStatDataEx(long userId, long lbId, int beginRow, int endRow, int hashCode) =>
			Record(nameof(getStatDataEx), userId, lbId, beginRow, endRow, hashCode);

		public static void getUserFriendAppRank(long userId, int rowNum, int hashCode) => Record(nameof(getUserFriendAppRank), userId, rowNum, hashCode);

		public static void getUserFriendAppRankEx(long userId, int beginRow, int endRow, int hashCode) =>
			Record(nameof(getUserFriendAppRankEx), userId, beginRow, endRow, hashCode);

		public static void getToken(long userId, int type, int hashCode) => Record(nameof(getToken), userId, type, hashCode);

		public static void getUsersStatus(long userId, long[] users, int hashCode) => Record(nameof(getUsersStatus), userId, users, hashCode);

		public static void createChatRoom(string roomName, int mode, int hashCode) => Record(nameof(createChatRoom), roomName, mode, hashCode);

		public static void joinChatRoom(string roomName, int hashCode) => Record(nameof(joinChatRoom), roomName, hashCode);

		public static void grabMic(string actionType, int hashCode) => Record(nameof(grabMic), actionType, hashCode);

		public static void setChatMode(int mode, int hashCode) => Record(nameof(setChatMode), mode, hashCode);

		public static void exitChatRoom() => Record(nameof(exitChatRoom));

		public static void startVideoRecord(string fileName, long time, int hashCode) => Record(nameof(startVideoRecord), fileName, time, hashCode);

		public static void captureScreen(string fileName, int hashCode) => Record(nameof(captureScreen), fileName, hashCode);
	}
}
