using System;
using System.Collections.Generic;

namespace LANNEZO.Core {
	/// <summary>
	/// Runs ProcessList in order. Each MainProcess failure goes to ErrorDelegate, which must answer
	/// through Operation.Retry, Finish or FinishAndMove.
	/// </summary>
	public abstract class AbstractVFOperationalAsyncTask : AbstractVFAsyncTask {
		// Private Fields
		private bool IsWait;
		private bool IsProcessFinish;
		private bool IsForceFinish;
		private Exception CaughtException;
		private int RetryCount;
		private Action<VFAsyncTaskOperation, int, Exception> ErrorDelegate;
		private VFAsyncTaskProcess CurrentProcess;
		protected bool IsStopIndicator;

		// Protected Properties
		protected abstract IList<VFAsyncTaskProcess> ProcessList { get; }

		protected VFAsyncTaskOperation Operation = new VFAsyncTaskOperation ();

		private bool CanGoNext = true;

		// Constructors
		public AbstractVFOperationalAsyncTask (Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null) : base () {
			ErrorDelegate = errorDelegate ?? VFSettingManager.Delegate.HandleOperationalAsyncTaskError;

			// Clearing IsWait makes the failed MainProcess run again. The indicator is shown again
			// if HandleError hid it.
			Operation.Retry = delegate {
				IsWait = false;
				CaughtException = null;

				if (IsStopIndicator) {
					IsStopIndicator = false;
					VFLoadingIndicator.Show ();
				}
			};

			// Finish ends the current process and skips the rest, but still reports CanGoNext
			// true. FinishAndMove reports false.
			Operation.Finish = delegate {
				IsWait = false;
				CanGoNext = true;
				IsProcessFinish = true;
				IsForceFinish = true;
			};

			Operation.FinishAndMove += delegate (IVFScene scene) {
				IsWait = false;
				CanGoNext = false;
				IsProcessFinish = true;
				IsForceFinish = true;
				scene.Move ();
			};

			PreExecute += ShowIndicator;
			// Prepended so the indicator is hidden before OnPostExecute and the callback run.
			PostExecute = new Action (HideIndicator) + PostExecute;
		}

		// Virtual Methods
		protected sealed override void DoInBackground () {
			foreach (var process in ProcessList) {
				CurrentProcess = process;
				// Reset for each process, so retry limits apply per step.
				RetryCount = 0;
				IsWait = false;
				IsProcessFinish = false;

				while (! IsProcessFinish) {
					try {
						if (CurrentProcess.MainProcess != null) {
							CurrentProcess.MainProcess ();
						}

						IsProcessFinish = true;

					} catch (Exception e) {
						VFDebug.LogError ("Error : ", e);
						CaughtException = e;
						IsWait = true;
						// After the error is handed to the UI side, this waits until Retry or a
						// finish clears IsWait. The base method does not throw the error again.
						base.PublishProgress ();
					}

					while (IsWait) {
						System.Threading.Thread.Sleep (50);
					}
				}

				// A force finish takes effect only once the current process has stopped looping.
				if (IsForceFinish) {
					break;
				}
			}
		}

		protected sealed override void OnProgressUpdate () {
			try {
				// While an error is pending, the process's UI action is not run in this update.
				if (CaughtException != null) {
					HandleError ();
					return;
				}

			} catch (Exception e) {
				// Hides the indicator before rethrowing a failure from the error delegate.
				HideIndicator ();
				throw e;
			}

			try {
				if (CurrentProcess.RunOnUiThread != null) {
					CurrentProcess.RunOnUiThread ();
				}

			} catch (Exception e) {
				// A failing UI action is thrown on the worker thread when its PublishProgress
				// returns, so it goes through the same HandleError path as a MainProcess failure.
				CaughtException = e;
			}
		}

		protected sealed override bool OnPostExecute () {
			// Without a force finish the result is always true.
			if (! IsForceFinish) {
				CanGoNext = true;
			}

			OnPostProcesses (CanGoNext);

			return CanGoNext;
		}

		protected abstract void OnPostProcesses (bool canGoNext);

		// Protected Methods
		/// <summary>
		/// Blocks like the base method, then throws the failure of the process's UI action, so the
		/// process waiting for that action's result does not wait forever.
		/// </summary>
		protected new void PublishProgress () {
			base.PublishProgress ();

			if (CaughtException != null) {
				throw CaughtException;
			}
		}

		// Private Methods
		private void HandleError () {
			// The indicator is hidden while the error delegate shows its UI. IsStopIndicator lets
			// Retry show it again.
			if (VFLoadingIndicator.IsDisplay) {
				VFLoadingIndicator.Hide ();
				IsStopIndicator = true;
			}

			// Incremented first, so the first failure passes 1.
			RetryCount ++;
			ErrorDelegate (Operation, RetryCount, CaughtException);
		}

		private void ShowIndicator () {
			if (IsShowIndicator) {
				VFLoadingIndicator.Show ();
			}
		}

		private void HideIndicator () {
			if (IsHideIndicator) {
				VFLoadingIndicator.Hide ();
			}
		}

		/// <summary>
		/// Both default to false, so the indicator is used only where a subclass overrides them.
		/// </summary>
		protected virtual bool IsShowIndicator {
			get { return false; }
		}

		protected virtual bool IsHideIndicator {
			get { return false; }
		}
	}
}
