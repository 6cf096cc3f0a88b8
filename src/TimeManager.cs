/*
 * Anchors elapsed-time tracking to a login time passed in from outside and keeps
 * SaveData.logOutTime on that clock. InitTimer(long) works out the whole seconds since the saved
 * logout, passes them to CalculationTimer, stores the login time and the local start time, and
 * sets firstflag. On pause after that, the logout time is saved. On resume, the seconds spent
 * paused are passed to CalculationTimer.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour
{

    public static TimeManager instance;

    public static bool firstflag = false;

	DateTime logintime;

	DateTime logouttime;

	DateTime logintimefront;

    void Awake()
    {
        instance = this;
    }

    public void InitTimer(long loginTime)
    {

        var minustime =  0L;

        if (SaveData.logOutTime != new DateTime().Ticks)
        {
             // Ticks divided by TicksPerSecond truncates to whole seconds: 25,000,000 ticks gives
             // 2.
             minustime = (loginTime - SaveData.logOutTime) / TimeSpan.TicksPerSecond;
        }
		
		CalculationTimer(minustime);

        SaveData.logOutTime = loginTime;

        logintimefront = System.DateTime.Now;

        logintime = new System.DateTime(loginTime);

        firstflag = true;

    }

    void InitTimer()
    {
			
		// アプリを停止していたら経過時間を計算する
		if (logouttime.CompareTo (new DateTime ()) != 0) {



			long minustime = (DateTime.Now.Ticks - logouttime.Ticks) / TimeSpan.TicksPerSecond;
			CalculationTimer (minustime);
		
		}
    }
		

    void CalculationTimer(long minustime)
    {
    }

    void Update()
    {
    }


 public void ApplicationQuit()
    {
		// Login time plus local elapsed time, so the saved value stays on the login time's clock
		// rather than the device clock.
		SaveData.logOutTime = (DateTime.Now - logintimefront).Ticks + logintime.Ticks;
    }

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
            if (firstflag)
            {
                SaveData.logOutTime = (DateTime.Now - logintimefront).Ticks + logintime.Ticks;
				logouttime = DateTime.Now;
            }
		}
		else
		{
			InitTimer();
		}
	}
}
