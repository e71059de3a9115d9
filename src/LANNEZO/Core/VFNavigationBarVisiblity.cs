/*
 * Models three Android system-bar modes as shared singleton objects. Each reports a system UI flag
 * value, whether the app runs full screen, and how to apply itself. StatusNumber reads the flag
 * constants from android.view.View over JNI on first use and caches them per instance. When the
 * device's SDK_INT is too low, it falls back to a weaker mode's value. SetVisiblity sets Unity's
 * Screen.fullScreen in all three modes, and the low-profile mode also calls a Java navigation bar
 * plugin.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    public abstract class VFNavigationBarVisiblity
    {
        public static readonly VFNavigationBarVisiblity Visible = new VFNavigationBarVisible();
        public static readonly VFNavigationBarVisiblity LowProfile = new VFNavigationBarLowProfile();
        public static readonly VFNavigationBarVisiblity Immersive = new VFNavigationBarImmersive();

        public abstract int StatusNumber { get; }

        public abstract bool IsFullScreen { get; }

        public abstract void SetVisiblity();

        private class VFNavigationBarVisible : VFNavigationBarVisiblity
        {
            /// <summary>
            /// Null until the first StatusNumber read. After that, the cached value is returned
            /// without another JNI call.
            /// </summary>
            private int? _StatusNumber;

            public override int StatusNumber
            {
                get
                {
                    int? temp = _StatusNumber;
                    if (!temp.HasValue)
                    {
                        // The using block releases the JNI class reference as soon as the single
                        // constant has been read.
                        using (var VG = new AndroidJavaClass("android.view.View"))
                        {
                            _StatusNumber = VG.GetStatic<int>("SYSTEM_UI_FLAG_VISIBLE");
                        }
                    }

                    int? refTemp = _StatusNumber;
                    return refTemp.Value;
                }
            }

            public override bool IsFullScreen
            {
                get { return false; }
            }

            public override void SetVisiblity()
            {
                Screen.fullScreen = this.IsFullScreen;
            }
        }

        private class VFNavigationBarLowProfile : VFNavigationBarVisiblity
        {
            private int? _StatusNumber;

            public override int StatusNumber
            {
                get
                {
                    int? temp = _StatusNumber;
                    if (!temp.HasValue)
                    {
                        using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
                        {
                            // Below SDK 14 the low-profile flag is never read, and this mode
                            // reports the Visible mode's value instead.
                            if (version.GetStatic<int>("SDK_INT") >= 14
                            )
                            {
                                using (var VG = new AndroidJavaClass("android.view.View"))
                                {
                                    _StatusNumber = VG.GetStatic<int>("SYSTEM_UI_FLAG_LOW_PROFILE");
                                }
                            }
                            else
                            {
                                _StatusNumber = VFNavigationBarVisiblity.Visible.StatusNumber;
                            }
                        }
                    }

                    int? refTemp = _StatusNumber;
                    return refTemp.Value;
                }
            }

            public override bool IsFullScreen
            {
                get { return false; }
            }

            public override void SetVisiblity()
            {
                Screen.fullScreen = this.IsFullScreen;

                // run on UI thread
                AndroidJavaObject currentActivity;
                using (var UP = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    currentActivity = UP.GetStatic<AndroidJavaObject>("currentActivity");
                }

                using (var VFVPC = new AndroidJavaClass("com.voltage.display.VFNavigationBarPlugin"))
                {
                    // The activity and plugin references are not placed in using blocks because
                    // the runnable uses them later on the UI thread. The runnable disposes both
                    // itself after enableLowProfileMode returns.
                    AndroidJavaObject pluginInstance = VFVPC.CallStatic<AndroidJavaObject>("getInstance");
                    // runOnUiThread hands the work to the Android UI thread, so the plugin call
                    // may happen after this method has already returned.
                    currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                    {
                        pluginInstance.Call("enableLowProfileMode");
                        currentActivity.Dispose();
                        pluginInstance.Dispose();
                    }));
                }
            }
        }

        private class VFNavigationBarImmersive : VFNavigationBarVisiblity
        {
            private int? _StatusNumber;

            public override int StatusNumber
            {
                get
                {
                    int? temp = _StatusNumber;
                    if (!temp.HasValue)
                    {
                        using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
                        {
                            // From SDK 19 the two flags are combined with bitwise OR into one
                            // value. For SDK 14 to 18 the low-profile value is reused, and below
                            // 14 the visible value, so the fallback chain ends at Visible.
                            if (version.GetStatic<int>("SDK_INT") >= 19)
                            {
                                using (var VG = new AndroidJavaClass("android.view.View"))
                                {
                                    _StatusNumber = VG.GetStatic<int>("SYSTEM_UI_FLAG_IMMERSIVE_STICKY")
                                                    | VG.GetStatic<int>("SYSTEM_UI_FLAG_HIDE_NAVIGATION");
                                }
                            }
                            else if (version.GetStatic<int>("SDK_INT") >=
                                     14)
                            {
                                _StatusNumber = VFNavigationBarVisiblity.LowProfile.StatusNumber;
                            }
                            else
                            {
                                _StatusNumber = VFNavigationBarVisiblity.Visible.StatusNumber;
                            }
                        }
                    }

                    int? refTemp = _StatusNumber;
                    return refTemp.Value;
                }
            }

            /// <summary>
            /// Only this mode reports full screen, so SetVisiblity sets Screen.fullScreen to true
            /// here and to false in the other two modes.
            /// </summary>
            public override bool IsFullScreen
            {
                get { return true; }
            }

            public override void SetVisiblity()
            {
                Screen.fullScreen = this.IsFullScreen;
            }
        }
    }
}
