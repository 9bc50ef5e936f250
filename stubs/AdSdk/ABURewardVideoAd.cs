// Stand-in for the ad SDK's rewarded video. Nothing is fetched or shown: a load succeeds at once,
// and a shown video "plays" for PlaySeconds of real time (a Stopwatch) before it reports that it
// was watched to the end. Like the SDK, it reports on a worker thread, so the caller hands the
// result to its own frame loop.
using System;
using System.Diagnostics;
using System.Threading;

namespace ByteDance.Union
{
    /// <summary>
    /// One rewarded video: load it, then show it once.
    /// </summary>
    public sealed class ABURewardVideoAd
    {
        /// <summary>Real seconds a video plays before it completes.</summary>
        public const double PlaySeconds = 6.0;

        // Only one video plays at a time.
        static readonly object playLock = new object();
        static ABURewardVideoAd playing;

        bool shown;
        Stopwatch clock;
        Action onComplete;

        ABURewardVideoAd()
        {
        }

        /// <summary>
        /// Loads a video for the ad unit: onLoad gets the ad, then onCached follows. onError(code,
        /// message) is called instead when the unit is empty.
        /// </summary>
        public static void Load(string unitId, Action<object> onLoad, Action onCached, Action<int, string> onError)
        {
            if (string.IsNullOrEmpty(unitId))
            {
                onError(40001, "ad unit id is empty");
                return;
            }
            onLoad(new ABURewardVideoAd());
            onCached();
        }

        /// <summary>
        /// Plays the video. onComplete comes on a worker thread PlaySeconds later; onError comes at
        /// once when this video was already shown or another one is playing.
        /// </summary>
        public void Show(Action onComplete, Action<int, string> onError)
        {
            lock (playLock)
            {
                if (shown)
                {
                    onError(40002, "video was already shown");
                    return;
                }
                if (playing != null)
                {
                    onError(40003, "another video is playing");
                    return;
                }
                shown = true;
                playing = this;
                this.onComplete = onComplete;
                clock = Stopwatch.StartNew();
                new Thread(Play) { IsBackground = true }.Start();
            }
        }

        // Runs on a thread of its own, not the thread pool, whose busy threads can hold a timer back
        // by half a second; reports only once the real clock has passed PlaySeconds.
        void Play()
        {
            double left;
            while ((left = PlaySeconds - clock.Elapsed.TotalSeconds) > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(left));
            }
            Action done;
            lock (playLock)
            {
                playing = null;
                done = onComplete;
                onComplete = null;
            }
            done();
        }
    }
}
