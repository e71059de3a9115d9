/*
 * Carries one download run's counters between DownloadHelper and its progress callback: step
 * counts, byte counts for the current file and unzip counts. FileProgress weights bytes at 80% and
 * unzip at 20%.
 */
using LANNEZO.Core;

public class DownloadProgressDto
{
    public int TotalCount
    {
        get;
        set;
    }

    public int ProgressCount
    {
        get;
        set;
    }

    public int FinishCount
    {
        get;
        set;
    }

    public int FileSize
    {
        get;
        set;
    }

    public int ReadSize
    {
        get;
        set;
    }

    public int UnzipTotalCount
    {
        get;
        set;
    }

    public int UnzipProgressCount
    {
        get;
        set;
    }

    public float FileProgress
    {
        get
        {
            // A zero total counts as its whole share, so ReadSize 50 of 100 with no unzip total
            // gives 0.4 + 0.2 = 0.6, a rate of 60.
            float fileRate = FileSize == 0 ? 0.8f : (float)ReadSize / FileSize * 0.8f;
            float unzipRate = (UnzipTotalCount == 0 ? 0.2f : (float)UnzipProgressCount / UnzipTotalCount * 0.2f);
            return fileRate + unzipRate;
        }
    }

    public int FileProgressRate
    {
        get
        {
            return (int)(FileProgress * 100);
        }
    }

    public bool IsComplete
    {
        get
        {
            return TotalCount == ProgressCount && FileProgress == 1;
        }
    }

    public void NextCount()
    {
        ProgressCount++;
        FileSize = 0;
        ReadSize = 0;
        UnzipTotalCount = 0;
        UnzipProgressCount = 0;
    }
}
