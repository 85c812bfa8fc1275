// どんな処理でも対応できるProcessクラス
class Process
{
    /// <summary>
    /// Set on the first Execute so that Initialize runs once, just before the first Update.
    /// </summary>
    bool m_isInit;
    IProcess m_process;
    public Process(IProcess process)
    {
        this.m_process = process;
    }

    public bool Execute()
    {
        if(false == this.m_isInit)
        {
            m_isInit = true;
            this.m_process.Initialize();
        }
        // Update's return value tells RootProcess whether this process is finished.
        return this.m_process.Update();
    }
}
