/*
 * Counts a countdown down by frame time, plays a tick sound each whole second plus a timeout sound
 * under ten seconds, shows mm:ss, and raises onTimeEnd once at zero. SetTimelong sets the length,
 * StartTimer restarts from it, PauseTimer stops counting, and UpdateTime shifts the remaining
 * time.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour
{
	public delegate void on_TimeEnd();

	[SerializeField]
	private NGUILabel m_TimeText;

	[SerializeField]
	private NGUISlider m_ProgressBar;

	private bool m_Started;

	private float m_TimeLong;

	private float m_LeftTime;

	/// <summary>
	/// Starts at 60, which the seconds part (0 to 59) never equals, so the first frame after
	/// StartTimer always ticks.
	/// </summary>
	private int m_LastTick = 60;

	public event on_TimeEnd onTimeEnd;

	private void Update()
	{
		if (m_Started)
		{
			m_LeftTime -= Time.deltaTime;
			// Seconds part of the remaining time; a change marks a whole second passed, e.g. 61.9
			// gives 1.
			int num = (int)m_LeftTime % 60;
			if (num != m_LastTick)
			{
				m_LastTick = num;
				if (m_LeftTime < 10f)
				{
					SoundManager.Instance.uiSounds.Play("UI_ClockTimeOut", base.gameObject);
				}
				if (num % 2 == 0)
				{
					SoundManager.Instance.uiSounds.Play("UI_ClockTick1", base.gameObject);
				}
				else
				{
					SoundManager.Instance.uiSounds.Play("UI_ClockTick2", base.gameObject);
				}
			}
			if (m_LeftTime <= 0f)
			{
				m_LeftTime = 0f;
				if (this.onTimeEnd != null)
				{
					this.onTimeEnd();
				}
				m_Started = false;
			}
		}
		if (m_TimeText != null)
		{
			// Runs even while paused; 125.7 seconds shows 02:05.
			m_TimeText.text = $"{(int)(m_LeftTime / 60f):00}:{(int)(m_LeftTime % 60f):00}";
		}
	}

	public void SetTimelong(float second)
	{
		m_TimeLong = second;
		m_LeftTime = m_TimeLong;
	}

	public void StartTimer()
	{
		m_Started = true;
		m_LeftTime = m_TimeLong;
		m_LastTick = 60;
	}

	public void PauseTimer()
	{
		m_Started = false;
	}

	public void UpdateTime(float deltaTime)
	{
		// Positive values add time and negative ones subtract; reaching zero fires onTimeEnd only
		// if the timer is running.
		m_LeftTime += deltaTime;
		if (m_LeftTime <= 0f)
		{
			m_LeftTime = 0f;
			if (m_Started)
			{
				if (this.onTimeEnd != null)
				{
					this.onTimeEnd();
				}
				m_Started = false;
			}
		}
	}
}
