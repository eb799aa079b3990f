// Stand-in for the Android native plug-in (licence check, Google Play billing, Google Play Games,
// native alerts, screen utilities), written from this project's callers. Replies come through the
// same static callbacks the plug-in raises, one frame after the request, as a device's would.
// Licence: always answers not licensed. Billing: unpaid; nothing is owned and no purchase goes
// through unless a test's own call says so (Own, ApprovePurchases). Play Games: signed out unless
// the host or a test sets SignedInPlayer; its boards hold only the scores submitted to them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	private readonly List<Action> replies = new List<Action>();

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}

	/// <summary>Delivers a reply on the next frame.</summary>
	protected void Later(Action reply) { replies.Add(reply); }

	private void Update()
	{
		Action[] due = replies.ToArray();
		replies.Clear();
		foreach (Action reply in due) reply();
	}
}

#region Licence
public enum AN_LicenseRequestResult { RESULT_LICENSED, RESULT_NOT_LICENSED, RESULT_RETRY }

public class AndroidNativeSettings
{
	private static AndroidNativeSettings _instance;

	public static AndroidNativeSettings Instance { get { return _instance ?? (_instance = new AndroidNativeSettings()); } }

	/// <summary>No key is made here: the stand-in's licence server refuses every request anyway.</summary>
	public string base64EncodedPublicKey = string.Empty;
}

public class AN_LicenseManager : SA_Singleton<AN_LicenseManager>
{
	public static Action<AN_LicenseRequestResult> OnLicenseRequestResult = delegate { };

	/// <summary>There is no licence server here: every request is answered not licensed.</summary>
	public void StartLicenseRequest(string base64PublicKey)
	{
		Debug.Log("[Licence] request sent");
		Later(() => OnLicenseRequestResult(AN_LicenseRequestResult.RESULT_NOT_LICENSED));
	}
}
#endregion

#region Native alerts and screen
public class AndroidMessage
{
	/// <summary>Alerts shown and not yet answered, oldest first.</summary>
	public static readonly List<AndroidMessage> Open = new List<AndroidMessage>();

	public string title { get; private set; }
	public string message { get; private set; }
	public string button { get; private set; }

	public event Action OnComplete;

	public static AndroidMessage Create(string title, string message, string button)
	{
		// No dialog appears here: the alert only waits in Open until a test calls Press, whereas
		// the plug-in shows a native Android dialog and raises OnComplete when its button is
		// pressed.
		AndroidMessage m = new AndroidMessage { title = title, message = message, button = button };
		Open.Add(m);
		Debug.Log("[AndroidMessage] " + title + ": " + message + " [" + button + "]");
		return m;
	}

	/// <summary>The player presses the alert's button.</summary>
	public void Press()
	{
		Open.Remove(this);
		Debug.Log("[AndroidMessage] pressed " + button);
		if (OnComplete != null) OnComplete();
	}
}

public static class PreviewScreenUtil
{
	/// <summary>The screen rectangle, in pixels, of the renderers under the object, through the main camera.</summary>
	public static Rect getObjectBounds(GameObject go)
	{
		Camera cam = Camera.main;
		Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
		if (cam == null || renderers.Length == 0) return new Rect(0, 0, 0, 0);
		Bounds b = renderers[0].bounds;
		foreach (Renderer r in renderers) b.Encapsulate(r.bounds);
		Vector3 min = cam.WorldToScreenPoint(b.min);
		Vector3 max = cam.WorldToScreenPoint(b.max);
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}
}
#endregion

#region Billing
public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string SKU;
	public string price = string.Empty;
	public string title = string.Empty;
	public string description = string.Empty;
}

public class BillingResult
{
	public const int OK = 0;
	public const int USER_CANCELED = -1005;

	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	public bool isSuccess { get { return response == OK; } }

	internal BillingResult(int response, string message, string sku = null)
	{
		this.response = response;
		this.message = message;
		purchase = new GooglePurchaseTemplate { SKU = sku };
	}
}

public class AndroidInventory
{
	internal readonly HashSet<string> owned = new HashSet<string>();

	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();

	public bool IsProductPurchased(string sku) { return owned.Contains(sku); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public static Action<BillingResult> ActionRetrieveProducsFinished = delegate { };
	public static Action<BillingResult> ActionProductPurchased = delegate { };
	public static Action<BillingResult> ActionProductConsumed = delegate { };

	/// <summary>What the player owns on the store: nothing, unless a test's own call adds to it.</summary>
	public static readonly HashSet<string> Owned = new HashSet<string>();

	/// <summary>Whether the player completes a payment; only a test's own call sets it.</summary>
	public static bool ApprovePurchases;

	private readonly List<string> skus = new List<string>();

	public AndroidInventory inventory = new AndroidInventory();

	public void addProduct(string sku)
	{
		if (!skus.Contains(sku)) skus.Add(sku);
	}

	public void loadStore() { Later(() => ActionBillingSetupFinished(new BillingResult(BillingResult.OK, "Setup successful."))); }

	public void retrieveProducDetails()
	{
		Later(() =>
		{
			inventory = new AndroidInventory();
			// Products carry only their SKU, with empty price, title and description, whereas
			// Google Play billing returns the details set on the store for each product.
			foreach (string sku in skus) inventory.products.Add(new GoogleProductTemplate { SKU = sku });
			inventory.owned.UnionWith(Owned);
			ActionRetrieveProducsFinished(new BillingResult(BillingResult.OK, "Inventory refresh done."));
		});
	}

	public void purchase(string sku)
	{
		Debug.Log("[Billing] purchase " + sku);
		Later(() =>
		{
			if (!ApprovePurchases)
			{
				ActionProductPurchased(new BillingResult(BillingResult.USER_CANCELED, "User canceled.", sku));
				return;
			}
			Owned.Add(sku);
			inventory.owned.Add(sku);
			ActionProductPurchased(new BillingResult(BillingResult.OK, "Success", sku));
		});
	}

	public void consume(string sku)
	{
		Later(() =>
		{
			bool had = Owned.Remove(sku);
			inventory.owned.Remove(sku);
			ActionProductConsumed(had ? new BillingResult(BillingResult.OK, "Successful consume of sku " + sku, sku)
				: new BillingResult(8, "Item not owned.", sku));
		});
	}
}
#endregion

#region Play Games
public enum GP_ConnectionResultCode { SUCCESS = 0, SERVICE_DISABLED = 3, SIGN_IN_REQUIRED = 4, CANCELED = 13 }

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;

	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
	public bool IsCanceled { get { return code == GP_ConnectionResultCode.CANCELED; } }
}

public class GooglePlayerTemplate
{
	public string playerId;
	public string name;
	public bool hasHiResImage;
	public string hiResImageUrl;
	public bool hasIconImage;
	public string iconImageUrl;

	public GooglePlayerTemplate(string playerId, string name)
	{
		this.playerId = playerId;
		this.name = name;
	}
}

public class GooglePlayResult
{
	public GP_AppStateStatusCodes response;
	public string message = string.Empty;

	public bool isFailure { get { return response != GP_AppStateStatusCodes.STATUS_OK; } }
}

public class GP_GamesResult : GooglePlayResult { }

public class GPScore
{
	public string playerId;
	public int rank;
	public long score;
}

public class GPLeaderBoard
{
	public string name;
	internal readonly Dictionary<string, long> best = new Dictionary<string, long>();
	internal string localPlayerId;

	/// <summary>The scores submitted to this board, best first, ranked from 1.</summary>
	public List<GPScore> GetScoresList(GPBoardTimeSpan span, GPCollectionType collection)
	{
		// The span and collection are ignored and all submitted scores share one list, whereas
		// Play Games keeps separate tables for each time span and for public and social
		// collections.
		List<KeyValuePair<string, long>> sorted = new List<KeyValuePair<string, long>>(best);
		sorted.Sort((a, b) => b.Value.CompareTo(a.Value));
		List<GPScore> list = new List<GPScore>();
		for (int i = 0; i < sorted.Count; i++) list.Add(new GPScore { playerId = sorted[i].Key, score = sorted[i].Value, rank = i + 1 });
		return list;
	}

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
	{
		return GetScoresList(span, collection).Find(s => s.playerId == localPlayerId);
	}
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };
	public static Action ActionPlayerConnected = delegate { };
	public static Action ActionPlayerDisconnected = delegate { };

	/// <summary>Who signs in when the game connects; null (the default) means the player declines.</summary>
	public static GooglePlayerTemplate SignedInPlayer;

	public void connect()
	{
		state = GPConnectionState.STATE_CONNECTING;
		Later(() =>
		{
			if (SignedInPlayer == null)
			{
				state = GPConnectionState.STATE_DISCONNECTED;
				ActionConnectionResultReceived(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.CANCELED });
				return;
			}
			GooglePlayManager.instance.player = SignedInPlayer;
			state = GPConnectionState.STATE_CONNECTED;
			ActionConnectionResultReceived(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.SUCCESS });
			ActionPlayerConnected();
		});
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static Action<GP_GamesResult> ActionSoreSubmited = delegate { };
	public static Action<GooglePlayResult> ActionScoreRequestReceived = delegate { };
	public static Action<GooglePlayResult> ActionFriendsListLoaded = delegate { };
	public static Action<GP_GamesResult> ActionAchievementUpdated = delegate { };

	/// <summary>The boards by id, kept for the run, as the service keeps them.</summary>
	public static readonly Dictionary<string, GPLeaderBoard> Boards = new Dictionary<string, GPLeaderBoard>();

	public GooglePlayerTemplate player;

	private static bool Connected { get { return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED; } }

	private static T Result<T>() where T : GooglePlayResult, new()
	{
		T r = new T();
		if (!Connected)
		{
			r.response = GP_AppStateStatusCodes.STATUS_CLIENT_RECONNECT_REQUIRED;
			r.message = "Not connected";
		}
		return r;
	}

	public GPLeaderBoard GetLeaderBoard(string id)
	{
		GPLeaderBoard board;
		if (!Boards.TryGetValue(id, out board))
		{
			board = new GPLeaderBoard { name = id };
			Boards[id] = board;
		}
		board.localPlayerId = player != null ? player.playerId : null;
		return board;
	}

	public GooglePlayerTemplate GetPlayerById(string id) { return player != null && player.playerId == id ? player : new GooglePlayerTemplate(id, string.Empty); }

	/// <summary>
	/// These four calls only log, whereas the plug-in loads board data or opens the Play Games
	/// screens; here no request is made and no reply is raised.
	/// </summary>
	public void LoadLeaderBoards() { Debug.Log("[PlayGames] leaderboards loaded"); }

	public void ShowLeaderBoardsUI() { Debug.Log("[PlayGames] show leaderboards"); }

	public void ShowLeaderBoard(string id) { Debug.Log("[PlayGames] show leaderboard " + id); }

	public void ShowAchievementsUI() { Debug.Log("[PlayGames] show achievements"); }

	public void SubmitScoreById(string id, long score)
	{
		Later(() =>
		{
			GP_GamesResult r = Result<GP_GamesResult>();
			if (!r.isFailure)
			{
				GPLeaderBoard board = GetLeaderBoard(id);
				long old;
				if (!board.best.TryGetValue(player.playerId, out old) || score > old) board.best[player.playerId] = score;
			}
			ActionSoreSubmited(r);
		});
	}

	public void IncrementAchievementById(string id, int steps)
	{
		// No progress is kept and the reply only reports whether the player is connected, whereas
		// Play Games records the steps toward the achievement.
		Later(() =>
		{
			Debug.Log("[PlayGames] achievement " + id + " +" + steps);
			ActionAchievementUpdated(Result<GP_GamesResult>());
		});
	}

	public void LoadPlayerCenteredScores(string id, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
	{
		// No scores are fetched and every argument is ignored; the reply only reports whether the
		// player is connected, where the service would return the requested scores.
		Later(() => ActionScoreRequestReceived(Result<GooglePlayResult>()));
	}

	public void LoadConnectedPlayers()
	{
		// No friends are fetched; the reply only reports whether the player is connected.
		Later(() => ActionFriendsListLoaded(Result<GooglePlayResult>()));
	}
}
#endregion
