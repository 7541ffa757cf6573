/*
 * Drives the game's startup and then its per-frame loop from one MonoBehaviour, which other code
 * reaches through the static Instance. While the static LoadComplete is false, Update advances a
 * numbered loading state machine one step per frame. That machine initializes game systems behind
 * a hidden camera and can sign in to Google, Facebook and Firebase and sync the save with cloud
 * storage, with timeouts so that failures fall through to the final states. After loading, Update,
 * FixedUpdate and LateUpdate forward frame ticks to the character, camera and HUD, handle the back
 * key, and run once-per-second countdowns for offers, events and rewards. Those countdowns set
 * _mustSaveDataGame instead of saving directly, so one save is written later, on a frame outside
 * gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using Firebase.Storage;
using UnityEngine.Networking;
using Firebase.Auth;

public class GameManagerConrol : MonoBehaviour 
{
    
	/// <summary>
	/// Awake sets this to the newest instance, so it is null until then. Other code, including the
	/// nested TimePromotion, reaches the manager through it.
	/// </summary>
	public static GameManagerConrol Instance = null;
	//For Debug
	public bool _debugLog;

	/// <summary>
	/// Gates SetIcon: no icon download starts while this is false. Start resets it on every run.
	/// </summary>
	[HideInInspector]
	public bool _weldenexAdsComplete;
	/// <summary>
	/// Becomes true only after DownloadIcon has built and applied a sprite. An empty or failed
	/// download leaves it unchanged.
	/// </summary>
	[HideInInspector]
	public bool _downloadIconComplete;
	/// <summary>
	/// Holds the ads record whose icon URL SetIcon downloads.
	/// </summary>
	public WeldenexAdsController.AdsInfo _adsInfo;

	#region Loading private var
	/// <summary>
	/// Current step of WaitingLoadingUpdate. StartLoading sets it to 0. It only moves forward, by
	/// the per-frame increment or by SetState, and it finishes at 100.
	/// </summary>
	int _stateLoading;
	/// <summary>
	/// Awake reads this from remote settings, with true as the default when the key is absent. When
	/// it is false, state 30 skips the Google sign-in wait and goes straight to 40.
	/// </summary>
	private bool enable_auto_login = true;
    /// <summary>
    /// Holds the main camera's culling mask while loading state 1 sets the mask to 0, so nothing is
    /// drawn. State 100 puts the saved mask back.
    /// </summary>
    private int cachedMaskcam = 1;

    /// <summary>
    /// Awake runs before any Start, so Instance is already set when other components' Start methods
    /// run.
    /// </summary>
    void Awake() {
		Instance = this;

		enable_auto_login = RemoteSettings.GetBool (RemoteConfigConstant.enable_auto_login, true);
	}

	/// <summary>
	/// _passFacebook and _passFirebase: 0 means the step was not reached, 1 means it was attempted
	/// and 2 means it was skipped. State 80 logs analytics stages 4 and 5 for skipped steps, so
	/// those stages are still reported.
	/// </summary>
	int _passFacebook;
	int _passFirebase;
    #endregion Loading

    /// <summary>
    /// Static so that other classes can test whether loading has finished. StartLoading clears it
    /// and state 100 sets it. Update, FixedUpdate and LateUpdate all branch on it.
    /// </summary>
    public static bool LoadComplete;
    private bool _firedRequestW_ex;
    private bool _firedRequestR_ex;
    private bool _readyReadEx;
    private bool _readyWriteEx;
    public bool _fullControl;
    /// <summary>
    /// One save request shared by every countdown, including TimePromotion through Instance. Update
    /// writes the save once and clears the flag, but only on a frame outside gameplay, so several
    /// expiries in the same second cost one DataSave.
    /// </summary>
    private bool _mustSaveDataGame;
    #region Void Default-------------------
    /// <summary>
    /// Resets the flags on every start. Turning off the Unity logger here silences every Debug.Log
    /// in the app unless _debugLog is ticked in the Inspector.
    /// </summary>
    void Start () 
	{
		_weldenexAdsComplete = false;
		_downloadIconComplete = false;
		_fullControl = false;
		_passFacebook = 0;
		_passFirebase = 0;
		if(!_debugLog)
		{
			Debug.unityLogger.logEnabled = false;
		}
		StartLoading ();
	}
    #endregion Void Default
    #region Loading
    /// <summary>
    /// Rewinds the machine. Because LoadComplete is now false, the next Update runs
    /// WaitingLoadingUpdate from state 0.
    /// </summary>
    void StartLoading()
	{
		_stateLoading = 0;
		LoadComplete = false;
	}
	/// <summary>
	/// Always returns true; nothing in this class changes that.
	/// </summary>
	public bool UseOptimize()
	{
		return true;
	}
	/// <summary>
	/// Always returns false.
	/// </summary>
	public bool IsDebug()
	{
		return false;
    }

	void UpdateState()
	{
		
	}
	/// <summary>
	/// Jumps the machine to x. If the calling case leaves _next false, exactly state x runs on the
	/// next frame. If _next is still true, the increment at the end of the method ends one past x.
	/// </summary>
	void SetState(int x)
	{
		_stateLoading = x;
	}
    /// <summary>
    /// Runs one step per frame: the case for _stateLoading runs, then the state goes up by one if
    /// _next is true. Numbers without a case (0, 3, 4, 6, 7 and so on) do nothing and simply pass,
    /// so the gaps between cases are frames of delay; for example, state 10 reaches 16 after six
    /// frames. Waiting states set _next false and leave only through SetState or by setting _next
    /// true.
    /// </summary>
    void WaitingLoadingUpdate()
	{
		bool _next;
		_next = true;

        switch (_stateLoading)
        {
            
            case 1:
                {
                    LoadingControl.Instance.AddStatePercent(21, true);
                    _next = false;
                    // The mask is saved before it is zeroed so that state 100 can restore the same
                    // layers. Until then the main camera draws nothing.
                    cachedMaskcam = Camera.main.cullingMask;
                    Camera.main.cullingMask = 0;
                    _next = true;
                }
                break;
            
            case 2:
                {
                    LoadingControl.Instance.AddStatePercent(22, true);
                    _next = false;
                    Debug.Log("WaitingLoadingUpdate");
                    // Loads the local save first, because later states (5, 28, 29, 40, 100) read
                    // SaveGame._this.dataSaveDetail.
                    SaveGame._this.DataLoad();
                    _next = true;
                }
                break;
                
			case 5:
			{
				LoadingControl.Instance.AddStatePercent(23, true);
				LocalFriendList.Instance.Load ();
				CoinPool._this.Init ();
				TrophyManager._this.Init ();
				SaveGame._this.dataSaveDetail._dayLogin.SetDayLogin();
				_next = true;
			}
			break;
                
			case 8:
			{
				LoadingControl.Instance.AddStatePercent(24, true);
				_next = false;
				// Loads the Mars world config with false here. InitGame in state 29 later loads
				// the world the save is on, with true.
				SegmentManager._this.LoadSegmentWorldConfig (TextureManager.WorldMap.Mars_Map, false);
				_next = true;
			}
			break;
                
			case 10:
			{
				LoadingControl.Instance.AddStatePercent(25, true);
				_next = false;
				HighJumpHintPool._this.Init ();
				_next = true;
			}
			break;
                  
			case 16:
			{
				LoadingControl.Instance.AddStatePercent(26, true);
				_next = false;
				SegmentManager._this.Init ();
				_next = true;
			}
			break;

			case 18:
			{
				LoadingControl.Instance.AddStatePercent(27, true);
				_next = false;
				CameraControl._this.Init ();
				_next = true;
			}
			break;
                   
			case 20:
			{
				LoadingControl.Instance.AddStatePercent(28, true);
				_next = false;
                HudManager._this.Init ();
				_next = true;
			}
			break;

			case 22:
			{
				LoadingControl.Instance.AddStatePercent(29, true);
				_next = false;
				HudController.Instance.Init ();
				_next = true;
			}
			break;
                    
			case 24:
			{
				LoadingControl.Instance.AddStatePercent(30, true);
				_next = false;
				MainTopHud.Instance.Init ();
				_next = true;
			}
			break;
                    
            case 25:
            {
                LoadingControl.Instance.AddStatePercent(31, true);
				_next = false;
				RelicHudObject._this.Init ();
				_next = true;
            }
            break;
                
            case 26:
			{
				LoadingControl.Instance.AddStatePercent(32, true);
				_next = false;
				Firebase_Analytics.Analytics_Init_Game_State(2);
				_next = true;
			}
			break;
                
            case 28:
			{
				LoadingControl.Instance.AddStatePercent(33, true);
				_next = false;
				// _next is set true before the work rather than after, but the effect matches the
				// other cases: the work runs and the state advances on the same frame.
				_next = true;
				QualityManager.instance.AutoDetectAndChangeQuality();
				MainCharacter._this.UpdateShadow (SaveGame._this.dataSaveDetail._isShadow);
			}
			break;
                
            case 29:
			{
				LoadingControl.Instance.AddStatePercent(34, true);
				_next = false;
				// InitGame calls into systems initialized in states 5 to 25, so it runs after
				// them.
				InitGame ();
				_next = true;
			}
			break;
			

			case 30:
			{
				LoadingControl.Instance.AddStatePercent(35, true);
				_next = false;
                
				// Offline, the machine jumps straight to 80 with both social steps marked as
				// skipped (2), so state 80 still logs stages 4 and 5. _next stays false, so state
				// 80 runs on the next frame.
				if (Application.internetReachability == NetworkReachability.NotReachable) 
				{
					SetState (80);
					LoadingControl.Instance.AddStatePercent(80, true);
					_passFacebook = 2;
					_passFirebase = 2;
				} 
				else 
				{
					
					
					Firebase_Analytics.Analytics_Init_Game_State(3);

					// Cleared before every attempt so that a flag from an earlier run does not
					// carry over. Only a successful callback sets it again.
					SaveGame._this.dataSaveDetail._signInGoogle = false;
					// Arms the 8-second timeout that state 35 polls.
					SocialController.Instance.StarCheckTimeOut(8.0f);


					// While the sign-in callback has not fired, the machine waits in state 35 for
					// the timeout. A callback before the timeout moves it to 40 whether sign-in
					// succeeded or failed.
					if (enable_auto_login)
					{
						SetState(35);
						GoogleService._this.SignInManual(
								(success) =>
								{
									Debug.Log("Google Singin Manual Success: " +success);
									// An answer after the timeout finds loading already gone on.
									if (_stateLoading != 35)
									{
										return;
									}
									// handle success or failure
									if (success)
									{
										SaveGame._this.dataSaveDetail._signInGoogle = true;
										LoadingControl.Instance.AddStatePercent(40, true);
										SetState(40);
									}
									else
									{
										LoadingControl.Instance.AddStatePercent(40, true);
										SetState(40);
									}
								});
					}
					else
					{
						// With auto login off, the Google step is bypassed and the timeout armed
						// above is never waited on.
						LoadingControl.Instance.AddStatePercent(40, true);
						SetState(40);
					}
				}
			}
			break;
			
			case 35:
			{
				// On timeout, _next becomes true, so the state climbs through 36, 37, 38 and 39
				// over four frames before state 40 runs.
				Debug.Log ("Loading State 35");
				_next = false;

				if (SocialController.Instance.CheckTimeOut ()) 
				{
					_next = true;
					LoadingControl.Instance.AddStatePercent(40, true);
				}
			}
			break;
                
            case 40:
			{
				_next = false;
				
				Debug.Log ("Loading State 40");
				
				
				// If a sync has already reported a newer server save, the social logins are
				// skipped. SetState(80) with _next true leaves the state at 81, so on this path
				// state 80 does not run and the machine passes through to 98.
				if (Firebase_Storage.Instance.resultSyn == SaveGame.SynResult.ServerIsNew) 
				{
					_next = true;
					LoadingControl.Instance.AddStatePercent(80, true);
					SetState (80);
				} 
				else 
				{
					Firebase_Analytics.Analytics_Init_Game_State(4);
					_passFacebook = 1;
					Debug.Log("SaveGame._this.dataSaveDetail._isLoginFB: "+SaveGame._this.dataSaveDetail._isLoginFB);
					// Facebook is tried only when the save records an earlier Facebook login.
					// Stage 4 was already logged at the top of this branch, so only the skipped
					// Firebase stage 5 is left for state 80.
					if(SaveGame._this.dataSaveDetail._isLoginFB)
					{
						Debug.Log("Social Login Facebook");
						SocialController.Instance.LoginFacebook();
						// The 10-second timeout starts after the login call. State 45 polls it
						// alongside FBController's login state.
						SocialController.Instance.StarCheckTimeOut(10f);
						LoadingControl.Instance.AddStatePercent(45, true);
						SetState (45);
					}
					else
					{
						Debug.Log("Skip facebook login");
						_passFirebase = 2;
						LoadingControl.Instance.AddStatePercent(80, true);
						SetState (80);
					}
				}
			}
			break;
                
			case 45:
			{
				Debug.Log ("Loading State 45");
				_next = false;

				
				// START and LOGIN keep the machine waiting here. COMPLETE, CANCEL, ERROR or the
				// timeout started in state 40 move it on.
				if (FBController.Instance._stateLogin == SocialController.StateLogin.COMPLETE) 
				{
					Debug.Log ("Social Login complete");
					LoadingControl.Instance.AddStatePercent(50, true);
					SetState (50);
				}
				else if (FBController.Instance._stateLogin == SocialController.StateLogin.CANCEL || FBController.Instance._stateLogin == SocialController.StateLogin.ERROR
					|| SocialController.Instance.CheckTimeOut()) 
				{ 
					Debug.Log ("Social Login Error or Cancle");
					LoadingControl.Instance.AddStatePercent(80, true);
					SetState (80);
				}
                else if(FBController.Instance._stateLogin == SocialController.StateLogin.LOGIN || FBController.Instance._stateLogin ==  SocialController.StateLogin.START)
                {
                    // Waiting Login
                }
			}
			break;
			
			case 50:
			{
				// Starts Firebase sign-in with a fresh 10-second timeout. Setting _next true then
				// carries the state through 51 to 54 and into 55, which polls the result.
				Debug.Log ("Loading State 50");
				_next = false;
				_passFirebase = 1;
				Firebase_Analytics.Analytics_Init_Game_State(5);
				SocialController.Instance.StarCheckTimeOut(10f);
				SocialController.Instance.LoginFriebase();
				_next = true;
				LoadingControl.Instance.AddStatePercent(55, true);
			}
			break;
			
			case 55:
			{
				Debug.Log ("Loading State 55");
				_next = false;
				if (Firebase_Auth.Instance._stateLogin == SocialController.StateLogin.COMPLETE) 
				{
					_next = true;
					LoadingControl.Instance.AddStatePercent(60, true);

                    // On completion, the 10-second timeout is rearmed for the user-record lookup
                    // that state 60 polls. CheckCreateUser and GetFriend are started without
                    // waiting for them.
                    SocialController.Instance.StarCheckTimeOut(10f);
                    Firebase_Data.Instance.CheckCreateUser(SocialController.Instance._myInfo);
                    Firebase_Data.Instance.GetFriend();
                }
				else if(Firebase_Auth.Instance._stateLogin == SocialController.StateLogin.CANCEL || Firebase_Auth.Instance._stateLogin == SocialController.StateLogin.ERROR)
				{ 
					LoadingControl.Instance.AddStatePercent(80, true);
					SetState (80);
				}
				else if (SocialController.Instance.CheckTimeOut ()) 
				{
					Firebase_Analytics.Analytics_Firebase_Authentication("Firebase_TimeOut");
					LoadingControl.Instance.AddStatePercent(80, true);
					SetState (80);
				}
			}
			break;
                
			case 60:
			{
				Debug.Log ("Loading State 60");
				_next = false;
				// A missing record (NO_RECOD) and a loaded one both go on to the storage sync.
				// Only the timeout armed in state 55 abandons it and goes to 80.
				if (Firebase_Data.Instance._stateLoadMe == Firebase_Data.StateInfo.NO_RECOD) 
                {
                    _next = true;
					LoadingControl.Instance.AddStatePercent(65, true);
                }
                else if (Firebase_Data.Instance._stateLoadMe == Firebase_Data.StateInfo.SUCCESS)
                {
                    _next = true;
					LoadingControl.Instance.AddStatePercent(65, true);
                }
				else if (SocialController.Instance.CheckTimeOut ()) 
				{
					Firebase_Analytics.Analytics_Firebase_Database_GetME("GetMe_TimeOut");
					LoadingControl.Instance.AddStatePercent(80, true);
					SetState (80);
				}
			}
			break;
			case 65:
			{
				Debug.Log ("Loading State 65");
				_next = false;
                
                // Runs one frame before SyncDataSave in state 70.
                Firebase_Storage.Instance.CreateReference();
                
				_next = true;
				LoadingControl.Instance.AddStatePercent(70, true);
			}
			break;
            
            case 70:
			{
				Debug.Log ("Loading State 70");
				_next = false;
				// The sync gets the longest timeout, 60 seconds, which state 75 polls.
				SocialController.Instance.StarCheckTimeOut (60f);
                Firebase_Storage.Instance.SyncDataSave();
                
				_next = true;
				LoadingControl.Instance.AddStatePercent(75, true);
			}
			break;
            
			case 75:
			{
				Debug.Log ("Loading State 75");
				_next = false;
				// A finished sync, whatever its result, and a timeout both go to 80. Only a
				// finished sync with a newer server save reloads the HUD first.
				if (Firebase_Storage.Instance._syncComplete) {
					if (Firebase_Storage.Instance.resultSyn == SaveGame.SynResult.ServerIsNew) 
					{
						HudManager._this.ReloadFormIClound ();
					}
					LoadingControl.Instance.AddStatePercent(80, true);
					SetState (80);
				} else if (SocialController.Instance.CheckTimeOut ()) {
					LoadingControl.Instance.AddStatePercent(80, true);
					SetState (80);
				}
			}
			break;
            
			case 80:
			{
				Debug.Log ("Loading State 80");
				_next = false;
				// A value of 2 means the step was skipped rather than tried, so its analytics
				// stage is reported here instead.
				if(_passFacebook == 2)
				{
					Firebase_Analytics.Analytics_Init_Game_State(4);
				}
				if(_passFirebase == 2)
				{
					Firebase_Analytics.Analytics_Init_Game_State(5);
				}

				_next = true;
				LoadingControl.Instance.AddStatePercent(98, true);
			}
			break;
            
            case 98:
			{
                Debug.Log ("Loading State 98");
				_next = false;
                // Unloads assets that are no longer referenced and forces one garbage collection
                // before play. State 99 then passes and 100 runs.
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
				_next = true;
				LoadingControl.Instance.AddStatePercent(99, true);
            }
            break; 
            
			case 100:
			{
				// Final state. It never sets _next true; instead it sets LoadComplete so that
				// Update stops calling this method. A player still in the tutorial gets the top
				// corners and the enter-game HUD played out.
				Debug.Log ("Loading State 100");
				_next = false;
				HudController.Instance.SetOffBoost();
				SegmentManager._this.Respawn(false);
                Camera.main.cullingMask = cachedMaskcam;
				Firebase_Analytics.Analytics_Init_Game_State(6);
				if(SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
				{
					HudController.Instance.PlayOut_TopLeft();
					HudController.Instance.PlayOut_TopRight();
					HudController.Instance.SetOut_Enter_Game();
				}

                InitIAPPurchase();

                CameraControl._this.BeginRotate ();
				LoadingControl.Instance.AddStatePercent(100, true);
				SaveGame._this.dataSaveDetail._beginShowAds = true;
				LoadComplete = true;

				// After a sync that brought a newer server save, the mini loading overlay is
				// closed and resultSyn is reset to NotSupport, so later checks no longer see
				// ServerIsNew.
				if(Firebase_Storage.Instance.resultSyn == SaveGame.SynResult.ServerIsNew)
				{
					LoadingMini.Instance.SetOutLoading();
					Firebase_Storage.Instance.resultSyn = SaveGame.SynResult.NotSupport;
				}
			}
			break;
		}
		
		// The increment happens after the case body, so a case that calls SetState(x) and leaves
		// _next true ends at x + 1.
		if (_next) 
		{
			_stateLoading += 1;
			UpdateState();
		}
        
	}
	#endregion Loading

	#region   Purchasing
	/// <summary>
	/// Registers every row of the IAP design sheet and every PromotionConfig entry with the
	/// purchasing wrapper. Each product is registered under its store ID, mapped to its Apple and
	/// Google IDs. Purchasing is initialized once, after both loops.
	/// </summary>
	void InitIAPPurchase()
	{
		for(int i = 0; i < GameDesign.Instance._FileSkyDance_Shop._SheetIAP.totalData;i++)
		{
			GameDesign.FileSkyDance_Shop.SheetIAP.PropertyDetail _row = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i];
			UnityEngine.Purchasing.ProductType _type = UnityEngine.Purchasing.ProductType.NonConsumable;
			// Product_Type 1 is consumable and 0 is non-consumable. Any other value keeps the
			// NonConsumable default.
			switch(_row.Product_Type)
			{
				case 1:
				{
					_type = UnityEngine.Purchasing.ProductType.Consumable;
				}
				break;
				case 0:
				{
					_type = UnityEngine.Purchasing.ProductType.NonConsumable;
				}
				break;
			}
			
			
			Pine.Unity.IAPPurchasing._this.AddProduct(_row.Store_ID, _type, new UnityEngine.Purchasing.IDs ()
			{
				{_row.Apple_ID, UnityEngine.Purchasing.AppleAppStore.Name},
				{_row.Google_ID, UnityEngine.Purchasing.GooglePlay.Name}
			});
		}

		//Add more Properduct
		for (int j = 0; j < PromotionConfig.Instance._promotionDetail.Length; j++)
		{
			PromotionConfig.PromotionDetail _promo = PromotionConfig.Instance._promotionDetail[j];
			UnityEngine.Purchasing.ProductType _type = UnityEngine.Purchasing.ProductType.Consumable;
			// Remove_Ads and Collector_Pack are non-consumable; every other promotion type is
			// registered as consumable.
			if(_promo._type == PromotionConfig.Promotion.Remove_Ads || _promo._type == PromotionConfig.Promotion.Collector_Pack)
			{
				_type = UnityEngine.Purchasing.ProductType.NonConsumable;
			}
			Pine.Unity.IAPPurchasing._this.AddProduct(_promo._storeID, _type, new UnityEngine.Purchasing.IDs(){
				{_promo._appleID, UnityEngine.Purchasing.AppleAppStore.Name},
				{_promo._googleID, UnityEngine.Purchasing.GooglePlay.Name}
			});
		}

		Pine.Unity.IAPPurchasing._this.InitializeProductPurchasing();
	}
	#endregion Purchasing

	/// <summary>
	/// Builds the playable state from the save: design defaults, the saved world's segments and
	/// clouds, the character, camera, coins, music and touch, then the promotion timers, the mid
	/// HUD and the saved settings.
	/// </summary>
	void InitGame()
	{
		GameDesignParam.Instance.LoadDefalutValue();

		SegmentManager._this.LoadSegmentWorldConfig (SaveGame._this.GetCurrentWorldPlay(), true);
		CloudConfig.Instance.SwitchMap(SaveGame._this.GetCurrentWorldPlay());
        
		MainCharacter._this.Init();
        CameraControl._this.BeginRotate ();
		MainTopHud.Instance.UpdateCoinScoreStar ();
		SoundBackGroundManager._this.SetBackgroundMusicMainMenu ();
		TouchControl._this.SetTouchControlCanTouch (true);
		InitTimePromo ();
		// If the save already owns what the retention offer sells (the collector pack, or premium
		// for Remove_Ads), the offer is marked BOUGHT. This happens after InitTimePromo has
		// already queued a countdown for it.
		if(SaveGame._this.dataSaveDetail._retentionFlow._typePromo == PromotionConfig.Promotion.Collector_Pack)
		{
			if(SaveGame._this.dataSaveDetail._isCollector)
			{
				SaveGame._this.dataSaveDetail._retentionFlow._state = SaveGame.RetensionFlow.Status.BOUGHT;
			}
		}
		if(SaveGame._this.dataSaveDetail._retentionFlow._typePromo == PromotionConfig.Promotion.Remove_Ads)
		{
			if(SaveGame._this.dataSaveDetail.isPremium)
			{
				SaveGame._this.dataSaveDetail._retentionFlow._state = SaveGame.RetensionFlow.Status.BOUGHT;
			}
		}

		HudController.Instance.InitMidHud ();
		InitSaveSetting ();
	}

	/// <summary>
	/// Applies the save's settings: tutorial mode and controls, music and sound. A newer cloud save
	/// applies them again (HudManager.ReloadFormIClound).
	/// </summary>
	public void InitSaveSetting()
	{
		// A finished tutorial means tutorial mode off and ControlType1. Any other StateTutorial
		// means tutorial mode on and ControlType3.
		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
			TutorialControl._this.ConfigTutorialState(false);
		else
			TutorialControl._this.ConfigTutorialState(true);

		SoundBackGroundManager._this.SetMusicStatus (SaveGame._this.dataSaveDetail.isMusicOn);
		CharacterSoundPlay._this.SetSoundStatus (SaveGame._this.dataSaveDetail.isSoundOn);

		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete) 
		{
			MainCharacter._this.OnSwitchControlType (MainCharacter.enumCharacterTypeControl.ControlType1);
		} 
		else 
		{
			MainCharacter._this.OnSwitchControlType (MainCharacter.enumCharacterTypeControl.ControlType3);
		}
        
       
	}
	#region Check UPdate For Setting

    //
    //    the "main" loop
    //
    void Update () 
	{
		// Until LoadComplete, each frame only advances loading. Gameplay ticks, the back key and
		// the timers start on the frame after state 100.
		if (!LoadComplete) 
		{
			WaitingLoadingUpdate ();
		} 
		else 
		{
			float _deltaTime;
			_deltaTime = Time.deltaTime;

			#region   Main Character
			if(MainCharacter._this != null)
			{
				MainCharacter._this.MainCharacterUpdate(_deltaTime);
			}
			#endregion Main Character


			if (TrophyManager._this != null)
			{
				TrophyManager._this.UpdateChestTimer(_deltaTime);
			}
            
            // _timeShowAds grows only for saves flagged isNewUserApr2017. It is counted in
            // Time.deltaTime seconds, which follow Time.timeScale.
            if (SaveGame._this.dataSaveDetail.isNewUserApr2017)
            {
                SaveGame._this.dataSaveDetail._timeShowAds += _deltaTime;
            }

            #region Check Android back button
            // The back key is handled in priority order. An open cross-promotion popup closes
            // first. During pausable play with a living character, a finished tutorial pauses and
            // an unfinished one asks to quit. Anywhere else, HudController handles it.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (CrossPromotionPopup._this.gameObject.activeInHierarchy)
                {
                    CrossPromotionPopup._this.ClosePopup();
                }
                else if (HudController.Instance._isPlayGame && HudController.Instance._canPause && !MainCharacter._this.IsDie())
                {
                    if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
                    {
                        if (!CameraControl._this.IsValidForPauseHud() || Time.timeScale == 0)
                        {
                            // This return exits Update itself, so the IAP request, timers and save
                            // request are all skipped for this frame.
                            return;
                        }
                        HudQuestInGame.Instance.ForceCloseQuestHud();
                        HudController.Instance.OnButtonPauseClick();
                    }
                    else
                    {
                        HudQuestInGame.Instance.ForceCloseQuestHud();
                        HudController.Instance.InitDialog(Dialog.TypeDialog.Quit_Game ,"Are you sure?" ,"Do you want to quit this game?", null, null, true, true,"No","Yes");
                    }
                }
                else
                {
                    HudController.Instance.OnButtonAndroidBackKey();
                }
            }
            #endregion Android back button
            // A purchase requested through HudController's flag runs on the next Update and the
            // flag is cleared, so it runs once.
            if(HudController.Instance._addBuyIAP)
			{
                HudController.Instance.BuyIAPProduct(HudController.Instance._ProductID);
                HudController.Instance._addBuyIAP = false;
				LoadingMini.Instance.SetOutLoading ();
			}

            // Countdowns and saving run only outside gameplay. During play, only the promotion
            // countdowns tick, and only while a promotion dialog is open. Pausing a countdown
            // loses no time, because each one measures against DateTime.Now.
            if (!HudController.Instance._isPlayGame)
            {
                
                UpdateTimeSpecialOffer(_deltaTime);
                UpdateTimeSaveoff(_deltaTime);
                UpdateTimeStarRule(_deltaTime);
                UpdateTimeSpecialEvent(_deltaTime);
                UpdateTimeResetSpecialEvent(_deltaTime);
                UpdateTimeDailyReward(_deltaTime);
                UpdateTimeVip14(_deltaTime);
                HudController.Instance.UpdateAppear ();
                if (_mustSaveDataGame)
                {
                    _mustSaveDataGame = false;
                    SaveGame._this.DataSave();
                }
            }
            else
            {
                if (HudController.Instance._dialog != null && HudController.Instance._dialog.gameObject.activeSelf)
                {
                    if(HudController.Instance._dialog._type == Dialog.TypeDialog.Promotion)
                    {
                        UpdateTimeSpecialOffer(_deltaTime);
                    }
                }
            }
		}
	}

	/// <summary>
	/// Physics step for the character, using the fixed timestep, and only after loading has
	/// finished.
	/// </summary>
	void FixedUpdate ()
	{
		if (!LoadComplete) 
		{
			return;
		}
		float _fixedDeltaTime = Time.fixedDeltaTime;

		#region   Main Character
		if(MainCharacter._this != null)
		{
			MainCharacter._this.MainCharacterFixedUpdate (_fixedDeltaTime);
		}
		#endregion Main Character
	}

    /// <summary>
    /// LateUpdate runs after every Update in the frame, so CameraLateUpdate and TopHudLateUpdate
    /// always follow MainCharacterUpdate.
    /// </summary>
    void LateUpdate ()
	{
		if (!LoadComplete) 
		{
			return;
		}
		if (CameraControl._this != null)
		{
			CameraControl._this.CameraLateUpdate ();
		}
		if (MainTopHud.Instance != null)
		{
			MainTopHud.Instance.TopHudLateUpdate ();
		}
	}

	#endregion Check UPdate For Setting
	#region Event 
	/// <summary>
	/// Always returns 0.
	/// </summary>
	public int EventCheatScore()
	{
		return 0;
	}
    #endregion Event
    #region Update StarRule
    /// <summary>
    /// _starRuleCheck and _starRuleCheck2 latch their actions, so each fires once per expiry until
    /// the timer reads positive again.
    /// </summary>
    bool _starRuleCheck;
    bool _starRuleCheck2;
    /// <summary>
    /// -1 means the timer is off, and StartUpdateTimeStarRule sets 0 to turn it on. Every
    /// _timeElapsed field in this class follows the same rule.
    /// </summary>
    float _timeElapsedStarRule = -1;
    /// <summary>
    /// Checks once per second of accumulated delta. For example, frames of 0.4 s reach 1.2 on the
    /// third frame, which triggers a check and resets the count to 0, dropping the extra 0.2.
    /// Nothing happens unless the star rule is in COOL_DOWN.
    /// </summary>
    void UpdateTimeStarRule(float _deltaTime)
    {
        if (_timeElapsedStarRule < 0)
            return;
        _timeElapsedStarRule += _deltaTime;
        if (_timeElapsedStarRule >= 1.0f)
        {
            _timeElapsedStarRule = 0;
            
            if (SaveGame._this.dataSaveDetail._starRule._state == SaveGame.StarRule.State.COOL_DOWN)
            {
                

                // Once _timeNext has passed, the rule becomes active and leaves COOL_DOWN, which
                // also stops later checks until something sets COOL_DOWN again.
                if ((SaveGame._this.dataSaveDetail._starRule._timeNext - DateTime.Now).TotalSeconds <= 0)
                {
                    if (!_starRuleCheck)
                    {
                        SaveGame._this.dataSaveDetail._starRule._active = true;
                        SaveGame._this.dataSaveDetail._starRule._state = SaveGame.StarRule.State.NONE;
                        _mustSaveDataGame = true;
                        _starRuleCheck = true;
                    }
                    return;
                }
                else
                {
                    _starRuleCheck = false;
                }
            }
            else
            {
                return;
            }
            
            //Reset
            if (DateTime.Now.Date > SaveGame._this.dataSaveDetail._starRule._timeNext.Date)
            {
                if (!_starRuleCheck2)
                {
                    SaveGame._this.dataSaveDetail._starRule.Reset();
                    _mustSaveDataGame = true;
                    _starRuleCheck2 = true;
                }
            }
            else
            {
                _starRuleCheck2 = false;
            }
        }
    }

    /// <summary>
    /// Turns the star-rule timer on; its first check comes after one second of ticks.
    /// </summary>
    public void StartUpdateTimeStarRule()
    {
        _timeElapsedStarRule = 0;
        _starRuleCheck = false;
        _starRuleCheck2 = false;
    }
    #endregion Update StarRule

    #region Update Weekly SaveOff
    bool _saveOffCheck;
    float _timeElapsedSaveOff = -1;
    /// <summary>
    /// When the weekly event's _timeEnd passes and the event reports not enabled, this requests a
    /// save once per expiry. Its widget is destroyed only when the main menu is the last screen.
    /// </summary>
    void UpdateTimeSaveoff(float _deltaTime)
    {
        if (_timeElapsedSaveOff < 0)
            return;
        _timeElapsedSaveOff += _deltaTime;
        if (_timeElapsedSaveOff >= 1.0f)
        {
            _timeElapsedSaveOff = 0;
            
            if ((SaveGame._this.dataSaveDetail._weeklyEvent._timeEnd - DateTime.Now).TotalSeconds <= 0)
            {
                if (!SaveGame._this.dataSaveDetail._weeklyEvent.IsEnable())
                {
                    if (!_saveOffCheck)
                    {
                        if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU)
                        {
                            if (HudController.Instance._hudWeeklySaveOff != null)
                            {
                                Destroy(HudController.Instance._hudWeeklySaveOff.gameObject);
                                HudController.Instance._hudWeeklySaveOff = null;
                            }
                        }
                        _mustSaveDataGame = true;
                        _saveOffCheck = true;
                    }
                }
            }
            else
            {
                _saveOffCheck = false;
            }
        }
    }
    /// <summary>
    /// Turns the timer on only on a Monday when the weekly event ends in under a day or has already
    /// ended. TimeSpan.Days truncates, so 23 hours left gives 0 and qualifies, while 25 hours gives
    /// 1 and does not. Otherwise the timer stays off at -1.
    /// </summary>
    public void StartUpdateSaveOff()
    {
        _timeElapsedSaveOff = -1;
        if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
        {
            if ((SaveGame._this.dataSaveDetail._weeklyEvent._timeEnd - DateTime.Now).Days <= 0)
            {
                _timeElapsedSaveOff = 0;
                _saveOffCheck = false;
            }
        }
    }
    #endregion Update Weekly SaveOff

    #region Special Off
    /// <summary>
    /// Holds the promotion countdowns. It is created in InitTimePromo (loading state 29), so
    /// AddTimePromo, HasPromo, UpdatePromo and GetTimeSpan need loading to have reached that state.
    /// </summary>
    List<TimePromotion> _listTimePromo;
    
    /// <summary>
    /// Matches the two main-menu badges to the save's flags. It then queues a countdown for an
    /// enabled daily flow and for a retention flow that is not CLOSE, without checking HasPromo.
    /// </summary>
    void InitTimePromo()
    {
        if(_listTimePromo == null)
        {
            _listTimePromo = new List<TimePromotion>();
        }
        if(SaveGame._this.dataSaveDetail._notifyPromo)
        {
            HudMainMenu.Instance._notify.gameObject.SetActive(true);
        }
        else
        {
            HudMainMenu.Instance._notify.gameObject.SetActive(false);
        }
        if(SaveGame._this.dataSaveDetail._notifyDancer)
        {
            HudMainMenu.Instance._notifyDancer.gameObject.SetActive(true);
        }
        else
        {
            HudMainMenu.Instance._notifyDancer.gameObject.SetActive(false);
        }
        if(SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
        {
            TimePromotion _timePromo = new TimePromotion();
            _timePromo.Start(SaveGame._this.dataSaveDetail._dailyFlow._typePromo, SaveGame._this.dataSaveDetail._dailyFlow._timeEnd);
            _listTimePromo.Add(_timePromo);
        }
        if(SaveGame._this.dataSaveDetail._retentionFlow._state != SaveGame.RetensionFlow.Status.CLOSE)
        {
            TimePromotion _timePromo = new TimePromotion();
            _timePromo.Start(SaveGame._this.dataSaveDetail._retentionFlow._typePromo, SaveGame._this.dataSaveDetail._retentionFlow._timeEnd);
            _listTimePromo.Add(_timePromo);
        }
    }

    /// <summary>
    /// Through this method each type gets at most one entry: a new type is appended, and an
    /// existing one is restarted with the new end time.
    /// </summary>
    public void AddTimePromo(PromotionConfig.Promotion type, DateTime timeEnd)
    {
        if(!HasPromo(type))
        {
            TimePromotion _timePromo = new TimePromotion();
            _timePromo.Start(type , timeEnd);
            _listTimePromo.Add(_timePromo);
        }
        else
        {
            UpdatePromo(type , timeEnd);
        }
    }
    bool HasPromo(PromotionConfig.Promotion type)
    {
        for (int i = 0; i < _listTimePromo.Count; i++)
        {
            if (_listTimePromo[i]._type == type)
            {
                return true;
            }
        }
        return false;
    }
    void UpdatePromo(PromotionConfig.Promotion type, DateTime timeEnd)
    {
        for (int i = 0; i < _listTimePromo.Count; i++)
        {
            if (_listTimePromo[i]._type == type)
            {
                _listTimePromo[i].Start(type, timeEnd);
                break;
            }
        }
    }
    /// <summary>
    /// Returns the span from the first entry of that type, as computed at its last once-per-second
    /// update. A type with no entry gives a zero TimeSpan.
    /// </summary>
    public TimeSpan GetTimeSpan(PromotionConfig.Promotion type)
    {
        TimeSpan _timeSpan = new TimeSpan();
        for (int i = 0; i < _listTimePromo.Count; i++)
        {
            if (_listTimePromo[i]._type == type)
            {
                _timeSpan = _listTimePromo[i]._timeSpanSpecialOffer;
                break;
            }
        }
        return _timeSpan;
    }
    /// <summary>
    /// Remaining time of the special event, recomputed every second by UpdateTimeSpecialEvent.
    /// </summary>
    public TimeSpan _timeSpecialEvent;
    /// <summary>
    /// Ticks every promotion countdown. It then changes the promo badge only when the badge differs
    /// from the save's _notifyPromo, and mirrors the change on the shop badge while the shop is
    /// showing.
    /// </summary>
    void UpdateTimeSpecialOffer(float _deltaTime)
    {
        if (_listTimePromo != null)
        {
            for (int i = 0; i < _listTimePromo.Count; i++)
            {
                _listTimePromo[i].Update(_deltaTime);
            }
        }
        if (!HudMainMenu.Instance._notify.gameObject.activeSelf)
        {
            if(SaveGame._this.dataSaveDetail._notifyPromo)
            {
                HudMainMenu.Instance._notify.gameObject.SetActive(true);
                if (HudShopNew.Instance != null && HudShopNew.Instance.gameObject.activeSelf)
                {
                    HudShopNew.Instance._notify.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (!SaveGame._this.dataSaveDetail._notifyPromo)
            {
                HudMainMenu.Instance._notify.gameObject.SetActive(false);
                if (HudShopNew.Instance != null && HudShopNew.Instance.gameObject.activeSelf)
                {
                    HudShopNew.Instance._notify.gameObject.SetActive(false);
                }
            }
        }
        
    }
    /// <summary>
    /// Restarts ticking for each countdown. Start() keeps each entry's _type and _timeEnd.
    /// </summary>
    public void StartUpdateSpecialOffer()
    {
        if (_listTimePromo != null)
        {
            for (int i = 0; i < _listTimePromo.Count; i++)
            {
                _listTimePromo[i].Start();
            }
        }
    }

    /// <summary>
    /// Countdown for one promotion type. It derives the remaining time from a wall-clock end time
    /// and pushes it to every HUD piece showing that promotion.
    /// </summary>
    public class TimePromotion
    {
        public PromotionConfig.Promotion _type;
        /// <summary>
        /// Stays at -1 until Start. Start sets 1, so the first Update already crosses 1.0 and
        /// computes the remaining time on that frame instead of a second later.
        /// </summary>
        float _timeElapsedSpecialOffer = -1;
        public TimeSpan _timeSpanSpecialOffer;
        bool _specialOfferCheck;
        DateTime _timeEnd;
        public TimePromotion()
        {
            _timeElapsedSpecialOffer = -1;
            _specialOfferCheck = false;
        }

        public void Start(PromotionConfig.Promotion type , DateTime timeEnd)
        {
            _timeEnd = timeEnd;
            this._type = type;
            _timeElapsedSpecialOffer = 1;
            _specialOfferCheck = false;
        }
        public void Start()
        {
            _timeElapsedSpecialOffer = 1;
            _specialOfferCheck = false;
        }
        public void Update(float _deltaTime)
        {
            if (_timeElapsedSpecialOffer < 0)
                return;
            _timeElapsedSpecialOffer += _deltaTime;
            if (_timeElapsedSpecialOffer >= 1.0f)
            {
                _timeSpanSpecialOffer = _timeEnd - DateTime.Now;
                _timeElapsedSpecialOffer = 0;

                // Expiry is handled once. It closes the daily or retention flow whose type
                // matches, removes the matching widget if the main menu is the last screen, and
                // requests a save through the outer Instance. The latch clears when the time is
                // positive again, or on Start.
                if (_timeSpanSpecialOffer.TotalSeconds <= 0)
                {
                    if (!_specialOfferCheck)
                    {
                        if (SaveGame._this.dataSaveDetail._dailyFlow._typePromo == this._type)
                        {
                            SaveGame._this.dataSaveDetail._dailyFlow.Close();
                        }
                        if (SaveGame._this.dataSaveDetail._retentionFlow._typePromo == this._type)
                        {
                            SaveGame._this.dataSaveDetail._retentionFlow.Close();
                        }
                        if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU)
                        {
                            if (HudController.Instance._hudDailyFlow != null && this._type == HudController.Instance._hudDailyFlow._typePromo)
                            {
                                Destroy(HudController.Instance._hudDailyFlow.gameObject);
                                HudController.Instance._hudDailyFlow = null;
                            }
                            if (HudController.Instance._hudRetentionFlow != null && this._type == HudController.Instance._hudRetentionFlow._typePromo)
                            {
                                Destroy(HudController.Instance._hudRetentionFlow.gameObject);
                                HudController.Instance._hudRetentionFlow = null;
                            }
                        }
                        GameManagerConrol.Instance._mustSaveDataGame = true;
                        _specialOfferCheck = true;
                    }
                }
                else
                {
                    // While time remains, the same span goes to the matching daily and retention
                    // widgets, to an open promotion dialog for this type, and to each matching
                    // entry in HudPromos.
                    _specialOfferCheck = false;

                    if (HudController.Instance._hudDailyFlow != null && this._type == HudController.Instance._hudDailyFlow._typePromo)
                    {
                        HudController.Instance._hudDailyFlow.UpdateTimeCoolDown(_timeSpanSpecialOffer);
                    }
                    if (HudController.Instance._hudRetentionFlow != null && this._type == HudController.Instance._hudRetentionFlow._typePromo)
                    {
                        HudController.Instance._hudRetentionFlow.UpdateTimeCoolDown(_timeSpanSpecialOffer);
                    }
                    
                    if(this._type == HudController.Instance._typePromo)
                    {
                        if (HudController.Instance._dialog != null && HudController.Instance._dialog.gameObject.activeSelf)
                        {
                            if(HudController.Instance._dialog._type == Dialog.TypeDialog.Promotion)
                            {
                                ((DialogOffer)HudController.Instance._dialog.GetDialog()).UpdateTimeCoolDown(_timeSpanSpecialOffer);
                            }
                        }
                    }

                    if (HudPromos.Instance != null && HudPromos.Instance.gameObject.activeSelf)
                    {
                        for (int i = 0; i < HudPromos.Instance._listPromo.Count; i++)
                        {
                            if(this._type == HudPromos.Instance._listPromo[i]._typePromo)
                            {
                                HudPromos.Instance._listPromo[i].UpdateTimeCoolDown(_timeSpanSpecialOffer);
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion Special Off

    #region Speical Event Config Data
    /// <summary>
    /// Reskin event settings assigned in the Inspector. GetCurrentSpecialEvent and
    /// IsEnableReskinEvent treat a missing one as no event.
    /// </summary>
    [Header("Speical Event Config Data")]
    public ReskinSpecialEventParams _specialEventConfig;
    #endregion

    #region Update Speical Event
    public TimeSpan _timeSpanDailyReward;
    public TimeSpan _timeSpanVip14;

    bool _dailyRewardCheck;
    bool _specialEventCheck;
    bool _specialEventCheck2;
    float _timeElapsedSpecialEvent = -1;
    /// <summary>
    /// Each second, this recomputes _timeSpecialEvent and shows it on the weekly-event widget when
    /// the main menu is the last screen. At expiry, a disabled event has its widget destroyed and a
    /// save requested, while an event still enabled is reconfigured once through ConfigValue. Both
    /// latches clear while time remains.
    /// </summary>
    void UpdateTimeSpecialEvent(float _deltaTime)
    {
        
        if (_timeElapsedSpecialEvent < 0)
            return;
        _timeElapsedSpecialEvent += _deltaTime;
        if (_timeElapsedSpecialEvent >= 1.0f)
        {
            _timeElapsedSpecialEvent = 0;
            _timeSpecialEvent = SaveGame._this.dataSaveDetail._specialEvent._timeEnd - DateTime.Now;

            if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU)
            {
                if (HudController.Instance._hudWeeklyEvent != null)
                {
                    HudController.Instance._hudWeeklyEvent.GetStringTime(_timeSpecialEvent);
                }
            }

            if (_timeSpecialEvent.TotalSeconds <= 0)
            {
                if (!SaveGame._this.dataSaveDetail._specialEvent.IsEnable())
                {
                    if (!_specialEventCheck)
                    {
                        if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU)
                        {
                            if (HudController.Instance._hudWeeklyEvent != null)
                            {
                                Destroy(HudController.Instance._hudWeeklyEvent.gameObject);
                                HudController.Instance._hudWeeklyEvent = null;
                            }
                        }
                        _mustSaveDataGame = true;
                        _specialEventCheck = true;
                    }
                }
                else
                {
                    if(!_specialEventCheck2)
                    {
                        //the time to play event not over , we need set DATA for this play
                        if (HudController.Instance._hudWeeklyEvent != null)
                        {
                            HudController.Instance._hudWeeklyEvent.ConfigValue();
                        }
                        _specialEventCheck2 = true;
                    }
                }
            }
            else
            {
                _specialEventCheck = false;
                _specialEventCheck2 = false;
            }
        }
    }
    /// <summary>
    /// Without a remote event, the timer runs only on Sunday or Monday and only if _weeklyEvent
    /// ends within a day (Days &lt;= 0, as in StartUpdateSaveOff); the ticks themselves read
    /// _specialEvent's end. With a remote event, it always starts.
    /// </summary>
    public void StartUpdateTimeSpecialEvent()
    {
        _timeElapsedSpecialEvent = -1;

        if (SaveGame._this.dataSaveDetail._specialEvent._eventFromRemote == false)
        {
            if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday || DateTime.Now.DayOfWeek == DayOfWeek.Monday)
            {
                if ((SaveGame._this.dataSaveDetail._weeklyEvent._timeEnd - DateTime.Now).Days <= 0)
                {
                    _specialEventCheck = false;
                    _specialEventCheck2 = false;
                    _timeElapsedSpecialEvent = 0;
                }
            }
        }
        else
        {
            RestSpecialEventTimer();
        }
    }

    /// <summary>
    /// Turns the special-event timer on and clears both latches.
    /// </summary>
    public void RestSpecialEventTimer()
    {
        _specialEventCheck = false;
        _specialEventCheck2 = false;
        _timeElapsedSpecialEvent = 0;
    }

    bool _resetSpecialCheck;
    float _timeElapsedResetSpecialEvent = -1;
    public TimeSpan _timeResetSpecialEvent;
    /// <summary>
    /// When the special event's _timeResetDay passes, this grants a free play unless
    /// CheckFreeOnSunday returns true. It reconfigures the event widget on the main menu and
    /// requests a save, once per expiry. The widget gets the live countdown only on the event
    /// screen.
    /// </summary>
    void UpdateTimeResetSpecialEvent(float _deltaTime)
    {
        if (_timeElapsedResetSpecialEvent < 0)
            return;
        _timeElapsedResetSpecialEvent += _deltaTime;
        if (_timeElapsedResetSpecialEvent >= 1.0f)
        {
            _timeElapsedResetSpecialEvent = 0;
            _timeResetSpecialEvent = SaveGame._this.dataSaveDetail._specialEvent._timeResetDay - DateTime.Now;

            if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._SCREEN_EVENT)
            {
                if (HudController.Instance._hudEventPlaying != null)
                {
                    HudController.Instance._hudEventPlaying.UpdateTimeCoolDown(_timeResetSpecialEvent);
                }
            }
            if (_timeResetSpecialEvent.TotalSeconds <= 0)
            {
                if (!_resetSpecialCheck)
                {
                    if (!SaveGame._this.dataSaveDetail._specialEvent.CheckFreeOnSunday())
                    {
                        SaveGame._this.dataSaveDetail._specialEvent.SetPlayFree();
                    }
                    if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU)
                    {
                        if (HudController.Instance._hudEventPlaying != null)
                        {
                            HudController.Instance._hudEventPlaying.Config();
                        }
                    }
                    _mustSaveDataGame = true;
                    _resetSpecialCheck = true;
                }
            }
            else
            {
                _resetSpecialCheck = false;
            }
        }
    }
    /// <summary>
    /// Turns the reset timer on and clears its latch.
    /// </summary>
    public void StartUpdateTimeRestSpecialEvent()
    {
        _resetSpecialCheck = false;
        _timeElapsedResetSpecialEvent = 0;
    }

    float _timeElapsedDailyReward = -1;
    /// <summary>
    /// When _nextTime passes, the daily reward becomes _ACTIVE, the collect widget is refreshed if
    /// the main menu is the last screen, and a save is requested, once until _nextTime lies in the
    /// future again. The widget receives the countdown every second on any screen.
    /// </summary>
    void UpdateTimeDailyReward(float _deltaTime)
    {
        if (_timeElapsedDailyReward < 0)
            return;
        _timeElapsedDailyReward += _deltaTime;
        if (_timeElapsedDailyReward >= 1.0f)
        {
            _timeElapsedDailyReward = 0;
            _timeSpanDailyReward = SaveGame._this.dataSaveDetail._dailyReward._nextTime - DateTime.Now;

            if(HudController.Instance._hudDailyRewardCollect != null)
            {
                HudController.Instance._hudDailyRewardCollect.UpdateTimeCoolDown(_timeSpanDailyReward);
            }
            
            if (_timeSpanDailyReward.TotalSeconds <= 0)
            {
                if (!_dailyRewardCheck)
                {
                    SaveGame._this.dataSaveDetail._dailyReward._state = SaveGame.DailyReward.State._ACTIVE;
                    if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU)
                    {
                        if (HudController.Instance._hudDailyRewardCollect != null)
                        {
                            HudController.Instance._hudDailyRewardCollect.ConfigValue();
                        }
                        
                    }
                    _mustSaveDataGame = true;
                    _dailyRewardCheck = true;
                }
            }
            else
            {
                _dailyRewardCheck = false;
            }
        }
    }
    /// <summary>
    /// Turns the daily-reward timer on and clears its latch.
    /// </summary>
    public void StartUpdateDailyReward()
    {
        _timeElapsedDailyReward = 0;
        _dailyRewardCheck = false;
    }
    bool _vip14Check;
    /// <summary>
    /// Public, unlike the other elapsed fields; at -1 the VIP timer is off.
    /// </summary>
    public float _timeElapsedVip14 = -1;
    /// <summary>
    /// Follows the same pattern for _nextTimeVip. The countdown is shown only while the VIP widget
    /// is active, but Config is called on the widget at expiry either way.
    /// </summary>
    void UpdateTimeVip14(float _deltaTime)
    {
        if (_timeElapsedVip14 < 0)
            return;
        _timeElapsedVip14 += _deltaTime;
        if (_timeElapsedVip14 >= 1.0f)
        {
            _timeElapsedVip14 = 0;
            _timeSpanVip14 = SaveGame._this.dataSaveDetail._dailyReward._nextTimeVip - DateTime.Now;
            if (HudController.Instance._vip14.gameObject.activeSelf)
            {
                HudController.Instance._vip14.UpdateTime(_timeSpanVip14);
            }
            if (_timeSpanVip14.TotalSeconds <= 0)
            {
                if (!_vip14Check)
                {
                    SaveGame._this.dataSaveDetail._dailyReward._stateVip14 = SaveGame.DailyReward.State._ACTIVE;
                    HudController.Instance._vip14.Config();
                    _mustSaveDataGame = true;
                    _vip14Check = true;
                }
            }
            else
            {
                _vip14Check = false;
            }
        }
    }
    /// <summary>
    /// Turns the VIP timer on and clears its latch.
    /// </summary>
    public void StartUpdateVip14()
    {
        _vip14Check = false;
        _timeElapsedVip14 = 0;
    }
    #endregion Update Speical Event

    #region Icon
    public Sprite _defaultAvatarSprite;
    /// <summary>
    /// Starts a download of the ads icon into the given Image, but only once _weldenexAdsComplete
    /// is true; otherwise the Image keeps its current sprite.
    /// </summary>
    public void SetIcon(Image icon)
    {
        if (_weldenexAdsComplete)
        {
            StartCoroutine(DownloadIcon(icon, _adsInfo.icon));
        }
    }
    /// <summary>
    /// Coroutine that waits for the WWW request to finish, then builds a sprite from the whole
    /// texture with a centered pivot and sizes the Image to that sprite. A download with zero bytes
    /// is ignored, and exceptions while building the sprite are logged. Either way, the request is
    /// disposed at the end.
    /// </summary>
    IEnumerator DownloadIcon(Image icon, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone && www.bytesDownloaded > 0)
        {
            try
            {
                icon.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
                icon.SetNativeSize();
                _downloadIconComplete = true;
            }
            catch (Exception e)
            {
                Debug.Log("DownloadAvatar: " + e);
            }
        }
        www.Dispose();
    }
    #endregion

    #region  Speical Event Config when  new day
    /// <summary>
    /// get special event type tu file config reskin
    /// </summary>
    /// <returns></returns>
    public SPECIAL_EVENT _currentSpecialEvent;
    /// <summary>
    /// With no config assigned this returns SPECIAL_EVENT.NONE; otherwise it returns the config's
    /// specialEventType.
    /// </summary>
    public SPECIAL_EVENT GetCurrentSpecialEvent()
    {
        if (!_specialEventConfig)
        {
            return SPECIAL_EVENT.NONE;
        }
        return _specialEventConfig.specialEventType;
    }

    /// <summary>
    /// True whenever a config is assigned, whatever event type it names.
    /// </summary>
    public bool IsEnableReskinEvent()
    {
        if (_specialEventConfig == null)
        {
            return false;
        }
        return true;
    }
    #endregion
}
