/*
 * Lazily created singleton that keeps only the five most recent log messages, in arrival order.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogManager
{
    private const int LOG_CACHE_SIZE = 5;

    private static LogManager mInstance;

    private List<string> mLogs = new List<string>();

    public static LogManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new LogManager();
            }
            return mInstance;
        }
    }

    public void Log(string msg)
    {
        mLogs.Add(msg);
        // Removing index 0 drops the oldest message. Example: the sixth message pushes out the
        // first, leaving messages two to six.
        if(mLogs.Count > LOG_CACHE_SIZE)
        {
            mLogs.RemoveAt(0);
        }
    }

    public List<string> Messages
    {
        get
        {
            // Returns the stored list itself, so callers see later additions and can change its
            // contents.
            return mLogs;
        }
    }
}
