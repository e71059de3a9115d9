using System;
using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>
    /// Opens the device's date picker through the native plugin. The plugin answers the created
    /// object's CallBack with {"year","month","day"} when a date is picked, or an empty text when
    /// cancelled; Callback then gets true and the date, or false and null.
    /// </summary>
    public class DatePickerBuilder : AbstractVFGameObjectBuilder
    {
        private const string UnityPlayerClassName = "com.unity3d.player.UnityPlayer";

        private const string DatePickerPluginClassName = "com.ixderix.datepicker.VFDatePickerPlugin";

        public DatePickerBuilder(Action<GameObject> callback = null) : base(callback)
        {
            Name = "DatePicker";
            BuilderSetting += DatePickerSetting;
        }

        public Action<bool, VFJsonDictionary> Callback { get; set; }

        private void DatePickerSetting(GameObject gameObject)
        {
            gameObject.AddComponent<DatePickerController>().Callback = Callback;
            using (AndroidJavaObject activity = new AndroidJavaClass(UnityPlayerClassName).GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject plugin = new AndroidJavaObject(DatePickerPluginClassName, activity, gameObject.name, "CallBack"))
                {
                    activity.Call("runOnUiThread", plugin);
                }
            }
        }
    }

    /// <summary>
    /// Receives the date picker plugin's answer and removes its object.
    /// </summary>
    public class DatePickerController : MonoBehaviour
    {
        public Action<bool, VFJsonDictionary> Callback;

        public void CallBack(string result)
        {
            bool isPicked = !string.IsNullOrEmpty(result);
            if (Callback != null)
            {
                Callback(isPicked, isPicked ? new VFJsonDictionary(result) : null);
            }
            Destroy(gameObject);
        }
    }
}
