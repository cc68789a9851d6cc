/*
 * Runs a level countdown. A coroutine started in Start lowers TimeLeft by one each second. Once
 * levelManager.assign is true, Update resets the count to 60 a single time, then formats it into
 * countDownText and the min and sec labels every frame. At zero it sets GameManager.level_timeOUT,
 * clears the static instance and destroys its GameObject; time_Low turns the display red in the
 * last ten seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class timer : MonoBehaviour {

	public int TimeLeft;
	public int totalTime = 60;
	public static timer instance;
	public Text countDownText;
	public int Remaining_T;
	public GameObject car;
	public level_manager levelManager;
	bool valueAssigned;
	
	int levelCompleted_T;

	public Text sec;
	public Text min;

	int secc;
	int minn;

	public Image BtryIndicator;

	void Start()
	{
		TimeLeft = totalTime;

		BtryIndicator.color = Color.green;

		levelCompleted_T = 0;

		instance = this;

		StartCoroutine ("LoseTime");
	}
	
	void Update()
	{
		if(!levelManager.assign)
		{
			return;
		}

		// Any seconds ticked before assign became true are discarded by this reset.
		if(!valueAssigned)
		{
			TimeLeft = 60;
			totalTime = TimeLeft;
			valueAssigned = true;
		}

		if (TimeLeft > 0) 
		{
			// Only counts above 60 split into minutes: 75 shows 01:15 and 65 shows 01:05, while
			// exactly 60 falls to the next branch and shows 00:60.
			if (TimeLeft > 60) 
			{
				int minutes = TimeLeft / 60;
				int seconds = TimeLeft % 60;

				minn = minutes;
				secc = seconds;

				if(seconds >= 10)
				{
					countDownText.text = "0"+minutes+":"+seconds;
					min.text = "0"+minutes;
					sec.text = ""+seconds;
				}
				else
				{
					countDownText.text = "0"+minutes+":0"+seconds;
					min.text = "0"+minutes;
					sec.text = "0"+seconds;

				}
			}
			else if(TimeLeft >= 10)
			{
				countDownText.text = "00:" + TimeLeft;

				minn = 0;
				secc = TimeLeft;

				min.text = "0" + minn;
				sec.text = ""+TimeLeft;
			}
			else
			{
				countDownText.text = "00:0" + TimeLeft;

				minn = 0;
				secc = TimeLeft;

				sec.text = "0"+TimeLeft;
			}
		}
		Remaining_T = TimeLeft;
		// Stopping the coroutine keeps TimeLeft at 0 until the delayed Destroy runs.
		if(TimeLeft == 0 && countDownText.text != "Time's Up !")
		{
			StopCoroutine("LoseTime");
			GameManager.level_timeOUT = true;
			instance = null;
			Destroy (this.gameObject, 0.1f);
		}

		time_Low ();

	}

	public void StopTime()
	{
		StopCoroutine("LoseTime");
	}

	IEnumerator LoseTime()
	{
		while (true) 
		{
			yield return new WaitForSeconds (1);
			TimeLeft--;
		}
	}

	public void time_Low()
	{
		if(TimeLeft > 10)
		{
			return;
		}
		else
		{
			if(TimeLeft <= 10)
			{
				min.color = Color.red;
				sec.color = Color.red;
				BtryIndicator.color = Color.red;
				BtryIndicator.GetComponent<Animator>().enabled = true;
				BtryIndicator.GetComponent<AudioSource>().enabled = true;

				// At 1 or 0 the animation and sound stop again, leaving the red colours.
				if(TimeLeft <= 1)
				{
					BtryIndicator.GetComponent<Animator>().enabled = false;
					BtryIndicator.GetComponent<AudioSource>().enabled = false;

					print("falsed");
				}
			}
		}
	}
}
