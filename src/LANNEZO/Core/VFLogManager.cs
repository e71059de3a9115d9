/*
 * Writes log records to the Android log, either at once or, when the config sets a per-frame
 * limit, through a queue drained in order by Update. AddLog rereads Config.LogPerFrame on every
 * call and stores it on the shared instance, which OnUpdate then uses as its limit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public class VFLogManager : AbstractVFPermanent
    {
        private static int? LogPerFrame
        {
            get { return GetInstance<VFLogManager>()._LogPerFrame; }
            set { GetInstance<VFLogManager>()._LogPerFrame = value; }
        }
        private static IList<VFLogRecord> LogList { get { return GetInstance<VFLogManager>()._LogList; } }

        private VFLogManager() { }

        private int? _LogPerFrame = null;
        private IList<VFLogRecord> _LogList = new List<VFLogRecord>();

        public static void AddLog(VFLogRecord log)
        {
            LogPerFrame = VFSettingManager.Config.LogPerFrame;
            if (LogPerFrame == null)
            {
                VFLogPlugin.Log(log);
                return;
            }
            LogList.Add(log);
        }

        private void Update()
        {
            try
            {
                OnUpdate();
            }
            catch (Exception ex)
            {
                VFSettingManager.Delegate.HandleError(ex);
            }
        }

        private void OnUpdate()
        {
            if (LogPerFrame == null)
            {
                return;
            }
            // Writes at most LogPerFrame records, oldest first; with a limit of 3 and 5 queued, 3
            // go out this frame and 2 the next.
            for (int index = 0; index < LogPerFrame; index++)
            {
                if (_LogList.Count > 0)
                {
                    VFLogPlugin.Log(_LogList[0]);
                    _LogList.RemoveAt(0);
                }
                else
                {
                    break;
                }
            }
        }
    }
}
