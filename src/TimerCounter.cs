/// <summary>
/// 计时器: its owner calls Update every frame; once started, ticker is called every Interval
/// seconds (once, or again and again when IsCycle) until Stop.
/// </summary>
public class TimerCounter
{
    public delegate void CallBack(object data);

    public float Interval = 1f;
    public bool IsCycle = false;
    public CallBack ticker = null;
    public object Data = null;

    private bool m_bRunning = false;
    private float m_fElapsed = 0f;

    public TimerCounter()
    {
    }

    public TimerCounter(float interval)
    {
        Interval = interval;
    }

    public bool IsRunning
    {
        get { return m_bRunning; }
    }

    public void Start()
    {
        m_bRunning = true;
    }

    public void Stop()
    {
        m_bRunning = false;
    }

    public void Reset()
    {
        m_fElapsed = 0f;
    }

    public void Update()
    {
        if (!m_bRunning)
        {
            return;
        }
        m_fElapsed += UnityEngine.Time.deltaTime;
        if (m_fElapsed < Interval)
        {
            return;
        }
        m_fElapsed -= Interval > 0f ? Interval : m_fElapsed;
        if (!IsCycle)
        {
            m_bRunning = false;
        }
        if (ticker != null)
        {
            ticker(Data);
        }
    }
}
