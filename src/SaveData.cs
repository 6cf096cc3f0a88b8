/*
 * Bridges persisted player progress and an in-memory Data object. Each static property reads or
 * writes one EncryptedPlayerPrefs entry under a fixed key and default on every access, with no
 * caching. Awake publishes the instance, calls Load to copy the stored values into data, then
 * derives the stage-select page from them. Load splits the stored strings on '_' (ball sets first
 * on '&') into int lists and pads the upgrade lists. Save reverses this, joining the lists back
 * into strings and writing everything through the same properties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;




public class SaveData : MonoBehaviour
{
	//データセーブ用のデータ構造体です（暗号化無し・変数増加、算出の容易さ重視）
	[Serializable]
	public class Data
	{
		/////////////////////////////////////////////////

		public int coin;
		public int diamond;

		public int videoRewardCount;

		public bool settingSE;

		/// <summary>
		/// Mirrors SelectBallNum, whose stored default is 1.
		/// </summary>
		public int selectBall;

		public string userName;

		//////////////////////////////////////////////////



		/// <summary>ステージ毎の獲得星データ(ステージNoが若い順に0,1,2…のように設定)</summary>
		public List<int> stageStar = new List<int>();
		/// <summary>
		/// Upgrade tables with one int per entry. Load pads each one so that every index below the
		/// matching ConstantData price list length exists.
		/// </summary>
		public List<int> pt_Weight = new List<int>();
		public List<int> pt_Line = new List<int>();
		public List<int> pt_Curve = new List<int>();
		public List<int> pt_Color = new List<int>();

		/// <summary>
		/// One inner list per '_'-joined group from BallSetting, with groups separated by '&amp;'
		/// in storage. For example, "1_1_1_1&amp;2_0_0_0" gives [[1,1,1,1],[2,0,0,0]].
		/// </summary>
		public List<List<int>> ballSet = new List<List<int>>();
	}

	/// <summary>
	/// Set in Awake without a duplicate check, so the most recently awakened SaveData is the one
	/// referenced.
	/// </summary>
	public static SaveData instance;

	public SaveData.Data data = new SaveData.Data();


	private const string LogOutTimeDefault = "0";
	private const string LogOutTimeKey = "LogOutTimeKey";

	private const int CoinDefault = 0;
	private const string CoinSaveKey = "CoinSaveKey";
	public const int DiamondDefault = 0;
	public const string DiamondSaveKey = "DiamondSaveKey";

	private const string RegisterIdDefault = "";
	private const string RegisterIdKey = "RegisterIdKey";


	private const int VideoRewardCountDefault = 0;
	private const string VideoRewardCountKey = "VideoRewardCountKey";

	private const string RateFlagKey = "RateFlagKey";

	private const bool SettingBGMDefault = true;
	private const string SettingBGMKey = "SettingBGMKey";
	private const bool SettingSEDefault = true;
	private const string SettingSEKey = "SettingSEKey";
	private const bool SettingNotificationDefault = true;
	private const string SettingNotificationKey = "SettingNotificationKey";
	private const int SettingLanguageDefault = 0;
	private const string SettingLanguageKey = "SettingLanguageKey";

	private const string StageStarDefault = "";
	private const string StageStarKey = "StageStarKey";

	/// <summary>
	/// A fresh save starts with the first entry at 1 and the rest at 0: 11 entries for weight, 6
	/// for line, and 9 each for curve and color.
	/// </summary>
	private const string Pt_WeightDefault = "1_0_0_0_0_0_0_0_0_0_0";
	private const string Pt_WeightKey = "Pt_WeightKey";

	private const string Pt_LineDefault = "1_0_0_0_0_0";
	private const string Pt_LineKey = "Pt_LineKey";

	private const string Pt_CurveDefault = "1_0_0_0_0_0_0_0_0";
	private const string Pt_CurveKey = "Pt_CurveKey";

	private const string Pt_ColorDefault = "1_0_0_0_0_0_0_0_0";
	private const string Pt_ColorKey = "Pt_ColorKey";

	private const int BallNumDefault = 1;
	private const string BallNumKey = "BallNumKey";

	private const int SelectBallNumDefault = 1;
	private const string SelectBallNumKey = "SelectBallNumKey";

	/// <summary>
	/// The stored default is a single ball group of four 1s.
	/// </summary>
	private const string BallSettingDefault = "1_1_1_1";
	private const string BallSettingKey = "BallSettingKey";

	private const string UserNameDefault = "";
	private const string UserNameKey = "UserNameKey";

	private const int TotalLoginCountDefault = 0;
	private const string TotalLoginCountKey = "TotalLoginCountKey";

	private const int StageRewardCountDefault = 5;
	private const string StageRewardCountKey = "StageRewardCountKey";

	private void Awake()
	{
		instance = this;
		// Load has to run before the page calculation, which reads data.stageStar.
		Load();
		// 現在リストのページを現在クリア中のステージに合わせる.
		StageSelectManager.pageNo = instance.data.stageStar.Count / 100;
		// The page is the star entry count divided by 100, clamped to the last page. With
		// stageTotal 300 the last page is 2, so 250 entries give page 2, and 350 entries give 3,
		// which is clamped to 2.
		if (StageSelectManager.pageNo > StageData.stageTotal / 100 - 1)
		{
			StageSelectManager.pageNo = StageData.stageTotal / 100 - 1;
		}
	}

	//データをロードします
	public void Load()
	{
		//外部
		data.coin = coin;
		// Each getter reads the store and returns its default when the key is absent. data
		// therefore holds a snapshot that later direct property writes do not update.
		data.diamond = diamond;
		data.videoRewardCount = VideoRewardCount;
		data.settingSE = SettingSE;
		data.selectBall = SelectBallNum;
		data.userName = UserName;  

		//ステージ星
		string[] stageStarString = StageStar.Split('_');
		// If any piece fails to parse, ListExchange returns an empty list rather than a partial
		// one.
		data.stageStar = ListExchange(stageStarString);

		//武器
		string[] pw = Pt_Weight.Split('_');
		data.pt_Weight = ListExchange(pw);
		// A list shorter than the price list gets zeros until Count is Length plus one. With
		// Length 11 and 6 stored entries, 6 zeros are added for 12 in total. Lists already at
		// Length or longer are untouched. Line, curve and color follow the same rule below.
		if (data.pt_Weight.Count < ConstantData.weightPrice_List.Length)
		{
			while (data.pt_Weight.Count <= ConstantData.weightPrice_List.Length)
			{
				data.pt_Weight.Add(0);
			}
		}

		//ライン
		string[] pl = Pt_Line.Split('_');
		data.pt_Line = ListExchange(pl);
		if (data.pt_Line.Count < ConstantData.linePrice_List.Length)
		{
			while (data.pt_Line.Count <= ConstantData.linePrice_List.Length)
			{
				data.pt_Line.Add(0);
			}
		}

		//カーブ
		string[] pc = Pt_Curve.Split('_');
		data.pt_Curve = ListExchange(pc);
		if (data.pt_Curve.Count < ConstantData.curvePrice_List.Length)
		{
			while (data.pt_Curve.Count <= ConstantData.curvePrice_List.Length)
			{
				data.pt_Curve.Add(0);
			}
		}

		//カラー
		string[] pcol = Pt_Color.Split('_');

		data.pt_Color = ListExchange(pcol);
		if (data.pt_Color.Count < ConstantData.colorPrice_List.Length)
		{
			while (data.pt_Color.Count <= ConstantData.colorPrice_List.Length)
			{
				data.pt_Color.Add(0);
			}
		}

		// Splits into groups on '&' first, then splits each group on '_'. Each parsed group is
		// appended to data.ballSet.
		string[] a = BallSetting.Split('&');
		for (int i = 0; i < a.Length; i++)
		{
			string[] temp = a[i].Split('_');

			data.ballSet.Add(ListExchange(temp));
		}
	}

	//データをセーブします
	public void Save()
	{

		//外部
		coin = data.coin;
		// Each assignment goes through a property setter and writes to EncryptedPlayerPrefs
		// immediately.
		diamond = data.diamond;
		VideoRewardCount = data.videoRewardCount;
		SettingSE = data.settingSE;
		SelectBallNum = data.selectBall;
		UserName = data.userName;

		//ステージ星
		string stageStarString = string.Empty;
		// Builds an '_'-joined string with no leading separator, so [3,2,0] becomes "3_2_0". The
		// weight, line, curve and color lists below are joined the same way.
		for (int i = 0; i < data.stageStar.Count; i++)
		{
			if (i == 0)
			{
				stageStarString += data.stageStar[i];
			}
			else
			{
				stageStarString += "_" + data.stageStar[i];
			}


		}

		StageStar = stageStarString;





		//武器
		string pw = string.Empty;

		for (int i = 0; i < data.pt_Weight.Count; i++)
		{
			if (i == 0)
			{
				pw += data.pt_Weight[i];
			}
			else
			{
				pw += "_" + data.pt_Weight[i];
			}

		}

		Pt_Weight = pw;

		//ライン
		string pl = string.Empty;
		for (int i = 0; i < data.pt_Line.Count; i++)
		{
			if (i == 0)
			{
				pl += data.pt_Line[i];
			}
			else
			{
				pl += "_" + data.pt_Line[i];
			}

		}

		Pt_Line = pl;

		//カーブ
		string pc = string.Empty;
		for (int i = 0; i < data.pt_Curve.Count; i++)
		{
			if (i == 0)
			{
				pc += data.pt_Curve[i];
			}
			else
			{
				pc += "_" + data.pt_Curve[i];
			}

		}

		Pt_Curve = pc;

		//カラー
		string pcol = string.Empty;
		for (int i = 0; i < data.pt_Color.Count; i++)
		{
			if (i == 0)
			{
				pcol += data.pt_Color[i];
			}
			else
			{
				pcol += "_" + data.pt_Color[i];
			}

		}

		Pt_Color = pcol;


		//ボール
		string be = string.Empty;
		// '&' goes only between groups, so [[1,1],[2]] becomes "1_1&2", the exact form Load splits
		// back.
		for (int j = 0; j < data.ballSet.Count; j++)
		{
			for (int k = 0; k < data.ballSet[j].Count; k++)
			{
				if (k == 0)
				{
					be += data.ballSet[j][k];
				}
				else
				{
					be += "_" + data.ballSet[j][k];
				}

			}
			if (j < data.ballSet.Count - 1)
			{
				be += "&";
			}
		}

		BallSetting = be;
	}

	public static long logOutTime
	{
		get
		{
			// The fallback is zero ticks as text. TimeManager compares against new
			// DateTime().Ticks to tell that no logout time was ever saved. Int64.Parse throws if
			// the stored text is not a number.
			return Int64.Parse(EncryptedPlayerPrefs.LoadString(LogOutTimeKey, new DateTime().Ticks.ToString()));
		}
		set
		{
			EncryptedPlayerPrefs.SaveString(LogOutTimeKey, value.ToString());
		}
	}

	/// <summary>
	/// logOutTime, RegisterId, RateFlag, SettingBGM, SettingNotification, SettingLanguage, BallNum,
	/// TotalLoginCount and StageRewardCount are not copied by Load or Save. They are reached only
	/// through their properties.
	/// </summary>
	public static int coin
	{
		get
		{
			return EncryptedPlayerPrefs.LoadInt(CoinSaveKey, CoinDefault);
		}

		set
		{
			EncryptedPlayerPrefs.SaveInt(CoinSaveKey, value);
		}
	}
	public static int diamond
	{
		get
		{
			return EncryptedPlayerPrefs.LoadInt(DiamondSaveKey, DiamondDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveInt(DiamondSaveKey, value);
		}

	}

	public static string RegisterId
	{
		get
		{
			return EncryptedPlayerPrefs.LoadString(RegisterIdKey, RegisterIdDefault);
		}

		set
		{
			EncryptedPlayerPrefs.SaveString(RegisterIdKey, value);
		}
	}

	public static int VideoRewardCount
	{
		get
		{
			return EncryptedPlayerPrefs.LoadInt(VideoRewardCountKey, VideoRewardCountDefault);
		}

		set
		{
			EncryptedPlayerPrefs.SaveInt(VideoRewardCountKey, value);
		}
	}

	public static bool RateFlag
	{
		get
		{
			return EncryptedPlayerPrefs.LoadBool(RateFlagKey, false);
		}

		set
		{
			EncryptedPlayerPrefs.SaveBool(RateFlagKey, value);
		}
	}

	public static bool SettingBGM
	{
		get
		{
			return EncryptedPlayerPrefs.LoadBool(SettingBGMKey, SettingBGMDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveBool(SettingBGMKey, value);
		}
	}
	public static bool SettingSE
	{
		get
		{
			return EncryptedPlayerPrefs.LoadBool(SettingSEKey, SettingSEDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveBool(SettingSEKey, value);
		}
	}

	public static bool SettingNotification
	{
		get
		{
			return EncryptedPlayerPrefs.LoadBool(SettingNotificationKey, SettingNotificationDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveBool(SettingNotificationKey, value);
		}
	}

	public static int SettingLanguage
	{
		get
		{
			return EncryptedPlayerPrefs.LoadInt(SettingLanguageKey, SettingLanguageDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveInt(SettingLanguageKey, value);
		}
	}

	public static string StageStar
	{
		get
		{
			return EncryptedPlayerPrefs.LoadString(StageStarKey, StageStarDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveString(StageStarKey, value);
		}
	}

	public static string Pt_Weight
	{
		get
		{
			return EncryptedPlayerPrefs.LoadString(Pt_WeightKey, Pt_WeightDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveString(Pt_WeightKey, value);
		}
	}

	public static string Pt_Line
	{
		get
		{
			return EncryptedPlayerPrefs.LoadString(Pt_LineKey, Pt_LineDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveString(Pt_LineKey, value);
		}
	}

	public static string Pt_Curve
	{
		get
		{
			return EncryptedPlayerPrefs.LoadString(Pt_CurveKey, Pt_CurveDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveString(Pt_CurveKey, value);
		}
	}

	public static string Pt_Color
	{
		get
		{
			return EncryptedPlayerPrefs.LoadString(Pt_ColorKey, Pt_ColorDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveString(Pt_ColorKey, value);
		}
	}
	public static int BallNum
	{
		get
		{
			return EncryptedPlayerPrefs.LoadInt(BallNumKey, BallNumDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveInt(BallNumKey, value);
		}
	}

	public static int SelectBallNum
	{
		get
		{
			return EncryptedPlayerPrefs.LoadInt(SelectBallNumKey, SelectBallNumDefault);
		}

		set
		{
			EncryptedPlayerPrefs.SaveInt(SelectBallNumKey, value);
		}
	}

	public static string BallSetting
	{
		get
		{
			return EncryptedPlayerPrefs.LoadString(BallSettingKey, BallSettingDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveString(BallSettingKey, value);
		}
	}


	public static string UserName
	{
		get
		{
			return EncryptedPlayerPrefs.LoadString(UserNameKey, UserNameDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveString(UserNameKey, value);
		}
	}
	public static int TotalLoginCount
	{
		get
		{
			return EncryptedPlayerPrefs.LoadInt(TotalLoginCountKey, TotalLoginCountDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveInt(TotalLoginCountKey, value);
		}
	}

	public static int StageRewardCount
	{
		get
		{
			return EncryptedPlayerPrefs.LoadInt(StageRewardCountKey, StageRewardCountDefault);
		}
		set
		{
			EncryptedPlayerPrefs.SaveInt(StageRewardCountKey, value);
		}
	}



	/// <summary>
	/// Parses every string to an int. Any exception, such as a non-numeric or empty piece, discards
	/// everything parsed so far and returns a new empty list instead of null. For example,
	/// ["1","x","0"] gives [].
	/// </summary>
	private List<int> ListExchange(string[] stringList)
	{
		List<int> list = new List<int>();

		try
		{
			for (int i = 0; i < stringList.Length; i++)
			{
				list.Add(int.Parse(stringList[i]));
			}
		}
		catch (Exception)
		{
			list = new List<int>();
		}

		return list;
	}
}
