/*
 * Runs queued processes one at a time in FIFO order. Each Execute takes the next process when none
 * is current, steps it once, and drops it when it reports done. IsEnd is true once the queue and
 * the current slot are both empty.
 */
using System.Collections.Generic;

class RootProcess
{
    Process m_currentProcess;
    Queue<Process> m_processList = new Queue<Process>();

    public RootProcess() { }

    public void Execute()
    {
        if ( m_currentProcess == null  && m_processList.Count != 0)
        {
            m_currentProcess = m_processList.Dequeue();
        }
        if (m_currentProcess == null)
            return;

        bool isDone = m_currentProcess.Execute();

        if(isDone)
            m_currentProcess = null;
    }

    public bool IsEnd()
    {
        return this.m_processList.Count == 0 && null == this.m_currentProcess;
    }

    public void AddProcess(Process process)
    {
        this.m_processList.Enqueue(process);
    }
}
