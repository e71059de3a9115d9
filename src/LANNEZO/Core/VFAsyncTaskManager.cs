/*
 * Runs queued AbstractVFAsyncTask objects one at a time, in the order they were queued. Execute
 * appends a task. On each Update with no task running, the first task is moved into RunningTask
 * and a coroutine drives it: PreExecute on the main thread, Background on a new thread,
 * ProgressUpdate each frame until FinishFlag is set, then PostExecute. An exception in any
 * main-thread step clears RunningTask and goes to VFSettingManager's error handler, so the next
 * task can start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace LANNEZO.Core
{
    public class VFAsyncTaskManager : AbstractVFPermanent
    {
        private VFAsyncTaskManager()
        {
        }

        private static IList<AbstractVFAsyncTask> TaskList
        {
            get
            {
                return GetInstance<VFAsyncTaskManager>()._TaskList;
            }
        }
        private IList<AbstractVFAsyncTask> _TaskList = new List<AbstractVFAsyncTask>();
        /// <summary>
        /// Unlike the queue, this is static. It stays set while a task is in progress, which stops
        /// OnUpdate from starting another.
        /// </summary>
        private static AbstractVFAsyncTask RunningTask;

        public static void Execute(AbstractVFAsyncTask task)
        {
            // Null tasks are ignored.
            if (task != null)
            {
                TaskList.Add(task);
            }
        }

        public static bool HasTask()
        {
            return (RunningTask != null || TaskList.Count > 0);
        }

        void Update()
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

        void OnUpdate()
        {
            if (RunningTask == null && TaskList.Count > 0)
            {
                RunningTask = TaskList[0];
                TaskList.RemoveAt(0);

                StartCoroutine(ExecuteTask());
            }
        }

        IEnumerator ExecuteTask()
        {
            try
            {
                RunningTask.PreExecute();
            }
            catch (Exception ex)
            {
                RunningTask = null;
                VFSettingManager.Delegate.HandleError(ex);
                yield break;
            }
            // Run reads RunningTask on the new thread when it starts, so RunningTask must still
            // refer to this task at that point.
            var t = new Thread(Run);
            t.Start();

            // The background step has to set FinishFlag. Until it does, the loop waits one frame
            // per pass and calls ProgressUpdate only while IsProgressUpdate is true.
            while (!RunningTask.FinishFlag)
            {
                try
                {
                    if (RunningTask.IsProgressUpdate)
                        RunningTask.ProgressUpdate();
                }
                catch (Exception ex)
                {
                    RunningTask = null;
                    VFSettingManager.Delegate.HandleError(ex);
                    yield break;
                }
                yield return 0;
            }
            try
            {
                RunningTask.PostExecute();
            }
            catch (Exception ex)
            {
                RunningTask = null;
                VFSettingManager.Delegate.HandleError(ex);
                yield break;
            }
            // RunningTask is cleared only after PostExecute succeeds, which lets OnUpdate start
            // the next queued task.
            RunningTask = null;
        }


        private void Run()
        {
            RunningTask.Background();
        }
    }
}
