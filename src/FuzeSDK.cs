using System;
using System.Collections.Generic;
using tv.lannebex.sdk;

/// <summary>
/// The game's side of the SDK: the listeners that LanneBexObject calls, the pending requests it
/// answers (keyed by the hash code the game passed with the request) and the types the plugin uses.
/// </summary>
public class FuzeSDK
{
	public interface IMenuAppearingListener
	{
		void FuzeMenuAppearing();
	}

	public interface IPauseListener
	{
		void FuzeOnPause();
	}

	public interface IResumeListener
	{
		void FuzeOnResume();
	}

	public interface IJoypadListener
	{
		void onJoypadConnect();
		void onJoypadDisconnect();
		void onJoypadClose();
		void onJoypadAllDisconnect();
	}

	/// <summary>The reply to one pending request.</summary>
	public interface IFuzeListener<T>
	{
		void onSuccess(T result);
		void onFailure(int code, string message);
		void onCancel();
	}

	public interface IRecordListener
	{
		void onRecordFinish(string path, bool success);
	}

	private static readonly List<IMenuAppearingListener> menuAppearingListeners = new List<IMenuAppearingListener>();
	private static readonly List<IPauseListener> pauseListeners = new List<IPauseListener>();
	private static readonly List<IResumeListener> resumeListeners = new List<IResumeListener>();
	private static readonly List<IJoypadListener> joypadListeners = new List<IJoypadListener>();

	private static readonly Dictionary<int, IFuzeListener<PurchaseResult>> purchaseListener = new Dictionary<int, IFuzeListener<PurchaseResult>>();
	private static readonly Dictionary<int, IFuzeListener<string>> authenticationListener = new Dictionary<int, IFuzeListener<string>>();
	private static readonly Dictionary<int, IFuzeListener<string>> syncGameStatListener = new Dictionary<int, IFuzeListener<string>>();
	private static readonly Dictionary<int, IFuzeListener<GetStatDataItem>> getGameStatListener = new Dictionary<int, IFuzeListener<GetStatDataItem>>();
	private static readonly Dictionary<int, IFuzeListener<List<GetStatDataItem>>> getGameStatListListener = new Dictionary<int, IFuzeListener<List<GetStatDataItem>>>();
	private static readonly Dictionary<int, IFuzeListener<List<AppStatResult>>> getAppStatListener = new Dictionary<int, IFuzeListener<List<AppStatResult>>>();
	private static readonly Dictionary<int, IFuzeListener<List<StatDataResult>>> getStatDataListener = new Dictionary<int, IFuzeListener<List<StatDataResult>>>();
	private static readonly Dictionary<int, IFuzeListener<List<UserFrdAppRankItem>>> getUserFriendAppRankListener = new Dictionary<int, IFuzeListener<List<UserFrdAppRankItem>>>();
	private static readonly Dictionary<int, IFuzeListener<string>> getTokenListener = new Dictionary<int, IFuzeListener<string>>();
	private static readonly Dictionary<int, IFuzeListener<CreateRoomResult>> createChatRoomListener = new Dictionary<int, IFuzeListener<CreateRoomResult>>();
	private static readonly Dictionary<int, IFuzeListener<CreateRoomResult>> joinChatRoomListener = new Dictionary<int, IFuzeListener<CreateRoomResult>>();
	private static readonly Dictionary<int, IFuzeListener<long>> grabMicListener = new Dictionary<int, IFuzeListener<long>>();
	private static readonly Dictionary<int, IFuzeListener<int>> setChatModeListener = new Dictionary<int, IFuzeListener<int>>();
	private static readonly Dictionary<int, IFuzeListener<List<UserStatusItem>>> usersStatusListener = new Dictionary<int, IFuzeListener<List<UserStatusItem>>>();
	private static readonly Dictionary<int, IRecordListener> recordListeners = new Dictionary<int, IRecordListener>();

	private static bool iapInitComplete;

	public static List<IMenuAppearingListener> getMenuAppearingListeners() => menuAppearingListeners;
	public static List<IPauseListener> getPauseListeners() => pauseListeners;
	public static List<IResumeListener> getResumeListeners() => resumeListeners;
	public static List<IJoypadListener> getJoypadListeners() => joypadListeners;

	public static Dictionary<int, IFuzeListener<PurchaseResult>> getPurchaseListener() => purchaseListener;
	public static Dictionary<int, IFuzeListener<string>> getAuthenticationListener() => authenticationListener;
	public static Dictionary<int, IFuzeListener<string>> getSyncGameStatListener() => syncGameStatListener;
	public static Dictionary<int, IFuzeListener<GetStatDataItem>> getGetGameStatListener() => getGameStatListener;
	public static Dictionary<int, IFuzeListener<List<GetStatDataItem>>> getGetGameStatListListener() => getGameStatListListener;
	public static Dictionary<int, IFuzeListener<List<AppStatResult>>> getGetAppStatListener() => getAppStatListener;
	public static Dictionary<int, IFuzeListener<List<StatDataResult>>> getGetStatDataListener() => getStatDataListener;
	public static Dictionary<int, IFuzeListener<List<UserFrdAppRankItem>>> getGetUserFriendAppRankListener() => getUserFriendAppRankListener;
	public static Dictionary<int, IFuzeListener<string>> getGetTokenListener() => getTokenListener;
	public static Dictionary<int, IFuzeListener<CreateRoomResult>> getCreateChatRoomListener() => createChatRoomListener;
	public static Dictionary<int, IFuzeListener<CreateRoomResult>> getJoinChatRoomListener() => joinChatRoomListener;
	public static Dictionary<int, IFuzeListener<long>> getGrabMicListener() => grabMicListener;
	public static Dictionary<int, IFuzeListener<int>> getSetChatModeListener() => setChatModeListener;
	public static Dictionary<int, IFuzeListener<List<UserStatusItem>>> getUsersStatusListener() => usersStatusListener;
	public static Dictionary<int, IRecordListener> getRecordListeners() => recordListeners;

	/// <summary>Tells the console that Unity is up.</summary>
	public static void initialize()
	{
		FuzeUnityPlugin.unityInitialized();
	}

	public static void setIAPInitComplete(bool complete)
	{
		iapInitComplete = complete;
	}

	public static bool isIAPInitComplete() => iapInitComplete;

	/// <summary>Sent to the console as an int.</summary>
	public enum AchieveStatus
	{
		InProgress = 0,
		Finished = 1
	}

	public class PurchaseResult
	{
		private string flowNo;
		public void setFlowNo(string flowNo) => this.flowNo = flowNo;
		public string getFlowNo() => flowNo;
	}

	public class GetStatDataItem
	{
		private float value;
		private long createTime;
		private string appStatId;
		private long appId;
		public void setValue(float value) => this.value = value;
		public float getValue() => value;
		public void setCreateTime(long createTime) => this.createTime = createTime;
		public long getCreateTime() => createTime;
		public void setAppStatId(string appStatId) => this.appStatId = appStatId;
		public string getAppStatId() => appStatId;
		public void setAppId(long appId) => this.appId = appId;
		public long getAppId() => appId;
	}

	public class AppStatResult
	{
		private long lbId;
		private string statId;
		private string lbName;
		private int totalRow;
		public void setLbId(long lbId) => this.lbId = lbId;
		public long getLbId() => lbId;
		public void setStatId(string statId) => this.statId = statId;
		public string getStatId() => statId;
		public void setLbName(string lbName) => this.lbName = lbName;
		public string getLbName() => lbName;
		public void setTotalRow(int totalRow) => this.totalRow = totalRow;
		public int getTotalRow() => totalRow;
	}

	public class StatDataResult
	{
		private long fuserId;
		private string fuserName;
		private string fheadPic;
		private long rank;
		private string dataName;
		private string val;
		public void setFuserId(long fuserId) => this.fuserId = fuserId;
		public long getFuserId() => fuserId;
		public void setFuserName(string fuserName) => this.fuserName = fuserName;
		public string getFuserName() => fuserName;
		public void setFheadPic(string fheadPic) => this.fheadPic = fheadPic;
		public string getFheadPic() => fheadPic;
		public void setRank(long rank) => this.rank = rank;
		public long getRank() => rank;
		public void setDataName(string dataName) => this.dataName = dataName;
		public string getDataName() => dataName;
		public void setVal(string val) => this.val = val;
		public string getVal() => val;
	}

	public class UserFrdAppRankItem : StatDataResult
	{
		private long sumRank;
		public void setSumRank(long sumRank) => this.sumRank = sumRank;
		public long getSumRank() => sumRank;
	}

	public class CreateRoomResult
	{
		private long userId;
		private string roomName;
		public void setUserId(long userId) => this.userId = userId;
		public long getUserId() => userId;
		public void setRoomName(string roomName) => this.roomName = roomName;
		public string getRoomName() => roomName;
	}

	public class UserStatusItem
	{
		private long userId;
		private string userName;
		private string userAvatar;
		private int isOnline;
		public void setUserId(long userId) => this.userId = userId;
		public long getUserId() => userId;
		public void setUserName(string userName) => this.userName = userName;
		public string getUserName() => userName;
		public void setUserAvatar(string userAvatar) => this.userAvatar = userAvatar;
		public string getUserAvatar() => userAvatar;
		public void setIsOnline(int isOnline) => this.isOnline = isOnline;
		public int getIsOnline() => isOnline;
	}

	public class SynStatDataItem
	{
		private readonly string statId;
		private readonly float value;

		public SynStatDataItem(string statId, float value)
		{
			this.statId = statId;
			this.value = value;
		}

		public string getStatId() => statId;
		public float getValue() => value;
	}

	/// <summary>A bitmap on the Java side.</summary>
	public class Bitmap
	{
		public IntPtr Instance;
	}

	public class FuzeContext
	{
		private List<FuzeUser> fuzeUsers;
		public void setFuzeUsers(List<FuzeUser> fuzeUsers) => this.fuzeUsers = fuzeUsers;
		public List<FuzeUser> getFuzeUsers() => fuzeUsers;
	}

	public class FuzeUser
	{
		private int userType;
		private long userId;
		private string userName;
		private int playNum;
		private bool primary;
		public void setUserType(int userType) => this.userType = userType;
		public int getUserType() => userType;
		public void setUserId(long userId) => this.userId = userId;
		public long getUserId() => userId;
		public void setUserName(string userName) => this.userName = userName;
		public string getUserName() => userName;
		public void setPlayNum(int playNum) => this.playNum = playNum;
		public int getPlayNum() => playNum;
		public void setPrimary(bool primary) => this.primary = primary;
		public bool isPrimary() => primary;
	}
}
