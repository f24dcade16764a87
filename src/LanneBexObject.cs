/*
 * Receives string-based notifications and turns them into calls on listeners that FuzeSDK keeps.
 * Awake registers this object as the shared instance, keeps it across scene loads and initializes
 * the SDK. Lifecycle and joypad notifications fan out to every listener of the matching kind.
 * OnMessageResponed parses each response into a type, an integer hash, a result and parameter
 * text. It then picks the listener table for that type, calls the listener stored under the hash
 * at most once and removes that entry, so a hash serves a single response.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Text.RegularExpressions;


/// <summary>
/// Must sit on a GameObject named LanneBexObject for the Singleton lookup to find it before Awake
/// has run.
/// </summary>
public class LanneBexObject : MonoBehaviour
{
	public bool m_useInputThreading;

	/// <summary>
	/// Overwritten by every Awake, so with two such components the one that woke last wins;
	/// Singleton reads it and fills it lazily.
	/// </summary>
	private static LanneBexObject m_instance = null;
	
	/// <summary>
	/// Falls back to finding the scene object named "LanneBexObject" when Awake has not run yet;
	/// still returns null if there is no such object or component.
	/// </summary>
	public static LanneBexObject Singleton
	{
		get
		{
			if (null == m_instance) 
			{
				GameObject gameObject = GameObject.Find ("LanneBexObject");
				if(gameObject)
				{
					m_instance = gameObject.GetComponent<LanneBexObject>();
				}
			}
			return m_instance;
		}
	}

	/// <summary>
	/// The string argument is never read. Each fan-out method here walks the listener collection
	/// FuzeSDK returns at call time; if one listener throws, the rest in that pass are not called.
	/// </summary>
	public void onMenuAppearing(string ignore){
		foreach (FuzeSDK.IMenuAppearingListener listener in FuzeSDK.getMenuAppearingListeners()) {
			listener.FuzeMenuAppearing();
		}
	}
	
	public void onPause()
	{
		foreach (FuzeSDK.IPauseListener listener in FuzeSDK.getPauseListeners()) {
			listener.FuzeOnPause();
		}
	}
	
	public void onResume()
	{
		foreach (FuzeSDK.IResumeListener listener in FuzeSDK.getResumeListeners()) {
			listener.FuzeOnResume();
		}
	}
	
	/// <summary>
	/// The four joypad methods below read one listener collection and each calls only its own
	/// method on every listener, logging first so connection changes show in the console even with
	/// no listeners.
	/// </summary>
	public void onJoypadConnect()
	{
		Debug.Log("LanneBexObject  onJoypadConnect");
		foreach (FuzeSDK.IJoypadListener listener in FuzeSDK.getJoypadListeners()) {
			listener.onJoypadConnect();
		}
	}
	
	
	public void onJoypadDisconnect()
	{
		Debug.Log("LanneBexObject  onJoypadDisconnect");
		foreach (FuzeSDK.IJoypadListener listener in FuzeSDK.getJoypadListeners()) {
			listener.onJoypadDisconnect();
		}
	}
	
	
	public void onJoypadClose()
	{
		Debug.Log("LanneBexObject  onJoypadClose");
		foreach (FuzeSDK.IJoypadListener listener in FuzeSDK.getJoypadListeners()) {
			listener.onJoypadClose();
		}
	}


	public void onJoypadAllDisconnect()
	{
		Debug.Log ("LanneBexObject  onJoypadAllDisconnect");
		foreach (FuzeSDK.IJoypadListener listener in FuzeSDK.getJoypadListeners()) {
			listener.onJoypadAllDisconnect();
		}
	}

	/// <summary>
	/// Unity calls Awake before any Start in the loaded scene, so Singleton already points here
	/// when other scripts start.
	/// </summary>
	void Awake()
	{
		m_instance = this;
		
		// Clears current axis and button state so the first frames read neutral input.
		Input.ResetInputAxes();
		
		// This setting applies to the whole application, not just this object.
		Application.targetFrameRate = 60;
		
		// Keeps this GameObject through scene loads, so messages addressed to it keep arriving and
		// m_instance stays valid.
		DontDestroyOnLoad(this.transform.gameObject);
		
		
		// m_instance is set before this call, and an exception is only logged: Awake finishes and
		// the object can still receive responses even if the SDK failed to start.
		try{
			FuzeSDK.initialize();
		} catch (Exception e) {
			Debug.LogError(String.Format ("Failed to initialize FuzeSDK exception={0}",e));
		}
	}
	
	
	void Start()
	{
	}
	
	
	void FixedUpdate()
	{

	}
    
    
    /// <summary>
    /// Passes text to Unity's console unchanged; DebugLogError below does the same at error level.
    /// </summary>
    public void DebugLog(string message)
    {

		Debug.Log(message);
    }
	
	
    public void DebugLogError(string message)
    {
		
		Debug.LogError(message);
    }
	/**
	 * onMessageResponed
	 * type=Purchase | Authentication | ...
	 * hash=****
	 * result=success | failure | cancel
	 * param=错误码，错误信息
	 * */
    public void OnMessageResponed(string responseStr){
    	
    	Debug.Log ("LanneBexObject  OnMessageResponed "+ responseStr);
		// For response{type:Purchase,hash:42,result:success,param{A1,B2}} the groups are Purchase,
		// 42, success and A1,B2. The first three stop at a comma; the parameter is greedy and runs
		// to the last }} in the string, so it may itself hold commas and braces. The pattern is
		// not anchored, so text before response{ is skipped.
		Regex reg = new Regex("response\\{type\\:([^,]+)" +
		                      ",hash\\:([^,]+)"+
		                      ",result\\:([^,]+)"+
		                      ",param\\{(.*)\\}\\}");
		// Splits a failure parameter at its first comma: 3,Timeout, retry gives code 3 and message
		// Timeout, retry. The message may be empty: 3, gives code 3 and an empty message.
		Regex re1 = new Regex("([^,]+),(.*)");
		
		Match match = reg.Match(responseStr);
		// A string that does not match is dropped: no listener is called and no entry is removed.
		if(match.Success)
		{
			string type = match.Groups[1].Value;
			string hash = match.Groups[2].Value;
			string result = match.Groups[3].Value;
			string param = match.Groups[4].Value;
			// Logs every parsed field before dispatch, so a failure later in the method can be
			// matched to its input.
			Debug.Log ("regex 01 match... type = "+type +", hash = "+hash+", result = "+result +", param = "+ param);
			// Trim tolerates spaces around the number; any other non-integer hash throws here,
			// before any listener table is touched.
			int hashValue = int.Parse(hash.Trim());
			
			//传递购买信息
			if( type.Equals("Purchase"))
			{
				// Purchase, like most blocks below, dispatches on the result text and then removes
				// the entry under hashValue whatever the result was, so an unrecognized result
				// consumes the listener without calling it.
				if(result.Equals("success"))
				{
					// A success for a hash with no stored listener calls nothing.
					if(FuzeSDK.getPurchaseListener().ContainsKey(hashValue))
	    				{
	    					FuzeSDK.PurchaseResult pr = new FuzeSDK.PurchaseResult();
	    					// The whole parameter text becomes the flow number, commas included.
	    					pr.setFlowNo(param);
	    					FuzeSDK.getPurchaseListener()[hashValue].onSuccess(pr);
	    				}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getPurchaseListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						// When the parameter has no comma the listener gets code -1 and an empty
						// message; a non-numeric code before the comma throws instead, and the
						// entry is then not removed.
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getPurchaseListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getPurchaseListener()[hashValue].onCancel();
				}
				// Removing after any result means a second response with the same hash finds no
				// listener.
				FuzeSDK.getPurchaseListener().Remove(hashValue);
				
			}
			
			//传递授权回调信息
			if( type.Equals("Authentication"))
			{
				if(result.Equals("success"))
				{
					if(FuzeSDK.getAuthenticationListener().ContainsKey(hashValue))
	    				{
	    					// Authentication success passes the raw parameter text, with no
	    					// parsing.
	    					FuzeSDK.getAuthenticationListener()[hashValue].onSuccess(param);
	    				}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getAuthenticationListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getAuthenticationListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getAuthenticationListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getAuthenticationListener().Remove(hashValue);
				
			}
			
			//SyncGameStat返回值处理
			if( type.Equals("SyncGameStat"))
			{
				if(result.Equals("success"))
				{
					if(FuzeSDK.getSyncGameStatListener().ContainsKey(hashValue))
	    				{
	    					// SyncGameStat success also passes the raw parameter text.
	    					FuzeSDK.getSyncGameStatListener()[hashValue].onSuccess(param);
	    				}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getSyncGameStatListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getSyncGameStatListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getSyncGameStatListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getSyncGameStatListener().Remove(hashValue);
				
			}

			//GetGameStat返回值处理
			if( type.Equals("GetGameStat"))
			{
				if(result.Equals("success"))
				{
					// Expects four comma-separated fields: value, create time, app stat id and app
					// id, e.g. 12.5,1000,score,77. Fields after the fourth are ignored; if fewer
					// match, no callback runs but the entry is still removed.
					Regex reg2 = new Regex("([^,]+),([^,]+),([^,]+),([^,]+)" );
					Match match2 = reg2.Match(param);
					if(match2.Success)
					{
						
						if(FuzeSDK.getGetGameStatListener().ContainsKey(hashValue))
						{
							FuzeSDK.GetStatDataItem gdd = new FuzeSDK.GetStatDataItem();
							// The value is read with a decimal point whatever the device's language;
							// bad input throws, which stops all further handling of this message.
							gdd.setValue(float.Parse(match2.Groups[1].Value, CultureInfo.InvariantCulture));
							// Create time and app id must fit a long; a parse error throws and
							// skips the removal below.
							gdd.setCreateTime(long.Parse(match2.Groups[2].Value));
							gdd.setAppStatId(match2.Groups[3].Value);
							gdd.setAppId(long.Parse(match2.Groups[4].Value));
							
							FuzeSDK.getGetGameStatListener()[hashValue].onSuccess(gdd);
						}
					}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getGetGameStatListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getGetGameStatListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getGetGameStatListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getGetGameStatListener().Remove(hashValue);
				
			}
			

			//GetGameStatList返回值处理
			if( type.Equals("GetGameStatList"))
			{
				if(result.Equals("success"))
				{
					
					// Each item is a braced group of four fields, optionally followed by a comma:
					// {1.5,10,s1,7},{2,11,s2,7} gives two items in that order. Text that doesn't
					// form such a group is skipped, and an empty parameter yields an empty list.
					Regex reg2 = new Regex("\\{([^,]+),([^,]+),([^,]+),([^,]+)\\}[,]?" );
					
					MatchCollection listMatch = reg2.Matches(param);
					
					// Items are parsed before the listener check, so a bad number throws even if
					// no listener is waiting.
					List<FuzeSDK.GetStatDataItem> dataList = new List<FuzeSDK.GetStatDataItem>();
					foreach (Match match2 in listMatch)
					{
						FuzeSDK.GetStatDataItem gdd = new FuzeSDK.GetStatDataItem();
						gdd.setValue(float.Parse(match2.Groups[1].Value, CultureInfo.InvariantCulture));
						gdd.setCreateTime(long.Parse(match2.Groups[2].Value));
						gdd.setAppStatId(match2.Groups[3].Value);
						gdd.setAppId(long.Parse(match2.Groups[4].Value));
						dataList.Add(gdd);
					}
					
					if(FuzeSDK.getGetGameStatListListener().ContainsKey(hashValue))
					{
						FuzeSDK.getGetGameStatListListener()[hashValue].onSuccess(dataList);
					}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getGetGameStatListListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getGetGameStatListListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getGetGameStatListListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getGetGameStatListListener().Remove(hashValue);
				
			}
			
			//GetAppStat返回值处理
			if( type.Equals("GetAppStat"))
			{
				if(result.Equals("success"))
				{
					
					Regex reg2 = new Regex("\\{([^,]+),([^,]+),([^,]+),([^,]+)\\}[,]?" );
					
					MatchCollection listMatch = reg2.Matches(param);
					
					// Same braced four-field list as GetGameStatList, mapped in order to lbId,
					// statId, lbName and totalRow; the first must fit a long and the last an int.
					List<FuzeSDK.AppStatResult> dataList = new List<FuzeSDK.AppStatResult>();
					foreach (Match match2 in listMatch)
					{
						FuzeSDK.AppStatResult asr = new FuzeSDK.AppStatResult();
						asr.setLbId(long.Parse(match2.Groups[1].Value));
						asr.setStatId(match2.Groups[2].Value);
						asr.setLbName(match2.Groups[3].Value);
						asr.setTotalRow( int.Parse(match2.Groups[4].Value));
						dataList.Add(asr);
					}
					FuzeSDK.getGetAppStatListener()[hashValue].onSuccess(dataList);
				}
				else if(result.Equals("failure"))
				{
					if(FuzeSDK.getGetAppStatListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getGetAppStatListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getGetAppStatListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getGetAppStatListener().Remove(hashValue);
				
			}
			
			//GetStatData返回值处理
			if( type.Equals("GetStatData"))
			{
				if(result.Equals("success"))
				{
					
					Regex reg2 = new Regex("\\{([^,]+),([^,]+),([^,]+),([^,]+),([^,]+),([^,]+)\\}[,]?" );
					
					MatchCollection listMatch = reg2.Matches(param);
					
					// Six fields per item go, in order, to setFuserId, setFuserName, setFheadPic,
					// setRank, setDataName and setVal; only the first and fourth are parsed as
					// numbers.
					List<FuzeSDK.StatDataResult> dataList = new List<FuzeSDK.StatDataResult>();
					foreach (Match match2 in listMatch)
					{
						FuzeSDK.StatDataResult sdr = new FuzeSDK.StatDataResult();
						sdr.setFuserId(long.Parse(match2.Groups[1].Value));
						sdr.setFuserName(match2.Groups[2].Value);
						sdr.setFheadPic(match2.Groups[3].Value);
						sdr.setRank(long.Parse(match2.Groups[4].Value));
						sdr.setDataName(match2.Groups[5].Value);
						sdr.setVal(match2.Groups[6].Value);
						dataList.Add(sdr);
					}
					FuzeSDK.getGetStatDataListener()[hashValue].onSuccess(dataList);
				}
				else if(result.Equals("failure"))
				{
					if(FuzeSDK.getGetStatDataListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getGetStatDataListener()[hashValue].onFailure(resultCode , resultMsg);
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getGetStatDataListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getGetStatDataListener().Remove(hashValue);
				
			}
			
			//GetUserFriendAppRankItem返回值处理
			if( type.Equals("GetUserFrdAppRankItem"))
			{
				// The type text here is GetUserFrdAppRankItem, while its listeners are held in the
				// table from getGetUserFriendAppRankListener.
				if(result.Equals("success"))
				{
					// Seven fields per item: the six used for GetStatData plus a sum rank parsed
					// as a long.
					Regex reg2 = new Regex("\\{([^,]+),([^,]+),([^,]+),([^,]+),([^,]+),([^,]+),([^,]+)\\}[,]?" );
					MatchCollection listMatch = reg2.Matches(param);
					
					List<FuzeSDK.UserFrdAppRankItem> dataList = new List<FuzeSDK.UserFrdAppRankItem>();
					foreach (Match match2 in listMatch)
					{
						FuzeSDK.UserFrdAppRankItem ufari = new FuzeSDK.UserFrdAppRankItem();
						ufari.setFuserId(long.Parse(match2.Groups[1].Value));
						ufari.setFuserName(match2.Groups[2].Value);
						ufari.setFheadPic(match2.Groups[3].Value);
						ufari.setRank(long.Parse(match2.Groups[4].Value));
						ufari.setDataName(match2.Groups[5].Value);
						ufari.setVal(match2.Groups[6].Value);
						ufari.setSumRank(long.Parse(match2.Groups[7].Value));
						dataList.Add(ufari);
					}
					FuzeSDK.getGetUserFriendAppRankListener()[hashValue].onSuccess(dataList);
				}
				else if(result.Equals("failure"))
				{
					if(FuzeSDK.getGetUserFriendAppRankListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getGetUserFriendAppRankListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getGetUserFriendAppRankListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getGetUserFriendAppRankListener().Remove(hashValue);
				
			}
			
			//GetToken返回值处理
			if( type.Equals("GetToken"))
			{
				if(result.Equals("success"))
				{
					if(FuzeSDK.getGetTokenListener().ContainsKey(hashValue))
	    				{
	    					// The token arrives as the raw parameter text.
	    					FuzeSDK.getGetTokenListener()[hashValue].onSuccess(param);
	    				}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getGetTokenListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getGetTokenListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getGetTokenListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getGetTokenListener().Remove(hashValue);
				
			}
			
			//createChatRoom返回值处理
			if( type.Equals("createChatRoom"))
			{
				if(result.Equals("success"))
				{
					if(FuzeSDK.getCreateChatRoomListener().ContainsKey(hashValue))
	    				{
	    					// Expects user id then room name: 42,lobby gives user 42 and room
	    					// lobby; the name ends at the next comma, so anything after it is
	    					// ignored.
	    					Regex reg2 = new Regex("([^,]+),([^,]+)" );
	    					Match match2 = reg2.Match(param);
	    					if(match2.Success)
						{
							FuzeSDK.CreateRoomResult result1 = new FuzeSDK.CreateRoomResult();
							result1.setUserId(long.Parse(match2.Groups[1].Value));
							result1.setRoomName(match2.Groups[2].Value);
							
							// The listener is called only when both fields match; otherwise the
							// entry is still removed without a callback.
							FuzeSDK.getCreateChatRoomListener()[hashValue].onSuccess(result1);
						}
	    					
	    				}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getCreateChatRoomListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getCreateChatRoomListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getCreateChatRoomListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getCreateChatRoomListener().Remove(hashValue);
				
			}
			
			//joinChatRoom 返回值处理
			if( type.Equals("joinChatRoom"))
			{
				if(result.Equals("success"))
				{
					if(FuzeSDK.getJoinChatRoomListener().ContainsKey(hashValue))
	    				{
	    					// joinChatRoom reports in the same id-then-name shape and reuses
	    					// CreateRoomResult.
	    					Regex reg2 = new Regex("([^,]+),([^,]+)" );
	    					Match match2 = reg2.Match(param);
	    					if(match2.Success)
						{
							FuzeSDK.CreateRoomResult result1 = new FuzeSDK.CreateRoomResult();
							result1.setUserId(long.Parse(match2.Groups[1].Value));
							result1.setRoomName(match2.Groups[2].Value);
							
							FuzeSDK.getJoinChatRoomListener()[hashValue].onSuccess(result1);
						}
	    				}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getJoinChatRoomListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getJoinChatRoomListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getJoinChatRoomListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getJoinChatRoomListener().Remove(hashValue);
				
			}
			
			//grabMic 返回值处理
			if( type.Equals("grabMic"))
			{
				if(result.Equals("success"))
				{
					if(FuzeSDK.getGrabMicListener().ContainsKey(hashValue))
	    				{
	    					// The whole parameter must parse as a long; other text throws before
	    					// the entry is removed.
	    					FuzeSDK.getGrabMicListener()[hashValue].onSuccess(long.Parse(param));
	    				}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getGrabMicListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getGrabMicListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getGrabMicListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getGrabMicListener().Remove(hashValue);
				
			}
			
			//setChatMode 返回值处理
			if( type.Equals("setChatMode"))
			{
				if(result.Equals("success"))
				{
					if(FuzeSDK.getSetChatModeListener().ContainsKey(hashValue))
	    				{
	    					// Here the whole parameter must parse as an int.
	    					FuzeSDK.getSetChatModeListener()[hashValue].onSuccess(int.Parse(param));
	    				}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getSetChatModeListener().ContainsKey(hashValue))
	    				{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getSetChatModeListener()[hashValue].onFailure(resultCode , resultMsg );
	    				}
				}
				else if(result.Equals("cancel"))
				{
					FuzeSDK.getSetChatModeListener()[hashValue].onCancel();
				}
				
				FuzeSDK.getSetChatModeListener().Remove(hashValue);
				
			}
			
			
			// startVideoRecord  返回值处理
			if( type.Equals("startVideoRecord"))
			{
				  // Recording results report through one method with a flag: any result other than
				  // success, cancel included, reports false along with the parameter text.
				  if(result.Equals("success"))
				{
					
					if(FuzeSDK.getRecordListeners().ContainsKey(hashValue))
	    				{
	    					// The parameter text is passed as given, on success and failure alike.
	    					FuzeSDK.getRecordListeners()[hashValue].onRecordFinish(param, true);
	    				}
				}
				else 
				{
					if(FuzeSDK.getRecordListeners().ContainsKey(hashValue))
	    				{
	    					FuzeSDK.getRecordListeners()[hashValue].onRecordFinish(param, false);
	    				}
				}
				FuzeSDK.getRecordListeners().Remove(hashValue);
				
			}
			
			//captureScreen 返回值处理
			if( type.Equals("captureScreen"))
			{
				// Screen capture uses the same record listener table as video recording, so a
				// capture and a recording pending under one hash reach the same listener.
				if(result.Equals("success"))
				{
					
					if(FuzeSDK.getRecordListeners().ContainsKey(hashValue))
	    				{
	    					FuzeSDK.getRecordListeners()[hashValue].onRecordFinish(param, true);
	    				}
				}
				else
				{
					if(FuzeSDK.getRecordListeners().ContainsKey(hashValue))
	    				{
	    					FuzeSDK.getRecordListeners()[hashValue].onRecordFinish(param, false);
	    				}
				}
				FuzeSDK.getRecordListeners().Remove(hashValue);
				
			}
			
			
			//回调获取用户在线信息
			if( type.Equals("getUsersStatus"))
			{
				if(result.Equals("success"))
				{
					if(FuzeSDK.getUsersStatusListener().ContainsKey(hashValue))
	    				{
	    					// Four fields per item: user id, user name, avatar text and an online
	    					// flag parsed as an int; the list is built only when a listener is
	    					// waiting.
	    					Regex reg2 = new Regex("\\{([^,]+),([^,]+),([^,]+),([^,]+)\\}[,]?" );
						MatchCollection listMatch = reg2.Matches(param);
						
						List<FuzeSDK.UserStatusItem> dataList = new List<FuzeSDK.UserStatusItem>();
						foreach (Match match2 in listMatch)
						{
                                		FuzeSDK.UserStatusItem usi = new FuzeSDK.UserStatusItem();
                                		usi.setUserId(long.Parse(match2.Groups[1].Value));
                                		usi.setUserName(match2.Groups[2].Value);
                                		usi.setUserAvatar(match2.Groups[3].Value);
                                		usi.setIsOnline(int.Parse(match2.Groups[4].Value));
                                		dataList.Add(usi);
						}
						
						// An empty or unmatched parameter still calls the listener, with an empty
						// list.
						FuzeSDK.getUsersStatusListener()[hashValue].onSuccess(dataList);
	    				}
				}
				else if(result.Equals("failure"))
				{
					
					if(FuzeSDK.getUsersStatusListener().ContainsKey(hashValue))
			    	{
    						Match match2 = re1.Match(param);
						int resultCode = -1;
						string resultMsg = String.Empty;
						if(match2.Success)
						{
							resultCode = int.Parse(match2.Groups[1].Value);
							resultMsg = match2.Groups[2].Value;
						}
						FuzeSDK.getUsersStatusListener()[hashValue].onFailure(resultCode , resultMsg );
					}
				}
				else if(result.Equals("cancel"))
				{
					// Cancel here checks for the listener before calling it.
					if(FuzeSDK.getUsersStatusListener().ContainsKey(hashValue))
			    	{
						FuzeSDK.getUsersStatusListener()[hashValue].onCancel();
			    	}
				}
				
				FuzeSDK.getUsersStatusListener().Remove(hashValue);
			}

		}
    	
    }
	
    /// <summary>
    /// Only the exact lowercase text true records completion as true; True, TRUE, null or anything
    /// else records false.
    /// </summary>
    public void SendIAPInitComplete(string result) {
    	Debug.Log("LanneBexObject: SendIAPInitComplete " + result);
    	if("true".Equals(result))
    	{
			FuzeSDK.setIAPInitComplete(true);
    	}
    	else
    	{
    		FuzeSDK.setIAPInitComplete(false);
    	}
    	
    }
    
}
