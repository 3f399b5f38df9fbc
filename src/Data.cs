using UnityEngine;

public class Data : MonoBehaviour
{
	//Số coin cần để mua gợi ý
	public static int hintCoin = 50;
	//Số coin nhận được mỗi lần nhận thưởng
	public static int bonusCoin = 10;
	//Thời gian chờ để yêu cầu đánh giá
	public static float feedBackPlayingTime = 1;
	//Thời gian chờ để yêu cầu đánh giá lần 2;
	public static float feedBackAgainTime = 2;
	//Thời gian chờ giữa mỗi lần dùng nhận thưởng hàng ngày
	public static float dailyGiftsTime = 1;
	//Thời gian chờ để skip quảng cáo
	public static int timeAdsSkippable = 90;
	//Dùng để reset lại thời gian chờ nhận thưởng, phòng thời gian thực thiết bị quá lệch
	public static int freeCoinResetTime = 15;
	//Dùng để chờ trước khi đẩy thông báo
	public static int nofticationTime = 1;
	//Thời gian chờ mỗi lần hiệnthông báo Feedback
	public static float feedBackCurrentTime = 15;
	//Số coin phần thưởng hàng ngày
	public static int dailyCoin;

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	//Tăng coin
	public static void CoinIncrease(int coin)
	{
		// An unset "Coin" reads as 0, so this also works before the first CoinCurrent call; no
		// upper or lower limit is applied.
		PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + coin);

	}

	//Giảm coin
	public static void CoinDecrease(int coin)
	{
		// Nothing stops the balance from going below zero; callers must check CoinCurrent first.
		PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - coin);
	}

	//Đặt số coin
	public static void SetCoin(int coin)
	{
		PlayerPrefs.SetInt("Coin", coin);
	}

	//Trả về số coin
	public static int CoinCurrent()
	{
		// The first read seeds 180 coins and stores the current UTC time as the ad timestamp, so
		// an install starts with a reference time for ad timing.
		if (PlayerPrefs.GetInt("FirstTime") == 0)
		{
			PlayerPrefs.SetInt("Coin", 180);
			PlayerPrefs.SetInt("FirstTime", 1);
			//Luu thoi gian video quang cao
			string times = System.DateTime.UtcNow.ToString();
			Data.SetTimeAds(times);
			return PlayerPrefs.GetInt("Coin");
		}
		else
		{
			return PlayerPrefs.GetInt("Coin");
		}

	}

	//Lưu thế giới
	public static void SetContinueWorld(int world)
	{
		PlayerPrefs.SetInt("ContinueWorld", world);
	}

	//Lấy thế giới
	public static int GetContinueWorld()
	{
		return PlayerPrefs.GetInt("ContinueWorld");
	}

	//Lưu map
	public static void SetContinueMap(int map)
	{
		PlayerPrefs.SetInt("ContinueMap", map);
	}

	//Lấy map
	public static int GetContinueMap()
	{
		return PlayerPrefs.GetInt("ContinueMap");
	}

	//Lưu di chuyển
	public static void SetContinueMoving(string move)
	{
		PlayerPrefs.SetString("ContinueMoving", move);
	}

	//Undo lại di chuyển đã lưu
	public static void UndoContinueMoving()
	{
		// An empty saved move string gives length -1 and Substring throws, so this must only run
		// when at least one move is stored.
		int length = PlayerPrefs.GetString("ContinueMoving").Length - 1;
		PlayerPrefs.SetString("ContinueMoving", PlayerPrefs.GetString("ContinueMoving").Substring(0, length));
	}

	//Lấy di chuyển
	public static string GetContinueMoving()
	{
		return PlayerPrefs.GetString("ContinueMoving");
	}

	//Mở khoá map
	public static void SetUnlockMap(int world, int map)
	{
		// World and map are concatenated with no separator inside the key prefix, so world 1 map
		// 12 gives "UnlockWorld1UnlockMap12".
		PlayerPrefs.SetInt("UnlockWorld" + world + "UnlockMap" + map, 1);
	}

	//Kiểm tra xem map đó đã mở khoá chưa
	public static bool CheckUnlockMap(int world, int map)
	{
		if (PlayerPrefs.GetInt("UnlockWorld" + world + "UnlockMap" + map) == 1)
			return true;
		else
			return false;
	}

	//Hoàn thành map
	public static void SetCompleteMap(int world, int map)
	{
		PlayerPrefs.SetInt("CompleteWorld" + world + "CompleteMap" + map, 1);
	}

	//Kiểm tra đã hoàn thành map chưa
	public static bool CheckCompleteMap(int world, int map)
	{
		if (PlayerPrefs.GetInt("CompleteWorld" + world + "CompleteMap" + map) == 1)
			return true;
		else
			return false;
	}

	//Mở khoá thế giới
	public static void SetUnlockWorld(int world)
	{
		PlayerPrefs.SetInt("UnlockWorld" + world, 1);
	}

	//Kiểm tra xem thế giới đó đã mở khoá chưa
	public static bool CheckUnlockWorld(int world)
	{
		if (PlayerPrefs.GetInt("UnlockWorld" + world) == 1)
			return true;
		else
			return false;
	}

	//Hoàn thành thế giới
	public static void SetCompleteWorld(int world)
	{
		PlayerPrefs.SetInt("CompleteWorld" + world, 1);
	}

	//Kiểm tra đã hoàn thành thế giới chưa
	public static bool CheckCompleteWorld(int world)
	{
		if (PlayerPrefs.GetInt("CompleteWorld" + world) == 1)
			return true;
		else
			return false;
	}

	//Mua gợi ý ở màn chơi nào
	public static void SetPurchasedHint(int idWorld, int idMap)
	{
		// The key puts map before world, the reverse of the argument order.
		PlayerPrefs.SetInt("PurchasedHintMap" + idMap + "World" + idWorld, 1);
	}

	//Lấy mua gợi ý ở màn chơi nào
	public static int GetPurchasedHint(int idWorld, int idMap)
	{
		return PlayerPrefs.GetInt("PurchasedHintMap" + idMap + "World" + idWorld);
	}

	//Mua gợi ý
	public static void HintIncrease(int increaseHints)
	{
		PlayerPrefs.SetInt("Hints", PlayerPrefs.GetInt("Hints") + increaseHints);
	}

	//Mua gợi ý vô hạn
	public static void HintUnlimited()
	{
		// Unlimited is a stored count of 9999, which HintDecrease still lowers by one per use.
		PlayerPrefs.SetInt("Hints", 9999);
	}

	//Dùng gợi ý
	public static void HintDecrease()
	{
		// The count never drops below zero, and using a hint at zero changes nothing.
		if (PlayerPrefs.GetInt("Hints") >= 1)
		{
			PlayerPrefs.SetInt("Hints", PlayerPrefs.GetInt("Hints") - 1);
		}
	}

	//Xoá quảng cáo
	public static void SetRemoveAds()
	{
		PlayerPrefs.SetInt("RemoveAds", 1);
	}

	//Lấy trạng thái đã xoá quảng cáo hay chưa
	public static int GetRemoveAds()
	{
		return PlayerPrefs.GetInt("RemoveAds");
	}

	//Số lượng gợi ý
	public static int GetHints()
	{
		return PlayerPrefs.GetInt("Hints");
	}

	//Xoá dữ liệu
	public static void ResetMap()
	{
		PlayerPrefs.DeleteKey("ContinueWorld");
		PlayerPrefs.DeleteKey("ContinueMap");
		PlayerPrefs.DeleteKey("ContinueMoving");
	}

	//Bật âm thanh
	public static void SetSoundOn()
	{
		// The flag is inverted: 0 means sound on and 1 means off, so an unset key reads as on. The
		// music and notification flags follow the same rule.
		PlayerPrefs.SetInt("Sound", 0);
	}

	//Tắt âm thanh
	public static void SetSoundOff()
	{
		PlayerPrefs.SetInt("Sound", 1);
	}

	//Lấy trạng thái âm thanh
	public static int GetSound()
	{
		return PlayerPrefs.GetInt("Sound");
	}

	//Bật nhạc
	public static void SetMusicOn()
	{
		PlayerPrefs.SetInt("Music", 0);
	}

	//Tắt nhạc
	public static void SetMusicOff()
	{
		PlayerPrefs.SetInt("Music", 1);
	}

	//Lấy trạng thái nhạc
	public static int GetMusic()
	{
		return PlayerPrefs.GetInt("Music");
	}

	//Tăng tốc
	public static void SetSpeed()
	{
		// GetSpeed returns the stored value plus one, so speeds run 1 to 5. At 5 or above the
		// stored value resets to 0 (speed 1); otherwise GetSpeed() is written back, which raises
		// the stored value by one, so each call steps 1, 2, 3, 4, 5, 1.
		if (GetSpeed() >= 5)
		{
			PlayerPrefs.SetInt("Speed", 0);
		}
		else
		{
			PlayerPrefs.SetInt("Speed", GetSpeed());
		}
	}

	//Lấy trạng thái tốc độ
	public static int GetSpeed()
	{
		return PlayerPrefs.GetInt("Speed") + 1;
	}

	//Lưu thời điểm video quảng cáo được xem
	public static void SetTimeAds(string time)
	{
		PlayerPrefs.SetString("TimeAds", time);
	}

	//Lấy thời điểm video quảng cáo được xem
	public static string GetTimeAds()
	{
		return PlayerPrefs.GetString("TimeAds");
	}

	//Lưu bắt đầu tính giờ video quảng cáo
	public static void SetStartAds(int startAds)
	{
		PlayerPrefs.SetInt("StartAds", startAds);
	}

	//Lấy trạng thái bắt đầu tính giờ video quảng cáo
	public static int GetStartAds()
	{
		return PlayerPrefs.GetInt("StartAds");
	}

	//Lưu số lần video quảng cáo
	public static void SetCountAds(int count)
	{
		PlayerPrefs.SetInt("CountAds", count);
	}

	//Lấy số lần video quảng cáo
	public static int GetCountAds()
	{
		return PlayerPrefs.GetInt("CountAds");
	}

	//Lưu giờ xem quảng cáo
	public static void SetTimeAdsSkippable(string time)
	{
		PlayerPrefs.SetString("TimeAdsSkippable", time);
	}

	//Lấy thời gian xem quảng cáo
	public static string GetTimeAdsSkippable()
	{
		return PlayerPrefs.GetString("TimeAdsSkippable");
	}

	//Trước đó đã đánh giá chưa
	public static void SetFeedBackPlaying(string time)
	{
		PlayerPrefs.SetString("FeedBackPlaying", time);
	}

	//Lấy
	public static string GetFeedBackPlaying()
	{
		return PlayerPrefs.GetString("FeedBackPlaying");
	}

	//Đánh giá lần thứ n
	public static void SetFeedBackAgain(string time)
	{
		PlayerPrefs.SetString("FeedBackAgain", time);
	}

	//Lấy đánh giá lần thứ n
	public static string GetFeedBackAgain()
	{
		return PlayerPrefs.GetString("FeedBackAgain");
	}

	//Tự động hiện Feedback
	public static void SetFeedBackAutoShow()
	{
		PlayerPrefs.SetInt("FeedBackAutoShow", 1);
	}

	//Lấy xem có tự động Feedback không
	public static int GetFeedBackAutoShow()
	{
		return PlayerPrefs.GetInt("FeedBackAutoShow");
	}

	//Set giờ FreeCoin
	public static void SetDailyGiftsTime(string time)
	{
		PlayerPrefs.SetString("DailyGiftsTime", time);
	}

	//GetGiờ FreeCoin
	public static string GetDailyGiftsTime()
	{
		return PlayerPrefs.GetString("DailyGiftsTime");
	}

	//Bật thông báo
	public static void SetNofticaionOn()
	{
		PlayerPrefs.SetInt("Noftication", 0);
	}

	//Tắt thông báo
	public static void SetNofticaionOff()
	{
		PlayerPrefs.SetInt("Noftication", 1);
	}

	//Lấy trạng thái thông báo
	public static int GetNoftication()
	{
		return PlayerPrefs.GetInt("Noftication");
	}

	//Bật thông báo chuyên cần
	public static void SetNofticaionRollCallOn()
	{
		PlayerPrefs.SetInt("NofticationRollCall", 0);
	}

	//Tắt thông báo chuyên cần
	public static void SetNofticaioRollCallOff()
	{
		PlayerPrefs.SetInt("NofticationRollCall", 1);
	}

	//Lấy trạng thái thông báo chuyên cần
	public static int GetNofticationRollCall()
	{
		return PlayerPrefs.GetInt("NofticationRollCall");
	}

	//Lưu bắt đầu lặp thông báo
	public static void SetNofticationRepeatStart(int check)
	{
		PlayerPrefs.SetInt("NofticationRepeatStart", check);
	}

	//Lấy trạng thái lặp thông báo
	public static int GetNofticationRepeatStart()
	{
		return PlayerPrefs.GetInt("NofticationRepeatStart");
	}

	//Thời gian thông báo
	public static void SetNofticationTime(string time)
	{
		PlayerPrefs.SetString("NofticationTime", time);
	}

	//Thoi gian thông báo
	public static string GetNofticationTime()
	{
		return PlayerPrefs.GetString("NofticationTime");
	}

	//Đánh dấu đã xem hướng dẫn lần đầu
	public static void SetFirstTimeTutorial()
	{
		PlayerPrefs.SetInt("FirstTimeTutorial", 1);
	}

	//Lấy trạng thái hướng dẫn lần đầu
	public static int GetFirstTimeTutorial()
	{
		return PlayerPrefs.GetInt("FirstTimeTutorial");
	}

	//Thời gian chờ sau 1 lần notification show
	public static void SetFeedBackCurrentTime(string time)
	{
		PlayerPrefs.SetString("FeedBackCurrentTime", time);
	}

	//Lấy thời gian chờ sau 1 lần notification show
	public static string GetFeedBackCurrentTime()
	{
		return PlayerPrefs.GetString("FeedBackCurrentTime");
	}

	//Bật Toogle xin quyền thông báo
	public static void SetCheckForNoftication()
	{
		// Each call flips the stored value between 0 and 1.
		if (GetCheckForNoftication() == 0)
		{
			PlayerPrefs.SetInt("CheckForNofticaion", 1);
		}
		else
		{
			PlayerPrefs.SetInt("CheckForNofticaion", 0);
		}
	}

	//Lấy Toogle xin quyền thông báo
	public static int GetCheckForNoftication()
	{
		return PlayerPrefs.GetInt("CheckForNofticaion");
	}

	//Bật GPDR
	public static void SetGPDR(int check)
	{
		PlayerPrefs.SetInt("GPDR", check);
	}

	//Lấy trạng thái GPDR
	public static int GetGPDR()
	{
		return PlayerPrefs.GetInt("GPDR");
	}

	//Bật GPDR lần đầu
	public static void SetFirstTimeGPDR()
	{
		PlayerPrefs.SetInt("FirstTimeGPDR", 1);
	}

	//Lấy trạng thái GPDR lần đầu
	public static int GetFirstTimeGPDR()
	{
		return PlayerPrefs.GetInt("FirstTimeGPDR");
	}

	public static void IncreaseTimesReward()
	{
		// This reads through GetTimesReward, so a negative stored count is first reset to 0 and
		// then becomes 1.
		PlayerPrefs.SetInt("TimesReward", Data.GetTimesReward() + 1);
	}

	public static void SetTimesReward(int times)
	{
		PlayerPrefs.SetInt("TimesReward", times);
	}

	public static  int GetTimesReward()
	{	
		// Any stored value below zero is reset to 0 and saved, so the count read here is never
		// negative.
		if(PlayerPrefs.GetInt("TimesReward")<=0){
			PlayerPrefs.SetInt("TimesReward", 0);
		}
		else{
		}
		return PlayerPrefs.GetInt("TimesReward");
	}
}
